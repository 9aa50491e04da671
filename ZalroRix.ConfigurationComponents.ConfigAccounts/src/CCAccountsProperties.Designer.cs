using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.PropertyGrid;

namespace ZalroRix.ConfigurationComponents.ConfigAccounts
{
    public class CCAccountsProperties : UserControl
    {
        protected ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private ZalroRix.Shared.GUI.Controls.PropertyGrid.PropertyGridEx propertyGridEx1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem itemReset;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ArrayList yesNoProperty = new ArrayList();
        private ArrayList stringProperty = new ArrayList();
        ArrayList arrYesno = new ArrayList();
        ArrayList arrPrinter = new ArrayList();
        ArrayList arrPlannedTransactions = new ArrayList();
        ArrayList arrIntraDayTransactions = new ArrayList();

        public CCAccountsProperties()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.panelTitle1.MainTitle = true;
            this.panelTitle1.Caption = Strings.String1;
        }

        public void PaintComponent()
        {
            this.propertyGridEx1.BackColor = ColorSettings.GlobalBackColor;
            this.propertyGridEx1.HelpBackColor = ColorSettings.GlobalBackColor;
            this.propertyGridEx1.LineColor = ColorSettings.GlobalPanelBackColor;
        }

        public ToolStrip GetToolStrip()
        {
            return this.toolStrip1;
        }

        public void RemoveAllToolStrips(ToolStripPanel panel)
        {
            panel.Controls.Remove(toolStrip1);
        }

        public void ReloadSettings()
        {
            LoadAllProperties();
        }

