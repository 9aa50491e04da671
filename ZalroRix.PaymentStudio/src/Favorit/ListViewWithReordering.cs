using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZalroRix.PaymentStudio.Favorit
{
	/// <summary>
	/// This listview adds drag and drop reordering of its items
	/// </summary>
	public class ListViewWithReordering : ListView
	{
		/// <summary>
		/// OnItemDrag
		/// </summary>
		/// <param name="e"></param>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);

			// The drag data is the selected-items collection itself; OnDragEnter recognises it by
			// that type's full name.
			DoDragDrop(this.SelectedItems, DragDropEffects.Move);
		}

		/// <summary>
		/// OnDragEnter
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);

			for (int i = 0; i <= drgevent.Data.GetFormats().Length - 1; i++)
			{
				// Only drags that carry this collection type get the Move effect. Other data
				// leaves the effect unchanged, so it cannot be dropped.
				if (drgevent.Data.GetFormats()[i].Equals("System.Windows.Forms.ListView+SelectedListViewItemCollection"))
				{
					drgevent.Effect = DragDropEffects.Move;
				}
			}
		}

		/// <summary>
		/// OnDragDrop
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			// Make sure there are items to drop
			if (this.SelectedItems.Count == 0)
			{
				return;
			}

			// Return if there is no item at the drop point
			Point cp = this.PointToClient(new Point(drgevent.X, drgevent.Y));
			ListViewItem dragToItem = this.GetItemAt(cp.X, cp.Y);
			if (dragToItem == null)
			{
				return;
			}
			// Obtain the index of the item at the mouse pointer
			int dropIndex = dragToItem.Index;

			// Create array of selected items
			ListViewItem[] sel = new ListViewItem[this.SelectedItems.Count];
			for (int i = 0; i <= this.SelectedItems.Count - 1; i++)
			{
				sel[i] = this.SelectedItems[i];
			}
			for (int i = 0; i < sel.GetLength(0); i++)
			{
				// Obtain the item to be dragged
				ListViewItem dragItem = sel[i];

				// Start from the index of the drop target
				int itemIndex = dropIndex;

				// Avoid stupid repositioning
				if (itemIndex == dragItem.Index)
				{
					// Dropping onto one of the dragged items ends the whole drop, and later
					// selected items stay where they are.
					return;
				}

				// Move the item
				if (dragItem.Index < itemIndex)
				{
					// Moving down inserts one past the target, because removing the original then
					// shifts the copy back. For example, moving item 1 onto item 3 inserts at 4,
					// and it ends at 3.
					itemIndex++;
				}
				else
				{
					itemIndex = dropIndex + i;
				}
				// The clone is inserted before the original is removed, so the indexes computed
				// above still refer to the list before removal.
				ListViewItem insertItem = (ListViewItem)dragItem.Clone();
				this.Items.Insert(itemIndex, insertItem);
				this.Items.Remove(dragItem);
			}
		}
	}
}
