/*
 * Owner-draws a drop-down-list combo of DataRowView rows and shows their CostCenter text. In the
 * open list, a row with an empty CostCenterId is drawn in italics with a line under it. Unlike the
 * account control, no Type check applies.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Controls
{
  public class DataGridViewCostCenterComboEditingControl : DataGridViewComboBoxEditingControl
  {
    const int fixedAlignColumnSize = 100;
    const int lineWidth = 1;

    public DataGridViewCostCenterComboCell ownerCell;

    public DataGridViewCostCenterComboEditingControl()
      : base()
    {
      DrawMode = DrawMode.OwnerDrawFixed;
      DropDownStyle = ComboBoxStyle.DropDownList;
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

          // ComboBoxEdit marks the closed box's edit area, which always keeps the plain font and
          // no line.
          if (((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit) && (row["CostCenterId"].ToGuid() == System.Guid.Empty))
          {
            printFont = new Font(printFont, FontStyle.Italic);

            // The line spans the item width, one pixel above its bottom edge.
            e.Graphics.DrawLine(new Pen((new SolidBrush(SystemColors.WindowText)), lineWidth), new Point(textRect.Left, textRect.Bottom - 1), new Point(textRect.Right, textRect.Bottom-1));
          }

          e.Graphics.DrawString(row["CostCenter"].ToString(), printFont, br, textRect, format); ;
        }
      }

    }

  }
}
