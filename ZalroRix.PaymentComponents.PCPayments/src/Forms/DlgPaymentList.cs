/*
 * Edits one payment list's name, description, two optional five-character codes and a salary flag,
 * then writes them back. On load it fetches the list by the id given to the constructor and fills
 * the fields. It also hides and removes the code panel and the salary panel when their features
 * are off. Save validates first and closes with OK only if the update also succeeds. The id field
 * is read by the duplicate-name check and replaced by the id the update returns.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	public class DlgPaymentList
		: DlgParent
	{
		private System.ComponentModel.IContainer components;
		private TextBox tbDescription;
		private Label label2;
		private TextBox tbName;
		private Label label1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnClose;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem addESR;
		private ToolStripMenuItem addES;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnSave;
		private ToolStripMenuItem addBC;
		private ToolStripMenuItem addFW;
		private ContextMenuStrip contextMenuStrip2;
		private ToolStripMenuItem kopierenToolStripMenuItem;
		private ToolStripMenuItem einfügenToolStripMenuItem;
		private ToolStripMenuItem ausschneidenToolStripMenuItem;
		private TextBox tbDtaAbs;
		private Label label6;
		private TextBox tbDtaAuf;
		private Label label5;
		private Label label4;
		private Label lblDTATitle;
		private Panel panelDTA;
		private Panel panelSalary;
		private CheckBox chbSalary;
		private Label label3;

		public Guid PaymentListId {
			get { return paymentListId; }
			set { paymentListId = value; }
		}
		/// <summary>
		/// Set by the constructor, then overwritten by SaveListInfo with whatever id the update
		/// returns.
		/// </summary>
		private Guid paymentListId = Guid.Empty;

		public DlgPaymentList(Guid paymentListId)
		{
			InitializeComponent();
			this.paymentListId = paymentListId;
		}

		/// <summary>
		/// Validates the user input.
		/// </summary>
		/// <returns>True if this form data is valid, false otherwise.</returns>
		private bool ValidateInput()
		{
			if (tbName.Text.Trim().Length == 0) {
				ShowBalloonMessage(Strings.String190, tbName);
				return false;
			}

			// A name found on another list is rejected; a match on this list's own id passes, so
			// saving an unchanged name works.
			Guid id = PaymentList.GetIdFromName(tbName.Text.Trim());
			if (id != Guid.Empty && id != paymentListId) {
				ShowBalloonMessage(Strings.String191, tbName);
				return false;
			}

			// The code is optional: empty passes, otherwise it must be exactly five characters
			// after trimming, e.g. "AB12" fails and "AB123" passes.
			if (tbDtaAuf.Text.Trim().Length > 0 && tbDtaAuf.Text.Trim().Length != 5) {
				ShowBalloonMessage(Strings.String279, tbDtaAuf);
				return false;
			}

			if (tbDtaAbs.Text.Trim().Length > 0 && tbDtaAbs.Text.Trim().Length != 5) {
				ShowBalloonMessage(Strings.String279, tbDtaAbs);
				return false;
			}

			return true;
		}

		private void DlgPaymentList_Load(object sender, EventArgs e)
		{
			PaymentList list = PaymentList.GetPaymentList(paymentListId);
			if (list != null) {
				tbName.Text = list.Name;
				tbDescription.Text = list.Description;
				if (UserContext.Instance.IsEnabled(Feature.AddDtaAccFields)) {
					tbDtaAuf.Text = list.DtaAufId;
					tbDtaAbs.Text = list.DtaAbsId;
				}
				if (UserContext.Instance.IsEnabled(Feature.SalaryFlag)) {
					// Only bit 0 of the stored flag drives the checkbox, e.g. flag 3 checks it and
					// flag 2 leaves it unchecked.
					chbSalary.Checked = (Utilities.GetSafeInt(list.Flag) & 1) == 1;
				}
			}

			if (!UserContext.Instance.IsEnabled(Feature.AddDtaAccFields)) {
				// The dialog shrinks by the hidden panel's height and the salary panel moves up
				// into its place. If both features are off, the dialog shrinks by both heights.
				Size = new System.Drawing.Size(Width, Height - panelDTA.Height);
				panelSalary.Location = panelDTA.Location;
				panelDTA.Visible = false;
			}

			if (!UserContext.Instance.IsEnabled(Feature.SalaryFlag)) {
				Size = new System.Drawing.Size(Width, Height - panelSalary.Height);
				panelSalary.Visible = false;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// The && means SaveListInfo runs only after validation passes.
			if (ValidateInput() && SaveListInfo()) {
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Saves/updates a payment list.
		/// </summary>
		/// <returns>True if this operation successfully completed, false otherwise.</returns>
		private bool SaveListInfo()
		{
			// Name and description go through untrimmed, unlike the codes. The field takes the
			// returned id even on failure, so an Empty result also clears it.
			paymentListId = PaymentList.UpdateList(paymentListId, tbName.Text, tbDescription.Text,
				tbDtaAuf.Text.Trim(), tbDtaAbs.Text.Trim(), chbSalary.Checked);
			if (paymentListId == Guid.Empty) {
				return false;
			}
			return true;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Most texts, positions and sizes come from the form's resources rather than from this
		/// code.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPaymentList));
			btnSave = new ZalroRix.Shared.GUI.Controls.GlassButton();
			tbDescription = new TextBox();
			label2 = new Label();
			tbName = new TextBox();
			label1 = new Label();
			contextMenuStrip2 = new ContextMenuStrip(components);
			ausschneidenToolStripMenuItem = new ToolStripMenuItem();
			kopierenToolStripMenuItem = new ToolStripMenuItem();
			einfügenToolStripMenuItem = new ToolStripMenuItem();
			btnClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
			contextMenuStrip1 = new ContextMenuStrip(components);
			addESR = new ToolStripMenuItem();
			addES = new ToolStripMenuItem();
			addBC = new ToolStripMenuItem();
			addFW = new ToolStripMenuItem();
			lblDTATitle = new Label();
			label4 = new Label();
			label5 = new Label();
			tbDtaAuf = new TextBox();
			tbDtaAbs = new TextBox();
			label6 = new Label();
			panelDTA = new Panel();
			panelSalary = new Panel();
			chbSalary = new CheckBox();
			label3 = new Label();
			customPanel.SuspendLayout();
			contextMenuStrip2.SuspendLayout();
			contextMenuStrip1.SuspendLayout();
			panelDTA.SuspendLayout();
			panelSalary.SuspendLayout();
			SuspendLayout();
			// customPanel
			resources.ApplyResources(customPanel, "customPanel");
			customPanel.BackColor = System.Drawing.Color.Coral;
			customPanel.Controls.Add(panelSalary);
			customPanel.Controls.Add(panelDTA);
			customPanel.Controls.Add(tbDescription);
			customPanel.Controls.Add(label2);
			customPanel.Controls.Add(label1);
			customPanel.Controls.Add(tbName);
			// helpProvider
			resources.ApplyResources(helpProvider, "helpProvider");
			// btnSave
			resources.ApplyResources(btnSave, "btnSave");
			btnSave.Name = "btnSave";
			btnSave.Click += new EventHandler(btnSave_Click);
			// tbDescription
			resources.ApplyResources(tbDescription, "tbDescription");
			tbDescription.Name = "tbDescription";
			// label2
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// tbName
			resources.ApplyResources(tbName, "tbName");
			tbName.Name = "tbName";
			// label1
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// contextMenuStrip2
			contextMenuStrip2.Items.AddRange(new ToolStripItem[] { ausschneidenToolStripMenuItem, kopierenToolStripMenuItem, einfügenToolStripMenuItem });
			contextMenuStrip2.Name = "contextMenuStrip1";
			resources.ApplyResources(contextMenuStrip2, "contextMenuStrip2");
			// ausschneidenToolStripMenuItem
			ausschneidenToolStripMenuItem.Image = Images.Cut;
			ausschneidenToolStripMenuItem.Name = "ausschneidenToolStripMenuItem";
			resources.ApplyResources(ausschneidenToolStripMenuItem, "ausschneidenToolStripMenuItem");
			// kopierenToolStripMenuItem
			kopierenToolStripMenuItem.Image = Images.page_copy;
			kopierenToolStripMenuItem.Name = "kopierenToolStripMenuItem";
			resources.ApplyResources(kopierenToolStripMenuItem, "kopierenToolStripMenuItem");
			// einfügenToolStripMenuItem
			einfügenToolStripMenuItem.Image = Images.PasteHS;
			einfügenToolStripMenuItem.Name = "einfügenToolStripMenuItem";
			resources.ApplyResources(einfügenToolStripMenuItem, "einfügenToolStripMenuItem");
			// btnClose
			resources.ApplyResources(btnClose, "btnClose");
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Name = "btnClose";
			btnClose.Click += new EventHandler(btnClose_Click);
			// contextMenuStrip1
			contextMenuStrip1.Items.AddRange(new ToolStripItem[] { addESR, addES, addBC, addFW });
			contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
			// addESR
			addESR.Image = Images.idi_orange;
			addESR.Name = "addESR";
			resources.ApplyResources(addESR, "addESR");
			// addES
			addES.Image = Images.idi_red;
			addES.Name = "addES";
			resources.ApplyResources(addES, "addES");
			// addBC
			addBC.Image = Images.schweiz;
			addBC.Name = "addBC";
			resources.ApplyResources(addBC, "addBC");
			// addFW
			addFW.Image = Images.earth;
			addFW.Name = "addFW";
			resources.ApplyResources(addFW, "addFW");
			// lblDTATitle
			resources.ApplyResources(lblDTATitle, "lblDTATitle");
			lblDTATitle.Name = "lblDTATitle";
			// label4
			resources.ApplyResources(label4, "label4");
			label4.Name = "label4";
			// label5
			resources.ApplyResources(label5, "label5");
			label5.Name = "label5";
			// tbDtaAuf
			tbDtaAuf.CharacterCasing = CharacterCasing.Upper;
			resources.ApplyResources(tbDtaAuf, "tbDtaAuf");
			tbDtaAuf.Name = "tbDtaAuf";
			// tbDtaAbs
			tbDtaAbs.CharacterCasing = CharacterCasing.Upper;
			resources.ApplyResources(tbDtaAbs, "tbDtaAbs");
			tbDtaAbs.Name = "tbDtaAbs";
			// label6
			resources.ApplyResources(label6, "label6");
			label6.Name = "label6";
			// panelDTA
			resources.ApplyResources(panelDTA, "panelDTA");
			panelDTA.Controls.Add(tbDtaAuf);
			panelDTA.Controls.Add(label4);
			panelDTA.Controls.Add(lblDTATitle);
			panelDTA.Controls.Add(tbDtaAbs);
			panelDTA.Controls.Add(label5);
			panelDTA.Controls.Add(label6);
			panelDTA.Name = "panelDTA";
			// panelSalary
			resources.ApplyResources(panelSalary, "panelSalary");
			panelSalary.Controls.Add(chbSalary);
			panelSalary.Controls.Add(label3);
			panelSalary.Name = "panelSalary";
			// chbSalary
			resources.ApplyResources(chbSalary, "chbSalary");
			chbSalary.Name = "chbSalary";
			chbSalary.UseVisualStyleBackColor = true;
			// label3
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// DlgPaymentList
			AcceptButton = btnSave;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnClose;
			Controls.Add(btnSave);
			Controls.Add(btnClose);
			helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
			Name = "DlgPaymentList";
			helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
			Load += new EventHandler(DlgPaymentList_Load);
			Controls.SetChildIndex(customPanel, 0);
			Controls.SetChildIndex(btnClose, 0);
			Controls.SetChildIndex(btnSave, 0);
			customPanel.ResumeLayout(false);
			customPanel.PerformLayout();
			contextMenuStrip2.ResumeLayout(false);
			contextMenuStrip1.ResumeLayout(false);
			panelDTA.ResumeLayout(false);
			panelDTA.PerformLayout();
			panelSalary.ResumeLayout(false);
			panelSalary.PerformLayout();
			ResumeLayout(false);
		}
	}
}
