/*
 * Hosts a contract list panel and turns its list events and toolbar commands into contract
 * changes. Adding and editing both take a lock through the user context's lock manager. They then
 * disable the surrounding configuration screen while an external business-function call runs
 * against this control's window handle, and show DlgContract with the values that call returned.
 * When the dialog is confirmed, DataChanged refreshes the user and mandator lists, reloads the
 * panel for the saved contract id, and EventCenter reports the change.
 */
#region namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCConfig.Forms;
using ZalroRix.Shared.Core;
using WaitCursor = ZalroRix.Shared.Core.WaitCursor;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

#endregion

namespace ZalroRix.PaymentComponents.PCConfig.Controls;

public class ContractContainer : ContainerParent
{
    /// <summary>
    /// Set from outside. EnableGui reaches into its tool strip, menu strip, status strip, child
    /// controls and navigation panel, and skips all of them while this is null, so only the list
    /// panel is then disabled.
    /// </summary>
    private ConfigurationView configurationView;

    private IContainer components;

    public ContractListPanel contractListPanel1;

    #region properties

    /// <summary>
    /// Read from the panel on each access, so it follows the current selection rather than a stored
    /// count.
    /// </summary>
    public int SelectedItemsCount => contractListPanel1.SelectedItemCount;

    public ConfigurationView ConfigurationView
    {
        get => configurationView;
        set => configurationView = value;
    }

    public ContractListPanel ContractListPanel => contractListPanel1;

    #endregion

    #region methods

    #region constructor

    public ContractContainer()
    {
        InitializeComponent();
    }

    #endregion

    #region public

    /// <summary>
    /// Commands are ignored while the panel is disabled, which is the state EnableGui leaves during
    /// an external add or edit. EDIT acts only when a row is selected. Other names containing
    /// "Separator" are passed over, and any remaining command shows a message box.
    /// </summary>
    public void HandleCommand(string strCommand)
    {
        if (!contractListPanel1.Enabled)
        {
            return;
        }

        switch (strCommand)
        {
            case "NEW":
                contractListPanel1_NewItem();
                break;
            case "DELETE":
                contractListPanel1.DeleteItems();
                break;
            case "EDIT":
                var selectedItem = contractListPanel1.SelectedItem();
                if (selectedItem != null)
                {
                    contractListPanel1_EditItem(selectedItem);
                }
                break;
            default:
            {
                if (strCommand.IndexOf("Separator") == -1)
                {
                    MessageBox.Show("Not yet implemented");
                }
                break;
            }
        }
    }

    public void RefreshList()
    {
        contractListPanel1.RefreshList();
    }

    #endregion

    #region private

    /// <summary>
    /// Receives the id the dialog saved and hands it to the panel's RefreshList as a one-item list;
    /// for example, saving contract 42 calls RefreshList with {42}.
    /// </summary>
    private void DataChanged(int nContractId)
    {
        RaiseRefreshUserList();
        RaiseRefreshMandatorList();

        contractListPanel1.Focus();
        contractListPanel1.RefreshList(new List<object> {nContractId});
    }

