// Stand-in for the control library's routed events (Telerik.Windows) and its drag-drop manager
// (Telerik.Windows.Controls.DragDrop): a small working replacement, written from the app's callers.
using System;
using System.Windows;

namespace Telerik.Windows
{
    public class RoutedEvent { }

    public static class RoutedEventExtensions
    {
        public static void AddHandler(this UIElement element, RoutedEvent routedEvent, Delegate handler)
        {
            element.Attached.TryGetValue(routedEvent, out object handlers);
            element.Attached[routedEvent] = Delegate.Combine((Delegate)handlers, handler);
        }

        public static void RemoveHandler(this UIElement element, RoutedEvent routedEvent, Delegate handler)
        {
            element.Attached.TryGetValue(routedEvent, out object handlers);
            element.Attached[routedEvent] = Delegate.Remove((Delegate)handlers, handler);
        }

        // Calls the handlers on the element, then on each parent; the sender is the element that holds them.
        internal static void RaiseEvent(this UIElement element, RoutedEvent routedEvent, RoutedEventArgs args)
        {
            for (; element != null; element = element.Parent)
                if (element.Attached.TryGetValue(routedEvent, out object handlers)) ((Delegate)handlers)?.DynamicInvoke(element, args);
        }
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragStatus { DragQuery, DragCancel, DropDestinationQuery, DropPossible, DropComplete }

    public class DragDropOptions
    {
        internal UIElement Source;
        internal UIElement Destination;

        public DragStatus Status { get; internal set; }
        public object Payload { get; set; }
        public object DragCue { get; set; }
        public object SourceCueHost { get; set; }
    }

    public class DragDropEventArgs : RoutedEventArgs
    {
        public DragDropEventArgs(DragDropOptions options)
        {
            Options = options;
        }

        public DragDropOptions Options { get; }
    }

    public class DragDropQueryEventArgs : DragDropEventArgs
    {
        public DragDropQueryEventArgs(DragDropOptions options) : base(options) { }

        public bool QueryResult { get; set; }
    }

    /// <summary>
    /// Drags from elements that allow it onto elements that allow drops. The host delivers the user's drag
    /// through StartDrag, DragOver, Drop and CancelDrag.
    /// </summary>
    public static class RadDragAndDropManager
    {
        public static readonly RoutedEvent DragQueryEvent = new RoutedEvent();
        public static readonly RoutedEvent DragInfoEvent = new RoutedEvent();
        public static readonly RoutedEvent DropQueryEvent = new RoutedEvent();
        public static readonly RoutedEvent DropInfoEvent = new RoutedEvent();

        private static DragDropOptions drag;

        public static void SetAllowDrag(DependencyObject element, bool value) => element.Attached["AllowDrag"] = value;

        public static void SetAllowDrop(DependencyObject element, bool value) => element.Attached["AllowDrop"] = value;

        /// <summary>
        /// A drag from the element, or the nearest one above it that allows dragging; it goes on only if
        /// the DragQuery says yes.
        /// </summary>
        public static void StartDrag(UIElement element)
        {
            DragDropOptions options = new DragDropOptions { Status = DragStatus.DragQuery, Source = Allowing(element, "AllowDrag") };
            drag = options.Source != null && Query(options.Source, DragQueryEvent, options) ? options : null;
        }

        /// <summary>
        /// The drag moves over the element: the nearest one at or above it that allows drops is asked,
        /// and told that a drop is possible if it said yes.
        /// </summary>
        public static void DragOver(UIElement element)
        {
            if (drag == null) return;
            drag.Status = DragStatus.DropDestinationQuery;
            drag.Destination = Allowing(element, "AllowDrop");
            if (drag.Destination == null || !Query(drag.Destination, DropQueryEvent, drag)) drag.Destination = null;
            else Raise(drag.Destination, DropInfoEvent, DragStatus.DropPossible);
        }

        /// <summary>
        /// A release: a drop where one is possible, a cancel elsewhere.
        /// </summary>
        public static void Drop()
        {
            if (drag?.Destination == null) CancelDrag();
            else Raise(drag.Destination, DropInfoEvent, DragStatus.DropComplete);
            drag = null;
        }

        public static void CancelDrag()
        {
            if (drag != null) Raise(drag.Source, DragInfoEvent, DragStatus.DragCancel);
            drag = null;
        }

        private static bool Query(UIElement element, RoutedEvent routedEvent, DragDropOptions options)
        {
            DragDropQueryEventArgs args = new DragDropQueryEventArgs(options);
            element.RaiseEvent(routedEvent, args);
            return args.QueryResult;
        }

        private static void Raise(UIElement element, RoutedEvent routedEvent, DragStatus status)
        {
            drag.Status = status;
            element.RaiseEvent(routedEvent, new DragDropEventArgs(drag));
        }

        private static UIElement Allowing(UIElement element, string flag)
        {
            while (element != null && !(element.Attached.TryGetValue(flag, out object allowed) && (bool)allowed)) element = element.Parent;
            return element;
        }
    }
}
