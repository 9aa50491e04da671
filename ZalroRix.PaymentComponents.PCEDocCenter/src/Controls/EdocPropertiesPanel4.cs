/*
 * Holds technical detail labels, such as document id, file counts, account id and raw type codes,
 * all nested inside the grbDebug group box. LoadPanel fills none of them: for a non-null document
 * it hides and removes each label and then the group itself, and it returns false whether or not a
 * document is given. After a load the panel has no child controls left, with AutoSize set to
 * GrowAndShrink.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Controls
{
    /// <summary>
	/// Summary description for eDocPropertiesPanel4.
	/// </summary>
	public class EDocPropertiesPanel4 : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblTextDocumentId;
		private System.Windows.Forms.Label lblTextTechnDocumentType;
		private System.Windows.Forms.Label lblTextTechnFileType;
		private System.Windows.Forms.Label lblTechnDocumentType;
		private System.Windows.Forms.GroupBox grbDebug;
		private System.Windows.Forms.Label lblTechnFileType;
		private System.Windows.Forms.Label lblDocumentId;
		private System.Windows.Forms.Label lblTextFilesForDocument;
		private System.Windows.Forms.Label lblFilesForDocument;
		private System.Windows.Forms.Label lblTextEDocsInPackage;
		private System.Windows.Forms.Label lblTextAccountId;
		private System.Windows.Forms.Label lblAccountId;
		private System.Windows.Forms.Label lblEDocsInPackage;
		
		public EDocPropertiesPanel4()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public bool LoadPanel(EDocDocument eDocDocument, Guid documentId)
		{
			bool retVal = true;
			if (eDocDocument != null)
			{
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                // These labels sit in grbDebug's Controls rather than this control's, so setting
                // Visible to false is what hides them here; removing grbDebug below takes them out
                // of the panel.
                lblDocumentId.Visible = false;
                Controls.Remove(lblDocumentId);
                lblTextDocumentId.Visible = false;
                Controls.Remove(lblTextDocumentId);

                lblFilesForDocument.Visible = false;
                Controls.Remove(lblFilesForDocument);
                lblTextFilesForDocument.Visible = false;
                Controls.Remove(lblTextFilesForDocument);

                lblEDocsInPackage.Visible = false;
                Controls.Remove(lblEDocsInPackage);
                lblTextEDocsInPackage.Visible = false;
                Controls.Remove(lblTextEDocsInPackage);

                lblAccountId.Visible = false;
                Controls.Remove(lblAccountId);
                lblTextAccountId.Visible = false;
                Controls.Remove(lblTextAccountId);

                lblAccountId.Visible = false;
                Controls.Remove(lblAccountId);
                lblTextAccountId.Visible = false;
                Controls.Remove(lblTextAccountId);

                lblTechnDocumentType.Visible = false;
                Controls.Remove(lblTechnDocumentType);
                lblTextTechnDocumentType.Visible = false;
                Controls.Remove(lblTextTechnDocumentType);

                lblTechnFileType.Visible = false;
                Controls.Remove(lblTechnFileType);
                lblTextTechnFileType.Visible = false;
                Controls.Remove(lblTextTechnFileType);

                // Removing the group box detaches it together with all its child labels, leaving
                // this control with no children so auto-size can shrink it.
                grbDebug.Visible = false;
                Controls.Remove(grbDebug);

                retVal = false;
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

        /// <summary>
        /// Creates the labels, adds all of them to grbDebug and adds only grbDebug to this control.
        /// grbDebug's layout is suspended and resumed around this so its children are placed in one
        /// pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDocPropertiesPanel4));
            this.lblTextDocumentId = new System.Windows.Forms.Label();
            this.lblTextTechnDocumentType = new System.Windows.Forms.Label();
            this.lblTextTechnFileType = new System.Windows.Forms.Label();
            this.lblTechnDocumentType = new System.Windows.Forms.Label();
            this.grbDebug = new System.Windows.Forms.GroupBox();
            this.lblTechnFileType = new System.Windows.Forms.Label();
            this.lblDocumentId = new System.Windows.Forms.Label();
            this.lblTextFilesForDocument = new System.Windows.Forms.Label();
            this.lblFilesForDocument = new System.Windows.Forms.Label();
            this.lblTextEDocsInPackage = new System.Windows.Forms.Label();
            this.lblTextAccountId = new System.Windows.Forms.Label();
            this.lblAccountId = new System.Windows.Forms.Label();
            this.lblEDocsInPackage = new System.Windows.Forms.Label();
            this.grbDebug.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTextDocumentId
            // 
            resources.ApplyResources(this.lblTextDocumentId, "lblTextDocumentId");
            this.lblTextDocumentId.Name = "lblTextDocumentId";
            // 
            // lblTextTechnDocumentType
            // 
            resources.ApplyResources(this.lblTextTechnDocumentType, "lblTextTechnDocumentType");
            this.lblTextTechnDocumentType.Name = "lblTextTechnDocumentType";
            // 
            // lblTextTechnFileType
            // 
            resources.ApplyResources(this.lblTextTechnFileType, "lblTextTechnFileType");
            this.lblTextTechnFileType.Name = "lblTextTechnFileType";
            // 
            // lblTechnDocumentType
            // 
            resources.ApplyResources(this.lblTechnDocumentType, "lblTechnDocumentType");
            this.lblTechnDocumentType.Name = "lblTechnDocumentType";
            // 
            // grbDebug
            // 
            this.grbDebug.Controls.Add(this.lblTextDocumentId);
            this.grbDebug.Controls.Add(this.lblTextTechnDocumentType);
            this.grbDebug.Controls.Add(this.lblTextTechnFileType);
            this.grbDebug.Controls.Add(this.lblTechnFileType);
            this.grbDebug.Controls.Add(this.lblTechnDocumentType);
            this.grbDebug.Controls.Add(this.lblDocumentId);
            this.grbDebug.Controls.Add(this.lblTextFilesForDocument);
            this.grbDebug.Controls.Add(this.lblFilesForDocument);
            this.grbDebug.Controls.Add(this.lblTextEDocsInPackage);
            this.grbDebug.Controls.Add(this.lblTextAccountId);
            this.grbDebug.Controls.Add(this.lblAccountId);
            this.grbDebug.Controls.Add(this.lblEDocsInPackage);
            resources.ApplyResources(this.grbDebug, "grbDebug");
            this.grbDebug.Name = "grbDebug";
            this.grbDebug.TabStop = false;
            // 
            // lblTechnFileType
            // 
            resources.ApplyResources(this.lblTechnFileType, "lblTechnFileType");
            this.lblTechnFileType.Name = "lblTechnFileType";
            // 
            // lblDocumentId
            // 
            resources.ApplyResources(this.lblDocumentId, "lblDocumentId");
            this.lblDocumentId.Name = "lblDocumentId";
            // 
            // lblTextFilesForDocument
            // 
            resources.ApplyResources(this.lblTextFilesForDocument, "lblTextFilesForDocument");
            this.lblTextFilesForDocument.Name = "lblTextFilesForDocument";
            // 
            // lblFilesForDocument
            // 
            resources.ApplyResources(this.lblFilesForDocument, "lblFilesForDocument");
            this.lblFilesForDocument.Name = "lblFilesForDocument";
            // 
            // lblTextEDocsInPackage
            // 
            resources.ApplyResources(this.lblTextEDocsInPackage, "lblTextEDocsInPackage");
            this.lblTextEDocsInPackage.Name = "lblTextEDocsInPackage";
            // 
            // lblTextAccountId
            // 
            resources.ApplyResources(this.lblTextAccountId, "lblTextAccountId");
            this.lblTextAccountId.Name = "lblTextAccountId";
            // 
            // lblAccountId
            // 
            resources.ApplyResources(this.lblAccountId, "lblAccountId");
            this.lblAccountId.Name = "lblAccountId";
            // 
            // lblEDocsInPackage
            // 
            resources.ApplyResources(this.lblEDocsInPackage, "lblEDocsInPackage");
            this.lblEDocsInPackage.Name = "lblEDocsInPackage";
            // 
            // EDocPropertiesPanel4
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grbDebug);
            this.Name = "EDocPropertiesPanel4";
            this.grbDebug.ResumeLayout(false);
            this.grbDebug.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