    /// <summary>
    /// Handles the panel's EditItem event and the EDIT command. The direct cast means a non-null
    /// row that is not a VWContract throws InvalidCastException.
    /// </summary>
    private void contractListPanel1_EditItem(object rowObject)
    {
        if (rowObject == null)
        {
            return;
        }

        var view = (VWContract) rowObject;

        // lock areas
        var areaVALNEREL = new VALNERELLockArea();
        var areaContract = new ContractLockArea(view.ValnerelContractId, view.ContractNo);

        // The global VALNEREL area and this contract's area are taken together, so no other user edits
        // VALNEREL data or this contract while the external edit and the dialog run; a null result
        // means the lock was not obtained and nothing happens.
        using (var l = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), areaVALNEREL, areaContract)
              )
        {
            if (l != null)
            {
                string ValnerelContractId = view.ValnerelContractId;

                // edit
                ValnerelFinancialBusinessFunctions bf = new ValnerelFinancialBusinessFunctions();
                // The screen stays disabled while the external edit runs modally against this
                // window handle, so no second command can start; it is re-enabled before the
                // result is checked, so a failure, cancel or exception still leaves the screen usable.
                EnableGui(false);
                bool bRet;
                string strContractNo, strContractName, strClearingNo, strDebitAccountNo, ValnerelClearingNo;
                try
                {
                    bRet = bf.EditContract(
                        Handle, ValnerelContractId, view.ValnerelClearingNo,
                        out strContractNo, out strContractName, out strClearingNo,
                        out strDebitAccountNo, out ValnerelClearingNo);
                }
                finally
                {
                    EnableGui(true);
                }
                // A false result ends the edit with no dialog. After that, only an empty name
                // together with an empty number counts as a cancel, so either one alone still
                // opens the dialog.
                if (!bRet)
                {
                    return;
                }

                // canceled
                if (String.IsNullOrEmpty(strContractName) && String.IsNullOrEmpty(strContractNo))
                {
                    return;
                }

                // The stored contract id passes through Utilities.GetSafeInt, and the other fields
                // come from the external edit. The dialog's ContractId after OK is what
                // DataChanged reloads.
                DlgContract dlg = new DlgContract(
                    Utilities.GetSafeInt(view.ContractId),
                    strContractName,
                    strClearingNo,
                    strContractNo,
                    strDebitAccountNo,
                    ValnerelContractId);

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    DataChanged(dlg.ContractId);
                    EventCenter.FireContractChanged();
                }
            }
        }
    }

    /// <summary>
    /// Toggles the list panel and, when a configuration view is attached, its strips, every direct
    /// child control, its navigation panel and the navigation bar from UserContext. The cast throws
    /// if that bar is not a NavigateBar.
    /// </summary>
    private void EnableGui(bool enable)
    {
        contractListPanel1.Enabled = enable;

        if (configurationView != null)
        {
            configurationView.toolStripContract.Enabled = enable;
            configurationView.menuStripContract.Enabled = enable;
            configurationView.statusStrip1.Enabled = enable;

            foreach (Control control in configurationView.Controls)
            {
                control.Enabled = enable;
            }

            configurationView.statusStrip1.Enabled = enable;
            if (configurationView.NavigatePanel != null)
            {
                configurationView.NavigatePanel.Enabled = enable;
            }

            ((NavigateBar) UserContext.Instance.NavigateBar).Enabled = enable;
        }
    }

    /// <summary>
    /// Handles the panel's NewItem event and the NEW command. It follows the edit path, but starts
    /// the dialog with contract id 0 and shows it without an owner window.
    /// </summary>
    private void contractListPanel1_NewItem()
    {
        // lockarea
        VALNERELLockArea areaVALNEREL = new VALNERELLockArea();

        // Only the global VALNEREL area is locked, because a new contract has no id yet to build a
        // contract area from.
        using (Lock l = UserContext.Instance.LockManager
                   .LockWithRetry(this, new TimeSpan(0, 0, 1), areaVALNEREL))
        {
            if (l != null)
            {
                string strContractNo = null;
                string strContractName = null;
                string strClearingNo = null;
                string strDebitAccountNo = null;
                string ValnerelContractId = null;
                string ValnerelClearingNo = null;
                var bf = new ValnerelFinancialBusinessFunctions();

                // Inside the DisableApplicationWaitCursor scope, this control sets its own wait
                // cursor. The finally block restores the GUI and the default cursor even if
                // AddContract throws.
                using (new WaitCursor.DisableApplicationWaitCursor())
                {
                    Cursor = Cursors.WaitCursor;
                    EnableGui(false);
                    bool bRet;
                    try
                    {
                        bRet = bf.AddContract(
                            Handle, out strContractName, out strClearingNo, out strContractNo,
                            out strDebitAccountNo, out ValnerelContractId, out ValnerelClearingNo);
                    }
                    finally
                    {
                        EnableGui(true);
                        Cursor = Cursors.Default;
                    }

                    // Both the failure and the cancel returns leave the inner using block first,
                    // so the wait-cursor scope is disposed before the lock is released.
                    if (!bRet)
                    {
                        return;
                    }

                    // canceled
                    if (String.IsNullOrEmpty(strContractName) && String.IsNullOrEmpty(strContractNo))
                    {
                        return;
                    }
                }

                var dlg = new DlgContract(0, strContractName, strClearingNo, strContractNo, strDebitAccountNo,
                    ValnerelContractId);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    DataChanged(dlg.ContractId);
                    EventCenter.FireContractChanged();
                }
            }
        }
    }

    /// <summary>
    /// Runs after the panel has deleted rows. It does not reload the panel itself, only the user
    /// and mandator lists, and it raises the contract-changed event.
    /// </summary>
    private void contractListPanel1_DeletedItem()
    {
        RaiseRefreshUserList();
        RaiseRefreshMandatorList();
        EventCenter.FireContractChanged();
    }

    /// <summary>
    /// Forwards the panel's selected-row count unchanged to the common selection notice.
    /// </summary>
    private void contractListPanel1_SelectionChanged(int count)
    {
        RaiseCommonListSelChange(count);
    }

    #endregion

    #endregion

    #region clean up

    /// <summary>
    /// Disposes the designer's components container when there is one, then lets the base class
    /// release the control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Creates the list panel, applies localized resources to it and to this control, and wires its
    /// NewItem, SelectionChanged, DeletedItem and EditItem events to the handlers above. The panel
    /// is added to Controls before layout resumes.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(ContractContainer));

        this.contractListPanel1 = new ZalroRix.PaymentComponents.PCConfig.Controls.ContractListPanel();
        this.SuspendLayout();

        resources.ApplyResources(this.contractListPanel1, "contractListPanel1");
        this.contractListPanel1.Name = "contractListPanel1";
        this.contractListPanel1.Tag = "ContractListView";
        this.contractListPanel1.NewItem +=
            new ZalroRix.Shared.GUI.Controls.ListNewItemHandler(this.contractListPanel1_NewItem);
        this.contractListPanel1.SelectionChanged +=
            new ZalroRix.Shared.GUI.Controls.ListSelChangeHandler(this.contractListPanel1_SelectionChanged);
        this.contractListPanel1.DeletedItem +=
            new ZalroRix.Shared.GUI.Controls.ListDeletedHandler(this.contractListPanel1_DeletedItem);
        this.contractListPanel1.EditItem +=
            new ZalroRix.Shared.GUI.Controls.ListEditItemHandler(this.contractListPanel1_EditItem);

        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.contractListPanel1);
        this.Name = "ContractContainer";
        this.ResumeLayout(false);
    }

    #endregion
}
