// Stand-in for CommunityToolkit.Maui.MediaElement: no video is decoded; a shown element with ShouldAutoPlay and a Source plays it to its end.
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder)
        {
            MediaElement.Registered = true;
            return builder;
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    public class MediaElement : View
    {
        internal static bool Registered;

        public MediaElement()
        {
            if (!Registered) throw new InvalidOperationException("Call UseMauiCommunityToolkitMediaElement() in MauiProgram to use MediaElement");
        }

        public string Source { get; set; }
        public bool ShouldAutoPlay { get; set; }
        public bool ShouldLoopPlayback { get; set; }
        public event EventHandler MediaEnded;

        internal override void OnShown()
        {
            if (!ShouldAutoPlay || Source == null) return;
            Console.WriteLine($"[MediaElement] playing {Source}");
            // No playback time passes: MediaEnded is posted as soon as the element is shown,
            // whereas the toolkit raises it when the media actually ends.
            if (!ShouldLoopPlayback) SynchronizationContext.Current.Post(_ => MediaEnded?.Invoke(this, EventArgs.Empty), null);
        }
    }
}
