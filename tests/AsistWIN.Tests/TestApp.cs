using Microsoft.Maui.Hosting;

// Приложение одно на процесс (Application.Current, консоль): тесты идут по очереди
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AsistWIN.Tests;

static class TestApp
{
    // Запускает приложение так же, как хост: MauiProgram → App → AppShell в текстовом окне
    public static (TextWindow Window, StringWriter Output) Start()
    {
        var output = new StringWriter();
        // Redirected before the app starts, so its start-up output is captured too.
        Console.SetOut(output);
        return (new TextWindow(MauiProgram.CreateMauiApp()), output);
    }
}
