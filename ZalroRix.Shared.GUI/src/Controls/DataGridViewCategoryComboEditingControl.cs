/*
 * Owner-draws a drop-down-list combo of DataRowView rows with Type and Category columns. A
 * negative Type marks a heading: -3 is drawn bold, and -4 bold and underlined. In the open list,
 * -3 rows are indented 10 px and positive-Type rows 20 px. Selection skips heading rows, and each
 * change is passed to ownerCell through CommitValue.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Controls
{
  public class DataGridViewCategoryComboEditingControl : DataGridViewComboBoxEditingControl
  {
    const int fixedAlignColumnSize = 100;
    const int lineWidth = 1;

    public DataGridViewCategoryComboCell ownerCell;

    /// <summary>
    /// Starting at -1 makes the first selection count as a move down.
    /// </summary>
    private int lastIndex = -1;

    public DataGridViewCategoryComboEditingControl()
      : base()
    {
      DrawMode = DrawMode.OwnerDrawFixed;
      DropDownStyle = ComboBoxStyle.DropDownList;
    }

    /// <summary>
    /// A negative Type marks a heading that cannot stay selected, so selection steps one further in
    /// the direction of travel. Setting SelectedIndex re-enters this method, so consecutive
    /// headings are all skipped. lastIndex records the index of every change.
    /// </summary>
    protected override void OnSelectedIndexChanged(System.EventArgs e)
    {
      base.OnSelectedIndexChanged(e);
      
      if (SelectedIndex < 0)
      {
        return;
      }

      DataRowView itemRow = SelectedItem as DataRowView;

      if (itemRow == null)
      {
        return;
      }

      DataRow row = itemRow.Row;

      int type = 0;

      // A Type that does not parse, such as an empty value, leaves type at 0, which is neither
      // skipped nor indented.
      int.TryParse(row["Type"].ToString(), out type);

      int current = SelectedIndex;
      bool down = lastIndex < current;
      lastIndex = current;

      // With items [0 heading, 1 item, 2 item], moving from 1 to 0 is not "down", so the selection
      // becomes -1. The nested call then returns early and leaves nothing selected. A heading in
      // the last slot sends the selection back one.
      if (type < 0)
      {
        if (down && current + 1 < Items.Count)
        {
          SelectedIndex = current + 1;
        }
        else
        {
          SelectedIndex = current - 1;
        }
      }

      // After a skip, the nested call has already run CommitValue for the replacement item, and
      // this call runs it again on the same selection.
      if (ownerCell != null)
      {
        ownerCell.CommitValue();
      }
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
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

          int type = 0;

          int.TryParse(row["Type"].ToString(), out type);

          if (type == -3)
          { // Heading
            printFont = new Font(Font, FontStyle.Bold);
          }

          if (type == -4)
          { // Subheading
            printFont = new Font(Font, FontStyle.Bold | FontStyle.Underline);
          }

          Rectangle textRect = e.Bounds;

          // The edit area of the closed box keeps the full bounds, so only list entries are
          // indented.
          if (
            ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
          )
          {
            if (
              type == -3
            )
            {
              // Both indents shrink the width by 30, while -4 and 0 rows keep the full item
              // bounds.
              textRect = new Rectangle(e.Bounds.Left + 10, e.Bounds.Top, e.Bounds.Width - 30, e.Bounds.Height); 
            }
            else if(type > 0)
            {
              textRect = new Rectangle(e.Bounds.Left + 20, e.Bounds.Top, e.Bounds.Width - 30, e.Bounds.Height); 
            }
          }

          // Tabs are removed from the Category text before it is drawn.
          e.Graphics.DrawString(row["Category"].ToString().Replace("\t", ""), printFont, br, textRect, format); ;
        }
      }

    }
  }

}
