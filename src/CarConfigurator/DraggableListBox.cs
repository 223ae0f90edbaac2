using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls.DragDrop;

namespace CarConfigurator
{
    /// <summary>
    /// List box that uses RadDragAndDropManager for drag and drop. The selected item is dragged,
    /// and an ApplicationInfo is accepted only if the bound list does not hold it yet.
    /// </summary>
    public class DraggableListBox : ListBox
    {
        /// <summary>
        /// Gets the default border of the list box.
        /// This value is used for restoring the color of the
        /// border after hovering over its children.
        /// </summary>
        private Brush listBoxDefaultBrush;

        /// <summary>
        /// Gets the orange brush.
        /// </summary>
        /// <value>The orange brush.</value>
        private Brush listBoxDragPossible = new SolidColorBrush(Colors.Orange);

        /// <summary>
        /// Initializes a new instance of the <see cref="DraggableListBox"/> class.
        /// </summary>
        public DraggableListBox()
        {
            // The list itself accepts drops, so an item can be dropped on empty space as well as
            // on item containers.
            RadDragAndDropManager.SetAllowDrop(this, true);
            // These subscribe through the routed-event wrappers below, so events raised on the
            // item containers bubble up to these handlers.
            this.DragQuery += this.OnDragQuery;
            this.DragInfo += this.OnDragInfo;
            this.DropQuery += this.OnDropQuery;
            this.DropInfo += this.OnDropInfo;
        }

        /// <summary>
        /// Drag query
        /// </summary>
        public event EventHandler<DragDropQueryEventArgs> DragQuery
        {
            // There is no backing field. Handlers go straight to the manager's routed event on
            // this element, so remove needs the same delegate instance.
            add
            {
                this.AddHandler(RadDragAndDropManager.DragQueryEvent, value);
            }

            remove
            {
                this.RemoveHandler(RadDragAndDropManager.DragQueryEvent, value);
            }
        }

        /// <summary>
        /// Drop query
        /// </summary>
        public event EventHandler<DragDropQueryEventArgs> DropQuery
        {
            add
            {
                this.AddHandler(RadDragAndDropManager.DropQueryEvent, value);
            }

            remove
            {
                this.RemoveHandler(RadDragAndDropManager.DropQueryEvent, value);
            }
        }

        /// <summary>
        /// Drag info
        /// </summary>
        public event EventHandler<DragDropEventArgs> DragInfo
        {
            add
            {
                this.AddHandler(RadDragAndDropManager.DragInfoEvent, value);
            }

            remove
            {
                this.RemoveHandler(RadDragAndDropManager.DragInfoEvent, value);
            }
        }

        /// <summary>
        /// Drop info
        /// </summary>
        public event EventHandler<DragDropEventArgs> DropInfo
        {
            add
            {
                this.AddHandler(RadDragAndDropManager.DropInfoEvent, value);
            }

            remove
            {
                this.RemoveHandler(RadDragAndDropManager.DropInfoEvent, value);
            }
        }

        /// <summary>
        /// Applies the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Stored after the template is applied so OnDropInfo can put the original border back
            // after the orange highlight. Until the first template application this field is null.
            this.listBoxDefaultBrush = this.BorderBrush;
        }

        /// <summary>
        /// Raises the <see cref="E:DragDropQuery"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telerik.Windows.Controls.DragDrop.DragDropQueryEventArgs"/> instance containing the event data.</param>
        protected virtual void OnDragQuery(object sender, DragDropQueryEventArgs e)
        {
            DraggableListBox listBox = sender as DraggableListBox;

            // Every drag query is accepted. Only the DragQuery status below sets up the payload
            // and the cue.
            e.QueryResult = true;
            if (e.Options.Status == DragStatus.DragQuery)
            {
                // No cue is shown at the drag source, only the custom DragCue that follows the
                // pointer.
                e.Options.SourceCueHost = null;
                // The payload is whatever item is selected when the drag starts. If nothing is
                // selected it is null, and OnDropQuery then refuses every drop.
                e.Options.Payload = listBox.SelectedItem;
                ContentControl customDragUI = new ContentControl();
                // The template is looked up only in this control's own Resources. If it is not
                // there, the cue shows the item without a template.
                customDragUI.ContentTemplate = this.Resources["ApplicationDragTemplate"] as DataTemplate;
                customDragUI.Content = listBox.SelectedItem;
                e.Options.DragCue = customDragUI;
            }
        }

        /// <summary>
        /// Prepares the specified element to display the specified item.
        /// </summary>
        /// <param name="element">Element used to display the specified item.</param>
        /// <param name="item">Specified item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // Enable drag & drop operations for the item
            RadDragAndDropManager.SetAllowDrag(element, true);
            RadDragAndDropManager.SetAllowDrop(element, true);

        }

        /// <summary>
        /// Undoes the effects of the PrepareContainerForItemOverride method.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The item.</param>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            // Disable drag & drop operations for the item
            RadDragAndDropManager.SetAllowDrag(element, false);
            // Mirrors PrepareContainerForItemOverride, so a reused container does not keep the
            // drag and drop flags from its previous item.
            RadDragAndDropManager.SetAllowDrop(element, false);

        }

        /// <summary>
        /// Called when [drop info].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telerik.Windows.Controls.DragDrop.DragDropEventArgs"/> instance containing the event data.</param>
        private void OnDropInfo(object sender, DragDropEventArgs e)
        {
            DraggableListBox listBox = sender as DraggableListBox;
            IList<ApplicationInfo> currentAppList = listBox.ItemsSource as IList<ApplicationInfo>;
            ApplicationInfo currentItem = e.Options.Payload as ApplicationInfo;

            // The border is orange only while a drop is possible. Every other status restores the
            // stored default brush.
            if (e.Options.Status == DragStatus.DropPossible)
            {
                listBox.BorderBrush = listBoxDragPossible;
            }
            else
            {
                listBox.BorderBrush = listBoxDefaultBrush;
            }
        }

        /// <summary>
        /// Called when [drop query].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telerik.Windows.Controls.DragDrop.DragDropQueryEventArgs"/> instance containing the event data.</param>
        private void OnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            DraggableListBox listBox = sender as DraggableListBox;
            IList<ApplicationInfo> currentAppList = listBox.ItemsSource as IList<ApplicationInfo>;
            ApplicationInfo currentItem = e.Options.Payload as ApplicationInfo;

            // Drops are refused when the payload is null (nothing was selected, or the item is not
            // an ApplicationInfo) or when the bound list already contains it, so dragging within
            // the same list is always refused. Contains uses ApplicationInfo's own equality.
            e.QueryResult = currentItem != null && !currentAppList.Contains(currentItem);
        }

        /// <summary>
        /// Called when [drag info].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telerik.Windows.Controls.DragDrop.DragDropEventArgs"/> instance containing the event data.</param>
        private void OnDragInfo(object sender, DragDropEventArgs e)
        {
            DraggableListBox listBox = sender as DraggableListBox;
            IList<ApplicationInfo> currentAppList = listBox.ItemsSource as IList<ApplicationInfo>;
            ApplicationInfo currentItem = e.Options.Payload as ApplicationInfo;
        }
    }
}
