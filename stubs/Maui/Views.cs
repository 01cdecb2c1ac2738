// Stand-in for the views of Microsoft.Maui.Controls: only what AsistWIN's code and XAML set or read; layout, colours and fonts are the renderer's.
namespace Microsoft.Maui.Controls;

public class VisualElement : BindableObject
{
    public bool IsVisible { get; set; } = true;
    internal virtual IEnumerable<VisualElement> LogicalChildren => [];
    internal virtual void OnShown() { }
    internal IEnumerable<VisualElement> Descendants() =>
        LogicalChildren.Where(child => child != null).SelectMany(child => child.Descendants().Prepend(child));
}

public class View : VisualElement { }

public class Layout : View
{
    public List<View> Children { get; } = new();
    internal override IEnumerable<VisualElement> LogicalChildren => Children;
}

public class Grid : Layout { }

public class StackLayout : Layout { }

public class ContentView : View
{
    public View Content { get; set; }
    internal override IEnumerable<VisualElement> LogicalChildren => [Content];
}

public class Frame : ContentView { }

public class ScrollView : ContentView { }

public class BoxView : View { }

public class Label : View
{
    public string Text { get; set; }
}

public class ActivityIndicator : View
{
    public bool IsRunning { get; set; }
}

public class Image : View
{
    string source;
    /// <summary>
    /// Source here is a plain file name checked against the app folder, while MAUI's Image.Source
    /// is an ImageSource and reports no missing file on the console.
    /// </summary>
    public string Source { get => source; set => source = Checked(value); }

    // Картинки лежат рядом с приложением; сообщаем о той, которой нет.
    internal static string Checked(string file)
    {
        if (!File.Exists(Path.Combine(AppContext.BaseDirectory, file))) Console.WriteLine($"[Image] the app has no {file}");
        return file;
    }
}

public abstract class Clickable : View
{
    public event EventHandler Clicked;
    internal string Handler => Clicked?.GetInvocationList()[0].Method.Name;
    internal abstract string Caption { get; }
    internal void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
}

public class Button : Clickable
{
    public string Text { get; set; }
    internal override string Caption => Text;
}

public class ImageButton : Clickable
{
    string source;
    public string Source { get => source; set => source = Image.Checked(value); }
    internal override string Caption => source;
}
