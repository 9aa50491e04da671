/*
 * Shows a read-only properties view for one stored electronic document, identified by the Guid
 * passed to the constructor. When the form loads it fetches the document and its package, builds a
 * top-down flow panel and hands the data to five panel controls in turn. A panel is shown only if
 * its LoadPanel call returns true. If the document cannot be loaded, the dialog cancels itself
 * before the user sees anything. A single button closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCEDocCenter.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Forms
{
    public class DlgEDocProperties : DlgParent
    {
        #region Variables

        private FlowLayoutPanel flowLayoutPanel;

        private EDocPropertiesPanel1 eDocPropertiesPanel1;
        private EDocPropertiesPanel2 eDocPropertiesPanel2;
        private EDocPropertiesPanel3 eDocPropertiesPanel3;
        private EDocPropertiesPanel4 eDocPropertiesPanel4;
        private EDocPropertiesPanel5 eDocPropertiesPanel5;

        private System.ComponentModel.IContainer components;
        private ZalroRix.Shared.GUI.Controls.GlassButton gbOK;

        /// <summary>
        /// Set once in the constructor and read by the Load handler.
        /// </summary>
        private Guid documentId = Guid.Empty;

        #endregion Variables

        #region Constructor

        public DlgEDocProperties(Guid documentId) : base()
        {
            // Stored before InitializeComponent so the id is in place before the Load handler that
            // InitializeComponent wires up can run.
            this.documentId = documentId;
            InitializeComponent();
            // The inherited custom panel is hidden; the properties panels added at load time fill
            // the dialog instead.
            this.customPanel.Visible = false;
        }

        #endregion Constructor

        #region Eventhandlers

        private void DlgEDocProperties_Load(object sender, EventArgs e)
        {
            // Passes the default DbOpenMode value. A null result sends control to the else branch,
            // which cancels and closes.
            EDocDocument eDocDoc = EDocDocument.Load(documentId, default(DbOpenMode));
            if (eDocDoc != null)
            {
                // GrowAndShrink lets the form fit the auto-sized flow panel, whose height depends
                // on how many panels accept the data.
                this.AutoSize = true;
                this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                // Nullable.Value throws when empty, so this step requires the loaded document to
                // carry a PackageId.
                EDocPackage eDocPackage = EDocPackage.Load(eDocDoc.PackageId.Value, default(DbOpenMode));

                this.flowLayoutPanel = new FlowLayoutPanel();
                this.flowLayoutPanel.AutoSize = true;
                this.flowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
                this.Controls.Add(this.flowLayoutPanel);

                // Panels are added in this fixed order, and the top-down flow stacks them the same
                // way. A panel whose LoadPanel returns false is created but never added, so the
                // panels after it move up.
                this.eDocPropertiesPanel1 = new EDocPropertiesPanel1();
                if (this.eDocPropertiesPanel1.LoadPanel(eDocDoc, eDocPackage, documentId))
                {
                    this.eDocPropertiesPanel1.Anchor = AnchorStyles.Top;
                    this.flowLayoutPanel.Controls.Add(this.eDocPropertiesPanel1);
                }

                this.eDocPropertiesPanel2 = new EDocPropertiesPanel2();
                if (this.eDocPropertiesPanel2.LoadPanel(eDocDoc, eDocPackage, documentId))
                {
                    this.eDocPropertiesPanel2.Anchor = AnchorStyles.Top;
                    this.flowLayoutPanel.Controls.Add(this.eDocPropertiesPanel2);
                }

                this.eDocPropertiesPanel3 = new EDocPropertiesPanel3();
                // Panel 3 takes only the document and package, panel 4 the document and id, and
                // panel 5 only the id.
                if (this.eDocPropertiesPanel3.LoadPanel(eDocDoc, eDocPackage))
                {
                    eDocPropertiesPanel3.Anchor = AnchorStyles.Top;
                    this.flowLayoutPanel.Controls.Add(this.eDocPropertiesPanel3);
                }

                this.eDocPropertiesPanel4 = new EDocPropertiesPanel4();
                if (this.eDocPropertiesPanel4.LoadPanel(eDocDoc, documentId))
                {
                    this.eDocPropertiesPanel4.Anchor = AnchorStyles.Top;
                    this.flowLayoutPanel.Controls.Add(this.eDocPropertiesPanel4);
                }

                this.eDocPropertiesPanel5 = new EDocPropertiesPanel5();
                if (this.eDocPropertiesPanel5.LoadPanel(documentId))
                {
                    this.eDocPropertiesPanel5.Anchor = AnchorStyles.Top;
                    this.flowLayoutPanel.Controls.Add(this.eDocPropertiesPanel5);
                }

                // Runs a layout pass once all accepted panels are in place, so auto-sizing
                // accounts for them.
                PerformLayout();
            }
            else
            {
                // Setting Cancel before Close lets the caller of ShowDialog tell a missing
                // document apart from a normal close.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void gbOK_Click(object sender, EventArgs e)
        {
            // Also reached through Enter and Esc, because gbOK is both AcceptButton and
            // CancelButton.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion Eventhandlers

        #region Private methods

        private string GetDateTime(DateTime? dateTime, bool showTime)
        {
            string returnValue = string.Empty;

            if (dateTime.HasValue && dateTime != DateTime.MinValue && dateTime != DateTime.MaxValue)
            {
                if (showTime)
                {
                    returnValue = String.Format("{0}  {1}",
                        dateTime.Value.ToShortDateString(), dateTime.Value.ToShortTimeString());
                }
                else
                {
                    returnValue = String.Format("{0}", dateTime.Value.ToShortDateString());
                }
            }

            return returnValue;
        }

        #endregion Private methods

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// customPanel and then gbOK are each moved to child index 0, so gbOK ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(DlgEDocProperties));

            this.gbOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.SuspendLayout();

            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.customPanel, "customPanel");

            resources.ApplyResources(this.helpProvider, "helpProvider");
            resources.ApplyResources(this.gbOK, "gbOK");
            this.gbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gbOK.Name = "gbOK";
            this.gbOK.Click += new System.EventHandler(gbOK_Click);
            
            this.AcceptButton = this.gbOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.gbOK;
            this.Controls.Add(this.gbOK);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgEDocProperties";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new EventHandler(DlgEDocProperties_Load);

            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.gbOK, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
