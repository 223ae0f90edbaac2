// Stand-in for the Silverlight runtime's controls (System.Windows.Controls), plain: items get one container
// each, shown with the ItemTemplate; a control's template is "applied" once, when it is first loaded.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class TextBlock : UIElement
    {
        public string Text { get; set; }
    }

    public class Image : UIElement
    {
        public ImageSource Source { get; set; }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            owner.AddChild(item);
        }

        protected override void RemoveItem(int index)
        {
            owner.RemoveChild(this[index]);
            base.RemoveItem(index);
        }
    }

    public class Panel : UIElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        internal override IEnumerable<UIElement> VisualChildren => Children;
    }

    public class Grid : Panel { }

    public class Control : UIElement
    {
        private bool templateApplied;

        public Brush BorderBrush { get; set; }

        public virtual void OnApplyTemplate() { }

        internal void ApplyTemplateOnce()
        {
            if (templateApplied) return;
            templateApplied = true;
            OnApplyTemplate();
        }
    }

    public class ContentControl : Control
    {
        private object content;
        private DataTemplate contentTemplate;
        private UIElement shown;

        public object Content
        {
            get => content;
            set { content = value; Show(); }
        }

        public DataTemplate ContentTemplate
        {
            get => contentTemplate;
            set { contentTemplate = value; Show(); }
        }

        internal override IEnumerable<UIElement> VisualChildren => shown == null ? Enumerable.Empty<UIElement>() : new[] { shown };

        // An element is shown as it is; other content through the ContentTemplate.
        private void Show()
        {
            RemoveChild(shown);
            // Content that is not an element and has no ContentTemplate shows nothing in this
            // stub, unlike Silverlight, which shows its text.
            shown = content as UIElement ?? (content == null ? null : contentTemplate?.Build(content));
            AddChild(shown);
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
    }

    public class ListBoxItem : ContentControl { }

    public class ItemsControl : Control
    {
        private readonly List<UIElement> containers = new List<UIElement>();
        private IEnumerable itemsSource;

        public ItemsControl()
        {
            Items.CollectionChanged += (sender, e) => GenerateContainers();
        }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            // Only setting ItemsSource rebuilds the containers here. A source that raises change
            // notifications is not watched, unlike Silverlight, which follows its adds and
            // removes. Items is simply ignored while ItemsSource is set, where Silverlight throws
            // instead.
            set { itemsSource = value; GenerateContainers(); }
        }

        public DataTemplate ItemTemplate { get; set; }

        // The items that the containers show: ItemsSource's, else Items.
        internal List<object> ShownItems { get; private set; } = new List<object>();

        internal override IEnumerable<UIElement> VisualChildren => containers;

        protected virtual DependencyObject GetContainerForItemOverride() => new ContentControl();

        protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            if (element != item && element is ContentControl container)
            {
                container.ContentTemplate = ItemTemplate;
                container.Content = item;
            }
        }

        protected virtual void ClearContainerForItemOverride(DependencyObject element, object item) { }

        private void GenerateContainers()
        {
            for (int i = 0; i < containers.Count; i++)
            {
                ClearContainerForItemOverride(containers[i], ShownItems[i]);
                RemoveChild(containers[i]);
            }
            containers.Clear();
            ShownItems = (itemsSource ?? Items).Cast<object>().ToList();
            foreach (object item in ShownItems)
            {
                // An element item is its own container.
                UIElement container = item as UIElement ?? (UIElement)GetContainerForItemOverride();
                PrepareContainerForItemOverride(container, item);
                containers.Add(container);
                AddChild(container);
            }
        }
    }

    public class ListBox : Primitives.Selector
    {
        protected override DependencyObject GetContainerForItemOverride() => new ListBoxItem();
    }
}

namespace System.Windows.Controls.Primitives
{
    public class Selector : ItemsControl
    {
        private int selectedIndex = -1;

        public Selector()
        {
            // Pressing an item's container, or anything in it, selects that item.
            MouseLeftButtonDown += (sender, e) =>
            {
                for (UIElement element = e.OriginalSource as UIElement; element != null; element = element.Parent)
                    if (element.Parent == this) SelectedIndex = VisualChildren.ToList().IndexOf(element);
            };
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// SelectedItem is read-only in this stub, unlike Silverlight, where it can also be set.
        /// </summary>
        public object SelectedItem => selectedIndex >= 0 && selectedIndex < ShownItems.Count ? ShownItems[selectedIndex] : null;

        protected virtual void OnSelectionChanged() { }
    }
}
