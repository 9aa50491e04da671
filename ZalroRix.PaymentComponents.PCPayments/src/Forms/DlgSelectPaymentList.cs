/*
 * A dialog that lets the user pick a payment list from a combo box or type a new list name. OK
 * turns the choice into PaymentListId in one of three ways: the selected item's id, an existing id
 * found by name, or a newly created list, which also raises FirwelleTroListChanged. The chosen
 * name is stored in the "LastPListUsed" profile setting, and Load puts it back into the box.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	public class DlgSelectPaymentList : ZalroRix.Shared.GUI.Forms.DlgParent
	{
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;

		public Guid PaymentListId
		{
			get
			{
				return this.paymentListId;
			}

			set
			{
				this.paymentListId = value;
			}
		}
		
		/// <summary>
		/// Stays Guid.Empty until OK resolves a list.
		/// </summary>
		private System.Guid paymentListId = Guid.Empty;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ComboBox cbPaymentList;
		private System.Windows.Forms.Label label1;

		public DlgSelectPaymentList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if( cbPaymentList.Text.Trim().Length == 0 )
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String202, this.cbPaymentList, true);
				return;
			}
			
			// SelectedItem is null when the text was typed instead of chosen, so the name is used
			// instead.
			PaymentList pl = (PaymentList) cbPaymentList.SelectedItem;
			if( pl != null)
			{
				this.paymentListId = Utilities.GetSafeGuid(pl.PaymentListId);
			}
			else
			{
				this.paymentListId = PaymentList.GetIdFromName(cbPaymentList.Text.Trim());
				if( this.paymentListId == Guid.Empty )
				{
					// A name with no match creates a new list with empty extra fields, and
					// listeners are told about the new id.
					this.paymentListId = PaymentList.UpdateList(Guid.Empty, cbPaymentList.Text.Trim(), string.Empty, string.Empty, string.Empty, false);
					EventCenter.FirwelleTroListChanged(paymentListId);
				}
			}

			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			// The setting stores the untrimmed text.
			Settings.WriteProfileString("Options", "LastPListUsed", this.cbPaymentList.Text);
		}

		private void DlgSelectPaymentList_Load(object sender, System.EventArgs e)
		{
			PaymentListCollection coll = PaymentList.GetCollection();
			
			if( coll != null )
			{
				foreach(PaymentList pl in coll)
				{
					this.cbPaymentList.Items.Add(pl);
				}
			}

			if( this.cbPaymentList.Items.Count == 0 )
			{
				// With no lists, the simple style shows an editable box so a first name can be
				// typed.
				this.cbPaymentList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			}
			
			this.cbPaymentList.Text = Settings.GetProfileString("Options", "LastPListUsed", string.Empty, null, false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectPaymentList));
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbPaymentList = new System.Windows.Forms.ComboBox();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.SystemColors.Desktop;
			this.customPanel.Controls.Add(this.cbPaymentList);
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.customPanel, "customPanel");
			resources.ApplyResources(this.helpProvider, "helpProvider");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.pictureBox1.Image = global::ZalroRix.Shared.Core.Images.zahlungsliste_32x32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// cbPaymentList
			// 
			this.cbPaymentList.FormattingEnabled = true;
			resources.ApplyResources(this.cbPaymentList, "cbPaymentList");
			this.cbPaymentList.Name = "cbPaymentList";
			// 
			// DlgSelectPaymentList
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgSelectPaymentList";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgSelectPaymentList_Load);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
