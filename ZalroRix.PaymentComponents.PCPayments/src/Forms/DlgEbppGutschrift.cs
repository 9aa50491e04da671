/*
 * Shows the details of one EbppPayment and lets the user open its attached documents. The
 * constructor stores the payment. On Load, DlgEbppGutschrift_Load sets the icons and the biller
 * and amount labels, then passes the document type, date, link and availability flags to
 * PrepareEbppControls. That method picks the logo, formats the timestamp and hides the links that
 * have no data. The three link handlers later read the same stored payment: the PDF and XML
 * handlers write the bytes to a file in the prepared temp path and open it, and the online handler
 * opens the detail link only when it is a web address.
 */
using ZalroRix.Shared.DAL.DalUserData;

using System;
using System.ComponentModel;
using System.Windows.Forms;

using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Zusammenfassung für DlgEbppGutschrift.
    /// </summary>
    public class DlgEbppGutschrift : ZalroRix.Shared.GUI.Forms.DlgParent
    {
        #region members
        private Label label5;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Holds the logo that PrepareEbppControls chooses from the document type: the EBill icon
        /// for the two EBill types, the Paynet logo for every other value.
        /// </summary>
        private PictureBox pbEbpp;

        /// <summary>
        /// The payment read by Load and by all three link handlers; the constructor is the only
        /// place that assigns it.
        /// </summary>
        EbppPayment ebpp;
        private IContainer components;
        private Label label3;
        private Label label6;
        private Label label4;
        /// <summary>
        /// The designer gives this button DialogResult.OK, so when the form is shown with
        /// ShowDialog a click closes it with OK; no handler in this class is attached to it.
        /// </summary>
        private GlassButton glassButton1;
        private Label lblAmount;
        private Label lblBiller;
        /// <summary>
        /// These protected controls, like the protected PrepareEbppControls, are reachable from
        /// derived forms.
        /// </summary>
        protected Panel panelEbpp;
        protected PictureBox pbXml;
        protected LinkLabel llblXml;
        protected PictureBox pbPdf;
        protected PictureBox pbHtml;
        protected LinkLabel llblLocal;
        protected LinkLabel llblOnline;
        protected Label lblEbppDate;
        #endregion

        #region constructor
        /// <summary>
        /// The payment is only stored here and read on Load, so it must not be null: Load
        /// dereferences it without a check.
        /// </summary>
        public DlgEbppGutschrift(EbppPayment drv)
            : base()
        {
            //
            // Erforderlich für die Unterstützung des Windows Forms-Designers
            //
            InitializeComponent();
            // Load fires only when the form is first shown, which is after this assignment, so
            // DlgEbppGutschrift_Load sees the payment passed in here.
            ebpp = drv;
        }
        #endregion


        #region protected methods
        /// <summary>
        /// Any docType other than the two EBill values gets the Paynet logo. Each link is hidden
        /// together with its icon when its data is missing, so no visible link lacks content.
        /// </summary>
        protected void PrepareEbppControls(int docType, DateTime inDate, string detailLink, bool xmlData, bool pdfData)
        {
            // EBill oder Qualpay?
            if (docType == (int)EbppPaymentGw.DocType.EBillInvoice || docType == (int)EbppPaymentGw.DocType.EBillSepa)
            {
                pbEbpp.Image = Images.ebill_icon_g;
            }
            else  // Qualpay
            {
                pbEbpp.Image = Images.paynet_logo;
            }

            // EBill/Qualpay Zeitstempel
            lblEbppDate.Text = Utilities.GetSafeDateTime(inDate).ToString("dd/MM/yyyy HH:mm:ss");

            // Online-Link
            if (String.IsNullOrEmpty(detailLink))
            {
                pbHtml.Visible = false;
                llblOnline.Visible = false;
            }
            else
            {
                // llblOnline_Click does not read this Tag; it reads DetailLink1 from the payment
                // again and checks it there.
                llblOnline.Tag = detailLink;
            }

            // PDF lokal
            if (!pdfData)
            {
                pbPdf.Visible = false;
                llblLocal.Visible = false;
            }
            else
            {
                llblLocal.Tag = pdfData;
            }

            // Xml
            if (!xmlData)
            {
                pbXml.Visible = false;
                llblXml.Visible = false;
            }
            else
            {
                llblXml.Tag = xmlData;
            }
        }
        #endregion


        /// <summary>
        /// Icons are set for all three links first; PrepareEbppControls then hides those without
        /// data.
        /// </summary>
        private void DlgEbppGutschrift_Load(object sender, EventArgs e)
        {
            // Anzeigen von Icon für PDF- / HTML-Link
            this.pbPdf.Image = Utilities.GetStandardIcon("pdf");
            this.pbHtml.Image = Utilities.GetStandardIcon("html");
            this.pbXml.Image = Utilities.GetStandardIcon("xml");

            // Link visibility follows the XmlAvailable and PdfAvailable flags, while the click
            // handlers test the XmlData and PdfData bytes themselves. A link whose flag is set but
            // whose bytes are empty is therefore shown and does nothing when clicked.
            PrepareEbppControls(Utilities.GetSafeInt(this.ebpp.DocType), Utilities.GetSafeDateTime(this.ebpp.InDate),
                Utilities.GetSafeString(this.ebpp.DetailLink1), Utilities.GetSafeBool(this.ebpp.XmlAvailable),
                Utilities.GetSafeBool(this.ebpp.PdfAvailable));

            lblBiller.Text = Utilities.GetSafeString(this.ebpp.GetBeneficiaryAddress().GetNameOrAddressLine1());
            // For 1234.5 and currency CHF this gives "CHF 1,234.50" under an English culture. The
            // group and decimal separators follow the current culture.
            lblAmount.Text = String.Format("{0} {1:#,##0.00}", Utilities.GetSafeString(this.ebpp.Currency), Utilities.GetSafeDecimal(this.ebpp.Amount));
        }

        #region event handler for link labels
        /// <summary>
        /// Wired to Click rather than LinkClicked, so it runs for a mouse click anywhere on the
        /// label, not only on its link text.
        /// </summary>
        private void llblLocal_Click(object sender, EventArgs e)
        {
            try
            {
                // Without PDF bytes or a key the click does nothing and shows no message.
                if (ebpp is not null && ebpp.PdfData is not null && ebpp.PdfData.Length > 0 && ebpp.UniqueKey is not null)
                {
                    // The file is named after UniqueKey in the temp path. FileMode.Create
                    // overwrites an earlier export of the same payment, so repeated clicks reuse
                    // one file.
                    var completeName = System.IO.Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), $"{ebpp.UniqueKey}.pdf");
                    using (System.IO.FileStream fs = new System.IO.FileStream(completeName, System.IO.FileMode.Create))
                    {
                        fs.Write(ebpp.PdfData, 0, ebpp.PdfData.Length);
                        fs.Close();
                    }

                    // A failed write throws before this check and ends in the catch, so the file
                    // is started only after the whole array was written.
                    if (System.IO.File.Exists(completeName))
                    {     // Datei anzeigen
                        // Opens the file with the program registered for .pdf. If none is
                        // registered, this throws and the catch below reports it.
                        System.Diagnostics.Process.Start(completeName);
                    }
                }
            }
            catch (Exception ex)
            {            // wichtig !!!!
                // Write and open failures are shown as a warning naming the format; they are not
                // rethrown.
                MessageBox.Show(String.Format(Strings.String248, "PDF", ex.Message), null, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Also wired to Click, so any click on the label runs it; the link is taken from the
        /// stored payment at click time.
        /// </summary>
        private void llblOnline_Click(object sender, EventArgs e)
        {
            string detailLink = Utilities.GetSafeString(this.ebpp.DetailLink1);
            // Only absolute http or https links are opened. Empty, relative or other-scheme values
            // are ignored silently, so DetailLink1 can never launch a local file or program.
            if (Uri.TryCreate(detailLink, UriKind.Absolute, out Uri detailUri)
                && (detailUri.Scheme == Uri.UriSchemeHttp || detailUri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(detailUri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Unlike the PDF link, this one uses LinkClicked, which the LinkLabel raises for a click
        /// on the link area and when the focused link is activated from the keyboard.
        /// </summary>
        private void llblXml_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (ebpp is not null && ebpp.XmlData != null && ebpp.XmlData.Length > 0 && ebpp.UniqueKey is not null)
                {
                    // Same naming and overwrite rule as the PDF export, with the .xml extension.
                    var completeName = System.IO.Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), $"{ebpp.UniqueKey}.xml");
                    using (System.IO.FileStream fs = new System.IO.FileStream(completeName, System.IO.FileMode.Create))
                    {
                        fs.Write(ebpp.XmlData, 0, ebpp.XmlData.Length);
                        fs.Close();
                    }

                    if (System.IO.File.Exists(completeName))
                    {     // Datei anzeigen
                        // Opens the file with the program registered for .xml; if none is
                        // registered, Process.Start throws and the catch below logs it and warns.
                        System.Diagnostics.Process.Start(completeName);
                    }
                }
            }
            catch (Exception ex)
            {            // wichtig !!!!
                // XML failures are logged before the warning is shown.
                ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Error, ZalroRix.Shared.Core.Log.LogManager.LogType.Exception, ex);
                MessageBox.Show(String.Format(Strings.String248, "XML", ex.Message), null, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the designer container for non-control components; the child controls
            // are disposed by base.Dispose through the form's control collection.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgEbppGutschrift));
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblEbppDate = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbEbpp = new System.Windows.Forms.PictureBox();
            this.glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblAmount = new System.Windows.Forms.Label();
            this.lblBiller = new System.Windows.Forms.Label();
            this.panelEbpp = new System.Windows.Forms.Panel();
            this.pbXml = new System.Windows.Forms.PictureBox();
            this.llblXml = new System.Windows.Forms.LinkLabel();
            this.pbPdf = new System.Windows.Forms.PictureBox();
            this.pbHtml = new System.Windows.Forms.PictureBox();
            this.llblLocal = new System.Windows.Forms.LinkLabel();
            this.llblOnline = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbEbpp)).BeginInit();
            this.customPanel.SuspendLayout();
            this.panelEbpp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.customPanel.Controls.Add(this.label3);
            this.customPanel.Controls.Add(this.panelEbpp);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";

            // 
            // lblEbppDate
            // 
            resources.ApplyResources(this.lblEbppDate, "lblEbppDate");
            this.lblEbppDate.Name = "lblEbppDate";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pbEbpp
            // 
            resources.ApplyResources(this.pbEbpp, "pbEbpp");
            this.pbEbpp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbEbpp.Name = "pbEbpp";
            this.pbEbpp.TabStop = false;
            // 
            // glassButton1
            // 
            resources.ApplyResources(this.glassButton1, "glassButton1");
            this.glassButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.glassButton1.Name = "glassButton1";
            // 
            // lblAmount
            // 
            resources.ApplyResources(this.lblAmount, "lblAmount");
            this.lblAmount.Name = "lblAmount";
            // 
            // lblBiller
            // 
            resources.ApplyResources(this.lblBiller, "lblBiller");
            this.lblBiller.Name = "lblBiller";
            // 
            // panelEbpp
            // 
            resources.ApplyResources(this.panelEbpp, "panelEbpp");
            this.panelEbpp.Controls.Add(this.pbXml);
            this.panelEbpp.Controls.Add(this.llblXml);
            this.panelEbpp.Controls.Add(this.lblAmount);
            this.panelEbpp.Controls.Add(this.lblBiller);
            this.panelEbpp.Controls.Add(this.label6);
            this.panelEbpp.Controls.Add(this.label4);
            this.panelEbpp.Controls.Add(this.pbPdf);
            this.panelEbpp.Controls.Add(this.pbHtml);
            this.panelEbpp.Controls.Add(this.llblLocal);
            this.panelEbpp.Controls.Add(this.llblOnline);
            this.panelEbpp.Controls.Add(this.lblEbppDate);
            this.panelEbpp.Controls.Add(this.label5);
            this.panelEbpp.Controls.Add(this.label2);
            this.panelEbpp.Controls.Add(this.label1);
            this.panelEbpp.Controls.Add(this.pbEbpp);
            this.panelEbpp.Name = "panelEbpp";
            // 
            // pbXml
            // 
            resources.ApplyResources(this.pbXml, "pbXml");
            this.pbXml.Name = "pbXml";
            this.pbXml.TabStop = false;
            // 
            // llblXml
            // 
            resources.ApplyResources(this.llblXml, "llblXml");
            this.llblXml.Name = "llblXml";
            this.llblXml.TabStop = true;
            this.llblXml.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblXml_LinkClicked);
            // 
            // pbPdf
            // 
            resources.ApplyResources(this.pbPdf, "pbPdf");
            this.pbPdf.Name = "pbPdf";
            this.pbPdf.TabStop = false;
            // 
            // pbHtml
            // 
            resources.ApplyResources(this.pbHtml, "pbHtml");
            this.pbHtml.Name = "pbHtml";
            this.pbHtml.TabStop = false;
            // 
            // llblLocal
            // 
            resources.ApplyResources(this.llblLocal, "llblLocal");
            this.llblLocal.Name = "llblLocal";
            this.llblLocal.TabStop = true;
            this.llblLocal.Click += new System.EventHandler(this.llblLocal_Click);
            // 
            // llblOnline
            // 
            resources.ApplyResources(this.llblOnline, "llblOnline");
            this.llblOnline.Name = "llblOnline";
            this.llblOnline.TabStop = true;
            this.llblOnline.Click += new System.EventHandler(this.llblOnline_Click);
            // 
            // DlgEbppGutschrift
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.glassButton1);
            this.Font = null;
            this.Icon = null;
            this.Name = "DlgEbppGutschrift";
            this.Load += new System.EventHandler(this.DlgEbppGutschrift_Load);
            this.Controls.SetChildIndex(this.glassButton1, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.panelEbpp.ResumeLayout(false);
            this.panelEbpp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEbpp)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
