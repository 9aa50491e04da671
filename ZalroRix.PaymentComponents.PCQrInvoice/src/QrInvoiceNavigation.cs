using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCQrInvoice
{
    /// <summary>
    /// Navigation panel of the QR invoices pane: its one entry, the invoice list, and the commands to make one.
    /// </summary>
    [ToolboxItem(false)]
    public class QrInvoiceNavigation : UserControl
    {
        private readonly QrInvoiceView view;
        private readonly TreeView treeView;

        public QrInvoiceNavigation(QrInvoiceView view)
        {
            this.view = view;
            var imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            imageList.Images.Add(Images.Icon_QR_Code_16x16);
            treeView = new TreeView { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, HideSelection = false, ItemHeight = 20, ImageList = imageList, ShowRootLines = false };
            treeView.Nodes.Add(new TreeNode(Strings.QrPanelListTitle) { Name = "NodeInvoices", ToolTipText = Strings.QrPaneToolTip });
            treeView.NodeMouseClick += (s, e) => this.view.RefreshList();
            BackColor = SystemColors.Window;
            Controls.Add(treeView);
            Load += (s, e) => treeView.SelectedNode = treeView.Nodes[0];
        }
    }
}
