// Stand-in for Microsoft.Maui.ApplicationModel (Essentials): app version, the UI thread and the system browser.
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.ApplicationModel;

public static class AppInfo
{
    // Версия сборки приложения, заданная в его файле сборки
    public static string VersionString =>
        Application.Current.GetType().Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0];
}

public static class MainThread
{
    public static Task InvokeOnMainThreadAsync(Func<Task> action)
    {
        if (SynchronizationContext.Current == UiContext.Instance) return action();
        var done = new TaskCompletionSource();
        UiContext.Instance.Post(async _ =>
        {
            try { await action(); done.SetResult(); }
            catch (Exception ex) { done.SetException(ex); }
        }, null);
        return done.Task;
    }
}

public static class Launcher
{
    // Системного браузера здесь нет: печатаем адрес, который он открыл бы.
    public static Task<bool> OpenAsync(string uri)
    {
        Console.WriteLine($"[Browser] {uri}");
        // Always reports success; the platform's launcher can return false.
        return Task.FromResult(true);
    }
}
