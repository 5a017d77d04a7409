// Stand-in for the tree control library that Window1 uses: only the members it calls, built on
// WPF's TreeView and TreeViewItem, with drag and drop that moves items for real.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public enum DropPosition
    {
        Before,
        Inside,
        After
    }

    public class RadTreeViewItem : TreeViewItem
    {
        public int Index
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this).Items.IndexOf(this); }
        }
    }

    public class RadTreeViewDragEndedEventArgs : EventArgs
    {
        public RadTreeViewDragEndedEventArgs(IList<object> draggedItems, RadTreeViewItem targetDropItem, DropPosition dropPosition)
        {
            DraggedItems = draggedItems;
            TargetDropItem = targetDropItem;
            DropPosition = dropPosition;
        }

        public IList<object> DraggedItems { get; }

        public RadTreeViewItem TargetDropItem { get; }

        public DropPosition DropPosition { get; }
    }

    public class RadTreeView : TreeView
    {
        private Point pressedAt;
        private RadTreeViewItem pressedItem;

        public RadTreeView()
        {
            AllowDrop = true;
        }

        public bool IsDragDropEnabled { get; set; }

        public event EventHandler<RadTreeViewDragEndedEventArgs> DragEnded;

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            pressedAt = e.GetPosition(this);
            pressedItem = ItemAt(e.OriginalSource);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            Vector moved = e.GetPosition(this) - pressedAt;
            if (IsDragDropEnabled && pressedItem != null && e.LeftButton == MouseButtonState.Pressed
                && (Math.Abs(moved.X) >= SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(moved.Y) >= SystemParameters.MinimumVerticalDragDistance))
            {
                RadTreeViewItem dragged = pressedItem;
                pressedItem = null;
                DragDrop.DoDragDrop(dragged, dragged, DragDropEffects.Move);
            }
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            RadTreeViewItem dragged = e.Data.GetData(typeof(RadTreeViewItem)) as RadTreeViewItem;
            RadTreeViewItem target = ItemAt(e.OriginalSource);
            if (dragged == null || target == null || (target != dragged && dragged.IsAncestorOf(target)))
                return;

            // The top and bottom quarters of the target's header row drop before and after it.
            FrameworkElement header = (FrameworkElement)target.Template.FindName("PART_Header", target);
            double y = e.GetPosition(header).Y / header.ActualHeight;
            DropPosition position = y < 0.25 ? DropPosition.Before : y > 0.75 ? DropPosition.After : DropPosition.Inside;

            if (target != dragged)
            {
                ItemsControl.ItemsControlFromItemContainer(dragged).Items.Remove(dragged);
                if (position == DropPosition.Inside)
                    target.Items.Add(dragged);
                else
                    ItemsControl.ItemsControlFromItemContainer(target).Items.Insert(
                        target.Index + (position == DropPosition.After ? 1 : 0), dragged);
            }

            DragEnded?.Invoke(this, new RadTreeViewDragEndedEventArgs(new object[] { dragged }, target, position));
        }

        /// <summary>
        /// Only RadTreeViewItem containers are found here, and this stub, unlike the library's
        /// RadTreeView, never generates them for bound data, so only items declared as
        /// RadTreeViewItem can be dragged or dropped on.
        /// </summary>
        private static RadTreeViewItem ItemAt(object source)
        {
            return ItemsControl.ContainerFromElement(null, (DependencyObject)source) as RadTreeViewItem;
        }
    }
}
