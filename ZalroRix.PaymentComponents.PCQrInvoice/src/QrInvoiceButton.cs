using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace ZalroRix.PaymentComponents.PCQrInvoice
{
    /// <summary>
    /// The QR invoices pane the main program loads (key "QRINVOICE"): its navigation button, the navigation panel
    /// and the view with the invoice list.
    /// </summary>
    public class QrInvoiceButton : IPaymentComponent, IDisposable
    {
        private readonly NavigateBarButton btn;
        private readonly QrInvoiceNavigation ctlNavigation;
        private readonly QrInvoiceView ctlView;

        public event PaymentComponentSignalHandler PaymentComponentSignalHandler;

        public QrInvoiceButton(NavigateBar mainBar)
        {
            btn = new NavigateBarButton(Strings.QrPanelListTitle);
            btn.Key = "QRINVOICE";
            btn.Name = btn.Key;
            btn.Cursor = Cursors.Hand;
            btn.Dock = DockStyle.Bottom;
            btn.IsSelected = false;
            btn.IsShowCaptionDescription = false;
            btn.IsShowCollapseScreenCaption = false;
            btn.Image = Images.Icon_QR_Code_32x32;
            btn.MouseOverImage = Images.Icon_QR_Code_32x32;
            btn.SelectedImage = Images.Icon_QR_Code_32x32;
            btn.ToolTipText = Strings.QrPaneToolTip;

            ctlView = new QrInvoiceView();
            ctlNavigation = new QrInvoiceNavigation(ctlView);
            btn.RelatedControl = ctlNavigation;
        }

        public QrInvoiceView QrInvoiceView { get { return ctlView; } }

        public object GetNavigateButton() { return btn; }
        public string GetCaption() { return btn.Caption; }
        public string GetCaptionDescription() { return btn.CaptionDescription; }
        public string GetMenuCaption() { return btn.Caption; }
        public string GetNavigateButtonKey() { return btn.Key; }
        public string GetNavigateButtonToolTipText() { return btn.ToolTipText; }
        public Bitmap GetNavigateButtonImage() { return (Bitmap)btn.Image; }
        public Bitmap GetNavigateButtonMouseOverImage() { return (Bitmap)btn.MouseOverImage; }
        public Bitmap GetNavigateButtonSelectedImage() { return (Bitmap)btn.SelectedImage; }
        public UserControl GetNavigatePanel() { return ctlNavigation; }
        public UserControl GetViewPanel() { return ctlView; }
        public ToolStrip GetToolStrip() { return ctlView.toolStripQrInvoice; }
        public StatusStrip GetStatusStrip() { return ctlView.statusStripQrInvoice; }
        public int GetMenuStripItemCount() { return ctlView.menuQrInvoice.Items.Count; }

        public ToolStripMenuItem GetMenuStripItem(int index)
        {
            if (index < ctlView.menuQrInvoice.Items.Count)
                return ctlView.menuQrInvoice.Items[index] as ToolStripMenuItem;
            return null;
        }

        public void ReloadComponent() { ctlView.ReloadComponent(); }
        public void PaintComponent() { }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            panel.Controls.Remove(ctlView.toolStripQrInvoice);
            panel.Controls.Remove(ctlView.statusStripQrInvoice);
        }

        public void RestoreMenuItem(ToolStripItem item) { ctlView.menuQrInvoice.Items.Add(item); }
        public void Activate() { }
        public bool ApplicationCloseSignal() { return true; }
        public int ProcessCommand(PaymentComponentCommandType cmd) { return 0; }
        public void Dispose() { PaymentComponentHelper.DefaultDisposePCComponent(this); }

        static QrInvoiceButton() { AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod(); }
    }
}
