/*
 * Combo box column whose cells are created from a DataGridViewAccountComboCell template.
 */
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
  public class DataGridViewAccountComboColumn : DataGridViewComboBoxColumn
  {
    public DataGridViewAccountComboColumn() : base()
    {
      CellTemplate = new DataGridViewAccountComboCell();
    }
  }
}
