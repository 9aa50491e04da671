/*
 * Loads a document by id in read-only mode and, if the document has a package id, loads that
 * package too; the panel itself has no child controls. LoadPanel returns false when no document is
 * found for the id. Otherwise it turns AutoSize off and returns true.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Controls
{
	/// <summary>
	/// Summary description EDocPropertiesPanel5.
	/// </summary>
	public class EDocPropertiesPanel5 : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		
		public EDocPropertiesPanel5()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public bool LoadPanel(Guid documentId)
		{
			bool retVal = true;

		    var eDocDocument = EDocDocument.Load(documentId, DbOpenMode.ReadOnly);
            if (eDocDocument != null && eDocDocument.PackageId.HasValue)
            {
                EDocPackage.Load(eDocDocument.PackageId.Value, DbOpenMode.ReadOnly);
            }

			if (eDocDocument != null)
			{
                // With AutoSize off, the size from the designer resources stays fixed, and the
                // GrowAndShrink mode takes effect only if AutoSize is turned on again.
                AutoSize = false;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDocPropertiesPanel5));
            this.SuspendLayout();
            // 
            // EDocPropertiesPanel5
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EDocPropertiesPanel5";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
