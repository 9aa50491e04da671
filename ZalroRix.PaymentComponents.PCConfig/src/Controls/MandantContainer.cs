/*
 * Hosts a single mandator list panel and turns command strings and the panel's edit, new, delete
 * and selection events into mandator dialogs and refresh notifications. Editing takes a mandator
 * lock before the dialog opens; creating a mandator does not. After a saved dialog the container
 * raises refreshes for the contract and user lists and reloads its own list. After a deletion it
 * raises only the contract and user refreshes. Selection counts from the panel are passed on
 * through RaiseCommonListSelChange.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCConfig.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    using ZalroRix.Shared.Resources.Strings;
    
	 /// <summary>
	 /// Zusammenfassung für MandantContainer.
	 /// </summary>
	 public class MandantContainer : ContainerParent
	 {
		  private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent, where its SelectionChanged, EditItem, NewItem and
        /// DeletedItem events are wired to the handlers below; reachable both as this public field
        /// and through the MandantListPanel property.
        /// </summary>
        public MandantListPanel mandantListPanel1;

        #region Public Properties

        public int SelectedItemsCount
        {
            get
            {
                return mandantListPanel1.SelectedItemCount;
            }
        }

        public MandantListPanel MandantListPanel
        {
            get
            {
                return mandantListPanel1;
            }
        }

        #endregion


        public MandantContainer()
		  {
			  InitializeComponent();

		  }

        /// <summary>
        /// Every command is ignored while the panel is disabled. An unknown command shows a
        /// placeholder message, except names containing "Separator", which pass silently.
        /// </summary>
        public void HandleCommand(string strCommand)
        {
            if (!mandantListPanel1.Enabled)
            {
                return;
            }

            switch (strCommand)
            {
                case "NEW":
                    mandantListPanel1_NewItem();
                    break;
                case "DELETE":
                    // The panel deletes the mandators itself; the follow-up refreshes come back
                    // through its DeletedItem event into mandantListPanel1_DeletedItem.
                    mandantListPanel1.DeleteItems();
                    break;
                case "EDIT":
                    {
                        // With no selected row, EDIT does nothing.
                        object row = mandantListPanel1.SelectedItem();
                        if (row != null)
                        {
                            mandantListPanel1_EditItem(row);
                        }
                    }
                    break;
                default:
                    {
                        if (!strCommand.Contains("Separator"))
                        {
                            MessageBox.Show("Not yet implemented");
                        }
                    }
                    break;
            }
        }

        public void RefreshList()
        {
            mandantListPanel1.RefreshList();
        }

        #region #### Lease Block ####################################

        /// <summary>
        /// Reached from the panel's EditItem event and from the EDIT command. The row must be a
        /// VWMandator, or the cast throws.
        /// </summary>
        private void mandantListPanel1_EditItem(object rowObject)
        {
            if (rowObject == null)
            {
                return;
            }

            VWMandator mandator = (VWMandator)rowObject;
            MandatorLockArea area = new MandatorLockArea(mandator.Name, mandator.Number.GetSafeInt());
            // The lock is held for as long as the dialog stays open and is disposed when the using
            // block ends, including on the early return. If LockWithRetry returns null, the edit
            // is dropped without a dialog or message.
            using (Lock l = UserContext.Instance.LockManager.LockWithRetry(this, TimeSpan.FromSeconds(1), area))
            {
                if (l == null)
                    return;

                DlgMandator dlg = new DlgMandator(mandator.MandatorId.GetSafeInt());
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    DataChanged(dlg.MandatorId);

                    // The login/logout event fires only when the edited mandator is the current
                    // one and the dialog reports LoginToWinFibu or LogoutFromWinFibu.
                    if (mandator.MandatorId == UserContext.Instance.CurrentMandatorId)
                        if (dlg.LoginToWinFibu || dlg.LogoutFromWinFibu)
                            EventCenter.FireLoginLogoutFromWinFibu();

                }
            }
        }

        private void mandantListPanel1_NewItem()
        {
            // An id of 0 opens the dialog for a new mandator; the id it ends up with is read back
            // from dlg.MandatorId.
            DlgMandator dlg = new DlgMandator(0);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DataChanged(dlg.MandatorId);
            }
        }

        private void mandantListPanel1_DeletedItem()
        {
            RaiseRefreshContractList();
            RaiseRefreshUserList();
        }

        /// <summary>
        /// Shared follow-up after a saved dialog: notify the contract and user lists, reload this
        /// list with the saved id passed as the ids to select, then return focus to the panel.
        /// </summary>
        private void DataChanged(int nMandatorId)
        {
            RaiseRefreshContractList();
            RaiseRefreshUserList();
            mandantListPanel1.RefreshList(new List<object> { nMandatorId });
            mandantListPanel1.Focus();
        }

        /// <summary>
        /// Forwards the panel's selected-item count unchanged.
        /// </summary>
        private void mandantListPanel1_SelectionChanged(int count)
        {
            RaiseCommonListSelChange(count);
        }

        #endregion ##################################################

        /// <summary>
		  /// Die verwendeten Ressourcen bereinigen.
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

		  #region Vom Komponenten-Designer generierter Code
		  /// <summary>
		  /// Erforderliche Methode für die Designerunterstützung. 
		  /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		  /// </summary>
		  private void InitializeComponent()
		  {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MandantContainer));
            this.mandantListPanel1 = new ZalroRix.PaymentComponents.PCConfig.Controls.MandantListPanel();
            this.SuspendLayout();
            // 
            // mandantListPanel1
            // 
            resources.ApplyResources(this.mandantListPanel1, "mandantListPanel1");
            this.mandantListPanel1.Name = "mandantListPanel1";
            this.mandantListPanel1.Tag = "MandantListView";
            this.mandantListPanel1.SelectionChanged += new ZalroRix.Shared.GUI.Controls.ListSelChangeHandler(this.mandantListPanel1_SelectionChanged);
            this.mandantListPanel1.EditItem += new ZalroRix.Shared.GUI.Controls.ListEditItemHandler(this.mandantListPanel1_EditItem);
            this.mandantListPanel1.NewItem += new ZalroRix.Shared.GUI.Controls.ListNewItemHandler(this.mandantListPanel1_NewItem);
            this.mandantListPanel1.DeletedItem += new ZalroRix.Shared.GUI.Controls.ListDeletedHandler(this.mandantListPanel1_DeletedItem);
            // 
            // MandantContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mandantListPanel1);
            this.Name = "MandantContainer";
            this.ResumeLayout(false);

		  }
		  #endregion
	 }
}
