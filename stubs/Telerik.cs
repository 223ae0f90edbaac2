// Stand-in for the third-party control library (Telerik.Windows.Controls): a small working replacement,
// written from the app's callers; only the members that they call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The pages' base.
    /// </summary>
    public class RadPage : ContentControl { }

    /// <summary>
    /// Shows one page at a time; the pages in it navigate through its NavigationService.
    /// </summary>
    public class PageHost : ContentControl
    {
        internal NavigationService Service;
    }

    /// <summary>
    /// Fades the element over the duration; plain here, so nothing fades.
    /// </summary>
    public class FadeTransition
    {
        public FadeTransition(UIElement element, TimeSpan duration)
        {
            Element = element;
            Duration = duration;
        }

        public UIElement Element { get; }
        public TimeSpan Duration { get; }
    }

    public class NavigationService
    {
        private readonly PageHost host;
        private readonly List<object> history = new List<object>();
        private int current = -1;

        private NavigationService(PageHost host)
        {
            this.host = host;
        }

        public FadeTransition Transition { get; set; }

        /// <summary>
        /// The service of the nearest page host at or above the element.
        /// </summary>
        public static NavigationService GetNavigationService(UIElement element)
        {
            for (; element != null; element = element.Parent)
                if (element is PageHost host) return host.Service ??= new NavigationService(host);
            return null;
        }

        public void Navigate(object page)
        {
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(page);
            Show(current + 1);
        }

        /// <summary>
        /// "A/B": a new A in this host, then a new B in A's own page host; full type names from the app's assembly.
        /// </summary>
        public void Navigate(string pages)
        {
            string[] names = pages.Split('/');
            UIElement page = Create(names[0]);
            Navigate(page);
            if (names.Length > 1) GetNavigationService(FindHost(page)).Navigate(Create(names[1]));
        }

        public void GoBack()
        {
            if (current > 0) Show(current - 1);
        }

        public void GoForward()
        {
            if (current < history.Count - 1) Show(current + 1);
        }

        private void Show(int index)
        {
            current = index;
            host.Content = history[index];
        }

        private static UIElement Create(string typeName) =>
            (UIElement)Activator.CreateInstance(Application.Current.GetType().Assembly.GetType(typeName));

        private static PageHost FindHost(UIElement element) =>
            element as PageHost ?? element.VisualChildren.Select(FindHost).FirstOrDefault(found => found != null);
    }

    public class SelectionChangedEventArgs : RoutedEventArgs { }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>
    /// Shows its items as covers; raises SelectionChanged whenever the selection changes.
    /// </summary>
    public class RadCoverFlow : Selector
    {
        public event SelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged() => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
    }
}

namespace Telerik.Windows.Controls.Input
{
    /// <summary>
    /// A drop-down list; raises SelectionChanged whenever the selection changes.
    /// </summary>
    public class RadComboBox : Selector
    {
        public event SelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged() => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
    }
}
