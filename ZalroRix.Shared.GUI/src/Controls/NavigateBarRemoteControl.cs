/*
 * A theme editor for a NavigateBar. On load it reads the saved design name from the global
 * profile, and LoadControl fills the combo box with every stored theme, sets the numeric boxes
 * from the matching theme and puts its color table in the property grid. Edits in the numeric
 * boxes and the grid are written straight onto the bar's current color table, and picking a theme
 * rebuilds the table and applies it through ReloadColorTable. The save button copies the table and
 * numeric values into a theme record and the profile, and the delete button removes a theme after
 * confirmation. The handlers that write to the bar dereference the navigateBar field, so the
 * NavigateBar setter has to be given a bar before they fire.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace ZalroRix.Shared.GUI.Controls
{
    public class NavigateBarRemoteControl : System.Windows.Forms.UserControl
    {
        public NavigateBarRemoteControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Raised by ReloadColorTable and by grid edits, after the bar has received a new color
        /// table, only when at least one handler is attached.
        /// </summary>
        public event RefreshParentHandler RefreshParent;

        /// <summary>
        /// Write-only: it just stores the reference that the value-changed, selection and button
        /// handlers modify, and the bar is not added to this control's Controls.
        /// </summary>
        public NavigateBar NavigateBar
        {
            set
            {
                this.navigateBar = value;
            }
        }
        private void NavigateBarRemoteControl_Load(object sender, EventArgs e)
        {
            // When Core.Utilities.DesignMode() reports design mode, nothing is read from the data
            // layer.
            if (Core.Utilities.DesignMode())
                return;
            // Any failure while reading the profile or filling the control is swallowed, leaving
            // the control as far as it got instead of throwing out of Load.
            try
            {
                // Falls back to the user context's default theme name when the profile has no
                // stored design name.
                string designName = DAL.DalUserData.GlobalSettings.GetProfileString("CommonApplicationProperties", "DesignName", Core.UserContext.Instance.DefaultThemeName);
                LoadControl(designName);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Rebuilds the combo box from every stored theme and shows the named theme's numbers and
        /// colors, and it is also called after a save and after a delete. Setting the numeric boxes
        /// fires their ValueChanged handlers, so the bar picks up the values too, but only for
        /// values that differ from the current ones.
        /// </summary>
        private void LoadControl(string designName)
        {
            this.cboTheme.Items.Clear();
            this.cboTheme.Text = String.Empty;
            var ar = DAL.DalShared.Theme.GetAllThemes();
            if (ar != null)
            {
                foreach (var v in ar)
                {
                    this.cboTheme.Items.Add(v.Name);
                    if (v.Name == designName)
                    {
                        this.nudPaintAngle.Value = (decimal)v.PaintAngle.Value;
                        // Stored as a fraction and shown as a percentage, truncated by the cast:
                        // 0.5 shows as 50, and 0.555 shows as 55.
                        this.nudPaintRatio.Value = (int)(v.PaintRatio * 100);
                        this.nudButtonHeight.Value = (decimal)v.ButtonHeight;
                        this.nudOFPHeight.Value = (decimal)v.OverflowPanelHeight;

                    }
                }
                // Text was cleared above, so this puts the name into the edit box, and both button
                // handlers read the theme name from Text.
                cboTheme.SelectedText = designName;
            }
            // CreateColorTable returns null when no theme has that name (outside unsecure mode),
            // which leaves the grid empty, and btnColorTable_Click then falls back to the bar's
            // own table.
            this.pgColorTable.SelectedObject = CreateColorTable(designName);
            this.pgColorTable.BackColor = Core.ColorSettings.GlobalBackColor;
            this.pgColorTable.HelpBackColor = Core.ColorSettings.GlobalBackColor;
            this.pgColorTable.LineColor = Core.ColorSettings.GlobalPanelBackColor;


        }

        /// <summary>
        /// Updates the bar's button height and the ButtonHeight of its table together, so the table
        /// that a save reads matches what the bar shows.
        /// </summary>
        private void nudButtonHeight_ValueChanged(object sender, EventArgs e)
        {
            navigateBar.NavigateBarButtonHeight = (int)nudButtonHeight.Value;
            navigateBar.NavigateBarColorTable.ButtonHeight = (int)nudButtonHeight.Value;
        }

        /// <summary>
        /// Saves the current grid table and numeric values under the name typed in the combo box,
        /// creating the theme when the name is new and refusing a theme whose Protected flag is
        /// true.
        /// </summary>
        private void btnColorTable_Click(object sender, EventArgs e)
        {
            // Takes the table shown in the grid, or the bar's current table when the grid holds
            // none. The bar is given this table before the name is checked, even when the save
            // then stops.
            NavigateBarColorTable colors = (NavigateBarColorTable)this.pgColorTable.SelectedObject ?? this.navigateBar.NavigateBarColorTable;
            this.navigateBar.NavigateBarColorTable = colors;
            var name = cboTheme.Text.Trim();
            if (name == string.Empty)
            {
                MessageBox.Show(ZalroRix.Shared.GUI.Strings.String116, ZalroRix.Shared.GUI.Strings.String118);
                return;
            }
            // Opened ReadWrite so SaveInstance can write the record back. A missing name gets a
            // fresh instance, and a null Protected flag counts as unprotected.
            var theme = ZalroRix.Shared.DAL.DalShared.Theme.GetThemeFromName(name, Core.DbOpenMode.ReadWrite);
            if (theme == null)
                theme = ZalroRix.Shared.DAL.DalShared.Theme.PrepareNewInstance();
            else if (theme.Protected.HasValue)
            {
                if (theme.Protected.Value)
                {
                    MessageBox.Show(string.Format(ZalroRix.Shared.GUI.Strings.String117, name), ZalroRix.Shared.GUI.Strings.String118, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.cboTheme.Focus();
                    return;
                }
            }
            theme.Name = name;
            // Each color is stored as a 32-bit ARGB integer. CreateColorTable turns it back with
            // Color.FromArgb, so every field written here needs a matching read there.
            theme.BorderColor = colors.BorderColor.ToArgb();
            theme.ButtonDialogBack = colors.ButtonDialogBack.ToArgb();
            theme.ButtonMouseOverBegin = colors.ButtonMouseOverBegin.ToArgb();
            theme.ButtonMouseOverEnd = colors.ButtonMouseOverEnd.ToArgb();
            theme.ButtonMouseOverMiddleBegin = colors.ButtonMouseOverMiddleBegin.ToArgb();
            theme.ButtonMouseOverMiddleEnd = colors.ButtonMouseOverMiddleEnd.ToArgb();
            theme.ButtonNormalBegin = colors.ButtonNormalBegin.ToArgb();
            theme.ButtonNormalEnd = colors.ButtonNormalEnd.ToArgb();
            theme.ButtonNormalMiddleBegin = colors.ButtonNormalMiddleBegin.ToArgb();
            theme.ButtonNormalMiddleEnd = colors.ButtonNormalMiddleEnd.ToArgb();
            theme.ButtonSelectedBegin = colors.ButtonSelectedBegin.ToArgb();
            theme.ButtonSelectedEnd = colors.ButtonSelectedEnd.ToArgb();
            theme.ButtonSelectedMiddleBegin = colors.ButtonSelectedMiddleBegin.ToArgb();
            theme.ButtonSelectedMiddleEnd = colors.ButtonSelectedMiddleEnd.ToArgb();
            theme.CaptionBegin = colors.CaptionBegin.ToArgb();
            theme.CaptionDescBegin = colors.CaptionDescBegin.ToArgb();
            theme.CaptionDescEnd = colors.CaptionDescEnd.ToArgb();
            theme.CaptionEnd = colors.CaptionEnd.ToArgb();
            theme.CaptionTextColor = colors.CaptionTextColor.ToArgb();
            theme.MenuBackColor = colors.MenuBackColor.ToArgb();
            theme.SelectedTextColor = colors.SelectedTextColor.ToArgb();
            theme.SeparatorDark = colors.SeparatorDark.ToArgb();
            theme.SeparatorLight = colors.SeparatorLight.ToArgb();
            theme.TextColor = colors.TextColor.ToArgb();
            theme.DialogBackground = colors.DialogBackgroundColor.ToArgb();
            theme.PanelColor = colors.PanelBackgroundColor.ToArgb();
            theme.AlternateData = colors.AlternateData.ToArgb();
            // Percent back to a fraction: a box value of 50 saves 0.5.
            theme.PaintRatio = (float)nudPaintRatio.Value / (float)100;
            theme.PaintAngle = (int)nudPaintAngle.Value;
            theme.ButtonHeight = (int)nudButtonHeight.Value;
            theme.OverflowPanelHeight = (int)nudOFPHeight.Value;

            theme.GrouperBorder = colors.GrouperBorder.ToArgb();
            theme.GrouperTitleBack = colors.GrouperTitleBack.ToArgb();
            theme.ButtonDialogOuterBorder = colors.ButtonDialogOuterBorder.ToArgb();
            theme.ButtonDialogInnerBorder = colors.ButtonDialogInnerBorder.ToArgb();
            theme.SaveInstance();
            // The grid edits only the colors, so the numeric settings are copied onto the
            // in-memory table as well to keep it in step with the saved record.
            colors.PaintRatio = (float)nudPaintRatio.Value / (float)100;
            colors.PaintAngle = (int)nudPaintAngle.Value;
            colors.ButtonHeight = (int)nudButtonHeight.Value;
            colors.OverflowPanelHeight = (int)nudOFPHeight.Value;



            // Records the saved theme as the current design, which the Load handler reads back.
            DAL.DalUserData.GlobalSettings.WriteProfileString("CommonApplicationProperties", "DesignName", cboTheme.Text.Trim());
            // Reloads so that a newly created name appears in the list and the boxes show the
            // values as saved.
            this.LoadControl(name);
            MessageBox.Show(ZalroRix.Shared.GUI.Strings.String125, ZalroRix.Shared.GUI.Strings.String118, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        }
        private void cboTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Builds the table from the selected name. When none can be built, nothing changes and
            // the profile keeps its previous design.
            NavigateBarColorTable themeColors = CreateColorTable(cboTheme.SelectedItem.ToString());
            if (themeColors == null)
                return;
            ReloadColorTable(themeColors);
            DAL.DalUserData.GlobalSettings.WriteProfileString("CommonApplicationProperties", "DesignName", cboTheme.SelectedItem.ToString());

        }

        /// <summary>
        /// Applies a complete table to the bar, the grid and the numeric boxes.
        /// </summary>
        private void ReloadColorTable(NavigateBarColorTable colorTable)
        {
            // The bar gets the new table first, because the numeric boxes set below fire handlers
            // that write into the bar's current table, and those writes must land in this one.
            this.navigateBar.NavigateBarColorTable = colorTable;
            this.navigateBar.Invalidate();
            this.pgColorTable.SelectedObject = colorTable;
            // The float angle is truncated, so 88.7 shows as 88.
            this.nudPaintAngle.Value = (int)colorTable.PaintAngle;
            this.nudPaintRatio.Value = (int)(colorTable.PaintRatio * (float)100);
            this.nudButtonHeight.Value = colorTable.ButtonHeight;
            this.nudOFPHeight.Value = colorTable.OverflowPanelHeight;
            // The style values below are read after the subscribers have run, so any change they
            // make to Core.ColorSettings is picked up here.
            if (RefreshParent != null)
                RefreshParent();
            this.pgColorTable.BackColor = Core.ColorSettings.GlobalBackColor;
            this.pgColorTable.HelpBackColor = Core.ColorSettings.GlobalBackColor;
            this.pgColorTable.LineColor = Core.ColorSettings.GlobalPanelBackColor;
            this.glassButton1.InnerBorderColor = Core.ColorSettings.GlobalButtonInnerBorder;
            this.glassButton1.OuterBorderColor = Core.ColorSettings.GlobalButtonOuterBorder;

            this.glassButton2.InnerBorderColor = Core.ColorSettings.GlobalButtonInnerBorder;
            this.glassButton2.OuterBorderColor = Core.ColorSettings.GlobalButtonOuterBorder;

            // ValueChanged fires only when a value actually changes, so the sizes are also set
            // directly to cover boxes that already held these numbers.
            this.navigateBar.NavigateBarButtonHeight = colorTable.ButtonHeight;
            this.navigateBar.OverFlowPanelHeight = colorTable.OverflowPanelHeight;
        }
        private void nudPaintAngle_ValueChanged(object sender, EventArgs e)
        {
            // Changes the bar's current table in place, then Invalidate makes the bar repaint with
            // the new angle.
            this.navigateBar.NavigateBarColorTable.PaintAngle = (float)this.nudPaintAngle.Value;
            this.navigateBar.Invalidate();
        }

        private void nudOFPHeight_ValueChanged(object sender, EventArgs e)
        {
            // Like the button height, this updates both the bar and its table so a later save
            // reads the same number.
            this.navigateBar.OverFlowPanelHeight = (int)nudOFPHeight.Value;
            this.navigateBar.NavigateBarColorTable.OverflowPanelHeight = (int)nudOFPHeight.Value;
        }

        /// <summary>
        /// A fixed table built from hard-coded ARGB values without touching the theme store.
        /// CreateColorTable returns it in unsecure mode, whatever name it is given.
        /// </summary>
        public static NavigateBarColorTable LoadRedTheme()
        {

            return new NavigateBarColorTable
            {
                BorderColor = Color.FromArgb(-65536),
                ButtonDialogBack = Color.FromArgb(-16192),
                ButtonMouseOverBegin = Color.FromArgb(-9967),
                ButtonMouseOverEnd = Color.FromArgb(-9967),
                ButtonMouseOverMiddleBegin = Color.FromArgb(-64),
                ButtonMouseOverMiddleEnd = Color.FromArgb(-64),
                ButtonNormalBegin = Color.FromArgb(-32640),
                ButtonNormalEnd = Color.FromArgb(-32640),
                ButtonNormalMiddleBegin = Color.FromArgb(-32640),
                ButtonNormalMiddleEnd = Color.FromArgb(-32640),
                ButtonSelectedBegin = Color.FromArgb(-9967),
                ButtonSelectedEnd = Color.FromArgb(-9967),
                ButtonSelectedMiddleBegin = Color.FromArgb(-64),
                ButtonSelectedMiddleEnd = Color.FromArgb(-64),
                CaptionBegin = Color.FromArgb(-32640),
                CaptionDescBegin = Color.FromArgb(-32640),
                CaptionDescEnd = Color.FromArgb(-32640),
                CaptionEnd = Color.FromArgb(-32640),
                CaptionTextColor = Color.FromArgb(-12566464),
                MenuBackColor = Color.FromArgb(-64),
                PaintRatio = (float)0.5,
                PaintAngle = 88,
                SelectedTextColor = Color.FromArgb(-12566464),
                SeparatorDark = Color.FromArgb(-32640),
                SeparatorLight = Color.FromArgb(-16192),
                TextColor = Color.FromArgb(-12566464),
                DialogBackgroundColor = Color.FromArgb(-65536),
                PanelBackgroundColor = Color.FromArgb(-16192),
                AlternateData = Color.FromArgb(-64),
                ButtonHeight = 32,
                OverflowPanelHeight = 20,
                GrouperBorder = Color.FromArgb(-65536),
                GrouperTitleBack = Color.FromArgb(-65536),


                ButtonDialogInnerBorder = Color.FromArgb(16777215),
                ButtonDialogOuterBorder = Color.FromArgb(-65536),
            };
        }
        /// <summary>
        /// Turns a stored theme into a new table by reading every nullable field with .Value,
        /// mirroring the writes in btnColorTable_Click. In unsecure mode it returns LoadRedTheme
        /// and ignores the name.
        /// </summary>
        public static NavigateBarColorTable CreateColorTable(string designName)
        {
            if (Core.UserContext.Instance.UnsecureMode)
            {
                return LoadRedTheme();
            }
            // Uses the overload without an open mode because the theme is only read, while the
            // save and delete handlers ask for ReadWrite.
            var theme = ZalroRix.Shared.DAL.DalShared.Theme.GetThemeFromName(designName);
            if (theme == null)
                return null;
            return new NavigateBarColorTable
            {
                BorderColor = Color.FromArgb(theme.BorderColor.Value),
                ButtonDialogBack = Color.FromArgb(theme.ButtonDialogBack.Value),
                ButtonMouseOverBegin = Color.FromArgb(theme.ButtonMouseOverBegin.Value),
                ButtonMouseOverEnd = Color.FromArgb(theme.ButtonMouseOverEnd.Value),
                ButtonMouseOverMiddleBegin = Color.FromArgb(theme.ButtonMouseOverMiddleBegin.Value),
                ButtonMouseOverMiddleEnd = Color.FromArgb(theme.ButtonMouseOverMiddleEnd.Value),
                ButtonNormalBegin = Color.FromArgb(theme.ButtonNormalBegin.Value),
                ButtonNormalEnd = Color.FromArgb(theme.ButtonNormalEnd.Value),
                ButtonNormalMiddleBegin = Color.FromArgb(theme.ButtonNormalMiddleBegin.Value),
                ButtonNormalMiddleEnd = Color.FromArgb(theme.ButtonNormalMiddleEnd.Value),
                ButtonSelectedBegin = Color.FromArgb(theme.ButtonSelectedBegin.Value),
                ButtonSelectedEnd = Color.FromArgb(theme.ButtonSelectedEnd.Value),
                ButtonSelectedMiddleBegin = Color.FromArgb(theme.ButtonSelectedMiddleBegin.Value),
                ButtonSelectedMiddleEnd = Color.FromArgb(theme.ButtonSelectedMiddleEnd.Value),
                CaptionBegin = Color.FromArgb(theme.CaptionBegin.Value),
                CaptionDescBegin = Color.FromArgb(theme.CaptionDescBegin.Value),
                CaptionDescEnd = Color.FromArgb(theme.CaptionDescEnd.Value),
                CaptionEnd = Color.FromArgb(theme.CaptionEnd.Value),
                CaptionTextColor = Color.FromArgb(theme.CaptionTextColor.Value),
                MenuBackColor = Color.FromArgb(theme.MenuBackColor.Value),
                PaintRatio = (float)theme.PaintRatio.Value,
                PaintAngle = theme.PaintAngle.Value,
                SelectedTextColor = Color.FromArgb(theme.SelectedTextColor.Value),
                SeparatorDark = Color.FromArgb(theme.SeparatorDark.Value),
                SeparatorLight = Color.FromArgb(theme.SeparatorLight.Value),
                TextColor = Color.FromArgb(theme.TextColor.Value),
                DialogBackgroundColor = Color.FromArgb(theme.DialogBackground.Value),
                PanelBackgroundColor = Color.FromArgb(theme.PanelColor.Value),
                AlternateData = Color.FromArgb(theme.AlternateData.Value),
                ButtonHeight = theme.ButtonHeight.Value,
                OverflowPanelHeight = theme.OverflowPanelHeight.Value,
                ButtonDialogInnerBorder = Color.FromArgb(theme.ButtonDialogInnerBorder.Value),
                ButtonDialogOuterBorder = Color.FromArgb(theme.ButtonDialogOuterBorder.Value),
                GrouperTitleBack = Color.FromArgb(theme.GrouperTitleBack.Value),
                GrouperBorder = Color.FromArgb(theme.GrouperBorder.Value),
            };
        }

        /// <summary>
        /// The grid edits its selected table object directly, and handing that object to the bar
        /// shows the change at once. Nothing is stored until the save button is pressed.
        /// </summary>
        private void pgColorTable_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            NavigateBarColorTable colors = (NavigateBarColorTable)this.pgColorTable.SelectedObject;
            this.navigateBar.NavigateBarColorTable = colors;
            if (RefreshParent != null)
                RefreshParent();
            this.pgColorTable.BackColor = Core.ColorSettings.GlobalBackColor;
            this.pgColorTable.HelpBackColor = Core.ColorSettings.GlobalBackColor;
            this.pgColorTable.LineColor = Core.ColorSettings.GlobalPanelBackColor;
            this.glassButton1.InnerBorderColor = Core.ColorSettings.GlobalButtonInnerBorder;
            this.glassButton1.OuterBorderColor = Core.ColorSettings.GlobalButtonOuterBorder;

            this.glassButton2.InnerBorderColor = Core.ColorSettings.GlobalButtonInnerBorder;
            this.glassButton2.OuterBorderColor = Core.ColorSettings.GlobalButtonOuterBorder;

        }

        private void nudPaintRatio_ValueChanged(object sender, EventArgs e)
        {
            // The box works in percent and the table in fractions, so a value of 25 gives 0.25,
            // and Invalidate repaints the bar.
            this.navigateBar.NavigateBarColorTable.PaintRatio = (float)this.nudPaintRatio.Value / (float)100;
            this.navigateBar.Invalidate();
        }

        /// <summary>
        /// Deletes the theme named in the combo box. An empty or unknown name opens the list
        /// instead, a protected theme is refused, and anything but Yes at the confirmation stops
        /// it.
        /// </summary>
        private void glassButton2_Click(object sender, EventArgs e)
        {
            var name = cboTheme.Text.Trim();
            if (name == string.Empty)
            {
                MessageBox.Show(ZalroRix.Shared.GUI.Strings.String124);
                // Opening the list shows which names can be deleted.
                cboTheme.DroppedDown = true;
                cboTheme.Focus();
                return;
            }
            var theme = ZalroRix.Shared.DAL.DalShared.Theme.GetThemeFromName(name, Core.DbOpenMode.ReadWrite);
            if (theme == null)
            {
                MessageBox.Show(ZalroRix.Shared.GUI.Strings.String124);
                cboTheme.DroppedDown = true;
                cboTheme.Focus();
                return;
            }
            if (theme.Protected.HasValue)
            {
                if (theme.Protected.Value)
                {
                    MessageBox.Show(string.Format(ZalroRix.Shared.GUI.Strings.String119, name), ZalroRix.Shared.GUI.Strings.String120, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            if (MessageBox.Show(string.Format(ZalroRix.Shared.GUI.Strings.String121, name), ZalroRix.Shared.GUI.Strings.String120, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;
            try
            {
                // Any exception from the delete or the reload after it ends in the failure message
                // below.
                theme.DeleteInstance();
                MessageBox.Show(string.Format(ZalroRix.Shared.GUI.Strings.String122, name), ZalroRix.Shared.GUI.Strings.String120, MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (cboTheme.Items.Count > 0)
                {
                    // LoadControl rebuilds the list from the store, so the Items[0] reads after it
                    // see the remaining themes in sorted order.
                    this.LoadControl(cboTheme.Items[0].ToString());
                    NavigateBarColorTable themeColors = CreateColorTable(cboTheme.Items[0].ToString());
                    if (themeColors == null)
                        return;
                    ReloadColorTable(themeColors);
                    // Makes the first remaining theme the current design, so the Load handler does
                    // not look for the deleted name.
                    DAL.DalUserData.GlobalSettings.WriteProfileString("CommonApplicationProperties", "DesignName", cboTheme.Items[0].ToString());
                }

            }
            catch
            {
                MessageBox.Show(string.Format(ZalroRix.Shared.GUI.Strings.String123, name), ZalroRix.Shared.GUI.Strings.String120, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigateBarRemoteControl));
            this.label4 = new System.Windows.Forms.Label();
            this.cboTheme = new System.Windows.Forms.ComboBox();
            this.pgColorTable = new System.Windows.Forms.PropertyGrid();
            this.label3 = new System.Windows.Forms.Label();
            this.nudPaintAngle = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nudOFPHeight = new System.Windows.Forms.NumericUpDown();
            this.lblButtonHeight = new System.Windows.Forms.Label();
            this.nudButtonHeight = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudPaintRatio = new System.Windows.Forms.NumericUpDown();
            this.glassButton2 = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudPaintAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOFPHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudButtonHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPaintRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cboTheme
            // 
            this.cboTheme.DropDownHeight = 300;
            this.cboTheme.FormattingEnabled = true;
            resources.ApplyResources(this.cboTheme, "cboTheme");
            this.cboTheme.Name = "cboTheme";
            this.cboTheme.Sorted = true;
            this.cboTheme.SelectedIndexChanged += new System.EventHandler(cboTheme_SelectedIndexChanged);
            // 
            // pgColorTable
            // 
            resources.ApplyResources(this.pgColorTable, "pgColorTable");
            this.pgColorTable.Name = "pgColorTable";
            this.pgColorTable.ToolbarVisible = false;
            this.pgColorTable.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(pgColorTable_PropertyValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nudPaintAngle
            // 
            this.nudPaintAngle.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            resources.ApplyResources(this.nudPaintAngle, "nudPaintAngle");
            this.nudPaintAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.nudPaintAngle.Name = "nudPaintAngle";
            this.nudPaintAngle.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudPaintAngle.ValueChanged += new System.EventHandler(nudPaintAngle_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // nudOFPHeight
            // 
            resources.ApplyResources(this.nudOFPHeight, "nudOFPHeight");
            this.nudOFPHeight.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudOFPHeight.Name = "nudOFPHeight";
            this.nudOFPHeight.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.nudOFPHeight.ValueChanged += new System.EventHandler(nudOFPHeight_ValueChanged);
            // 
            // lblButtonHeight
            // 
            resources.ApplyResources(this.lblButtonHeight, "lblButtonHeight");
            this.lblButtonHeight.Name = "lblButtonHeight";
            // 
            // nudButtonHeight
            // 
            resources.ApplyResources(this.nudButtonHeight, "nudButtonHeight");
            this.nudButtonHeight.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudButtonHeight.Name = "nudButtonHeight";
            this.nudButtonHeight.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.nudButtonHeight.ValueChanged += new System.EventHandler(nudButtonHeight_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nudPaintRatio
            // 
            resources.ApplyResources(this.nudPaintRatio, "nudPaintRatio");
            this.nudPaintRatio.Name = "nudPaintRatio";
            this.nudPaintRatio.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudPaintRatio.ValueChanged += new System.EventHandler(nudPaintRatio_ValueChanged);
            // 
            // glassButton2
            // 
            resources.ApplyResources(this.glassButton2, "glassButton2");
            this.glassButton2.Name = "glassButton2";
            this.glassButton2.Click += new System.EventHandler(this.glassButton2_Click);
            // 
            // glassButton1
            // 
            resources.ApplyResources(this.glassButton1, "glassButton1");
            this.glassButton1.Name = "glassButton1";
            this.glassButton1.Click += new System.EventHandler(this.btnColorTable_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.screen;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // NavigateBarRemoteControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.glassButton2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudPaintRatio);
            this.Controls.Add(this.glassButton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudOFPHeight);
            this.Controls.Add(this.lblButtonHeight);
            this.Controls.Add(this.pgColorTable);
            this.Controls.Add(this.nudButtonHeight);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudPaintAngle);
            this.Controls.Add(this.cboTheme);
            this.Name = "NavigateBarRemoteControl";
            this.Load += new System.EventHandler(this.NavigateBarRemoteControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudPaintAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOFPHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudButtonHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPaintRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Disposes the components container when it is set, and the base class then disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Sorted, so Items[0] is the alphabetically first name, and the delete handler relies on
        /// this when it picks a fallback theme.
        /// </summary>
        private System.Windows.Forms.ComboBox cboTheme;
        /// <summary>
        /// Set only through the NavigateBar property and never created here.
        /// </summary>
        private NavigateBar navigateBar;
        private System.Windows.Forms.PropertyGrid pgColorTable;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Range 0 to 360 in steps of 10. Assigning a Value outside Minimum to Maximum throws,
        /// which can happen when LoadControl or ReloadColorTable copies a stored value.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudPaintAngle;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The minimum is 20, so a stored overflow height below 20 cannot be shown here.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudOFPHeight;
        private System.Windows.Forms.Label lblButtonHeight;
        /// <summary>
        /// The minimum is 20, the same as the overflow height box.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudButtonHeight;
        /// <summary>
        /// Wired to btnColorTable_Click, the save button.
        /// </summary>
        private GlassButton glassButton1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Keeps the default range of 0 to 100, which the handlers map to paint ratios from 0.0 to
        /// 1.0.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudPaintRatio;
        /// <summary>
        /// Wired to glassButton2_Click, the delete button.
        /// </summary>
        private GlassButton glassButton2;

        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
