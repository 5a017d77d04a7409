/*
 * Labels tree view items with their positions. When a drag ends, the first dragged item's header
 * shows an index worked out from where it was dropped; a button click rewrites every item's
 * header, at every depth, with the item's own index.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace UpdatingTreeViewItemIndex
{
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }

        private void RadTreeView_DragEnded(object sender, RadTreeViewDragEndedEventArgs e)
        {
            int index;
            // Only the first dragged item is relabeled, even when several are dragged.
            RadTreeViewItem ItemMoved = e.DraggedItems[0] as RadTreeViewItem;

            // Without a target item no index is computed and the header stays unchanged.
            if (e.TargetDropItem == null)
                return;

            if (ItemMoved == e.TargetDropItem)
            {
                index = e.TargetDropItem.Index;
            }
            else
            {
                switch (e.DropPosition)
                {
                    case DropPosition.After:
                        // For example, a target at index 2 gives 3.
                        index = e.TargetDropItem.Index + 1;
                        break;
                    case DropPosition.Before:
                        // The event comes after the move, so the item now stands just ahead of the target.
                        index = e.TargetDropItem.Index - 1;
                        break;
                    case DropPosition.Inside:
                        // Inside drops look the item up among the target's children, where the move put it.
                        index = e.TargetDropItem.Items.IndexOf(ItemMoved);
                        break;
                    default:
                        // Any other drop position labels the item "[ -1 ]".
                        index = -1;
                        break;
                }
            }

            // An index of 3 shows as "[ 3 ]".
            ItemMoved.Header = string.Format("[ {0} ]", index);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Update();
        }

        private void Update()
        {
            // Only top-level items are visited here; the overload recurses through their children.
            foreach (RadTreeViewItem item in this.RadTreeView1.Items)
                Update(item);
        }

        private void Update(RadTreeViewItem item)
        {
            // The header holds the plain integer, not the bracketed text used after a drag.
            item.Header = item.Index;

            foreach (RadTreeViewItem childItem in item.Items)
                Update(childItem);
        }
    }
}
