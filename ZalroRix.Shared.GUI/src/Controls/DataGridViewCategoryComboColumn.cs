/*
 * Combo box column whose cells are created from a DataGridViewCategoryComboCell template.
 */
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
  public class DataGridViewCategoryComboColumn : DataGridViewComboBoxColumn
  {
    public DataGridViewCategoryComboColumn() : base()
    {
      CellTemplate = new DataGridViewCategoryComboCell();
    }
  }
}
