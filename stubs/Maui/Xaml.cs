// Stand-in for MAUI's XAML runtime: InitializeComponent reads the page's XAML from the assembly and builds its tree.
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Maui.Controls.Xaml;

public class XamlParseException(string message) : Exception(message);

public static class XamlLoader
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

    public static void Load(object root, string resource)
    {
        using var stream = root.GetType().Assembly.GetManifestResourceStream(resource) ?? throw new XamlParseException($"No XAML {resource}");
        Fill(root, XElement.Load(stream), root);
    }

    static Type Resolve(string xmlns, string name, object root)
    {
        var (assembly, clr) = xmlns switch
        {
            "http://schemas.microsoft.com/dotnet/2021/maui" => (typeof(XamlLoader).Assembly, "Microsoft.Maui.Controls"),
            "http://schemas.microsoft.com/dotnet/2022/maui/toolkit" => (typeof(XamlLoader).Assembly, "CommunityToolkit.Maui.Views"),
            _ when xmlns.StartsWith("clr-namespace:") => (root.GetType().Assembly, xmlns[14..]),
            _ => (null, null)
        };
        return assembly?.GetType($"{clr}.{name}") ?? throw new XamlParseException($"Unknown type {name} in {xmlns}");
    }

    static void Fill(object target, XElement element, object root)
    {
        // An attribute that names neither an event nor a writable property is skipped silently
        // here, whereas MAUI's XAML loader reports it as an error.
        foreach (var attribute in element.Attributes())
        {
            var name = attribute.Name.LocalName;
            var dot = name.IndexOf('.');
            if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class") continue;
            if (attribute.Name == X + "Name") root.GetType().GetField(attribute.Value, Members).SetValue(root, target);
            else if (dot > 0) SetAttached(target, element, attribute, name[..dot], name[(dot + 1)..], root);
            else if (target.GetType().GetEvent(name) is { } handler)
            {
                var method = root.GetType().GetMethod(attribute.Value, Members) ?? throw new XamlParseException($"{root.GetType().Name} has no handler {attribute.Value}");
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, method));
            }
            else if (target.GetType().GetProperty(name) is { CanWrite: true } property)
                property.SetValue(target, Convert(attribute.Value, property.PropertyType, element, root));
        }
        foreach (var child in element.Elements())
        {
            var value = Activator.CreateInstance(Resolve(child.Name.NamespaceName, child.Name.LocalName, root));
            Fill(value, child, root);
            var type = target.GetType();
            // A child goes to Content if the type has that property, and otherwise to Children or
            // Items; MAUI instead picks the target from the type's ContentProperty attribute.
            if (type.GetProperty("Content") is { } content) content.SetValue(target, value);
            else ((System.Collections.IList)(type.GetProperty("Children") ?? type.GetProperty("Items")).GetValue(target)).Add(value);
        }
    }

    // Присоединённое свойство: поле {Имя}Property владельца; свойства платформы, которых нет в замене, пропускаются.
    static void SetAttached(object target, XElement element, XAttribute attribute, string owner, string name, object root)
    {
        var xmlns = attribute.Name.NamespaceName == "" ? element.GetDefaultNamespace().NamespaceName : attribute.Name.NamespaceName;
        var type = Resolve(xmlns, owner, root);
        if (type.GetField(name + "Property")?.GetValue(null) is BindableProperty property)
            ((BindableObject)target).SetValue(property, Convert(attribute.Value, property.ReturnType, element, root));
        else if (type.Assembly != typeof(XamlLoader).Assembly)
            throw new XamlParseException($"No attached property {owner}.{name}");
    }

    static object Convert(string value, Type type, XElement element, object root)
    {
        if (value.StartsWith("{DataTemplate "))
        {
            var name = value[14..^1].Trim().Split(':');
            var xmlns = name.Length > 1 ? element.GetNamespaceOfPrefix(name[0]) : element.GetDefaultNamespace();
            return new DataTemplate(Resolve(xmlns.NamespaceName, name[^1], root));
        }
        // Only enums, plain conversions and {DataTemplate ...} are handled; any other markup
        // extension, such as Binding or StaticResource, is not evaluated the way MAUI's XAML would
        // evaluate it.
        return type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
