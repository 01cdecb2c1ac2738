// Stand-in for the entry point that the Windows platform generates for a MAUI app: starts the app in the text window.
namespace AsistWIN;

static class Program
{
    static void Main() => Microsoft.Maui.Hosting.TextWindow.Run(MauiProgram.CreateMauiApp());
}
