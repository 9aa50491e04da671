/*
 * Owner-draws a drop-down-list combo whose items are DataRowView rows with AccountId, Type and
 * Account columns. In the open list, a row with an empty AccountId is drawn in italics, and if its
 * Type is 1 it also gets a line under it. The text is always the Account column. Closing the
 * drop-down on such a Type-1 row shows a message box.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Controls
{
  public class DataGridViewAccountComboEditingControl : DataGridViewComboBoxEditingControl
  {
    const int fixedAlignColumnSize = 100;
    const int lineWidth = 1;

    public DataGridViewAccountComboCell ownerCell;

    public DataGridViewAccountComboEditingControl()
      : base()
    {
      DrawMode = DrawMode.OwnerDrawFixed;
      DropDownStyle = ComboBoxStyle.DropDownList;
    }

    protected override void OnDropDownClosed(System.EventArgs e)
    {
      base.OnDropDownClosed(e);
      
      // A selected item that is not a DataRowView makes this cast throw, while no selection gives
      // null.
      DataRowView row = (DataRowView)SelectedItem;

      if (row == null)
      {
        return;
      }

      // The (int) unboxing throws unless Type is stored as an int.
      if (row["AccountId"].ToGuid() == System.Guid.Empty && (int)row["Type"] == 1)
      {
        MessageBox.Show("Action");
      }
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      // Index is -1 when there is no item to draw.
      if (e.Index < 0)
      {
        return;
      }

      DataRowView itemRow = Items[e.Index] as DataRowView;
      
      if (itemRow == null)
      {
        return;
      }

      DataRow row = itemRow.Row;

      e.DrawBackground();
      e.DrawFocusRectangle();

      using (Brush br = new SolidBrush(e.ForeColor))
      {
        Rectangle cBounds = e.Bounds;
        using (StringFormat format = new StringFormat())
        {
          format.LineAlignment = StringAlignment.Center;
          format.Alignment = StringAlignment.Near;

          Font printFont = Font;
          Rectangle textRect = e.Bounds;

          // ComboBoxEdit is set while drawing the closed box's edit area, so italics and the line
          // appear only in the open list.
          if (((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit) && (row["AccountId"].ToGuid() == System.Guid.Empty))
          {
            printFont = new Font(printFont, FontStyle.Italic);

            if ((int)row["Type"] == 1)
            {
              // The line runs across the full item width, one pixel above its bottom edge.
              e.Graphics.DrawLine(new Pen((new SolidBrush(SystemColors.WindowText)),lineWidth), new Point(textRect.Left, textRect.Bottom - 1), new Point(textRect.Right, textRect.Bottom-1));
            }
          }

          e.Graphics.DrawString(row["Account"].ToString(), printFont, br, textRect, format); ;
        }
      }

    }

  }
}
