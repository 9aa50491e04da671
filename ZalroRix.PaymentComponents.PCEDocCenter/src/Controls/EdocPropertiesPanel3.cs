/*
 * Shows the package file name for a document, but only when the package name ends in .tar.gz.
 * Otherwise LoadPanel hides and removes the group box and both labels, so nothing is left to
 * display. The return value tells whether the panel has anything to show.
 */
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for eDocPropertiesPanel3.
    /// </summary>
    public class EDocPropertiesPanel3 : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grb3;
        private System.Windows.Forms.Label lblTextPackageFileName;
        private System.Windows.Forms.Label lblPackageFileName;
		
		public EDocPropertiesPanel3()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public bool LoadPanel(EDocDocument eDocDocument, EDocPackage eDocPackage)
		{
			bool retVal = true;
			if (eDocDocument != null)
			{
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                lblTextPackageFileName.Text = String.Empty;
                // The name is upper-cased before the check, so a name ending in .tar.gz in any mix
                // of letter case passes; a given package is expected to have a non-null FileName.
                if (eDocPackage != null && eDocPackage.FileName.ToUpper().EndsWith(".TAR.GZ"))
                {
                    lblTextPackageFileName.Text = eDocPackage.FileName;
                }

                // Reading the label back tells whether the archive branch ran; when it did not,
                // the method returns false even though a document was given.
                if (String.IsNullOrEmpty(lblTextPackageFileName.Text))
                {
                    grb3.Visible = false;
                    Controls.Remove(grb3);
                    lblPackageFileName.Visible = false;
                    Controls.Remove(lblPackageFileName);
                    lblTextPackageFileName.Visible = false;
                    Controls.Remove(lblTextPackageFileName);

                    retVal = false;
				}
			}
			else
			{
				retVal = false;
			}

			return retVal;
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDocPropertiesPanel3));
            this.grb3 = new System.Windows.Forms.GroupBox();
            this.lblTextPackageFileName = new System.Windows.Forms.Label();
            this.lblPackageFileName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // grb3
            // 
            resources.ApplyResources(this.grb3, "grb3");
            this.grb3.Name = "grb3";
            this.grb3.TabStop = false;
            // 
            // lblTextPackageFileName
            // 
            resources.ApplyResources(this.lblTextPackageFileName, "lblTextPackageFileName");
            this.lblTextPackageFileName.Name = "lblTextPackageFileName";
            // 
            // lblPackageFileName
            // 
            resources.ApplyResources(this.lblPackageFileName, "lblPackageFileName");
            this.lblPackageFileName.Name = "lblPackageFileName";
            // 
            // EDocPropertiesPanel3
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grb3);
            this.Controls.Add(this.lblTextPackageFileName);
            this.Controls.Add(this.lblPackageFileName);
            this.Name = "EDocPropertiesPanel3";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
