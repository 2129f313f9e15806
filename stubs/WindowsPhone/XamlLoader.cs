// Stand-in for the phone's XAML loader behind Application.LoadComponent.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";

        // Loads element into target, or into a new object when target is null. Events are hooked to
        // component's methods, {Binding P} reads P of data, and x:Name goes to the scope's FindName.
        internal static object Load(XElement element, object target, object component, object data, FrameworkElement scope)
        {
            var obj = target ?? Activator.CreateInstance(TypeOf(element.Name));
            scope = scope ?? obj as FrameworkElement;
            if (data != null)
                ((FrameworkElement)obj).DataContext = data;
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != x + "Class"))
            {
                if (attribute.Name == x + "Name")
                    scope.names[attribute.Value] = obj;
                var ev = obj.GetType().GetEvent(attribute.Name.LocalName);
                var property = obj.GetType().GetProperty(attribute.Name.LocalName);
                // A {Binding P} is read once at load time and stored as a string. On the phone, a
                // binding stays attached to its source, so the target can update when the source
                // changes, and the value is not first turned into text.
                var binding = Regex.Match(attribute.Value, @"^\{Binding (\w+)\}$");
                if (ev != null)
                    ev.AddEventHandler(obj, component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .CreateDelegate(ev.EventHandlerType, component));
                else if (binding.Success)
                    property.SetValue(obj, Convert.ToString(data.GetType().GetProperty(binding.Groups[1].Value).GetValue(data)));
                else
                    property.SetValue(obj, property.PropertyType.IsAssignableFrom(typeof(string))
                        ? attribute.Value
                        : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
            }
            // A child is a panel's child or a control's content; an Owner.Property element fills that property.
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                var property = obj.GetType().GetProperty(dot < 0 ? (obj is StackPanel ? "Children" : "Content") : child.Name.LocalName.Substring(dot + 1));
                foreach (var item in (dot < 0 ? new[] { child } : child.Elements()).Select(e => Create(e, component, data, scope)))
                {
                    if (property.GetValue(obj) is IList list)
                        list.Add(item);
                    else
                        property.SetValue(obj, item);
                }
            }
            return obj;
        }

        static object Create(XElement element, object component, object data, FrameworkElement scope) =>
            element.Name.LocalName == "DataTemplate"
                ? new DataTemplate { content = element.Elements().Single(), component = component }
                : Load(element, null, component, data, scope);

        // The presentation namespace holds System.Windows and its controls; a clr-namespace names its own.
        static Type TypeOf(XName name)
        {
            var ns = name.NamespaceName.StartsWith("clr-namespace:")
                ? new[] { name.NamespaceName.Split(':', ';')[1] }
                : new[] { "System.Windows", "System.Windows.Controls" };
            return typeof(XamlLoader).Assembly.GetTypes().Single(t => t.Name == name.LocalName && ns.Contains(t.Namespace));
        }
    }
}
