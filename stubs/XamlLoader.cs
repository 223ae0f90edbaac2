// Part of the Silverlight stand-in: builds a tree from a view's XAML by reflection, as
// Application.LoadComponent and DataTemplate do. Only what the views use.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The CLR namespaces of the default XAML namespace; the XAML build step (Xaml.targets) names the same.
        private static readonly string[] DefaultNamespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Media.Animation", "System.Windows.Shapes" };

        private readonly object component;
        private readonly object dataContext;
        private readonly Dictionary<string, object> names;

        /// <param name="component">The x:Class instance, whose methods handle the events.</param>
        /// <param name="dataContext">The item that {Binding P} reads, inside a DataTemplate.</param>
        /// <param name="names">Where x:Name puts what it names, for FindName.</param>
        internal XamlLoader(object component, object dataContext, Dictionary<string, object> names)
        {
            this.component = component;
            this.dataContext = dataContext;
            this.names = names;
        }

        internal object Create(XElement element)
        {
            if (element.Name.LocalName == "DataTemplate")
                return new DataTemplate { Xaml = element.Elements().Single(), Component = component };
            object created = Activator.CreateInstance(TypeOf(element.Name));
            Fill(created, element);
            return created;
        }

        internal void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == X + "Name")
                {
                    names[attribute.Value] = target;
                    if (target is UIElement named) named.Name = attribute.Value;
                }
                else if (attribute.Name.Namespace == X)
                {
                    // x:Class and x:Key: read where they are needed.
                }
                else if (name.Contains('.'))
                {
                    // An attached property, Owner.Property: Owner.SetProperty(target, value).
                    MethodInfo setter = TypeOf(attribute.Name.Namespace + name.Remove(name.IndexOf('.'))).GetMethod("Set" + name.Substring(name.IndexOf('.') + 1));
                    setter.Invoke(null, new[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (target.GetType().GetEvent(name) is EventInfo handled)
                {
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, component, attribute.Value));
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                    foreach (XElement value in child.Elements()) Add(target, name.Substring(name.IndexOf('.') + 1), value);
                else
                    Add(target, target is Panel ? "Children" : target is ItemsControl ? "Items" : "Content", child);
            }
        }

        // Sets the property to the element, or adds the element to the collection or dictionary it holds.
        private void Add(object target, string propertyName, XElement element)
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            object value = Create(element);
            switch (property.GetValue(target))
            {
                case IDictionary dictionary:
                    dictionary[(string)element.Attribute(X + "Key") ?? (string)element.Attribute(X + "Name")] = value;
                    break;
                case IList list:
                    list.Add(value);
                    break;
                default:
                    property.SetValue(target, value);
                    break;
            }
        }

        private object Convert(string text, Type type)
        {
            object value = text.StartsWith("{Binding ") ? dataContext.GetType().GetProperty(text[9..^1]).GetValue(dataContext) : text;
            if (value is not string s || type == typeof(string) || type == typeof(object)) return value;
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(s, UriKind.RelativeOrAbsolute));
            return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        // The default XAML namespace to the stand-in's namespaces; clr-namespace:N[;assembly=A] to N.
        private static Type TypeOf(XName name)
        {
            string ns = name.NamespaceName;
            IEnumerable<string> candidates = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring(14).Split(';')[0] } : DefaultNamespaces;
            return candidates.SelectMany(n => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(n + "." + name.LocalName))).First(t => t != null);
        }
    }
}
