/*
 * Shows the application's general settings in a property grid and writes each edit back to the
 * "CommonApplicationProperties" profile section. On load, LoadProperties reads the stored values,
 * applies some of them at once to UserContext and its log writer, and rebuilds the grid rows from
 * scratch. The data-root row and the theme row appear only when their features are enabled. When
 * the user edits a row, ValidateItem checks the two numeric log rows, and SaveItem then picks the
 * setting by the row's label, writes it to the profile and, for several rows, applies it at
 * runtime. The reset menu item saves the reset row, while the reset-all button and the theme
 * dialog end by calling LoadProperties again, so the grid matches what is stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

using WelleTro.SELLAZAUpdate.Shared;

using ZalroRix.Shared.Core;
using Feature = ZalroRix.Shared.Core.Feature;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Controls.PropertyGrid;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.DAL.DalWelletro;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
  /// <summary>
  /// Allgemeine Anwendungseigenschaften.
  /// </summary>
  public class CommonApplicationProperties : System.Windows.Forms.UserControl
  {
    /// <summary> Required designer variable. </summary>
	  private System.ComponentModel.IContainer components;
    protected ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem itemReset;
    /// <summary>
    /// Holds every settings row. SaveItem finds a row by its displayed label, so two rows must
    /// never share a label.
    /// </summary>
    private PropertyGridEx propertyGridEx1;
    private ToolStrip toolStrip1;
    private ToolStripButton toolStripButton1;
    /// <summary>
    /// Load hides this button, so its click handler only runs if something sets Visible back to
    /// true.
    /// </summary>
    private ToolStripButton tsbThemeDesigner;

    public CommonApplicationProperties()
    {
			// This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // Runs after InitializeComponent, which sets MainTitle to false, so this value overrides the
      // designer setting.
      panelTitle1.MainTitle = true;
      panelTitle1.Caption   = Strings.String57;
		}

    private void CommonApplicationProperties_Load(object sender, System.EventArgs e)
    {
      // Stops here in the designer, so no profile is read and no row is built at design time.
      if (Utilities.DesignMode())
        return;

      LoadProperties();

      // Den Theme Designer blenden wir hier aus.
      tsbThemeDesigner.Visible = false;
    } // CommonApplicationProperties_Load


    public void LoadProperties()
    {
      // The section's entries are fetched once and passed as the last argument to each lookup
      // below.
      var profileStringsBySection = GlobalSettings.GetProfileStringsBySection("CommonApplicationProperties");

      var currentDesign           = GlobalSettings.GetProfileString ("CommonApplicationProperties", "DesignName",       UserContext.Instance.DefaultThemeName, profileStringsBySection);
      var drawFocus               = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "DrawFocusArountButtons", Defaults.DefaultDrawFocus,         profileStringsBySection);
      // Focus drawing, Enter-key handling, log size and log details are applied to the running
      // application here, while the other values only feed the grid.
      UserContext.Instance.DrawFocusRectangle = drawFocus;
      var handleEnterKey          = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "HandleEnterKey",         Defaults.DefaultHandleEnter,       profileStringsBySection);
      UserContext.Instance.HandleEnterKey     = handleEnterKey;
      var autoUser                = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "AutoUser",               Defaults.DefaultAutoUser,          profileStringsBySection);
      var autoMandt               = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "AutoMandant",            Defaults.DefaultAutoMandator,      profileStringsBySection);
      var grantPermission         = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "GrantUserPermissions",    Defaults.DefaultgrantPermissions,  profileStringsBySection);
      var keepLastNbDays          = GlobalSettings.GetProfileInt    ("CommonApplicationProperties", "KeepLastNbDays",         30,                                profileStringsBySection);
      var maxNbLogFiles           = GlobalSettings.GetProfileInt    ("CommonApplicationProperties", "MaxNbLogFiles",          7,                                 profileStringsBySection);
      var logSizeIndex            = GlobalSettings.GetProfileInt    ("CommonApplicationProperties", "LogSize",                4,                                 profileStringsBySection);
      // The stored LogSize is an index, not a size, and is turned into the writer's size by
      // LogSizeIndexToLogSize.
      UserContext.Instance.XmlLogWriter.LogSize = UserContext.Instance.LogSizeIndexToLogSize(logSizeIndex);
      var optLogDetails           = GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "LogDetails",            Defaults.DefaultOptLogDetails,     profileStringsBySection);
      UserContext.Instance.XmlLogWriter.LogDetails = optLogDetails;

      // Eigenschaften löschen
      propertyGridEx1.Item.Clear();

      // Boolean Zustände
      string[] aryBool = {Strings.String74, // Yes
                          Strings.String75};// No

      // Default Werte
      propertyGridEx1.Item.Add(Strings.String73, Defaults.DefaultAutoMandator ? aryBool[0] : aryBool[1], false, Strings.String71, Strings.String72, true);
      // Each row is added first, and then Choices and Value are set on Item[Count - 1], so these
      // lines must directly follow their Add or they will change the wrong row.
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryBool, false);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = autoMandt ? aryBool[0] : aryBool[1];

      propertyGridEx1.Item.Add(Strings.String76, Defaults.DefaultAutoUser ? aryBool[0] : aryBool[1], false, Strings.String71, Strings.String77, true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryBool, false);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = autoUser  ? aryBool[0] : aryBool[1];

      propertyGridEx1.Item.Add(Strings.String91, Defaults.DefaultDrawFocus ? aryBool[0] : aryBool[1], false, Strings.String80, Strings.String92, true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryBool, false);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = drawFocus ? aryBool[0] : aryBool[1];

      propertyGridEx1.Item.Add(Strings.String93, Defaults.DefaultHandleEnter ? aryBool[0] : aryBool[1], false, Strings.String80, Strings.String94, true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryBool, false);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = handleEnterKey ? aryBool[0] : aryBool[1];

      // The data-root row is read-only and only shows the path; SaveItem has no branch for its
      // label.
      if (UserContext.Instance.IsEnabled(Feature.InstalledWelleTroData))
      {
        propertyGridEx1.Item.Add(Strings.DataRootConfigLabel, UserContext.Instance.RootDataPath, false, Strings.String80, string.Format(Strings.DataRootConfigDescription, ProductInformation.GetProductTitle()), true);
        propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].IsReadOnly = true;
        propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = UserContext.Instance.RootDataPath;
      }

      // Liste der Farbschemen
      if (UserContext.Instance.IsEnabled(Feature.VisualProgramControl))
      {
        // If LoadAll returns false, no theme row is added at all, and the theme-name branch in
        // SaveItem can never fire.
        ThemeCollection themes = new ThemeCollection(KindOfDB.SystemData);
        if (themes.LoadAll())
        {
          var themeNames = new string[themes.Count];
          for (var i = 0; i < themes.Count; i++)
            themeNames[i] = themes[i].Name;

          // Farbschema
          propertyGridEx1.Item.Add(Strings.String78, UserContext.Instance.DefaultThemeName, false, Strings.String80, Strings.String79, true);
          propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(themeNames, true);
          // Shows the stored DesignName, which falls back to DefaultThemeName when missing, even
          // if that name is not among themeNames.
          propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = currentDesign;

          // Aktualisieren
          propertyGridEx1.Refresh();
        } // if
      }// if

      // Programm beenden
      var xBackupOnExit = GlobalSettings.GetCreateBackupOnExit(profileStringsBySection);

      string[] aryBackupOnExit = {Strings.String85,  // Don't create Backup
                                  Strings.String86,  // Create Backup
                                  Strings.String90}; // Ask before creating

      propertyGridEx1.Item.Add(Strings.String87, aryBackupOnExit[2], false, Strings.String88, Strings.String89, true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryBackupOnExit, true);
      // The enum's numeric value is used as a position in aryBackupOnExit, so the enum's order has
      // to match the three entries.
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = aryBackupOnExit[(int) xBackupOnExit];

      // Sicherheit
      string[] aryGrantPermission = { Strings.String97,  // Always
                                      Strings.String98}; // Ask before

      propertyGridEx1.Item.Add(Strings.String96, Defaults.DefaultgrantPermissions ? aryGrantPermission[0] : aryGrantPermission[1], false, Strings.String95, Strings.String99, true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryGrantPermission, true);
      // Example: if GrantUserPermissions is stored as true, the row shows String97; SaveItem
      // writes true back only for that entry.
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = grantPermission ? aryGrantPermission[0] : aryGrantPermission[1];

      // Logging
      propertyGridEx1.Item.Add(Strings.LOGPATH_KEEP_NB_DAYS, 30.ToString(),   false, Strings.String100, Strings.LOGPATH_KEEP_NB_DAYS_DET, true);
      // The numeric rows hold strings. SaveItem parses them back, and ValidateItem limits days to
      // 0–90 and files to 0–60.
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = keepLastNbDays.ToString();

      propertyGridEx1.Item.Add(Strings.LOGPATH_KEEP_NB_FILES, 7.ToString(),   false, Strings.String100, Strings.LOGPATH_KEEP_NB_FILES_DET, true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value = maxNbLogFiles.ToString();

      // Log Details
      propertyGridEx1.Item.Add(Strings.String108, Defaults.DefaultOptLogDetails ? aryBool[0] : aryBool[1], false, Strings.String100, Strings.String109, true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryBool, false);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = optLogDetails ? aryBool[0] : aryBool[1];

      string[] aryLogSize = { Strings.String102, // None
                              Strings.String103, // Small
                              Strings.String104, // Medium
                              Strings.String105, // Large
                              Strings.String106 };  // Very large

      // Logging
      propertyGridEx1.Item.Add(Strings.String101, aryLogSize[4],  false, Strings.String100, Strings.String107, 
                               true);
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Choices = new CustomChoices(aryLogSize, false);
      // The stored index selects the displayed entry, so it must lie in 0 to 4; the order here
      // must match the index mapping in SaveItem.
      propertyGridEx1.Item[propertyGridEx1.Item.Count - 1].Value   = aryLogSize[logSizeIndex];

      // Aktualisieren
      propertyGridEx1.Refresh();

    } // LoadProperties

    /// <summary>
    /// Maps the info type to a position: UpdateAvailable gives 1, NewestVersion gives 2, and any
    /// other type gives 0.
    /// </summary>
    private int GetUpdateViewItemIndex(ApplicationInfo.InfoType infoType)
    {
      int index = 0;

      switch(infoType)
      {
        case ApplicationInfo.InfoType.UpdateAvailable:
          index = 1;
          break;

        case ApplicationInfo.InfoType.NewestVersion:
          index = 2;
          break;
      }

      return index;
    }

    /// <summary>
    /// Called on every Paint of the control, so the grid's colors follow ColorSettings as they
    /// change.
    /// </summary>
    public void PaintComponent()
    {
      propertyGridEx1.BackColor     = ColorSettings.GlobalBackColor;
      propertyGridEx1.HelpBackColor = ColorSettings.GlobalBackColor;
      propertyGridEx1.LineColor     = ColorSettings.GlobalPanelBackColor;
    }

    /// <summary>
    /// Stellt die neue Farbskeime des NavigateBars ein.
    /// </summary>
    private void SetNewDesign(string currentDesign)
    {
      // If no color table comes back for the name, nothing changes and no theme-changed event is
      // fired.
      var navigateBarColorTable = NavigateBarRemoteControl.CreateColorTable(currentDesign);
      if (navigateBarColorTable != null)
      {
        ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable = navigateBarColorTable;
        ((NavigateBar)UserContext.Instance.NavigateBar).Invalidate();
        // The event fires before the overflow-panel and button heights are copied, so listeners
        // see the new colors but the old heights.
        EventCenter.FireThemeChanged();

        // Farbschema der Schaltflächen
        ((NavigateBar)UserContext.Instance.NavigateBar).OverFlowPanelHeight    = navigateBarColorTable.OverflowPanelHeight;
        ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarButtonHeight = navigateBarColorTable.ButtonHeight;
      }// if
    } // SetNewDesign


    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
    
    }

    /// <summary>
    /// Eigenschaft rücksetzen
    /// </summary>
    private void zurücksetzenToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The reset row is read back and saved at once, so the profile follows the reset value. This
      // path does not go through ValidateItem.
      propertyGridEx1.ResetSelectedProperty();
      var item = propertyGridEx1.SelectedGridItem;
      SaveItem(item);              
    } // zurücksetzenToolStripMenuItem_Click

    private void CommonApplicationProperties_Paint(object sender, PaintEventArgs e)
    {
      PaintComponent();
    }

    /// <summary>
    /// A value that fails ValidateItem is not saved, so the profile keeps its previous value.
    /// </summary>
    private void propertyGridEx1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // Validate Item
      if (ValidateItem(e))
      {
        // Save Value
        SaveItem(e.ChangedItem);
      }
    }

    /// <summary>
    /// Item Validierung durchführen
    /// </summary>
    private bool ValidateItem(PropertyValueChangedEventArgs e)
    {
      // Rows are told apart by their displayed label. Only the two log-count rows are checked, and
      // every other row passes.
      if (e.ChangedItem.Label == Strings.LOGPATH_KEEP_NB_DAYS)
      {
        if (!CustomPropertyFunction.ValidateItemRange(propertyGridEx1, e, 0, 90))
        {
          return false;
        }
      }
      else if (e.ChangedItem.Label == Strings.LOGPATH_KEEP_NB_FILES)
      {
        if (!CustomPropertyFunction.ValidateItemRange(propertyGridEx1, e, 0, 60))
        {
          return false;
        }
      }    


      return true;
    }

    /// <summary>
    /// Save item
    /// </summary>
    /// <param name="e">The item to save </param>
    private void SaveItem(GridItem e)
    {
      // Labels are tested in order, and a label that matches no branch saves nothing. Yes/no rows
      // store true only when the value equals String74.
      if (e.Label == Strings.String73) 
      {
        GlobalSettings.WriteProfileBool("CommonApplicationProperties", "AutoMandant", e.Value.ToString() == Strings.String74);
      } // if
      else 
      if (e.Label == Strings.String76) 
      {
        GlobalSettings.WriteProfileBool("CommonApplicationProperties", "AutoUser", e.Value.ToString() == Strings.String74);
      } // if
      else 
      if (e.Label == Strings.String78)
      {
        // When the value matches this literal, the theme dialog opens instead and DesignName is
        // not written; the grid is rebuilt afterwards.
        if (e.Value.ToString() == "«Farbschema bearbeiten»")
        {
          var dlg = new DlgRemoteControl();
          dlg.RefreshParent += dlgRemoteControl_RefreshParent;
          dlg.ShowDialog();
          LoadProperties();
        } // if
        else
        {
          GlobalSettings.WriteProfileString("CommonApplicationProperties", "DesignName", e.Value.ToString());
          // The name is stored before it is applied. If SetNewDesign finds no color table, the
          // name stays stored but the look does not change.
          SetNewDesign(e.Value.ToString());
        } // else
      } // if
      else 
      if (e.Label == Strings.String91) 
      {
        // The runtime flag is set first and that same flag is written, so the stored value and the
        // live value stay equal.
        UserContext.Instance.DrawFocusRectangle = (e.Value.ToString() == Strings.String74);
        GlobalSettings.WriteProfileBool("CommonApplicationProperties", "DrawFocusArountButtons", UserContext.Instance.DrawFocusRectangle);
      } // if
      else
      if (e.Label == Strings.String93) 
      {
        UserContext.Instance.HandleEnterKey = (e.Value.ToString() == Strings.String74);
        GlobalSettings.WriteProfileBool("CommonApplicationProperties", "HandleEnterKey", UserContext.Instance.HandleEnterKey);
      } // if
      else 
      if (e.Label == Strings.String87) 
      {
        // Starts as "ask", so any value other than String86 or String85 is stored as OptAsk.
        var bOption = CreateBackupOnExit.OptAsk;

        if ((string)e.Value == Strings.String86)
          bOption = CreateBackupOnExit.OptCreateBackup;
        else
        if ((string)e.Value == Strings.String85)
          bOption = CreateBackupOnExit.OptDontCreateBackup;
        
        GlobalSettings.SetCreateBackupOnExit(bOption);
      } // if
      else 
      if (e.Label == Strings.String96) 
      {
        // Stores true only for String97, the first entry of aryGrantPermission.
        GlobalSettings.WriteProfileBool("CommonApplicationProperties", "GrantUserPermissions", e.Value.ToString() == Strings.String97);
      } // if
      else 
      if (e.Label == Strings.LOGPATH_KEEP_NB_DAYS) 
      {
        int val;
        // If parsing fails, val stays 0 and 0 is written, which can happen on the reset path
        // because it skips validation.
        int.TryParse(e.Value.ToString(), out val);
        GlobalSettings.WriteProfileInt("CommonApplicationProperties", "KeepLastNbDays", val);
      } // if
      else 
      if (e.Label == Strings.LOGPATH_KEEP_NB_FILES) 
      {
        int val;
        int.TryParse(e.Value.ToString(), out val);
        GlobalSettings.WriteProfileInt("CommonApplicationProperties", "MaxNbLogFiles", val);
      } // if
      else
      if (e.Label == Strings.String108) 
      {
        UserContext.Instance.XmlLogWriter.LogDetails = (e.Value.ToString() == Strings.String74);
        GlobalSettings.WriteProfileBool("CommonApplicationProperties", "LogDetails", UserContext.Instance.XmlLogWriter.LogDetails);
      } // if
      else
      if (e.Label == Strings.String101) 
      {
        // Example: String104 gives index 2, which is written as "2" and read back by GetProfileInt
        // in LoadProperties to select aryLogSize[2]. An unknown value falls back to 0.
        var logSizeIndex = 0;
        if (e.Value.ToString() == Strings.String103)
          logSizeIndex = 1;
        else
        if (e.Value.ToString() == Strings.String104)
          logSizeIndex = 2;
        else
        if (e.Value.ToString() == Strings.String105)
          logSizeIndex = 3;
        else
        if (e.Value.ToString() == Strings.String106)
          logSizeIndex = 4;

        // The new size takes effect on the log writer before the index is stored.
        UserContext.Instance.XmlLogWriter.LogSize = UserContext.Instance.LogSizeIndexToLogSize(logSizeIndex);
        GlobalSettings.WriteProfileString("CommonApplicationProperties", "LogSize", logSizeIndex.ToString());
      } // if
		}

    /// <summary>
    /// Passes a theme change from the dialog on to the rest of the application.
    /// </summary>
    void dlgRemoteControl_RefreshParent()
    {
      EventCenter.FireThemeChanged();
    } // dlgRemoteControl_RefreshParent

    /// <summary>
    /// Lets a host place this control's toolbar in its own tool strip area.
    /// </summary>
    public ToolStrip GetToolStrip()
    {
      return toolStrip1;
    }

    /// <summary>
    /// Only toolStrip1 is taken out of the given panel; any other strips stay.
    /// </summary>
    public void RemoveAllToolStrips(ToolStripPanel panel)
    {
      panel.Controls.Remove(toolStrip1);
    }

    private void toolStripButton1_Click(object sender, EventArgs e)
    {
      // Any answer other than Yes leaves every setting unchanged.
      if(
          MessageBox.Show(Strings.String81, 
                          Strings.String82, 
                          MessageBoxButtons.YesNo, 
                          MessageBoxIcon.Question) != DialogResult.Yes)
      {
        return;
      }

      // Rücksetzen
      GlobalSettings.WriteProfileString("CommonApplicationProperties", null, null);
      // The grid is rebuilt from the profile after the write, and the navigation bar then gets the
      // default theme's colors.
      LoadProperties();
      SetNewDesign(UserContext.Instance.DefaultThemeName);
    }

    private void toolStripButton2_Click(object sender, EventArgs e)
    {
      var dlg = new DlgRemoteControl();
      dlg.RefreshParent += dlgRemoteControl_RefreshParent;
      dlg.ShowDialog();
      // Rebuilds the grid after the modal dialog closes, so theme names added or renamed there
      // appear in the choices.
      LoadProperties();
    }

    /// <summary> Clean up any resources being used. </summary>
    protected override void Dispose(bool disposing)
    {
      // Only on explicit disposal are the designer-created components released, and then the base
      // class cleans up.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonApplicationProperties));
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.itemReset = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
      this.tsbThemeDesigner = new System.Windows.Forms.ToolStripButton();
      this.propertyGridEx1 = new ZalroRix.Shared.GUI.Controls.PropertyGrid.PropertyGridEx();
      this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
      this.contextMenuStrip1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemReset});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
      this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
      // 
      // itemReset
      // 
      this.itemReset.Image = ZalroRix.Shared.Core.Images.reset;
      this.itemReset.Name = "itemReset";
      resources.ApplyResources(this.itemReset, "itemReset");
      this.itemReset.Click += new System.EventHandler(this.zurücksetzenToolStripMenuItem_Click);
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.tsbThemeDesigner});
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Stretch = true;
      // 
      // toolStripButton1
      // 
      this.toolStripButton1.Image = ZalroRix.Shared.Core.Images.reset;
      resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
      this.toolStripButton1.Name = "toolStripButton1";
      this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
      // 
      // tsbThemeDesigner
      // 
      this.tsbThemeDesigner.Image = ZalroRix.Shared.Core.Images.Display032;
      resources.ApplyResources(this.tsbThemeDesigner, "tsbThemeDesigner");
      this.tsbThemeDesigner.Name = "tsbThemeDesigner";
      this.tsbThemeDesigner.Click += new System.EventHandler(this.toolStripButton2_Click);
      // 
      // propertyGridEx1
      // 
      this.propertyGridEx1.ContextMenuStrip = this.contextMenuStrip1;
      // 
      // 
      // 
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
      this.propertyGridEx1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridEx1_PropertyValueChanged);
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
      // CommonApplicationProperties
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.propertyGridEx1);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.panelTitle1);
      this.Name = "CommonApplicationProperties";
      this.Load += new System.EventHandler(this.CommonApplicationProperties_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.CommonApplicationProperties_Paint);
      this.contextMenuStrip1.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
