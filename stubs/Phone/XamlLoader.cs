// Stands in for the phone's XAML reader behind Application.LoadComponent: reads an embedded view
// into its component. Nothing is laid out or drawn.
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] PresentationNamespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Shapes" };

        /// <summary>
        /// The view embedded under path, or null when the assembly has none.
        /// </summary>
        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
                return stream == null ? null : XElement.Load(stream);
        }

        internal static string ClassOf(XElement view)
        {
            return (string)view.Attribute(X + "Class");
        }

        internal static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            XElement view = Read(Assembly.Load(parts[0]), parts[1]);
            if (view == null)
                throw new IOException("No view " + resourceLocator.OriginalString);
            Fill(component, view, component);
        }

        static void Fill(object element, XElement xml, object component)
        {
            foreach (XAttribute attribute in xml.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class")
                    continue;
                string name = attribute.Name == X + "Name" ? "Name" : attribute.Name.LocalName;
                EventInfo handler = element.GetType().GetEvent(name);
                PropertyInfo property = element.GetType().GetProperty(name);
                // An attribute that names neither an event nor a property is skipped here, whereas
                // Silverlight's XAML parser reports it as an error.
                if (handler != null)
                {
                    MethodInfo method = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method == null)
                        throw new MissingMethodException(component.GetType().FullName, attribute.Value);
                    handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, component, method));
                }
                else if (property != null)
                    property.SetValue(element, Convert(attribute.Value, property.PropertyType));
                // Anything else (Grid.Row, HorizontalAlignment, a row's Height, the page's
                // orientation) only lays out, and nothing is laid out here.
            }
            foreach (XElement child in xml.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot >= 0)
                {
                    IList list = (IList)element.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1)).GetValue(element);
                    foreach (XElement item in child.Elements())
                        list.Add(Create(item, component));
                }
                else if (element is Panel)
                    ((Panel)element).Children.Add((UIElement)Create(child, component));
                else
                    element.GetType().GetProperty("Content").SetValue(element, Create(child, component));
            }
        }

        static object Create(XElement xml, object component)
        {
            Type type = null;
            string ns = xml.Name.NamespaceName;
            // Presentation elements resolve only to types of this assembly in three namespaces, so
            // a Media element such as SolidColorBrush written as a child element cannot be created
            // here, unlike in Silverlight.
            if (ns == Presentation)
            {
                foreach (string candidate in PresentationNamespaces)
                    type = type ?? typeof(XamlLoader).Assembly.GetType(candidate + "." + xml.Name.LocalName);
            }
            else if (ns.StartsWith("clr-namespace:"))
            {
                string[] parts = ns.Substring(14).Split(new[] { ";assembly=" }, StringSplitOptions.None);
                type = Assembly.Load(parts[1]).GetType(parts[0] + "." + xml.Name.LocalName);
            }
            if (type == null)
                throw new TypeLoadException("Unknown element " + xml.Name);
            object element = Activator.CreateInstance(type);
            Fill(element, xml, component);
            return element;
        }

        /// <summary>
        /// A brush by its colour's name; any other value as its text.
        /// </summary>
        static object Convert(string value, Type type)
        {
            // Only a colour name converts, to a brush, and every other value stays text, whereas
            // Silverlight's parser also converts numbers, thicknesses and hex colours.
            if (type == typeof(Brush))
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(value).GetValue(null));
            return value;
        }
    }
}
