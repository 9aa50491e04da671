/*
 * Shows the user list in an object list view, and only administrators get rows or a context menu.
 * The constructor sets the caption, image lists and group formats. It hooks the view's populate
 * request and a static synchronization event, and both lead to a reload. PopulateDataListView
 * clears the view, fetches users from the list service, sets the column getters and renderer,
 * binds the data and reapplies the selection by user name. DeleteItems collects the selected rows,
 * refuses the whole batch if any row is an admin, deletes the rest in one service call, then
 * reloads and raises the deleted event.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.PaymentComponents.PCConfig.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.Configuration
{
	public class NovaUserListPanel : ListPanelParent
	{
		public static Func<HashSet<int>> GetCloudUserIdsDelegate;

		private IContainer components;

		private ImageList imageList1;

		private ImageList imageList2;

		private OLVColumn olvUserName;
		private OLVColumn olvServices;
		private OLVColumn olvMandators;
		private OLVColumn olvIsAdmin;
		private OLVColumn olvPayMakerUserName;

		public NovaUserListPanel()
		{
			this.InitializeComponent();
			this.panelTitle1.Caption = Strings.NovaUser;
			this.listViewDataSet.LargeImageList = this.imageList2;
			this.listViewDataSet.SmallImageList = this.imageList1;
			// The base context menu must contain an item keyed "CNEW", because a missing key makes
			// this indexer return null.
			this.listViewDataSet.ContextMenuStrip.Items["CNEW"].Text = Strings.NewNovaUser;
			this.listViewDataSet.GroupWithItemCountSingularFormat = Strings.NewNovaUserGroupWithItemCountSingularFormat;
			this.listViewDataSet.GroupWithItemCountFormat = Strings.NewNovaUserGroupWithItemCountFormat;
			this.listViewDataSet.InitializeColumns();
			this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(this.listViewDataSet_PopulateListView);
			this.listViewDataSet.ContextMenuStrip.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);
			// Static event subscription keeps this panel reachable from the event centre, and it
			// is removed again in Dispose.
			EventCenter.NovaUsersSynchronized += new EventCenter.NovaUsersSynchronizedHandler(this.EventCenter_NovaUsersSynchronized);
		}

		private void EventCenter_NovaUsersSynchronized()
		{
			base.RefreshList();
		}

		/// <summary>
		/// For non-admins the whole menu is cancelled, not just its delete or new entries.
		/// </summary>
		private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			if (!UserContext.Instance.UserIsAdmin)
			{
				e.Cancel = true;
			}
		}

		private void listViewDataSet_PopulateListView(object sender, EventArgs e)
		{
			this.PopulateDataListView(null, false);
		}

		protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
		{
			// Everything is cleared first, so a non-admin or an empty result leaves an empty view
			// instead of stale rows.
			this.listViewDataSet.Items.Clear();
			this.listViewDataSet.SelectedIndices.Clear();
			this.listViewDataSet.DataSource = null;

			if (UserContext.Instance.UserIsAdmin)
			{
				List<NovaUserListDto> novaUserlist = NovaCloudManager.GetServiceLocator().Resolve<INovaUserListService>().GetUsers();
				if (novaUserlist != null && novaUserlist.Any())
				{
					// The flag is turned into "1" or "0" strings that the renderer maps to images;
					// for example, IsAdmin true gives "1", which draws Images.ok, and "0" draws
					// nothing.
					this.olvIsAdmin.AspectGetter = delegate(object row)
					{
						return ((NovaUserListDto)row).IsAdmin ? "1" : "0";
					};
					this.olvIsAdmin.Renderer = new MappedImageRenderer(new object[]
					{
						"1",
						Images.ok,
						"0",
						null
					});
					// Every row uses image index 0, the single user image in both the small and
					// large image lists.
					this.olvUserName.ImageGetter = delegate(object row)
					{
						return 0;
					};
					this.olvUserName.ToolTipGetter = delegate(object row)
					{
						return string.Empty;
					};
					// The row tag is set to the user name, and SetSelected also matches on
					// UserName, so selection ids are names, not the Guid Ids.
					this.listViewDataSet.RowFormatter = delegate(OLVListItem olvi)
					{
						if (olvi.RowObject is NovaUserListDto)
						{
							olvi.Tag = ((NovaUserListDto)olvi.RowObject).UserName;
						}
					};
					this.listViewDataSet.DataSource = novaUserlist;
					this.SetSelected(idsToSelect, selectFirst);
				}
			}
		}

		/// <summary>
		/// A non-null id list takes precedence and selectFirst is then ignored, even when nothing
		/// matches; with several matches every one is selected, but focus ends on the last.
		/// </summary>
		private void SetSelected(List<object> idsToSelect, bool selectFirst)
		{
			if (idsToSelect != null)
			{
				foreach (ListViewItem listViewItem in this.listViewDataSet.Items)
				{
					NovaUserListDto novaUserListDto = ((OLVListItem)listViewItem).RowObject as NovaUserListDto;
					if (novaUserListDto != null && idsToSelect.Contains(novaUserListDto.UserName))
					{
						listViewItem.Selected = (listViewItem.Focused = true);
						listViewItem.EnsureVisible();
					}
				}
				return;
			}
			if (selectFirst && this.listViewDataSet.Items.Count > 0)
			{
				this.listViewDataSet.Items[0].Selected = (this.listViewDataSet.Items[0].Focused = true);
			}
		}

		internal NovaUserListDto SelectedModel
		{
			get
			{
				return base.SelectedItem() as NovaUserListDto;
			}
		}

		public override void DeleteItems()
		{
			if (CommonDeleteRows())
			{
				RefreshList();

				RaiseDeletedItem();
			}
		}

		private bool CommonDeleteRows()
		{
			ListView.SelectedListViewItemCollection selectedItems = this.listViewDataSet.SelectedItems;
			if (selectedItems != null && selectedItems.Count > 0)
			{
				var ids = new List<Guid>();
				foreach (ListViewItem listViewItem in selectedItems)
				{
					NovaUserListDto novaUserListDto = ((OLVListItem)listViewItem).RowObject as NovaUserListDto;
					if (novaUserListDto != null)
					{
						// One admin in the selection aborts the whole deletion before the service
						// call; for example, selecting A and then admin B collects A's Id, stops
						// at B and deletes nobody.
						if (novaUserListDto.IsAdmin)
						{
							string text = string.Format("{0} is a Web-Service Administrator. A Web-Service Administrator cannot be deleted!", novaUserListDto.UserName);
							MessageBox.Show(this, text, "Error");
							return false;
						}
						ids.Add(novaUserListDto.Id);
					}
				}

				// If no selected row held a DTO, the list stays empty, false is returned and no
				// reload or deleted event follows.
				if (ids.Any())
				{
					NovaCloudManager.GetServiceLocator().Resolve<INovaUserListService>().DeleteUsers(ids);
					return true;
				}
			}
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			// The handler is removed whether or not disposing is true, so the static event no
			// longer keeps this panel reachable; a new delegate instance still removes it because
			// delegates compare by target and method.
			EventCenter.NovaUsersSynchronized -= new EventCenter.NovaUsersSynchronizedHandler(this.EventCenter_NovaUsersSynchronized);
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NovaUserListPanel));
			this.imageList1 = new ImageList(this.components);
			this.imageList2 = new ImageList(this.components);
			this.olvUserName = new OLVColumn();
			this.olvServices = new OLVColumn();
			this.olvMandators = new OLVColumn();
			this.olvIsAdmin = new OLVColumn();
			this.olvPayMakerUserName = new OLVColumn();
			((ISupportInitialize)(this.listViewDataSet)).BeginInit();
			base.SuspendLayout();
			resources.ApplyResources(this.panelTitle1, "panelTitle1");
			this.listViewDataSet.Columns.AddRange(new ColumnHeader[] {
            this.olvUserName,
            this.olvMandators,
			this.olvServices,
			this.olvIsAdmin,
			this.olvPayMakerUserName});
			this.listViewDataSet.OwnerDraw = true;
			resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
			this.listViewDataSet.Tag = "NovaUserListView";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "user.png");
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = (ImageListStreamer)resources.GetObject("imageList2.ImageStream");
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "user_32.png");
			// 
			// olvUserName
			// 
			this.olvUserName.AspectName = "UserName";
			this.olvUserName.Tag = "UserName";
			resources.ApplyResources(this.olvUserName, "olvUserName");
			// 
			// olvServices
			// 
			this.olvServices.AspectName = "Services";
			this.olvServices.Tag = "Services";
			resources.ApplyResources(this.olvServices, "olvServices");
			// 
			// olvMandators
			// 
			this.olvMandators.AspectName = "Mandators";
			this.olvMandators.Tag = "Mandators";
			resources.ApplyResources(this.olvMandators, "olvMandators");
			// 
			// olvIsAdmin
			// 
			this.olvIsAdmin.AspectName = "IsAdmin";
			this.olvIsAdmin.Tag = "IsAdmin";
			resources.ApplyResources(this.olvIsAdmin, "olvIsAdmin");
			// 
			// olvPayMakerUserName
			// 
			this.olvPayMakerUserName.AspectName = "PayMakerUserName";
			this.olvPayMakerUserName.Tag = "PayMakerUserName";
			resources.ApplyResources(this.olvPayMakerUserName, "olvPayMakerUserName");
			// 
			// NovaUserListPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "NovaUserListPanel";
			this.Controls.SetChildIndex(this.panelTitle1, 0);
			this.Controls.SetChildIndex(this.listViewDataSet, 0);
			((ISupportInitialize)(this.listViewDataSet)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
