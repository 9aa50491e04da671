/*
 * Lets the user edit one user record held in the shared NovaUser object. The constructor stores
 * that object and the two flags and wires the control events, and Load fills the name box, the
 * PayMaker combo and both service lists from it. Moving a service between the lists first goes
 * through the dialog service, and the lists change only when that call returns true. The combo
 * selection is written back to NovaUser at once, the name when the box loses focus, and OK
 * validates and then adds or updates the user only when CanSave is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls.Panels;

namespace ZalroRix.NovaCloud.NAXGUI.Configuration.Dialogs
{
    /// <summary>
    /// Benutzer-Dialogfenster
    /// </summary>
    public partial class DlgNovaUser : DlgParent
    {
        #region Properties
        /// <summary>
        /// Read again by DialogService on every access, so each dialog-service call resolves the
        /// service afresh.
        /// </summary>
        private IServiceLocator ServiceLocator { get; set; }

        private NovaUserDialogDto NovaUser { get; set; }
        /// <summary>
        /// When false, OK skips validation and persistence and just closes with OK, though combo
        /// and service changes have already gone through the dialog service.
        /// </summary>
        private bool CanSave { get; set; }
        /// <summary>
        /// Decides whether the name box stays editable and whether OK calls AddUser or UpdateUser.
        /// </summary>
        private bool IsNewUser { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public DlgNovaUser(
            IServiceLocator serviceLocator,
            NovaUserDialogDto novaUser,
            bool canSave = false, bool isNewUser = false)
        {
            // Both null checks run before InitializeComponent, so a missing argument throws before
            // any control is created.
            ServiceLocator = serviceLocator ?? throw new ArgumentNullException("serviceLocator");

            NovaUser = novaUser ?? throw new ArgumentNullException("novaUser");

            CanSave = canSave;
            IsNewUser = isNewUser;

            InitializeComponent();

            // Fires on every selection change, including the empty first entry added in Load, and
            // passes that empty string straight to the dialog service.
            comboBoxPayMakerUser.SelectedIndexChanged += (sender, e) =>
            {
                if (comboBoxPayMakerUser.SelectedIndex >= 0)
                {
                    string payMakerUserName = comboBoxPayMakerUser.Items[comboBoxPayMakerUser.SelectedIndex] as string;
                    DialogService.SetPayMakerUserName(NovaUser, payMakerUserName);
                }
            };

            // Copies the typed name into NovaUser only when it differs from the stored one.
            this.tbNovaUserName.Leave += (sender, e) =>
            {
                if (this.tbNovaUserName.Text != null &&
                    this.tbNovaUserName.Text != NovaUser.UserName)
                {
                    NovaUser.UserName = this.tbNovaUserName.Text;
                }
            };


            // Adds the item SelectedItem returns; with multi-selection that is one item, not the
            // whole selection.
            this.listViewAvailableServices.DoubleClick += (sender, e) =>
            {
                if (listViewAvailableServices.SelectedItem != null &&
                    listViewAvailableServices.SelectedItem is string)
                {
                    AddService(listViewAvailableServices.SelectedItem as string);
                }
            };

            // Double-clicking a subscribed service opens its permissions rather than removing it.
            this.listViewSubscribedServices.DoubleClick += (sender, e) =>
            {
                if (listViewSubscribedServices.SelectedItem != null && 
                    listViewSubscribedServices.SelectedItem is string)
                {
                    ChangeServicePermission(listViewSubscribedServices.SelectedItem as string);
                }
            };

            // Runs after InitializeComponent so these colours replace the designer's.
            foreach (TabPage tabPage in tabControlCloudServices.TabPages)
            {
                tabPage.BackColor = ColorSettings.GlobalBackColor;
            }

            cpanCommon.BackColor = ColorSettings.GlobalPanelBackColor;
            cpanCommonServices.BackColor = ColorSettings.GlobalPanelBackColor;
        }

        /// <summary>
        /// Called at the end of Load, after the controls hold their values.
        /// </summary>
        private void DisableChildControls()
        {
            if (!IsNewUser)
            {
                this.tbNovaUserName.Enabled = false;
            }

            // Admin users cannot change their PayMaker user.
            if (NovaUser.IsAdmin)
            {
                this.comboBoxPayMakerUser.Enabled = false;
            }
        }

        private void DlgUser_Load(object sender, EventArgs e)
        {
            Icon = Icon.FromHandle(Images.user.GetHicon());

            this.tbNovaUserName.Text = NovaUser.UserName;

            // Sorted keys with an empty entry at index 0 so no PayMaker user can be picked; keys
            // {"b","a"} become "", "a", "b".
            List<string> payMakerUserNames = new List<string>(NovaUser.PayMakerUserNames.Keys);
            payMakerUserNames.Sort();
            payMakerUserNames.Insert(0, string.Empty);

            this.comboBoxPayMakerUser.Items.AddRange(payMakerUserNames.ToArray());

            if (!string.IsNullOrEmpty(NovaUser.PayMakerUserName))
            {
                this.comboBoxPayMakerUser.Text = NovaUser.PayMakerUserName;
            }

            this.tbNovaUserName.Select();

            // Both list boxes are Sorted, so items show alphabetically whatever order these
            // methods return.
            this.listViewAvailableServices.Items.AddRange(NovaUser.GetAvailableServices().ToArray());
            this.listViewSubscribedServices.Items.AddRange(NovaUser.GetSubscribedServices().ToArray());

            DisableChildControls();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (CanSave)
            {
                // Read again here because pressing Enter triggers OK through AcceptButton without
                // the name box's Leave event.
                NovaUser.UserName = this.tbNovaUserName.Text;

                StringBuilder errors = new StringBuilder();
                if (NovaUser.IsValid(errors))
                {
                    if (IsNewUser)
                    {
                        DialogService.AddUser(NovaUser);
                    }
                    else
                    {
                        DialogService.UpdateUser(NovaUser);
                    }
                }
                else
                {
                    // Returning keeps the dialog open with the entered values so the user can
                    // correct them.
                    MessageBox.Show(this, errors.ToString(), "Error");
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        private void btnAddService_Click(object sender, EventArgs e)
        {
            if (listViewAvailableServices.SelectedItems != null && listViewAvailableServices.SelectedItems.Count > 0)
            {
                // The selection is copied first because AddService removes items from this list,
                // which would change SelectedItems while it is being enumerated.
                List<string> serviceNames = new List<string>();

                foreach (var itm in listViewAvailableServices.SelectedItems)
                    serviceNames.Add(itm as string);

                foreach (var serviceName in serviceNames)
                {
                    AddService(serviceName);
                }
            }
        }

        private void btnRemoveService_Click(object sender, EventArgs e)
        {
            if (listViewSubscribedServices.SelectedItems != null && listViewSubscribedServices.SelectedItems.Count > 0)
            {
                List<string> serviceNames = new List<string>();
                foreach (var itm in listViewSubscribedServices.SelectedItems)
                    serviceNames.Add(itm as string);

                foreach (var serviceName in serviceNames)
                {
                    // Stops at the first service that cannot be removed; the rest of the selection
                    // stays subscribed.
                    if (!RemoveService(serviceName))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike removal, a refused add does not stop the loop; the remaining services are still
        /// tried.
        /// </summary>
        private void btnAddAllServices_Click(object sender, EventArgs e)
        {
            if (listViewAvailableServices.Items != null && listViewAvailableServices.Items.Count > 0)
            {
                List<string> serviceNames = new List<string>();

                foreach (var itm in listViewAvailableServices.Items)
                    serviceNames.Add(itm as string);

                foreach (var serviceName in serviceNames)
                {
                    AddService(serviceName);
                }
            }
        }

        private void btnRemoveAllServices_Click(object sender, EventArgs e)
        {
            if (listViewSubscribedServices.Items != null && listViewSubscribedServices.Items.Count > 0)
            {
                List<string> serviceNames = new List<string>();
                foreach (var itm in listViewSubscribedServices.Items)
                    serviceNames.Add(itm as string);

                foreach (var serviceName in serviceNames)
                {
                    if (!RemoveService(serviceName))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the name between lists only after the dialog service accepts it; an empty name or
        /// a refusal returns false and leaves both lists unchanged.
        /// </summary>
        private bool AddService(string serviceName)
        {
            if (!string.IsNullOrEmpty(serviceName) &&
                DialogService.AddService(NovaUser, serviceName))
            {
                this.listViewAvailableServices.Items.Remove(serviceName);
                this.listViewSubscribedServices.Items.Add(serviceName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the dialog service removed the service and the name moved back to
        /// the available list.
        /// </summary>
        private bool RemoveService(string serviceName)
        {
            if (!string.IsNullOrEmpty(serviceName))
            {
                if (DialogService.RemoveService(NovaUser, serviceName))
                {
                    this.listViewSubscribedServices.Items.Remove(serviceName);
                    this.listViewAvailableServices.Items.Add(serviceName);
                    return true;
                }
                else
                {
                    // Looks for a service-admin permission among all of the user's permissions,
                    // not only the one for serviceName, to decide whether to show the message.
                    var serviceAdminPermission =
                        NovaUser.Permissions.FirstOrDefault(r => r.Permission.IsServiceAdmin());
                    if (serviceAdminPermission != null)
                    {
                        MessageBox.Show(string.Format("{0} can not be removed because {1} is the service administrator ", serviceName, NovaUser.UserName));
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// No instance is cached; every use resolves INovaUserDialogService through the locator.
        /// </summary>
        private INovaUserDialogService DialogService
        {
            get { return ServiceLocator.Resolve<INovaUserDialogService>(); }
        }

        /// <summary>
        /// Acts on SelectedItem only, so with several services selected just one permission dialog
        /// opens.
        /// </summary>
        private void btnChangePermissions_Click(object sender, EventArgs e)
        {
            if (listViewSubscribedServices.SelectedItem != null &&
                listViewSubscribedServices.SelectedItem is string)
            {
                ChangeServicePermission(listViewSubscribedServices.SelectedItem as string);
            }
        }

        /// <summary>
        /// Does nothing when no permission matches the service name; the permission dialog's result
        /// is not checked.
        /// </summary>
        private void ChangeServicePermission(string serviceName)
        {
            NovaUserPermissionDto servicePermission = NovaUser.FindPermssionByServiceName(serviceName);
            if (servicePermission != null)
            {
                using (DlgNovaPermission dlgPermission = new DlgNovaPermission(NovaUser, servicePermission))
                {
                    dlgPermission.ShowDialog();
                }
            }
        }
    }
}
