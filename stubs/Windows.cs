// Stand-in for the Silverlight runtime (System.Windows), plain: only the types and members that the app's
// files and views use. Values are stored, events raised and a parent/child tree kept; there is no layout,
// drawing or animated value.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public record struct Thickness(double Left, double Top, double Right, double Bottom);

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs { }

    public class DependencyObject
    {
        // Values that other types attach to this object (the drag-drop flags, routed handlers), by key.
        internal readonly Dictionary<object, object> Attached = new Dictionary<object, object>();
    }

    public class UIElement : DependencyObject
    {
        private bool loaded;
        internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();

        public string Name { get; set; }
        public object Tag { get; set; }
        public Thickness Margin { get; set; }
        public Visibility Visibility { get; set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public UIElement Parent { get; private set; }

        public event RoutedEventHandler Loaded;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;

        public object FindName(string name) => NameScope.TryGetValue(name, out object found) ? found : null;

        internal virtual IEnumerable<UIElement> VisualChildren => Enumerable.Empty<UIElement>();

        internal void AddChild(UIElement child)
        {
            if (child == null) return;
            child.Parent = this;
            if (loaded) child.Load();
        }

        internal void RemoveChild(UIElement child)
        {
            if (child == null) return;
            child.Parent = null;
            child.Unload();
        }

        // Entering the root's tree: Loaded on this element, then on all below it.
        internal void Load()
        {
            if (loaded) return;
            loaded = true;
            (this as Control)?.ApplyTemplateOnce();
            Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            foreach (UIElement child in VisualChildren.ToList()) child.Load();
        }

        private void Unload()
        {
            loaded = false;
            foreach (UIElement child in VisualChildren) child.Unload();
        }

        // A press or release on this element, bubbling to its parents.
        internal void RaiseMouseButton(bool down)
        {
            MouseButtonEventArgs args = new MouseButtonEventArgs { OriginalSource = this };
            for (UIElement element = this; element != null; element = element.Parent)
                (down ? element.MouseLeftButtonDown : element.MouseLeftButtonUp)?.Invoke(element, args);
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
        // A missing key gives null, as a resource lookup does.
        public new object this[object key]
        {
            get => TryGetValue(key, out object value) ? value : null;
            set => base[key] = value;
        }
    }

    public class DataTemplate
    {
        internal XElement Xaml;
        internal object Component;

        internal UIElement Build(object item) => (UIElement)new XamlLoader(Component, item, new Dictionary<string, object>()).Create(Xaml);
    }

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual
        {
            get => rootVisual;
            set { rootVisual = value; value.Load(); }
        }

        public event EventHandler<StartupEventArgs> Startup;

        // Builds the component's tree from its embedded .xaml ("/Assembly;component/path").
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            using Stream xaml = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf(";component/") + 11));
            Dictionary<string, object> names = (component as UIElement)?.NameScope ?? new Dictionary<string, object>();
            new XamlLoader(component, null, names).Fill(component, XElement.Load(xaml));
        }

        internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());
    }

    /// <summary>
    /// What the Silverlight plug-in delivers to the app: its start, the pending work that runs after each
    /// input (a storyboard's completion), and the user's clicks, presses and releases.
    /// </summary>
    public static class Plugin
    {
        private static readonly Queue<Action> pending = new Queue<Action>();

        public static void Start(Application app)
        {
            pending.Clear();
            app.OnStartup();
            RunPending();
        }

        public static void RunPending()
        {
            while (pending.Count > 0) pending.Dequeue()();
        }

        public static void Click(Button button) => button.OnClick();

        public static void Press(UIElement element) => element.RaiseMouseButton(true);

        public static void Release(UIElement element) => element.RaiseMouseButton(false);

        internal static void Post(Action work) => pending.Enqueue(work);
    }
}
