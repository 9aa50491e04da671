/*
 * Hosts the user list panel and routes toolbar and menu commands to it. The constructor builds the
 * panel through InitializeComponent, which wires the panel's selection, edit and new-item events
 * back to this class. It then adds a Refresh button to a tool strip that the host gets from
 * GetToolStrip. HandleCommand maps "NEW", "DELETE" and "EDIT" to dialog or delete actions, and it
 * ignores every command while the panel is disabled. When a create or edit dialog closes with OK,
 * the list is reloaded with the panel's current selection tags.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXGUI.Configuration.Dialogs;
using ZalroRix.PaymentComponents.PCConfig.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.Configuration
{
	public class NovaUserContainer : ContainerParent
	{
		private IContainer components;

		public NovaUserListPanel userListPanel1;

		private IServiceLocator ServiceLocator
		{
			get;
			set;
		}

		private ToolStrip _toolStrip = new ToolStrip();

		private ToolStripButton _refresh = new ToolStripButton(Strings.Refresh);

		public NovaUserContainer(IServiceLocator serviceLocator)
		{
			// The locator is checked here because EditNovaUser and NewNovaUser resolve their
			// dialog service from it later.
			if (serviceLocator == null)
			{
				throw new ArgumentNullException("serviceLocator");
			}
			this.ServiceLocator = serviceLocator;
			this.InitializeComponent();
			this._refresh.Image = Images.refresh16;
			this._refresh.Name = "Refresh";
			this._refresh.Tag = "Refresh";
			this._refresh.Click += delegate(object sender, EventArgs e)
			{
				this.RefreshList();
			};
			this._toolStrip.Items.Add(this._refresh);
			this._toolStrip.Stretch = true;
		}

		public int SelectedItemsCount
		{
			get
			{
				return this.userListPanel1.SelectedItemCount;
			}
		}

		public ToolStrip GetToolStrip()
		{
			return this._toolStrip;
		}

		/// <summary>
		/// Only this container's own strip is taken out of the given panel, and other strips in it
		/// stay.
		/// </summary>
		public void RemoveAllToolStrips(ToolStripPanel panel)
		{
			panel.Controls.Remove(this._toolStrip);
		}

		public void ReloadSettings()
		{
		}

		public void HandleCommand(string strCommand)
		{
			if (!this.userListPanel1.Enabled)
			{
				return;
			}
			string command = strCommand;
			if (command != null)
			{
				if (command == "NEW")
				{
					this.NewNovaUser();
					return;
				}
				if (command == "DELETE")
				{
					this.userListPanel1.DeleteItems();
					return;
				}
				if (command == "EDIT")
				{
					this.EditNovaUser(this.userListPanel1.SelectedModel);
					return;
				}
			}
			// A command that matched none of the three above ends up here, and any command
			// containing "Separator" is ignored without a message.
			if (strCommand.IndexOf("Separator") == -1)
			{
				MessageBox.Show("Not yet implemented");
			}
		}

		public void RefreshList()
		{
			this.userListPanel1.RefreshList();
		}

		/// <summary>
		/// The parameter is typed object because this method also handles the panel's EditItem
		/// event, and a null or non-DTO argument returns without showing anything.
		/// </summary>
		private void EditNovaUser(object novaUserAsObject)
		{
			NovaUserListDto novaUserListDto = novaUserAsObject as NovaUserListDto;
			if (novaUserListDto == null)
			{
				return;
			}
			// The list row carries only summary data, so the full record is fetched by Id, and if
			// the service returns null no dialog opens.
			NovaUserDialogDto user = this.ServiceLocator.Resolve<INovaUserDialogService>().GetUser(novaUserListDto.Id);
			if (user == null)
			{
				return;
			}
			using (DlgNovaUser dlgNovaUser = new DlgNovaUser(this.ServiceLocator, user, UserContext.Instance.UserIsAdmin, false))
			{
				if (dlgNovaUser.ShowDialog() == DialogResult.OK)
				{
					this.userListPanel1.RefreshList(this.userListPanel1.SelectedTags);
				}
			}
		}

		/// <summary>
		/// Non-admins return here before anything is resolved, and the dialog gets true as its last
		/// argument where EditNovaUser passes false.
		/// </summary>
		private void NewNovaUser()
		{
			if (!UserContext.Instance.UserIsAdmin)
			{
				return;
			}
			NovaUserDialogDto novaUser = this.ServiceLocator.Resolve<INovaUserDialogService>().GetNewUser();
			using (DlgNovaUser dlgNovaUser = new DlgNovaUser(this.ServiceLocator, novaUser, UserContext.Instance.UserIsAdmin, true))
			{
				if (dlgNovaUser.ShowDialog() == DialogResult.OK)
				{
					this.userListPanel1.RefreshList(this.userListPanel1.SelectedTags);
				}
			}
		}

		private void userListPanel1_SelectionChanged(int count)
		{
			base.RaiseCommonListSelChange(count);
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(NovaUserContainer));
			this.userListPanel1 = new NovaUserListPanel();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.userListPanel1, "userListPanel1");
			this.userListPanel1.Name = "userListPanel1";
			this.userListPanel1.SelectionChanged += new ListSelChangeHandler(this.userListPanel1_SelectionChanged);
			this.userListPanel1.EditItem += new ListEditItemHandler(this.EditNovaUser);
			this.userListPanel1.NewItem += new ListNewItemHandler(this.NewNovaUser);
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.userListPanel1);
			base.Name = "NovaUserContainer";
			base.ResumeLayout(false);
		}
	}
}
