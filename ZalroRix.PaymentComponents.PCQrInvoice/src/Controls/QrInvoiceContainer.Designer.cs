namespace ZalroRix.PaymentComponents.PCQrInvoice.Controls
{
    partial class QrInvoiceContainer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QrInvoiceContainer));
            this.qrInvoiceListPanel1 = new QrInvoiceListPanel();
            this.SuspendLayout();
            // 
            // qrInvoiceListPanel1
            // 
            resources.ApplyResources(this.qrInvoiceListPanel1, "qrInvoiceListPanel1");
            this.qrInvoiceListPanel1.Name = "qrInvoiceListPanel1";
            // 
            // QrInvoiceContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.qrInvoiceListPanel1);
            this.Name = "QrInvoiceContainer";
            this.ResumeLayout(false);
        }

        public QrInvoiceListPanel qrInvoiceListPanel1;
    }
}
