using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
	/// <summary>
	/// Edits the permissions of one user for one mandator (missing from the tree; written from its callers, DlgUser and
	/// DlgMandator). It works on the list item the caller hands in: every permission a user can be given (the Permission
	/// rows of type 1) is listed with its description, the ones in the item's m_oPermit checked, and OK puts the checked
	/// state back into m_oPermit, which the caller saves with the assignments.
	/// </summary>
	public class DlgPermission : ZalroRix.Shared.GUI.Forms.DlgParent
	{
		private readonly PropertyListBoxItem item;
		private readonly string userName;
		private readonly string mandatorName;

		private System.Windows.Forms.CheckedListBox lbPermission;
		private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.Label labelMandator;
		private System.Windows.Forms.Label labelUserValue;
		private System.Windows.Forms.Label labelMandatorValue;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnAll;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnNone;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;

		/// <summary>
		/// From the user dialog: the item is one of the user's mandators.
		/// </summary>
		public DlgPermission(string userName, PropertyListBoxItem mandatorItem)
		{
			this.userName = userName;
			this.mandatorName = mandatorItem.Name;
			this.item = mandatorItem;
			InitializeComponent();
		}

		/// <summary>
		/// From the mandator dialog: the item is one of the mandator's users.
		/// </summary>
		public DlgPermission(PropertyListBoxItem userItem, string mandatorName)
		{
			this.userName = userItem.Name;
			this.mandatorName = mandatorName;
			this.item = userItem;
			InitializeComponent();
		}

		private void DlgPermission_Load(object sender, EventArgs e)
		{
			labelUserValue.Text = userName;
			labelMandatorValue.Text = mandatorName;

			List<ComponentPermission> granted = new List<ComponentPermission>();
			if (item.m_oPermit != null)
			{
				foreach (PermissionItem permission in item.m_oPermit)
				{
					if (permission.IsPermitted)
						granted.Add(permission.ComponentPermission);
				}
			}

			// All permissions a user can be given, each shown with its description.
			PermissionCollection permissions = new PermissionCollection(KindOfDB.Advert);
			permissions.Query.Where(permissions.Query.Type == 1);
			if (!permissions.Query.Load())
				return;
			foreach (Permission permission in permissions)
			{
				ComponentPermission componentPermission = permission.EnumComponentPermission;
				lbPermission.Items.Add(new PropertyListBoxItem(permission.Description, (int)componentPermission), granted.Contains(componentPermission));
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Array permissions = Array.CreateInstance(typeof(PermissionItem), lbPermission.Items.Count);
			for (int index = 0; index < lbPermission.Items.Count; index++)
			{
				PropertyListBoxItem permission = (PropertyListBoxItem)lbPermission.Items[index];
				permissions.SetValue(new PermissionItem((ComponentPermission)permission.Id, lbPermission.GetItemChecked(index)), index);
			}
			item.m_oPermit = permissions;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnAll_Click(object sender, EventArgs e)
		{
			for (int index = 0; index < lbPermission.Items.Count; index++)
				lbPermission.SetItemChecked(index, true);
		}

		private void btnNone_Click(object sender, EventArgs e)
		{
			for (int index = 0; index < lbPermission.Items.Count; index++)
				lbPermission.SetItemChecked(index, false);
		}

		private void InitializeComponent()
		{
			this.lbPermission = new System.Windows.Forms.CheckedListBox();
			this.labelUser = new System.Windows.Forms.Label();
			this.labelMandator = new System.Windows.Forms.Label();
			this.labelUserValue = new System.Windows.Forms.Label();
			this.labelMandatorValue = new System.Windows.Forms.Label();
			this.btnAll = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnNone = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.customPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.Controls.Add(this.labelUser);
			this.customPanel.Controls.Add(this.labelUserValue);
			this.customPanel.Controls.Add(this.labelMandator);
			this.customPanel.Controls.Add(this.labelMandatorValue);
			this.customPanel.Controls.Add(this.lbPermission);
			this.customPanel.Location = new System.Drawing.Point(8, 8);
			this.customPanel.Size = new System.Drawing.Size(384, 300);
			// 
			// labelUser
			// 
			this.labelUser.AutoSize = true;
			this.labelUser.BackColor = System.Drawing.Color.Transparent;
			this.labelUser.Location = new System.Drawing.Point(12, 14);
			this.labelUser.Name = "labelUser";
			this.labelUser.Text = "Benutzer:";
			// 
			// labelUserValue
			// 
			this.labelUserValue.AutoSize = true;
			this.labelUserValue.BackColor = System.Drawing.Color.Transparent;
			this.labelUserValue.Location = new System.Drawing.Point(100, 14);
			this.labelUserValue.Name = "labelUserValue";
			// 
			// labelMandator
			// 
			this.labelMandator.AutoSize = true;
			this.labelMandator.BackColor = System.Drawing.Color.Transparent;
			this.labelMandator.Location = new System.Drawing.Point(12, 36);
			this.labelMandator.Name = "labelMandator";
			this.labelMandator.Text = "Mandant:";
			// 
			// labelMandatorValue
			// 
			this.labelMandatorValue.AutoSize = true;
			this.labelMandatorValue.BackColor = System.Drawing.Color.Transparent;
			this.labelMandatorValue.Location = new System.Drawing.Point(100, 36);
			this.labelMandatorValue.Name = "labelMandatorValue";
			// 
			// lbPermission
			// 
			this.lbPermission.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbPermission.CheckOnClick = true;
			this.lbPermission.FormattingEnabled = true;
			this.lbPermission.Location = new System.Drawing.Point(12, 62);
			this.lbPermission.Name = "lbPermission";
			this.lbPermission.Size = new System.Drawing.Size(360, 226);
			this.lbPermission.TabIndex = 0;
			// 
			// btnAll
			// 
			this.btnAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnAll.Location = new System.Drawing.Point(8, 318);
			this.btnAll.Name = "btnAll";
			this.btnAll.Size = new System.Drawing.Size(80, 26);
			this.btnAll.TabIndex = 1;
			this.btnAll.Text = "Alle";
			this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
			// 
			// btnNone
			// 
			this.btnNone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnNone.Location = new System.Drawing.Point(94, 318);
			this.btnNone.Name = "btnNone";
			this.btnNone.Size = new System.Drawing.Size(80, 26);
			this.btnNone.TabIndex = 2;
			this.btnNone.Text = "Keine";
			this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.Location = new System.Drawing.Point(226, 318);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 26);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(312, 318);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 26);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Abbrechen";
			// 
			// DlgPermission
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 352);
			this.Controls.Add(this.btnAll);
			this.Controls.Add(this.btnNone);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DlgPermission";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Berechtigungen";
			this.Load += new System.EventHandler(this.DlgPermission_Load);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
