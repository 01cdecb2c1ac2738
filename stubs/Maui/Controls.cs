// Stand-in for Microsoft.Maui.Controls: the bindable objects, pages and Shell navigation that AsistWIN uses.
namespace Microsoft.Maui.Controls;

public class BindableObject
{
    readonly Dictionary<BindableProperty, object> values = new();
    public void SetValue(BindableProperty property, object value) => values[property] = value;
    public Dispatcher Dispatcher { get; } = new();
}

// Очередь UI-потока окна: действие выполняется после текущего обработчика.
public sealed class Dispatcher
{
    public bool Dispatch(Action action)
    {
        Hosting.UiContext.Instance.Post(_ => action(), null);
        return true;
    }
}

public sealed class BindableProperty
{
    public Type ReturnType { get; private init; }

    /// <summary>
    /// This stub keeps only the return type and drops the name, declaring type and default value,
    /// whereas MAUI's BindableProperty keeps them and returns the default when no value has been
    /// set.
    /// </summary>
    public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue) =>
        new() { ReturnType = returnType };
}

public class Application : BindableObject
{
    public Application() => Current = this;
    public static Application Current { get; private set; }
    public Page MainPage { get; set; }
}

public interface INavigation
{
    Task PushAsync(Page page);
}

public class Page : VisualElement
{
    public INavigation Navigation => Shell.Current;

    /// <summary>
    /// Here the alert is only printed and the task is already complete; MAUI shows a modal dialog
    /// and completes the task only when the user dismisses it.
    /// </summary>
    public Task DisplayAlert(string title, string message, string cancel)
    {
        Console.WriteLine($"[Alert] {title}: {message} [{cancel}]");
        return Task.CompletedTask;
    }
}

public class ContentPage : Page
{
    public View Content { get; set; }
    internal override IEnumerable<VisualElement> LogicalChildren => [Content];
}

public class DataTemplate(Type type)
{
    public object CreateContent() => Activator.CreateInstance(type);
}

public class ShellContent : BindableObject
{
    List<Page> stack;
    public string Route { get; set; }
    public DataTemplate ContentTemplate { get; set; }
    internal List<Page> Stack => stack ??= [(Page)ContentTemplate.CreateContent()];
}

public static class Routing
{
    internal static readonly Dictionary<string, Type> Routes = new();
    public static void RegisterRoute(string route, Type type) => Routes[route] = type;
}

public enum ShellNavigationSource { Push, Pop, PopToRoot, ShellItemChanged }

public class ShellNavigatingEventArgs(ShellNavigationSource source) : EventArgs
{
    internal bool Cancelled;
    public ShellNavigationSource Source => source;
    public bool Cancel() => Cancelled = true;
}

public class BackButtonBehavior : BindableObject
{
    public bool IsVisible { get; set; } = true;
    public bool IsEnabled { get; set; } = true;
}

public static class NavigationPage
{
    public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
    public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
    public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
    public static void SetHasBackButton(BindableObject page, bool value) => page.SetValue(HasBackButtonProperty, value);
}

// Shell: каждая ShellContent — свой раздел со своим стеком страниц.
public class Shell : Page, INavigation
{
    public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.CreateAttached("NavBarIsVisible", typeof(bool), typeof(Shell), true);
    public static readonly BindableProperty BackButtonBehaviorProperty = BindableProperty.CreateAttached("BackButtonBehavior", typeof(BackButtonBehavior), typeof(Shell), null);
    public static void SetNavBarIsVisible(BindableObject page, bool value) => page.SetValue(NavBarIsVisibleProperty, value);
    public static void SetBackButtonBehavior(BindableObject page, BackButtonBehavior value) => page.SetValue(BackButtonBehaviorProperty, value);

    ShellContent item;
    public static Shell Current => Application.Current?.MainPage as Shell;
    public List<ShellContent> Items { get; } = new();
    public Page CurrentPage => item?.Stack[^1];
    public event EventHandler<ShellNavigatingEventArgs> Navigating;
    internal event Action<Page> PageShown;

    internal void Open() => Show(Items[0]);

    /// <summary>
    /// Navigation here finishes before the method returns, so the returned task is always already
    /// complete; in MAUI the task completes only once navigation has actually finished.
    /// </summary>
    public Task GoToAsync(string route)
    {
        if (route == "..")
        {
            if (item.Stack.Count > 1) Navigate(ShellNavigationSource.Pop, item, () => item.Stack.RemoveAt(item.Stack.Count - 1));
        }
        else if (route.StartsWith("//"))
        {
            var target = Items.Find(i => i.Route == route[2..]) ?? throw new ArgumentException($"No route {route}");
            Navigate(target == item ? ShellNavigationSource.PopToRoot : ShellNavigationSource.ShellItemChanged, target,
                () => target.Stack.RemoveRange(1, target.Stack.Count - 1));
        }
        else if (Routing.Routes.TryGetValue(route, out var type)) return PushAsync((Page)Activator.CreateInstance(type));
        else throw new ArgumentException($"No route {route}");
        return Task.CompletedTask;
    }

    public Task PushAsync(Page page)
    {
        Navigate(ShellNavigationSource.Push, item, () => item.Stack.Add(page));
        return Task.CompletedTask;
    }

    void Navigate(ShellNavigationSource source, ShellContent target, Action change)
    {
        var args = new ShellNavigatingEventArgs(source);
        Navigating?.Invoke(this, args);
        if (args.Cancelled) return;
        change();
        Show(target);
    }

    void Show(ShellContent target)
    {
        item = target;
        PageShown?.Invoke(CurrentPage);
        foreach (var element in CurrentPage.Descendants()) element.OnShown();
    }
}
