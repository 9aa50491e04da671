/*
 * Fills a properties panel of labels for one document and its optional package: main file name,
 * bank name, document type, format, creation date, and download and import times. LoadPanel does
 * all the filling and uses GetDateTime to turn nullable dates into display text. GetDateTime
 * leaves a label blank when the date is missing or is a sentinel value. InitializeComponent must
 * run first, as the constructor does, because LoadPanel writes into the labels it creates.
 */
using System;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Controls
{
    /// <summary>
	/// Summary description for eDocPropertiesPanel1.
	/// </summary>
	public class EDocPropertiesPanel1 : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblTextEDocFileName;
		private System.Windows.Forms.GroupBox grb2;
		private System.Windows.Forms.GroupBox grb1;
		private System.Windows.Forms.Label lblTextDateTimeImport;
		private System.Windows.Forms.Label lblDateTimeImport;
		private System.Windows.Forms.Label lblTextDateTimeDownload;
		private System.Windows.Forms.Label lblDateTimeDownload;
		private System.Windows.Forms.Label lblTextDateCreation;
		private System.Windows.Forms.Label lblDateCreation;
		private System.Windows.Forms.Label lblTextFormat;
		private System.Windows.Forms.Label lblFormat;
		private System.Windows.Forms.Label lblTextDocumentType;
		private System.Windows.Forms.Label lblDocumentType;
		private System.Windows.Forms.Label lblEDocFileName;
		private System.Windows.Forms.Label lblBank;
		private System.Windows.Forms.Label lblTextBank;
		
		public EDocPropertiesPanel1()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Returns false and changes nothing when eDocDocument is null; otherwise it fills the
		/// value labels and returns true. The main file is looked up by documentId, not taken from
		/// eDocDocument, and an unknown id leaves the file name blank.
		/// </summary>
		public bool LoadPanel(EDocDocument eDocDocument, EDocPackage eDocPackage, Guid documentId)
		{
			bool retVal = true;

			if (eDocDocument != null)
			{
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                EDocFile eDocFile = EDocFile.GetMainFileFromDocumentId(documentId);
				if (eDocFile != null)
				{
				    lblTextEDocFileName.Text = eDocFile.FileName;
				}
				else
				{
					lblTextEDocFileName.Text = String.Empty;
				}

				// Bank data comes only from the package, so without a package the bank labels keep
				// whatever text the designer resources gave them.
				if (eDocPackage != null)
				{
					ValnerelFinancialBusinessFunctions fbf = new ValnerelFinancialBusinessFunctions();
					string bankName = Shared.Core.BankClearing.Instance.GetBankName(eDocPackage.ValnerelClearingNo, true);
					if (!String.IsNullOrEmpty(bankName))
					{
						lblTextBank.Text = bankName;
					}
					else
					{
						// An empty bank name removes both the caption and the value label, so the
						// auto-sized panel can shrink instead of showing a blank row.
						lblTextBank.Text = String.Empty;
						Controls.Remove(lblBank);
						Controls.Remove(lblTextBank);
					}
				}

                lblTextDocumentType.Text = EDocDocument.GetDocumentTypeText(eDocDocument.DocumentType);
                lblTextFormat.Text = EDocDocument.GetFileTypeText(eDocDocument.FileType);
                lblTextDateCreation.Text = GetDateTime(eDocDocument.DateTimeCreation, false);

				// Download and import times are package fields, so both labels are blanked when no
				// package is given.
				if (eDocPackage != null)
				{
					lblTextDateTimeDownload.Text = GetDateTime(eDocPackage.DateTimeDownload, true);
				}
				else
				{
					lblTextDateTimeDownload.Text = String.Empty;
				}

				if (eDocPackage != null)
				{
					lblTextDateTimeImport.Text = GetDateTime(eDocPackage.DateTimeImport, true);
				}
				else
				{
					lblTextDateTimeImport.Text = String.Empty;
				}
			}
			else
			{
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Returns an empty string for null, DateTime.MinValue or DateTime.MaxValue, which all
		/// count as no date. Otherwise it returns the current culture's short date and, when
		/// showTime is true, two spaces followed by the short time.
		/// </summary>
		private string GetDateTime(DateTime? dateTime, bool showTime)
		{
			string retVal = String.Empty;
			if (dateTime.HasValue)
			{
				if (dateTime != DateTime.MinValue && dateTime != DateTime.MaxValue)
				{
					if (showTime)
					{
						retVal = String.Format("{0}{1}{2}", dateTime.Value.ToShortDateString(), "  ", dateTime.Value.ToShortTimeString());
					}
					else
					{
						retVal = String.Format("{0}", dateTime.Value.ToShortDateString());
					}
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDocPropertiesPanel1));
            this.lblTextEDocFileName = new System.Windows.Forms.Label();
            this.grb2 = new System.Windows.Forms.GroupBox();
            this.grb1 = new System.Windows.Forms.GroupBox();
            this.lblTextDateTimeImport = new System.Windows.Forms.Label();
            this.lblDateTimeImport = new System.Windows.Forms.Label();
            this.lblTextDateTimeDownload = new System.Windows.Forms.Label();
            this.lblDateTimeDownload = new System.Windows.Forms.Label();
            this.lblTextDateCreation = new System.Windows.Forms.Label();
            this.lblDateCreation = new System.Windows.Forms.Label();
            this.lblTextFormat = new System.Windows.Forms.Label();
            this.lblFormat = new System.Windows.Forms.Label();
            this.lblTextDocumentType = new System.Windows.Forms.Label();
            this.lblDocumentType = new System.Windows.Forms.Label();
            this.lblEDocFileName = new System.Windows.Forms.Label();
            this.lblBank = new System.Windows.Forms.Label();
            this.lblTextBank = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTextEDocFileName
            // 
            resources.ApplyResources(this.lblTextEDocFileName, "lblTextEDocFileName");
            this.lblTextEDocFileName.Name = "lblTextEDocFileName";
            // 
            // grb2
            // 
            resources.ApplyResources(this.grb2, "grb2");
            this.grb2.Name = "grb2";
            this.grb2.TabStop = false;
            // 
            // grb1
            // 
            resources.ApplyResources(this.grb1, "grb1");
            this.grb1.Name = "grb1";
            this.grb1.TabStop = false;
            // 
            // lblTextDateTimeImport
            // 
            resources.ApplyResources(this.lblTextDateTimeImport, "lblTextDateTimeImport");
            this.lblTextDateTimeImport.Name = "lblTextDateTimeImport";
            // 
            // lblDateTimeImport
            // 
            resources.ApplyResources(this.lblDateTimeImport, "lblDateTimeImport");
            this.lblDateTimeImport.Name = "lblDateTimeImport";
            // 
            // lblTextDateTimeDownload
            // 
            resources.ApplyResources(this.lblTextDateTimeDownload, "lblTextDateTimeDownload");
            this.lblTextDateTimeDownload.Name = "lblTextDateTimeDownload";
            // 
            // lblDateTimeDownload
            // 
            resources.ApplyResources(this.lblDateTimeDownload, "lblDateTimeDownload");
            this.lblDateTimeDownload.Name = "lblDateTimeDownload";
            // 
            // lblTextDateCreation
            // 
            resources.ApplyResources(this.lblTextDateCreation, "lblTextDateCreation");
            this.lblTextDateCreation.Name = "lblTextDateCreation";
            // 
            // lblDateCreation
            // 
            resources.ApplyResources(this.lblDateCreation, "lblDateCreation");
            this.lblDateCreation.Name = "lblDateCreation";
            // 
            // lblTextFormat
            // 
            resources.ApplyResources(this.lblTextFormat, "lblTextFormat");
            this.lblTextFormat.Name = "lblTextFormat";
            // 
            // lblFormat
            // 
            resources.ApplyResources(this.lblFormat, "lblFormat");
            this.lblFormat.Name = "lblFormat";
            // 
            // lblTextDocumentType
            // 
            resources.ApplyResources(this.lblTextDocumentType, "lblTextDocumentType");
            this.lblTextDocumentType.Name = "lblTextDocumentType";
            // 
            // lblDocumentType
            // 
            resources.ApplyResources(this.lblDocumentType, "lblDocumentType");
            this.lblDocumentType.Name = "lblDocumentType";
            // 
            // lblEDocFileName
            // 
            resources.ApplyResources(this.lblEDocFileName, "lblEDocFileName");
            this.lblEDocFileName.Name = "lblEDocFileName";
            // 
            // lblBank
            // 
            resources.ApplyResources(this.lblBank, "lblBank");
            this.lblBank.Name = "lblBank";
            // 
            // lblTextBank
            // 
            resources.ApplyResources(this.lblTextBank, "lblTextBank");
            this.lblTextBank.Name = "lblTextBank";
            // 
            // EDocPropertiesPanel1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTextBank);
            this.Controls.Add(this.lblBank);
            this.Controls.Add(this.lblTextEDocFileName);
            this.Controls.Add(this.grb2);
            this.Controls.Add(this.grb1);
            this.Controls.Add(this.lblTextDateTimeImport);
            this.Controls.Add(this.lblDateTimeImport);
            this.Controls.Add(this.lblTextDateTimeDownload);
            this.Controls.Add(this.lblDateTimeDownload);
            this.Controls.Add(this.lblTextDateCreation);
            this.Controls.Add(this.lblDateCreation);
            this.Controls.Add(this.lblTextFormat);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.lblTextDocumentType);
            this.Controls.Add(this.lblDocumentType);
            this.Controls.Add(this.lblEDocFileName);
            this.Name = "EDocPropertiesPanel1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