        private void CCAccountsProperties_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.PaintComponent();
        }

        private void zurücksetzenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.propertyGridEx1.ResetSelectedProperty();
            System.Windows.Forms.GridItem item = this.propertyGridEx1.SelectedGridItem;
            this.SaveItem(item);
        }

        private void propertyGridEx1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            if (ValidateItem(e))
                this.SaveItem(e.ChangedItem);
        }

        private void propertyGridEx1_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
                LoadAllProperties();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(Strings.String2, Strings.String3, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileString("ESRSaveFile", "Path", UserContext.Instance.ExportPath);
            ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileString("CCAccounts", null, null);
            UserContext.Instance.AccountsShowPlannedTransactions = 0;
            UserContext.Instance.AccountsShowIntraDayTransactions = 0;
            EventCenter.FireExternalAccountListModified(Guid.Empty);
            EventCenter.FireAccountsShowColoredTransactionsChanged();

            LoadAllProperties();
        }

        private void LoadAllProperties()
        {
            if (UserContext.Instance.CurrentMandatorId <= 0)
                return;

            arrYesno.Clear();
            arrYesno.Add(Strings.String4);
            arrYesno.Add(Strings.String5);

            arrPrinter.Clear();
            arrPrinter.Add(Strings.String15);
            arrPrinter.Add(Strings.String11);
            arrPrinter.Add(Strings.String12);
            arrPrinter.Add(Strings.String13);
            arrPrinter.Add(Strings.String14);

            this.arrPlannedTransactions.Clear();
            this.arrPlannedTransactions.Add(Strings.String23);
            this.arrPlannedTransactions.Add(Strings.String27);
            this.arrPlannedTransactions.Add(Strings.String24);
            this.arrPlannedTransactions.Add(Strings.String25);
            this.arrPlannedTransactions.Add(Strings.String26);

            this.arrIntraDayTransactions.Clear();
            this.arrIntraDayTransactions.Add(Strings.String27);
            this.arrIntraDayTransactions.Add(Strings.String24);
            this.arrIntraDayTransactions.Add(Strings.String25);
            this.arrIntraDayTransactions.Add(Strings.String26);

            this.propertyGridEx1.Item.Clear();

            this.yesNoProperty.Clear();
            this.stringProperty.Clear();

            if (UserContext.Instance.IsEnabled(Feature.ExportFunction))
            {
                this.LoadPrintProtocolOutputType();

                this.LoadIsrSaveDir();
            }

            LoadShowInactive();

            if (UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled())
            {
                LoadUseCategories();
            }
            this.LoadShowIntraDayTransactions();
            this.LoadShowPlannedTransactions();
            this.LoadRHideDuplicates();
            try
            {
                this.propertyGridEx1.Refresh();
            }
            catch
            {
            }
        }

        private int LoadPrintProtocolOutputType()
        {
            this.propertyGridEx1.Item.Remove(Strings.String6);
            int index = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileInt("CCAccounts", "PrintProtocol", 1);
            this.propertyGridEx1.Item.Add(Strings.String6,
                this.arrPrinter[1],
                false,
                Strings.String7, Strings.String8, true);
            this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].Choices = new ZalroRix.Shared.GUI.Controls.PropertyGrid.CustomChoices(this.arrPrinter, false);
            this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].Value = this.arrPrinter[index].ToString();
            return index;
        }

        private void LoadIsrSaveDir()
        {
            this.propertyGridEx1.Item.Remove(Strings.String32);
            string val = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileString("ESRSaveFile", "Path", UserContext.Instance.ExportPath);

            this.propertyGridEx1.Item.Remove(Strings.String32);

            this.propertyGridEx1.Item.Add(Strings.String32,
                UserContext.Instance.ExportPath,
                false,
                Strings.String7, Strings.String33, true);
            this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].UseFileNameEditor = true;
            this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].FileNameDialogType = UIFilenameEditor.FileDialogType.Folder;
            this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].FolderBrowserDescription = Strings.String33;
            this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].Value = val;
        }

        private void LoadShowPlannedTransactions()
        {
            try
            {
                this.propertyGridEx1.Item.Remove(Strings.String29);
                int intState = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileInt("CCAccounts", "ShowPlannedTransactions", 0);
                this.propertyGridEx1.Item.Add(Strings.String29,
                                    this.arrPlannedTransactions[0],
                                    false,
                                    Strings.String21, Strings.String30, true);
                this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].Choices = new ZalroRix.Shared.GUI.Controls.PropertyGrid.CustomChoices(this.arrPlannedTransactions, false);
                this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].Value = this.arrPlannedTransactions[intState].ToString();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
            }
        }

        private void LoadShowIntraDayTransactions()
        {
            try
            {
                this.propertyGridEx1.Item.Remove(Strings.String28);
                int intState = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileInt("CCAccounts", "ShowIntraDayTransactions", 0);
                this.propertyGridEx1.Item.Add(Strings.String28,
                                    this.arrIntraDayTransactions[0],
                                    false,
                                    Strings.String21, Strings.String31, true);
                this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].Choices = new ZalroRix.Shared.GUI.Controls.PropertyGrid.CustomChoices(this.arrIntraDayTransactions, false);
                this.propertyGridEx1.Item[this.propertyGridEx1.Item.Count - 1].Value = this.arrIntraDayTransactions[intState].ToString();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
            }
        }

        private void LoadShowInactive()
        {
            bool show = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileBool("CCAccounts", "ShowInactive", true);

            int pos = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String17, Strings.String16, Strings.String18, "ShowInactive", show, true, true);
            yesNoProperty.Add(this.propertyGridEx1.Item[pos]);

        }

        private void LoadUseCategories()
        {
            bool use = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileBool("CCAccounts", "UseCategories", true);

            int pos = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.String19, Strings.String21, Strings.String20, "UseCategories", use, true, true);
            yesNoProperty.Add(this.propertyGridEx1.Item[pos]);
        }
        private void LoadRHideDuplicates()
        {
            bool use = ZalroRix.Shared.DAL.DalUserData.Settings.HideDuplicates;

            int pos = CustomPropertyFunction.LoadYesNoProperty(this.propertyGridEx1, Strings.HideDuplicates, Strings.String21, Strings.HideDuplicatesDetails, "HideDuplicates", use, false, true);
            yesNoProperty.Add(this.propertyGridEx1.Item[pos]);
        }

        private bool ValidateItem(PropertyValueChangedEventArgs e)
        {
            DirectoryInfo qdiDirectory = null;

            if (e.ChangedItem.Label == Strings.String32)
            {
                if (DirectoryHelper.ExistsStorageFolder(e.ChangedItem.Value.ToString(), out qdiDirectory) == false)
                {
                    System.Windows.Forms.MessageBox.Show(this, Strings.StorageFolderNotExist, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReloadSettings();
                    return false;
                }
            }
            return true;
        }

        private void SaveItem(GridItem e)
        {
            if (SaveYesNoProperty(e))
                return;
            if (SaveStringProperty(e))
                return;

            int index;

            if (e.Label == Strings.String6)
            {
                index = arrPrinter.IndexOf(e.Value.ToString());
                ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileInt("CCAccounts", "PrintProtocol", index);
                this.propertyGridEx1.Refresh();
            }
            else if (e.Label == Strings.String32)
            {
                DirectoryInfo qdiDirectory;
                if (DirectoryHelper.ExistsStorageFolder(e.Value.ToString(), out qdiDirectory))
                    ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileString("ESRSaveFile", "Path", qdiDirectory.FullName);
                ReloadSettings();
                this.propertyGridEx1.Refresh();
            }

            else if (e.Label == Strings.String29)
            {
                int state;
                try
                {
                    state = arrPlannedTransactions.IndexOf(e.Value.ToString());
                    ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileInt("CCAccounts", "ShowPlannedTransactions", state);
                    this.propertyGridEx1.Refresh();
                    UserContext.Instance.AccountsShowPlannedTransactions = state;
                    EventCenter.FireAccountsShowColoredTransactionsChanged();
                }
                catch
                { }
            }
            else if (e.Label == Strings.String28)
            {
                int state;
                try
                {
                    state = arrIntraDayTransactions.IndexOf(e.Value.ToString());
                    ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileInt("CCAccounts", "ShowIntraDayTransactions", state);
                    this.propertyGridEx1.Refresh();
                    UserContext.Instance.AccountsShowIntraDayTransactions = state;
                    EventCenter.FireAccountsShowColoredTransactionsChanged();
                }
                catch
                { }
            }
        }

        private bool SaveYesNoProperty(GridItem e)
        {
            foreach (CustomProperty item in this.yesNoProperty)
            {
                if (e.Label == item.Name)
                {
                    bool val = e.Value.ToString() == Strings.String4;
                    ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileBool("CCAccounts", item.Tag.ToString(), val);
                    if (e.Label == Strings.String17)
                    {
                        EventCenter.FireExternalAccountListModified(Guid.Empty);
                    }
                    return true;
                }
            }
            return false;
        }

        private bool SaveStringProperty(GridItem e)
        {
            foreach (CustomProperty item in this.stringProperty)
            {
                if (e.Label == item.Name)
                {
                    string val = e.Value.ToString();
                    ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileString("CCAccounts", item.Tag.ToString(), val);
                    return true;
                }
            }
            return false;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CCAccountsProperties));
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.propertyGridEx1 = new ZalroRix.Shared.GUI.Controls.PropertyGrid.PropertyGridEx();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemReset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = "";
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = false;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Stretch = true;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = global::ZalroRix.ConfigurationComponents.ConfigAccounts.Images.reset;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // propertyGridEx1
            // 
            this.propertyGridEx1.ContextMenuStrip = this.contextMenuStrip1;
            this.propertyGridEx1.DocCommentDescription.AccessibleName = resources.GetString("propertyGridEx1.DocCommentDescription.AccessibleName");
            this.propertyGridEx1.DocCommentDescription.AutoEllipsis = true;
            this.propertyGridEx1.DocCommentDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridEx1.DocCommentDescription.Location = ((System.Drawing.Point)(resources.GetObject("propertyGridEx1.DocCommentDescription.Location")));
            this.propertyGridEx1.DocCommentDescription.Name = "";
            this.propertyGridEx1.DocCommentDescription.Size = ((System.Drawing.Size)(resources.GetObject("propertyGridEx1.DocCommentDescription.Size")));
            this.propertyGridEx1.DocCommentDescription.TabIndex = ((int)(resources.GetObject("propertyGridEx1.DocCommentDescription.TabIndex")));
            this.propertyGridEx1.DocCommentImage = null;
            this.propertyGridEx1.DocCommentTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridEx1.DocCommentTitle.Font = ((System.Drawing.Font)(resources.GetObject("propertyGridEx1.DocCommentTitle.Font")));
            this.propertyGridEx1.DocCommentTitle.Location = ((System.Drawing.Point)(resources.GetObject("propertyGridEx1.DocCommentTitle.Location")));
            this.propertyGridEx1.DocCommentTitle.Name = "";
            this.propertyGridEx1.DocCommentTitle.Size = ((System.Drawing.Size)(resources.GetObject("propertyGridEx1.DocCommentTitle.Size")));
            this.propertyGridEx1.DocCommentTitle.TabIndex = ((int)(resources.GetObject("propertyGridEx1.DocCommentTitle.TabIndex")));
            this.propertyGridEx1.DocCommentTitle.UseMnemonic = false;
            resources.ApplyResources(this.propertyGridEx1, "propertyGridEx1");
            this.propertyGridEx1.DrawFlatToolbar = true;
            this.propertyGridEx1.Name = "propertyGridEx1";
            this.propertyGridEx1.SelectedObject = resources.GetObject("propertyGridEx1.SelectedObject");
            this.propertyGridEx1.ShowCustomProperties = true;
            this.propertyGridEx1.ToolStrip.AccessibleName = resources.GetString("propertyGridEx1.ToolStrip.AccessibleName");
            this.propertyGridEx1.ToolStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.propertyGridEx1.ToolStrip.AllowMerge = false;
            this.propertyGridEx1.ToolStrip.AutoSize = ((bool)(resources.GetObject("propertyGridEx1.ToolStrip.AutoSize")));
            this.propertyGridEx1.ToolStrip.CanOverflow = false;
            this.propertyGridEx1.ToolStrip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("propertyGridEx1.ToolStrip.Dock")));
            this.propertyGridEx1.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.propertyGridEx1.ToolStrip.Location = ((System.Drawing.Point)(resources.GetObject("propertyGridEx1.ToolStrip.Location")));
            this.propertyGridEx1.ToolStrip.Name = "";
            this.propertyGridEx1.ToolStrip.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("propertyGridEx1.ToolStrip.Padding")));
            this.propertyGridEx1.ToolStrip.Size = ((System.Drawing.Size)(resources.GetObject("propertyGridEx1.ToolStrip.Size")));
            this.propertyGridEx1.ToolStrip.TabIndex = ((int)(resources.GetObject("propertyGridEx1.ToolStrip.TabIndex")));
            this.propertyGridEx1.ToolStrip.TabStop = true;
            this.propertyGridEx1.ToolStrip.Text = resources.GetString("propertyGridEx1.ToolStrip.Text");
            this.propertyGridEx1.VisibleChanged += new System.EventHandler(this.propertyGridEx1_VisibleChanged);
            this.propertyGridEx1.Paint += new System.Windows.Forms.PaintEventHandler(this.CCAccountsProperties_Paint);
            this.propertyGridEx1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridEx1_PropertyValueChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemReset});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // itemReset
            // 
            this.itemReset.Name = "itemReset";
            resources.ApplyResources(this.itemReset, "itemReset");
            this.itemReset.Click += new System.EventHandler(this.zurücksetzenToolStripMenuItem_Click);
            // 
            // CCAccountsProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGridEx1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panelTitle1);
            this.Name = "CCAccountsProperties";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
