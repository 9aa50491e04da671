/*
 * Shows a user's permission flags as a checked list and writes the chosen set back into the
 * permission DTO it was given. The constructor stores both DTOs. Load fills the labels and adds
 * one list item for each permission the service offers, checking those the user already holds. All
 * and None only change the check marks. OK combines the checked items into one flag value, reduces
 * admin combinations to a single admin flag, stores the value in the DTO and closes with
 * DialogResult.OK.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;

using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;

using Sellaza.Welletro.MakerConnector.Service.DataContracts;

#endregion

namespace ZalroRix.NovaCloud.NAXGUI.Configuration.Dialogs
{
    /// <summary>
    /// Edits the permission flags of one user for one client and service.
    /// </summary>
    public class DlgNovaPermission : DlgParent
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Load adds only PropertyListBoxItem entries here, and each one's Id holds one Permissions
        /// value cast to int.
        /// </summary>
        private System.Windows.Forms.CheckedListBox lbPermission;
        private System.Windows.Forms.Label labelBenutzerName;
        private System.Windows.Forms.Label labelMandator;
        private System.Windows.Forms.Label labelBenutzerNameValue;
        private System.Windows.Forms.Label labelMandatorValue;
        private System.Windows.Forms.Label labelDescription;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnNone;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnAll;
        private System.Windows.Forms.PictureBox pictureBox1;
        #endregion

        #region Properties

        /// <summary>
        /// This is the only object the dialog writes to. The caller passes it in and reads the
        /// changed Permission from that same instance after OK.
        /// </summary>
        private NovaUserPermissionDto NovaUserPermission { get; set; }
        /// <summary>
        /// Only Load reads this, and it casts it to NovaUserListDto to get the user name.
        /// </summary>
        private NovaUserDialogDto NovaUser { get; set; }

        #endregion

        #region Ctor

        /// <summary>
        /// Both arguments are required because Load reads them without null checks.
        /// </summary>
        public DlgNovaPermission(NovaUserDialogDto novaUser, NovaUserPermissionDto novaUserPermission)
        {
            if (novaUser == null)
            {
                throw new ArgumentNullException("novaUser");
            }

            if (novaUserPermission == null)
            {
                throw new ArgumentNullException("novaUserPermission");
            }

            NovaUser = novaUser;
            NovaUserPermission = novaUserPermission;

            this.CommonInitialize();
        }

        #endregion

        #region Methods

        private void CommonInitialize()
        {
            this.InitializeComponent();
        }

        private void DlgNovaPermission_Load(object sender, EventArgs e)
        {
            labelBenutzerNameValue.Text = ((NovaUserListDto)NovaUser).UserName;
            labelMandatorValue.Text = NovaUserPermission.MandatorName;

            // The designer text of labelDescription is the format string: {0} takes the user name
            // and {1} the service name. After this runs, the placeholders are gone, so the
            // formatting works only once per load.
            labelDescription.Text = string.Format(labelDescription.Text, ((NovaUserListDto)NovaUser).UserName, NovaUserPermission.GetServiceName());

            // Makes each column two and a half times the box width, for example 5 * 200 / 2 = 500
            // for a 200-pixel box. MultiColumn therefore shows one column at a time.
            lbPermission.ColumnWidth = ((lbPermission.Width * 5) / 2);

            // Both flag values are split into lists, so each service permission can be tested on
            // its own against the user's set with Contains.
            List<Permissions> userPermissions = NovaUserPermission.Permission.Split();
            List<Permissions> servicePermissions = NovaUserPermission.GetServicePermissions().Split();

            // Only permissions the service offers are listed. A user permission outside that set
            // is not shown and is dropped on OK.
            foreach (Permissions permission in servicePermissions)
            {
                PropertyListBoxItem item = new PropertyListBoxItem(permission.GetTranslation(), (int)permission);

                // Add returns the new item's position, so that exact item can be checked without
                // searching the list.
                int index = lbPermission.Items.Add(item);

                if (userPermissions.Contains(permission))
                {
                    lbPermission.SetItemChecked(index, true);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Starts empty, so with nothing checked the stored value is 0.
            Permissions permission = 0;

            // Check state is read by position. The cast below gives a usable item because Load
            // adds nothing but PropertyListBoxItem entries.
            for (int index = 0; index < lbPermission.Items.Count; index++)
            {
                if (lbPermission.GetItemChecked(index))
                {
                    PropertyListBoxItem item = lbPermission.Items[index] as PropertyListBoxItem;

                    // Each item's Id is the permission's enum value, so OR-ing the Ids rebuilds
                    // the flag set.
                    permission |= (Permissions)item.Id;
                }
            }

            // The address admin check runs first, so a selection that qualifies for both admin
            // roles is stored as AddressServiceAdmin; swapping the branches changes the result.
            if (permission.IsAddressServiceAdmin())
            {
                permission = Permissions.AddressServiceAdmin;
            }
            else if (permission.IsPaymentServiceAdmin())
            {
                permission = Permissions.PaymentServiceAdmin;
            }

            // Only OK writes back to the DTO. Cancel closes through the button's DialogResult and
            // leaves the DTO unchanged.
            NovaUserPermission.Permission = permission;

            // Setting DialogResult is what lets the caller's ShowDialog tell OK apart from Cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Changes only the check marks. The DTO stays unchanged until OK.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < lbPermission.Items.Count; index++)
            {
                lbPermission.SetItemChecked(index, true);
            }
        }

        /// <summary>
        /// Clearing every item and then pressing OK stores 0, because the OK loop starts from an
        /// empty value.
        /// </summary>
        private void btnNone_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < lbPermission.Items.Count; index++)
            {
                lbPermission.SetItemChecked(index, false);
            }
        }

        /// <summary>
        /// Releases the designer's component container, if there is one, before the base class
        /// disposes the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Handlers are attached only for Load and for OK, All and None. Cancel closes through its
        /// DialogResult and the form's CancelButton, and AcceptButton makes Enter act as OK.
        /// CheckOnClick lets one click toggle an item.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNovaPermission));
            this.lbPermission = new System.Windows.Forms.CheckedListBox();
            this.labelBenutzerName = new System.Windows.Forms.Label();
            this.labelMandator = new System.Windows.Forms.Label();
            this.labelBenutzerNameValue = new System.Windows.Forms.Label();
            this.labelMandatorValue = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnAll = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnNone = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.customPanel.Controls.Add(this.pictureBox1);
			this.customPanel.Controls.Add(this.lbPermission);
			this.customPanel.Controls.Add(this.labelMandator);
			this.customPanel.Controls.Add(this.labelDescription);
			this.customPanel.Controls.Add(this.labelBenutzerNameValue);
			this.customPanel.Controls.Add(this.labelBenutzerName);
			this.customPanel.Controls.Add(this.labelMandatorValue);
			this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
			this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
			resources.ApplyResources(this.helpProvider, "helpProvider");
			resources.ApplyResources(this.lbPermission, "lbPermission");
			this.lbPermission.CheckOnClick = true;
			this.lbPermission.FormattingEnabled = true;
			this.helpProvider.SetHelpKeyword(this.lbPermission, resources.GetString("lbPermission.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.lbPermission, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbPermission.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lbPermission, resources.GetString("lbPermission.HelpString"));
			this.lbPermission.MultiColumn = true;
			this.lbPermission.Name = "lbPermission";
			this.helpProvider.SetShowHelp(this.lbPermission, ((bool)(resources.GetObject("lbPermission.ShowHelp"))));
			resources.ApplyResources(this.labelBenutzerName, "labelBenutzerName");
			this.helpProvider.SetHelpKeyword(this.labelBenutzerName, resources.GetString("labelBenutzerName.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelBenutzerName, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelBenutzerName.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelBenutzerName, resources.GetString("labelBenutzerName.HelpString"));
			this.labelBenutzerName.Name = "labelBenutzerName";
			this.helpProvider.SetShowHelp(this.labelBenutzerName, ((bool)(resources.GetObject("labelBenutzerName.ShowHelp"))));
			resources.ApplyResources(this.labelMandator, "labelMandator");
			this.helpProvider.SetHelpKeyword(this.labelMandator, resources.GetString("labelMandator.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelMandator, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelMandator.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelMandator, resources.GetString("labelMandator.HelpString"));
			this.labelMandator.Name = "labelMandator";
			this.helpProvider.SetShowHelp(this.labelMandator, ((bool)(resources.GetObject("labelMandator.ShowHelp"))));
			resources.ApplyResources(this.labelBenutzerNameValue, "labelBenutzerNameValue");
			this.helpProvider.SetHelpKeyword(this.labelBenutzerNameValue, resources.GetString("labelBenutzerNameValue.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelBenutzerNameValue, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelBenutzerNameValue.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelBenutzerNameValue, resources.GetString("labelBenutzerNameValue.HelpString"));
			this.labelBenutzerNameValue.Name = "labelBenutzerNameValue";
			this.helpProvider.SetShowHelp(this.labelBenutzerNameValue, ((bool)(resources.GetObject("labelBenutzerNameValue.ShowHelp"))));
			resources.ApplyResources(this.labelMandatorValue, "labelMandatorValue");
			this.helpProvider.SetHelpKeyword(this.labelMandatorValue, resources.GetString("labelMandatorValue.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelMandatorValue, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelMandatorValue.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelMandatorValue, resources.GetString("labelMandatorValue.HelpString"));
			this.labelMandatorValue.Name = "labelMandatorValue";
			this.helpProvider.SetShowHelp(this.labelMandatorValue, ((bool)(resources.GetObject("labelMandatorValue.ShowHelp"))));
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.helpProvider.SetHelpKeyword(this.labelDescription, resources.GetString("labelDescription.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.labelDescription, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelDescription.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.labelDescription, resources.GetString("labelDescription.HelpString"));
			this.labelDescription.Name = "labelDescription";
			this.helpProvider.SetShowHelp(this.labelDescription, ((bool)(resources.GetObject("labelDescription.ShowHelp"))));
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.btnCancel, resources.GetString("btnCancel.HelpString"));
			this.btnCancel.Name = "btnCancel";
			this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
			resources.ApplyResources(this.btnOk, "btnOk");
			this.helpProvider.SetHelpKeyword(this.btnOk, resources.GetString("btnOk.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.btnOk, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOk.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.btnOk, resources.GetString("btnOk.HelpString"));
			this.btnOk.Name = "btnOk";
			this.helpProvider.SetShowHelp(this.btnOk, ((bool)(resources.GetObject("btnOk.ShowHelp"))));
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			resources.ApplyResources(this.btnAll, "btnAll");
			this.helpProvider.SetHelpKeyword(this.btnAll, resources.GetString("btnAll.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.btnAll, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnAll.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.btnAll, resources.GetString("btnAll.HelpString"));
			this.btnAll.Name = "btnAll";
			this.helpProvider.SetShowHelp(this.btnAll, ((bool)(resources.GetObject("btnAll.ShowHelp"))));
			this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
			resources.ApplyResources(this.btnNone, "btnNone");
			this.helpProvider.SetHelpKeyword(this.btnNone, resources.GetString("btnNone.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.btnNone, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnNone.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.btnNone, resources.GetString("btnNone.HelpString"));
			this.btnNone.Name = "btnNone";
			this.helpProvider.SetShowHelp(this.btnNone, ((bool)(resources.GetObject("btnNone.ShowHelp"))));
			this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.helpProvider.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
			this.pictureBox1.Image = global::ZalroRix.NovaCloud.NAXGUI.Images.rights32;
			this.pictureBox1.Name = "pictureBox1";
			this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
			this.pictureBox1.TabStop = false;
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnNone);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnAll);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.HelpButton = true;
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.Name = "DlgNovaPermission";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgNovaPermission_Load);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnAll, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnNone, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
        }
        #endregion
    }

}
