namespace ZalroRix.PaymentComponents.PCQrInvoice.Controls
{
    partial class ContainerParent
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerParent));
            this.SuspendLayout();
            // 
            // ContainerParent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContainerParent";
            this.ResumeLayout(false);
        }
    }
}
