/*
 * Event data for dragging list view items. The base class carries the dragged item and the Cancel
 * flag a handler can set. The derived class adds the drop target item, the insertion index and
 * mode, and the pointer position.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Classes
{
	public class CancelListViewItemDragEventArgs : CancelEventArgs
	{
		public CancelListViewItemDragEventArgs(ListViewItem item)
		{
			Item = item;
		}
		protected CancelListViewItemDragEventArgs() { }

		public ListViewItem Item { get; protected set; }
	}

	public class ListViewItemDragEventArgs : CancelListViewItemDragEventArgs
	{
		public ListViewItemDragEventArgs(
					ListViewItem sourceItem, ListViewItem dropItem,
					int insertionIndex, InsertionMode insertionMode, int x, int y)
			: this()
		{
			Item = sourceItem;
			DropItem = dropItem;
			X = x;
			Y = y;

			InsertionIndex = insertionIndex;
			InsertionMode = insertionMode;
		}
		/// <summary>
		/// Protected parameterless constructors let subclasses fill the properties through their
		/// protected setters.
		/// </summary>
		protected ListViewItemDragEventArgs() { }

		public ListViewItem DropItem { get; protected set; }

		public int InsertionIndex { get; protected set; }

		public InsertionMode InsertionMode { get; protected set; }

		public int X { get; protected set; }

		public int Y { get; protected set; }
	}
}
