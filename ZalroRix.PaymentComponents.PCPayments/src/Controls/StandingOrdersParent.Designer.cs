namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    partial class StandingOrdersParent
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ImageList imageList1;
        protected System.Windows.Forms.ImageList imageList2;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PendentAndArchivListParent));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "idi_orange.png");
            this.imageList1.Images.SetKeyName(1, "idi_red.png");
            this.imageList1.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList1.Images.SetKeyName(3, "idi_utrag.ico");
            this.imageList1.Images.SetKeyName(4, "earth.png");
            this.imageList1.Images.SetKeyName(5, "schweiz.png");
            this.imageList1.Images.SetKeyName(6, "post16.png");
            this.imageList1.Images.SetKeyName(7, "GIP.png");
            this.imageList1.Images.SetKeyName(8, "BGI.png");
            this.imageList1.Images.SetKeyName(9, "PCA.png");
            this.imageList1.Images.SetKeyName(10, "ZA.png");
            this.imageList1.Images.SetKeyName(11, "wir.png");
            this.imageList1.Images.SetKeyName(12, "wird.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "idi_orange_32x32.png");
            this.imageList2.Images.SetKeyName(1, "idi_red_32x32.png");
            this.imageList2.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList2.Images.SetKeyName(3, "utrag2.ico");
            this.imageList2.Images.SetKeyName(4, "earth_32x32.png");
            this.imageList2.Images.SetKeyName(5, "schweiz_32x32.png");
            this.imageList2.Images.SetKeyName(6, "PGI_32x32.png");
            this.imageList2.Images.SetKeyName(7, "GIP_32x32.png");
            this.imageList2.Images.SetKeyName(8, "BGI_32x32.png");
            this.imageList2.Images.SetKeyName(9, "PCA_32x32.png");
            this.imageList2.Images.SetKeyName(10, "ZA32.png");
            this.imageList2.Images.SetKeyName(11, "wir32.ico");
            this.imageList2.Images.SetKeyName(12, "wird32.ico");
            // 
            // StandingOrdersParent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StandingOrdersParent";
            this.ResumeLayout(false);
        }
    }
}
