using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCQrInvoice.Controls;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCQrInvoice
{
    /// <summary>
    /// View of the QR invoices pane: the invoice list (QrInvoiceContainer) and the menu and tool strip whose
    /// commands (NEW, EDIT, DELETE, DUPLICATE, in each item's Tag) the container carries out.
    /// </summary>
    [ToolboxItem(false)]
    public class QrInvoiceView : UserControl
    {
        public MenuStrip menuQrInvoice;
        public ToolStrip toolStripQrInvoice;
        public StatusStrip statusStripQrInvoice;
        private readonly QrInvoiceContainer qrInvoiceContainer;

        public QrInvoiceView()
        {
            qrInvoiceContainer = new QrInvoiceContainer { Dock = DockStyle.Fill };
            toolStripQrInvoice = new ToolStrip { Name = "toolStripQrInvoice", Dock = DockStyle.Top };
            toolStripQrInvoice.Items.AddRange(new ToolStripItem[] {
                Command(new ToolStripButton(), Strings.CommandNew, "NEW", Images.page_add),
                Command(new ToolStripButton(), Strings.CommandEdit, "EDIT", Images.page_edit),
                Command(new ToolStripButton(), Strings.CommandDelete, "DELETE", Images.page_del),
                Command(new ToolStripButton(), Strings.MenuItemDuplicate, "DUPLICATE", Images.page_copy) });
            toolStripQrInvoice.ItemClicked += (s, e) => HandleCommand(e.ClickedItem);

            var menu = new ToolStripMenuItem(Strings.QrPanelListTitle) { Name = "qrInvoiceMenuToolStripMenuItem" };
            menu.DropDownItems.AddRange(new ToolStripItem[] {
                Command(new ToolStripMenuItem(), Strings.CommandNew, "NEW", Images.page_add),
                Command(new ToolStripMenuItem(), Strings.CommandEdit, "EDIT", Images.page_edit),
                Command(new ToolStripMenuItem(), Strings.CommandDelete, "DELETE", Images.page_del),
                Command(new ToolStripMenuItem(), Strings.MenuItemDuplicate, "DUPLICATE", Images.page_copy) });
            menu.DropDownItemClicked += (s, e) => HandleCommand(e.ClickedItem);
            menuQrInvoice = new MenuStrip { Name = "menuQrInvoice", Visible = false };
            menuQrInvoice.Items.Add(menu);

            statusStripQrInvoice = new StatusStrip { Name = "statusStripQrInvoice" };

            Controls.Add(qrInvoiceContainer);
            Controls.Add(toolStripQrInvoice);
            Controls.Add(menuQrInvoice);
            Controls.Add(statusStripQrInvoice);
        }

        private static ToolStripItem Command(ToolStripItem item, string text, string command, System.Drawing.Image image)
        {
            item.Text = text;
            item.Tag = command;
            item.Name = command;
            item.Image = image;
            return item;
        }

        private void HandleCommand(ToolStripItem item)
        {
            if (item.Tag != null)
                qrInvoiceContainer.HandleCommand(item.Tag.ToString());
        }

        public void HandleCommand(string command)
        {
            qrInvoiceContainer.HandleCommand(command);
        }

        public void RefreshList()
        {
            qrInvoiceContainer.RefreshList();
        }

        public void ReloadComponent()
        {
            if (UserContext.Instance.CurrentMandatorAvailable)
                qrInvoiceContainer.RefreshList();
        }
    }
}
