using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public partial class ObjectListView
    {
        private ContextMenuStrip headerMenu;

        /// <summary>
        /// A right click on the column headers offers the column chooser (DlgSelectColumns) for the
        /// columns recorded by InitializeColumns.
        /// </summary>
        private void HandleHeaderContextMenu(IntPtr lParam)
        {
            if (View != View.Details || InitialConfiguration.Count == 0)
            {
                return;
            }
            long packed = lParam.ToInt64();
            if (packed == -1)
            {
                return;
            }
            Point screen = new Point((short)(packed & 0xFFFF), (short)((packed >> 16) & 0xFFFF));
            Point client = PointToClient(screen);
            int headerBottom = Items.Count > 0 && TopItem != null ? TopItem.Bounds.Top : Font.Height + 8;
            if (client.Y < 0 || client.Y >= headerBottom)
            {
                return;
            }
            if (headerMenu == null)
            {
                headerMenu = new ContextMenuStrip();
                headerMenu.Items.Add(Strings.ConfigureColumns, null, (s, e) => ChooseColumns());
            }
            headerMenu.Show(this, client);
        }

        /// <summary>
        /// The list's own context menu ends with the column chooser, after a separator named
        /// ColumnResetSeparator that the lists show or hide with the entries above it.
        /// </summary>
        private void AddColumnChooserToContextMenu()
        {
            if (ContextMenuStrip == null || ContextMenuStrip.Items.ContainsKey("ColumnResetSeparator"))
            {
                return;
            }
            ContextMenuStrip.Items.Add(new ToolStripSeparator { Name = "ColumnResetSeparator" });
            ContextMenuStrip.Items.Add(Strings.ConfigureColumns, null, (s, e) => ChooseColumns());
        }

        /// <summary>Shows the column chooser; a changed choice rebuilds the columns and asks for a refill.</summary>
        public void ChooseColumns()
        {
            using (DlgSelectColumns dlg = new DlgSelectColumns(InitialConfiguration, Columns))
            {
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK && dlg.IsChanged)
                {
                    RaisePopulateListView();
                    BuildList(true);
                }
            }
        }
    }
}
