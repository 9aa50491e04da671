using System.Drawing;
using Telerik.WinControls.UI;

namespace ZalroRix.PaymentComponents.PCHousehold.Controls
{
    partial class LiquidityView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiquidityView));
            this.radChartView1 = new Telerik.WinControls.UI.RadChartView();
            ((System.ComponentModel.ISupportInitialize)(this.radChartView1)).BeginInit();
            this.SuspendLayout();
            // 
            // radChartView1
            // 
            this.radChartView1.AreaDesign = new Telerik.WinControls.UI.CartesianArea();
            resources.ApplyResources(this.radChartView1, "radChartView1");
            this.radChartView1.Name = "radChartView1";
            this.radChartView1.RootElement.AccessibleDescription = resources.GetString("radChartView1.RootElement.AccessibleDescription");
            this.radChartView1.RootElement.AccessibleName = resources.GetString("radChartView1.RootElement.AccessibleName");
            this.radChartView1.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("radChartView1.RootElement.Alignment")));
            this.radChartView1.RootElement.AngleTransform = ((float)(resources.GetObject("radChartView1.RootElement.AngleTransform")));
            this.radChartView1.RootElement.FlipText = ((bool)(resources.GetObject("radChartView1.RootElement.FlipText")));
            this.radChartView1.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("radChartView1.RootElement.Margin")));
            this.radChartView1.RootElement.Text = resources.GetString("radChartView1.RootElement.Text");
            this.radChartView1.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("radChartView1.RootElement.TextOrientation")));
            this.radChartView1.ShowGrid = false;
            // 
            // LiquidityView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radChartView1);
            this.Name = "LiquidityView";
            this.SizeChanged += new System.EventHandler(this.LiquidityGraph_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.radChartView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadChartView radChartView1;
    }
}
