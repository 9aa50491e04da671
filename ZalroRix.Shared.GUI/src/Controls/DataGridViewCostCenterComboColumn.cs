/*
 * Combo box column whose cells are created from a DataGridViewCostCenterComboCell template.
 */
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
  public class DataGridViewCostCenterComboColumn : DataGridViewComboBoxColumn
  {
    public DataGridViewCostCenterComboColumn() : base()
    {
      CellTemplate = new DataGridViewCostCenterComboCell();
    }
  }
}
