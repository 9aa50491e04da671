/*
 * Pops up a small window near a screen point with a transaction's booking text and details as
 * markup. It can also show a slip image and, when stored detail data exists, a link that opens
 * DlgStatementDetailsExt. The constructor queries the detail rows. The Load handler measures the
 * text, grows the form to fit, adds the scaled slip image and places the window above and left of
 * the point. The Shown handler pulls the window back on screen if that placement went negative.
 */
namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.Shared.GUI.Controls;
    using ZalroRix.Shared.GUI.Controls.GMarkupLabel;
    using ZalroRix.Shared.GUI.Controls.GMarkupLabel.View;
    using ZalroRix.Shared.GUI.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public class DlgStatementDetails : DlgParent
    {
        private DlgStatementDetailsExt dlgDetailsExt;
        private int? detailType;
        private Guid accountTransactionId;
        private Guid? accountTransactionImageId;
        private IContainer components;
        private PictureBox pictureBox1;
        private GlassButton glassButton1;
        private ImageList imageList1;
        private PictureBox pictureBox2;
        private string booktext;
        private string details;
        private Point mousePosition;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem cmCopy;
        private Panel panel1;
        private LinkLabel linkLabelDetails;
        private GMarkupLabel gMarkupLabel1;

        public DlgStatementDetails(Guid accountTransactionId, string booktext, string details, Guid? accountTransactionImageId, Point mousePosition)
        {
            this.InitializeComponent();
            this.pictureBox1.Image = SystemIcons.Information.ToBitmap();
            this.accountTransactionId = accountTransactionId;
            this.accountTransactionImageId = accountTransactionImageId;
            this.booktext = booktext;
            this.details = details;
            this.mousePosition = mousePosition;
            this.SetDetails(accountTransactionId);
        }

        /// <summary>
        /// Loads the transaction's detail rows whose TransactionDetailData is not null. The link is
        /// visible only if at least one row exists. detailType comes from the first row and stays
        /// null when there are none.
        /// </summary>
        private void SetDetails(Guid accountTransactionId)
        {
            AccountTransactionDetailCollection detailCollection = new AccountTransactionDetailCollection(KindOfDB.UserData);
            detailCollection.Query.Where(new object[] { detailCollection.Query.AccountTransactionId.Equal(accountTransactionId) });
            detailCollection.Query.Where(new object[] { detailCollection.Query.TransactionDetailData.IsNotNull() });
            detailCollection.LoadAll();
            linkLabelDetails.Visible = detailCollection.Count > 0;
            detailType = null;
            if (detailCollection.Count > 0)
            {
                detailType = detailCollection.First<AccountTransactionDetail>().DetailType;
                // Only a detailType of 2 keeps the link text from the designer resources; any
                // other value switches it to Strings.PaymentDetails.
                if (!detailType.HasValue || detailType.GetValueOrDefault() != 2)
                {
                    linkLabelDetails.Text = Strings.PaymentDetails;
                }
            }
        }

        private void glassButton1_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu is attached only to pictureBox2, so it copies the slip image when one is shown.
            if (this.pictureBox2.Image != null)
            {
                Clipboard.SetImage(this.pictureBox2.Image);
            }
        }

        private void linkLabelDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Closing the previous extended dialog first keeps at most one open from this window.
            // The new one is modeless and owned by this form.
            if (dlgDetailsExt != null)
            {
                dlgDetailsExt.Close();
            }

            dlgDetailsExt = new DlgStatementDetailsExt(accountTransactionId, detailType);
            dlgDetailsExt.Show(this);
        }

        private void DlgStatementDetails_Load(object sender, EventArgs e)
        {
            // Newlines become <br/> so the markup label breaks lines where the plain text did.
            var info = string.Format("<b>{0}</b><br/>{1}", booktext, details);
            info = info.Replace("\n", "<br/>");
            gMarkupLabel1.Text = info;
            using (var graphics = gMarkupLabel1.CreateGraphics())
            {
                // The shared GDI+ device is attached to this label's graphics only while
                // measuring, and detached before the graphics object is disposed.
                Globals.GdiPlusDevice.Attach(graphics);
                var bounds = gMarkupLabel1.Size;
                var paintContext = new GPaintContext(Globals.GdiPlusDevice);
                var preferredSize = gMarkupLabel1.TextView.GetPreferredSize(paintContext.DeviceContext, bounds);
                Globals.GdiPlusDevice.Detach();

                int heightAdjustment = 0;
                // If the text needs more height than the label has, the form, customPanel and
                // panel1 grow by the shortfall plus 5 pixels, and pictureBox2 moves down by the
                // same amount. For example, a preferred height of 120 against 100 gives 25.
                if (preferredSize.Height > bounds.Height)
                {
                    heightAdjustment = (int)preferredSize.Height - (int)bounds.Height + 5;
                    this.Size = new Size(this.Size.Width, this.Size.Height + heightAdjustment);
                    this.customPanel.Size = new Size(this.customPanel.Size.Width, this.customPanel.Size.Height + heightAdjustment);
                    this.panel1.Size = new Size(this.panel1.Size.Width, this.panel1.Size.Height + heightAdjustment);

                    pictureBox2.Location = new Point(pictureBox2.Location.X, pictureBox2.Location.Y + heightAdjustment);
                }

                // Both null and Guid.Empty mean there is no slip image, so the lookup is skipped.
                if (accountTransactionImageId != null && accountTransactionImageId != Guid.Empty)
                {
                    var sti = AccountTransactionImage.GetItem(accountTransactionImageId);
                    if (sti != null)
                    {
                        var img = Image.FromStream(new MemoryStream(sti.SlipImage));

                        // pictureBox2 keeps its width and takes the image's aspect ratio. An
                        // 800x400 image gives a zoom of 0.5, so a box 300 pixels wide becomes 150
                        // high and the form grows by 150.
                        double zoom = (double)img.Height / (double)img.Width;
                        pictureBox2.Height = (int) (pictureBox2.Width * zoom);

                        pictureBox2.Image = img;
                        this.Height += pictureBox2.Height;
                        pictureBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    }
                }
            }

            // Places the form's bottom-right corner 10 pixels above and left of mousePosition,
            // using the size already grown above. Near the top or left edge this can go negative.
            this.Location = new Point(mousePosition.X - (Size.Width + 10), mousePosition.Y - (Size.Height + 10));
            if (pictureBox2.Image != null)
            {
                this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            }
        }

        private void DlgStatementDetails_Shown(object sender, EventArgs e)
        {
            // Each axis is clamped to 0 separately, once the form is on screen.
            if (this.Location.X < 0)
            {
                this.Location = new Point(0, this.Location.Y);
            }
            if (this.Location.Y < 0)
            {
                this.Location = new Point(this.Location.X, 0);
            }
        }

        public Guid AccountTransactionId
        {
            get
            {
                return this.accountTransactionId;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgStatementDetails));
            this.pictureBox1 = new PictureBox();
            this.glassButton1 = new GlassButton();
            this.imageList1 = new ImageList(this.components);
            this.pictureBox2 = new PictureBox();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.cmCopy = new ToolStripMenuItem();
            this.gMarkupLabel1 = new GMarkupLabel();
            this.panel1 = new Panel();
            this.linkLabelDetails = new LinkLabel();
            this.customPanel.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = SystemColors.Control;
            this.customPanel.Controls.Add(this.panel1);
            this.customPanel.Controls.Add(this.pictureBox1);
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // glassButton1
            // 
            resources.ApplyResources(this.glassButton1, "glassButton1");
            this.glassButton1.DialogResult = DialogResult.OK;
            this.glassButton1.Name = "glassButton1";
            this.glassButton1.Click += new EventHandler(this.glassButton1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "pin0.png");
            this.imageList1.Images.SetKeyName(1, "pin1.png");
            // 
            // pictureBox2
            // 
            this.pictureBox2.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.cmCopy });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // cmCopy
            // 
            this.cmCopy.Name = "cmCopy";
            resources.ApplyResources(this.cmCopy, "cmCopy");
            // 
            // gMarkupLabel1
            // 
            resources.ApplyResources(this.gMarkupLabel1, "gMarkupLabel1");
            this.gMarkupLabel1.Name = "gMarkupLabel1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.gMarkupLabel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // linkLabelDetails
            // 
            resources.ApplyResources(this.linkLabelDetails, "linkLabelDetails");
            this.linkLabelDetails.Name = "linkLabelDetails";
            this.linkLabelDetails.TabStop = true;
            this.linkLabelDetails.VisitedLinkColor = Color.Purple;
            this.linkLabelDetails.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelDetails_LinkClicked);
            // 
            // DlgStatementDetails
            // 
            this.AcceptButton = this.glassButton1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.glassButton1;
            this.Controls.Add(this.linkLabelDetails);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.glassButton1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "DlgStatementDetails";
            this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.ShowIcon = false;
            this.Load += new EventHandler(this.DlgStatementDetails_Load);
            this.Shown += new EventHandler(this.DlgStatementDetails_Shown);
            this.Controls.SetChildIndex(this.glassButton1, 0);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            this.Controls.SetChildIndex(this.linkLabelDetails, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
