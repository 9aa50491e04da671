/*
 * Shows the e-document center settings in a property grid and stores them in the "CCEDocCenter"
 * profile section through Settings. The grid holds three entries: an ignore-start-date-filter
 * yes/no choice, a save space type choice, and a save folder picker that can be edited only when
 * the save space index is 1. LoadAllProperties rebuilds the grid when the control becomes visible,
 * on reload, after a reset and after a folder save. Grid edits first go through ValidateItem and
 * then SaveItem, which matches the entry label to its profile key.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Controls.PropertyGrid;
using SELLAZA.CoreLib;

namespace ZalroRix.ConfigurationComponents.ConfigEDocCenter
{
	public class CCEDocCenterProperties : UserControl
	{
		/// <summary>
		/// The position of a choice in these lists is the stored value: the save space type is kept
		/// as an index, and the ignore filter maps index 0 to false and 1 to true. Both lists are
		/// rebuilt before the grid entries are added.
		/// </summary>
		private ArrayList arrSaveSpace = new ArrayList() ;
		private ArrayList arrIgnoreFromDateFilterChoices = new ArrayList() ;

		private System.ComponentModel.IContainer components;
		protected PanelTitle panelTitle1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private PropertyGridEx propertyGridEx1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem itemReset;
		private ToolStripButton toolStripButton1;

		public CCEDocCenterProperties()
		{
			InitializeComponent();
			this.panelTitle1.MainTitle = true ;
			this.panelTitle1.Caption = Strings.String1;
		}

		/// <summary>
		/// Runs from the grid's Paint handler, so the colors are reapplied on every repaint.
		/// </summary>
		public void PaintComponent ()
		{
			propertyGridEx1.BackColor = ColorSettings.GlobalBackColor ;
			propertyGridEx1.HelpBackColor = ColorSettings.GlobalBackColor ;
			propertyGridEx1.LineColor = ColorSettings.GlobalPanelBackColor ;
		}

		public ToolStrip GetToolStrip()
		{
			return this.toolStrip1 ;
		}
		public void RemoveAllToolStrips ( System.Windows.Forms.ToolStripPanel panel )
		{
			panel.Controls.Remove(this.toolStrip1) ;
		}

		public void ReloadSettings ()
		{
			LoadAllProperties();
		}

		private void CCEDocCenterProperties_Paint(object sender, PaintEventArgs e)
		{
			PaintComponent() ;
		}

		/// <summary>
		/// The property is reset before SelectedGridItem is read, so SaveItem stores the default
		/// value. The grid is then rebuilt from the saved settings.
		/// </summary>
		private void zurücksetzenToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.propertyGridEx1.ResetSelectedProperty() ;
			GridItem Item = propertyGridEx1.SelectedGridItem ;
			SaveItem(Item);

			LoadAllProperties() ;
			this.propertyGridEx1.Refresh() ;
		}

		private void propertyGridEx1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// If validation fails, ValidateItem has already reloaded the stored settings, which
			// throws away the rejected edit.
			if ( ValidateItem(e) )
			{
                SaveItem(e.ChangedItem);
            }
		}

		private void propertyGridEx1_VisibleChanged(object sender, System.EventArgs e)
		{
			// Checks this control's visibility, although the handler is attached to the grid's
			// VisibleChanged event.
			if ( this.Visible )
			{
                LoadAllProperties();
            }
		}

		#region SaveFolder
		void LoadAllProperties ()
		{
			// With no mandator (id 0 or below), the grid is left exactly as it is.
			if ( UserContext.Instance.CurrentMandatorId <= 0 ) return ;

			arrSaveSpace.Clear() ;
			arrSaveSpace.Add(Strings.String7) ;
			arrSaveSpace.Add(Strings.String8) ;

			arrIgnoreFromDateFilterChoices.Clear() ;
			arrIgnoreFromDateFilterChoices.Add(Strings.IgnoreDateFromFilterNo) ;
			arrIgnoreFromDateFilterChoices.Add(Strings.IgnoreDateFromFilterYes) ;

			// Order matters: the save space index decides whether the folder entry is editable.
			// For example, a stored type of 1 gives an editable folder and 0 gives a read-only
			// one.
			propertyGridEx1.Item.Clear() ;
			LoadIgnoreFromDateFilterForAllOtherDocuments();
			int selectionIndex = LoadSaveSpaceType() ; 
			LoadSaveDir(selectionIndex == 1) ;
			try 
			{
				this.propertyGridEx1.Refresh() ;
			} 
			catch 
			{
			} 
		}

        private void LoadIgnoreFromDateFilterForAllOtherDocuments()
        {
			// false maps to index 0 and true to index 1, so this relies on the order in which the
			// choices were added.
			int selectionIndex = Settings.GetProfileBool("CCEDocCenter", "IgnoreStartDateFilter", false) ? 1 : 0;
			string selectionValue = (string)arrIgnoreFromDateFilterChoices[selectionIndex];

            propertyGridEx1.Item.Add(Strings.IgnoreDateFromFilter, selectionValue, false, Strings.String1, Strings.IgnoreDateFromFilterDetail, true);
			propertyGridEx1.Item[propertyGridEx1.Item.Count-1].Choices = new CustomChoices(arrIgnoreFromDateFilterChoices, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count-1].Value = arrIgnoreFromDateFilterChoices[selectionIndex].ToString() ;
        }

        int LoadSaveSpaceType ()
		{
			int index = Settings.GetProfileInt("CCEDocCenter", "SaveSpaceType", 0) ;
			// An out-of-range stored index, such as 5 or -1, is set to 0 and written back.
			if ( index >= arrSaveSpace.Count || index < 0  ) 
			{
				index = 0 ;
				Settings.WriteProfileInt("CCEDocCenter", "SaveSpaceType", index) ;
			}

			object value = this.arrSaveSpace[0] ;
			propertyGridEx1.Item.Add(Strings.String3, value, false, Strings.String2, Strings.String5, true) ;
			propertyGridEx1.Item[propertyGridEx1.Item.Count-1].Choices = new CustomChoices(arrSaveSpace, false);
			propertyGridEx1.Item[propertyGridEx1.Item.Count-1].Value = arrSaveSpace[index].ToString() ;

			return index ;
		}

		void LoadSaveDir(bool enabled)
		{
			// The default folder is the common documents path combined with the company name.
			string defaultSaveDir = Path.Combine(Win32Functions.GetCommonDocumentsPath(), UserContext.Instance.CompanyName);
			string strSaveDir  = Settings.GetProfileString("CCEDocCenter", "SaveDir", defaultSaveDir) ;
			// Removing the entry first lets SaveItem call this again when the space type changes
			// without adding a duplicate.
			propertyGridEx1.Item.Remove ( Strings.String4 ) ;
			propertyGridEx1.Item.Add( Strings.String4, String.Empty, false, Strings.String2,  Strings.String6, enabled ) ;
			propertyGridEx1.Item[ propertyGridEx1.Item.Count - 1 ].UseFileNameEditor = true ;
			propertyGridEx1.Item[ propertyGridEx1.Item.Count - 1 ].FileNameDialogType = UIFilenameEditor.FileDialogType.Folder ;
			propertyGridEx1.Item[ propertyGridEx1.Item.Count - 1 ].FolderBrowserDescription = Strings.String6 ;
			propertyGridEx1.Item[ propertyGridEx1.Item.Count - 1 ].Value = strSaveDir;
		}

		private bool ValidateItem(PropertyValueChangedEventArgs e)
		{
			// Only the folder entry is checked. A folder that ExistsStorageFolder rejects shows an
			// error and the grid is rebuilt from the stored settings.
			if(e.ChangedItem.Label == Strings.String4) 
			{
				DirectoryInfo targetDirectory;
				if (!DirectoryHelper.ExistsStorageFolder(e.ChangedItem.Value.ToString(), out targetDirectory)) 
				{
					MessageBox.Show(this, Strings.StorageFolderNotExist, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					ReloadSettings();
					return false;
				}
			}
			return true;
		}

		void SaveItem ( GridItem e ) 
		{
			if( e.Label == Strings.String3) 
			{
				int nSaveSpace = -1 ;
				// A value not found in the list gives -1. That value is stored, and
				// LoadSaveSpaceType later reads it back as 0.
				nSaveSpace = this.arrSaveSpace.IndexOf( e.Value.ToString() ) ;
				LoadSaveDir(nSaveSpace == 1);
				Settings.WriteProfileInt("CCEDocCenter", "SaveSpaceType", nSaveSpace) ;
				
				Settings.WriteProfileBool("CCEDocCenter", "UserMustChooseSaveSpaceType", false ) ;
				this.propertyGridEx1.Refresh() ;
			}
			else if( e.Label == Strings.String4) 
			{
				DirectoryInfo targetDirectory;
				// The FullName returned by the helper is stored, not the typed text, and the
				// reload shows it in the grid.
				DirectoryHelper.ExistsStorageFolder(e.Value.ToString(), out targetDirectory);
				Settings.WriteProfileString("CCEDocCenter", "SaveDir", targetDirectory.FullName) ;
				ReloadSettings ();
				this.propertyGridEx1.Refresh() ;
			}
			else if( e.Label == Strings.IgnoreDateFromFilter)
			{
				// Index 0 means false, and any other index, including -1, means true.
				bool bIgnoreDateFromFilter2 = arrIgnoreFromDateFilterChoices.IndexOf( e.Value.ToString() ) == 0 ? false : true ;
				Settings.WriteProfileBool("CCEDocCenter", "IgnoreStartDateFilter", bIgnoreDateFromFilter2 ) ;
				this.propertyGridEx1.Refresh() ;
			}
		}
		#endregion

		private void toolStripButton1_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show( Strings.String9, Strings.String10, MessageBoxButtons.YesNo, MessageBoxIcon.Question )
				!= DialogResult.Yes ) 
				return ; 

			// Passes a null key and a null value for the whole CCEDocCenter section, then rebuilds
			// the grid from whatever Settings returns afterwards.
			Settings.WriteProfileString("CCEDocCenter", null, null) ;
			LoadAllProperties();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CCEDocCenterProperties));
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
			this.toolStripButton1.Image = global::ZalroRix.ConfigurationComponents.ConfigEDocCenter.Images.reset;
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
			// 
			// 
			// 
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
			// 
			// 
			// 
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
			this.propertyGridEx1.Paint += new System.Windows.Forms.PaintEventHandler(this.CCEDocCenterProperties_Paint);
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
			// CCEDocCenterProperties
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.propertyGridEx1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.panelTitle1);
			this.Name = "CCEDocCenterProperties";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
