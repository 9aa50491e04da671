using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// ListView whose items can be dragged to another position (AllowItemDrag); while dragging, a
    /// line shows where the item will go. ItemDrag can veto a drag, ItemDrop the drop.
    /// </summary>
    public class ListViewWithInsertionGuide : ListView
    {
        public new event EventHandler<CancelListViewItemDragEventArgs> ItemDrag;

        public event EventHandler<ListViewItemDragEventArgs> ItemDrop;

        private ListViewItem draggedItem;
        private int insertionIndex = -1;
        private InsertionMode insertionMode;

        [DefaultValue(false)]
        public bool AllowItemDrag { get; set; }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            ListViewItem item = e.Item as ListViewItem;
            if (!AllowItemDrag || item == null)
            {
                return;
            }
            CancelListViewItemDragEventArgs args = new CancelListViewItemDragEventArgs(item);
            ItemDrag?.Invoke(this, args);
            if (args.Cancel)
            {
                return;
            }
            draggedItem = item;
            DoDragDrop(item, DragDropEffects.Move);
            draggedItem = null;
            SetGuide(-1, InsertionMode.Before);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            if (draggedItem == null)
            {
                return;
            }
            drgevent.Effect = DragDropEffects.Move;
            Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
            ListViewItem target = GetItemAt(p.X, p.Y);
            if (target == null)
            {
                SetGuide(Items.Count - 1, InsertionMode.After);
                return;
            }
            Rectangle b = target.Bounds;
            bool after = View == View.List || View == View.SmallIcon || View == View.LargeIcon ? p.X > b.Left + b.Width / 2 : p.Y > b.Top + b.Height / 2;
            SetGuide(target.Index, after ? InsertionMode.After : InsertionMode.Before);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            SetGuide(-1, InsertionMode.Before);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (draggedItem == null || insertionIndex < 0)
            {
                return;
            }
            Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
            ListViewItem dropItem = Items[insertionIndex];
            ListViewItemDragEventArgs args = new ListViewItemDragEventArgs(draggedItem, dropItem, insertionIndex, insertionMode, p.X, p.Y);
            ItemDrop?.Invoke(this, args);
            if (args.Cancel || dropItem == draggedItem)
            {
                return;
            }
            int index = insertionIndex + (insertionMode == InsertionMode.After ? 1 : 0);
            if (draggedItem.Index < index)
            {
                index--;
            }
            ListViewItem item = draggedItem;
            BeginUpdate();
            Items.Remove(item);
            Items.Insert(Math.Max(0, Math.Min(index, Items.Count)), item);
            EndUpdate();
            item.Selected = true;
            item.Focused = true;
        }

        private void SetGuide(int index, InsertionMode mode)
        {
            if (index == insertionIndex && mode == insertionMode)
            {
                return;
            }
            insertionIndex = index;
            insertionMode = mode;
            Invalidate();
            Update();
            if (index >= 0 && index < Items.Count)
            {
                Rectangle b = Items[index].Bounds;
                bool horizontal = View == View.Details || View == View.Tile;
                using (Graphics g = CreateGraphics())
                using (Pen pen = new Pen(SystemColors.HotTrack, 2))
                {
                    if (horizontal)
                    {
                        int y = mode == InsertionMode.After ? b.Bottom : b.Top;
                        g.DrawLine(pen, b.Left, y, b.Right, y);
                    }
                    else
                    {
                        int x = mode == InsertionMode.After ? b.Right : b.Left;
                        g.DrawLine(pen, x, b.Top, x, b.Bottom);
                    }
                }
            }
        }
    }
}
