// Stand-in for Microsoft.Maui.Hosting and for the Windows platform that hosts the app: a text window on standard input and output.
using System.Collections.Concurrent;
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.Hosting;

public sealed class MauiApp
{
    internal Func<Application> CreateApplication;
    public static MauiAppBuilder CreateBuilder() => new();
}

public sealed class MauiAppBuilder
{
    Func<Application> createApplication;

    public MauiAppBuilder UseMauiApp<TApp>() where TApp : Application, new()
    {
        createApplication = () => new TApp();
        return this;
    }

    /// <summary>
    /// Build only hands the factory from UseMauiApp to the app; no services are registered or
    /// built, whereas MAUI's builder creates the app's service provider at this point.
    /// </summary>
    public MauiApp Build() => new() { CreateApplication = createApplication };
}

// UI-поток окна: выполняет то, что ему отправлено, пока не завершатся все async void обработчики.
sealed class UiContext : SynchronizationContext
{
    internal static readonly UiContext Instance = new();
    readonly BlockingCollection<(SendOrPostCallback, object)> queue = new();
    int operations;

    public override void OperationStarted() => Interlocked.Increment(ref operations);
    public override void OperationCompleted() { Interlocked.Decrement(ref operations); Post(_ => { }, null); }
    public override void Post(SendOrPostCallback callback, object state) => queue.Add((callback, state));

    internal void Run(Action action)
    {
        var previous = Current;
        SetSynchronizationContext(this);
        try
        {
            action();
            while (operations > 0 || queue.Count > 0)
            {
                var (callback, state) = queue.Take();
                callback(state);
            }
        }
        finally { SetSynchronizationContext(previous); }
    }
}

// Окно: строка с именем обработчика нажимает его элемент, back — кнопка «Назад» окна, конец ввода закрывает приложение.
public sealed class TextWindow
{
    bool shown;

    public TextWindow(MauiApp app) => UiContext.Instance.Run(() =>
    {
        var shell = (Shell)app.CreateApplication().MainPage;
        shell.PageShown += Print;
        shell.Open();
    });

    public void Step(string line)
    {
        shown = false;
        UiContext.Instance.Run(() =>
        {
            var page = Shell.Current.CurrentPage;
            if (line == "back") Shell.Current.GoToAsync("..");
            else if (page.Descendants().OfType<Clickable>().FirstOrDefault(c => c.Handler == line) is { } element) element.SendClicked();
            else Console.WriteLine($"No element on {page.GetType().Name} is wired to {line}");
        });
        if (!shown) Print(Shell.Current.CurrentPage);
    }

    void Print(Page page)
    {
        shown = true;
        Console.WriteLine($"== {page.GetType().Name} ==");
        foreach (var element in page.Descendants())
        {
            if (element is Label { Text.Length: > 0 } label) Console.WriteLine($"  {label.Text}");
            if (element is Clickable { Handler: not null } clickable) Console.WriteLine($"  [{clickable.Handler}] {clickable.Caption}");
        }
    }

    public static void Run(MauiApp app)
    {
        var window = new TextWindow(app);
        for (string line; (line = Console.ReadLine()?.Trim()) != null;)
            if (line != "") window.Step(line);
    }
}
