/*
 * Wraps an owner-drawn, drop-down-list combo box whose items are VWCategory objects, and each
 * item's Type code sets its role: 0 is the no-assignment entry, -1 the split entry, -2 an entry
 * that opens the category dialog, -3 and -4 emphasised rows, and positive values real categories.
 * One of the three fill methods builds the list and stores which fill and style it used. The
 * selection handler relies on those stored values to rebuild the same list after the dialog
 * closes. It also steps over rows whose Type is below -1 and passes every other selection on
 * through SelectedCategoryChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.DAL.DalUserData;

// ReSharper disable once CheckNamespace
namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
  #region CBCategories

  public class CBCategories : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// NoAssignment is 0 and so sets no bit, while Split and Edit can be combined, for example
    /// Split | Edit = 3 asks for both the split and the edit entries.
    /// </summary>
    [Flags]
    public enum Style
    {
      NoAssignment = 0x00,
      Split = 0x01,
      Edit = 0x02,
      // The names PCAccounts uses: the default list (the no-assignment entry and the categories) and the
      // split entry.
      StyleDefault = NoAssignment, AllCategories = NoAssignment, Splits = Split,
    }

    /// <summary>
    /// Index stored after the last step over a row with Type below -1, compared with the new index
    /// to tell which way the user moved; it starts at -1, so the first such step goes downwards.
    /// </summary>
    private int lastIndex = -1;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ComboBox comboBox1;

    public CBCategories()
    {
      this.InitializeComponent();
    }

    #region Properties

    public ComboBox ComboBox
    {
      get { return this.comboBox1; }
    }

    public VWCategory.CBItemType SelectedCategoryType
    {
      get
      {
        // Converts the selected item's Type into CBItemType by parsing its string form, and gives
        // the enum's default when nothing is selected.
        VWCategory category = (VWCategory)this.comboBox1.SelectedItem;
        if (category != null)
          return (VWCategory.CBItemType)Enum.Parse(typeof(VWCategory.CBItemType), category.Type.ToString());
        return default(VWCategory.CBItemType);
      }
      set
      {
        // Selects the first item whose Type equals the enum's numeric value; with no match the
        // selection is left as it was.
        foreach (VWCategory category in this.comboBox1.Items)
        {
          if ((int?)category.Type == (int)value)
          {
            this.comboBox1.SelectedItem = category;
            break;
          }
        }
      }
    }

    public Guid? SelectedCategoryId
    {
      get
      {
        Guid? result = null;
        VWCategory category = (VWCategory)this.comboBox1.SelectedItem;
        // Only real categories (Type above 0) yield an id, so the fixed entries and an empty
        // selection both give null.
        if (category != null && (int?)category.Type > 0)
          result = category.CategoryId;
        return result;
      }
      set
      {
        foreach (VWCategory category in this.comboBox1.Items)
        {
          // A null value selects the first Type 0 entry, any other value the item with that
          // CategoryId, and with no match nothing changes.
          if (!value.HasValue)
          {
            if ((int?)category.Type == 0)
            {
              this.comboBox1.SelectedItem = category;
              break;
            }
          }
          else
          {
            if (category.CategoryId == value)
            {
              this.comboBox1.SelectedItem = category;
              break;
            }
          }
        }
      }
    }

    public string SelectedCategoryName
    {
      get
      {
        string result = string.Empty;
        VWCategory category = (VWCategory)this.comboBox1.SelectedItem;
        // Returns an empty string unless a real category (Type above 0) is selected.
        if (category != null && (int?)category.Type > 0)
          result = category.Category;
        return result;
      }
    }

    #endregion

    private void combobox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      // An index below 0 means there is no item to paint.
      if (e.Index < 0)
      {
        return;
      }
      VWCategory category = (VWCategory)this.comboBox1.Items[e.Index];

      e.DrawBackground();
      e.DrawFocusRectangle();

      using (Brush brush = new System.Drawing.SolidBrush(e.ForeColor))
      {
        Font font = this.comboBox1.Font;

        // Type -3 rows are bold and Type -4 rows bold and underlined, both in the open list and in
        // the closed box.
        if ((int?)category.Type == -3)
        {
          font = new System.Drawing.Font(this.comboBox1.Font, System.Drawing.FontStyle.Bold);
        }
        else if ((int?)category.Type == -4)
        {
          font = new System.Drawing.Font(this.comboBox1.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
        }


        System.Drawing.Rectangle bounds = e.Bounds;
        // Indentation, italics and the separator apply only to rows in the open list, not to the
        // item shown in the closed box; for example, in a 260-pixel row a category with Type 5
        // starts 20 pixels in and is 230 wide, and a Type -3 row starts 10 pixels in.
        if ((e.State & System.Windows.Forms.DrawItemState.ComboBoxEdit) != System.Windows.Forms.DrawItemState.ComboBoxEdit)
        {
          if ((int?)category.Type == -3)
          {
            bounds = new System.Drawing.Rectangle(e.Bounds.Left + 10,
                                                  e.Bounds.Top,
                                                  e.Bounds.Width - 30,
                                                  e.Bounds.Height);
          }
          else if ((int?)category.Type > 0)
          {
            bounds = new System.Drawing.Rectangle(e.Bounds.Left + 20,
                                                  e.Bounds.Top,
                                                  e.Bounds.Width - 30,
                                                  e.Bounds.Height);
          }

          // The fixed entries (Type 0, -1 and -2) appear in italics.
          if ((int?)category.Type == -2 ||
              (int?)category.Type == 0 ||
              (int?)category.Type == -1)
          {
            font = new System.Drawing.Font(this.comboBox1.Font, System.Drawing.FontStyle.Italic);
          }

          // A one-pixel black line along the bottom of the edit entry's row sets it off from the
          // rows after it.
          if ((int?)category.Type == -2)
          {
            e.Graphics.DrawLine(new Pen(Color.Black, 1),
                                new Point(bounds.Left, bounds.Bottom - 1),
                                new Point(bounds.Right, bounds.Bottom - 1));
          }
        }

        using (System.Drawing.StringFormat format = new System.Drawing.StringFormat())
        {
          format.LineAlignment = StringAlignment.Center;
          format.Alignment = StringAlignment.Near;

          e.Graphics.DrawString(category.Category, font, brush, bounds, format);
        }
      }
    }

    /// <summary>
    /// Maps a single style flag to its display text, and NoAssignment and any combined value get
    /// the default text.
    /// </summary>
    private string GetCategoryText(Style style)
    {
      switch (style)
      {
        case Style.Split:
          return ZalroRix.Shared.GUI.Strings.String23;

        case Style.Edit:
          return ZalroRix.Shared.GUI.Strings.String27;

        default:
          return ZalroRix.Shared.GUI.Strings.String115;
      }
    }

    /// <summary>
    /// fillType records which fill method last ran (0 FillComboAll, 1 FillCombo13, 2 FillCombo24)
    /// and fillStyle the style it got, so the list can be rebuilt the same way after the category
    /// dialog.
    /// </summary>
    private int fillType;
    private Style fillStyle;

    /// <summary>
    /// Clears the list, adds the fixed entries the style asks for, lets VWCategory.FillCombo append
    /// categories for the two given main category types, then selects the no-assignment entry.
    /// </summary>
    public void FillCombo24(Style style)
    {
      this.fillType = 2;
      this.fillStyle = style;
      this.comboBox1.Items.Clear();
      if ((style & Style.NoAssignment) == 0)
      {
        VWCategory category = new VWCategory();
        category.Type = 0;
        category.Category = GetCategoryText(Style.NoAssignment);
        this.comboBox1.Items.Add(category);
      }
      if ((style & Style.Split) == Style.Split)
      {
        VWCategory category = new VWCategory();
        category.Type = -1;
        category.Category = GetCategoryText(Style.Split);
        this.comboBox1.Items.Add(category);
      }
      if ((style & Style.Edit) == Style.Edit)
      {
        VWCategory category = new VWCategory();
        category.Type = -2;
        category.Category = GetCategoryText(Style.Edit);
        this.comboBox1.Items.Add(category);
      }
      VWCategory.FillCombo(this.comboBox1, MainCategory.MainCategoryType.Auszahlungen, MainCategory.MainCategoryType.Ausgaben);
      // Setting the id to null selects the Type 0 entry, which leads to SelectedIndexChanged and
      // so to SelectedCategoryChanged for that entry.
      this.SelectedCategoryId = null;
    }

    /// <summary>
    /// Same steps as FillCombo24, but appends categories for the other pair of main category types
    /// and records fill type 1.
    /// </summary>
    public void FillCombo13(Style style)
    {
      this.fillType = 1;
      this.fillStyle = style;
      this.comboBox1.Items.Clear();
      if ((style & Style.NoAssignment) == 0)
      {
        VWCategory category = new VWCategory();
        category.Type = 0;
        category.Category = GetCategoryText(Style.NoAssignment);
        this.comboBox1.Items.Add(category);
      }
      if ((style & Style.Split) == Style.Split)
      {
        VWCategory category = new VWCategory();
        category.Type = -1;
        category.Category = GetCategoryText(Style.Split);
        this.comboBox1.Items.Add(category);
      }
      if ((style & Style.Edit) == Style.Edit)
      {
        VWCategory category = new VWCategory();
        category.Type = -2;
        category.Category = GetCategoryText(Style.Edit);
        this.comboBox1.Items.Add(category);
      }
      VWCategory.FillCombo(this.comboBox1, MainCategory.MainCategoryType.Einzahlungen, MainCategory.MainCategoryType.Einnahmen);
      this.SelectedCategoryId = null;
    }

    /// <summary>
    /// Passes Unknown for both main category types and records fill type 0, which the selection
    /// handler's default case also rebuilds with.
    /// </summary>
    public void FillComboAll(Style style)
    {
      this.fillType = 0;
      this.fillStyle = style;
      this.comboBox1.Items.Clear();
      if ((style & Style.NoAssignment) == 0)
      {
        VWCategory category = new VWCategory();
        category.Type = 0;
        category.Category = GetCategoryText(Style.NoAssignment);
        this.comboBox1.Items.Add(category);
      }
      if ((style & Style.Split) == Style.Split)
      {
        VWCategory category = new VWCategory();
        category.Type = -1;
        category.Category = GetCategoryText(Style.Split);
        this.comboBox1.Items.Add(category);
      }
      if ((style & Style.Edit) == Style.Edit)
      {
        VWCategory category = new VWCategory();
        category.Type = -2;
        category.Category = GetCategoryText(Style.Edit);
        this.comboBox1.Items.Add(category);
      }

      VWCategory.FillCombo(this.comboBox1, MainCategory.MainCategoryType.Unknown, MainCategory.MainCategoryType.Unknown);
      this.SelectedCategoryId = null;
    }

    public void ShowDropDown()
    {
      this.comboBox1.DroppedDown = true;
    }

    private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Index -1 occurs while the list is cleared or empty, and nothing is done then.
      if (this.comboBox1.SelectedIndex < 0)
        return;

      VWCategory category = (VWCategory)this.comboBox1.Items[this.comboBox1.SelectedIndex];
      // The edit entry opens the modal category dialog; afterwards the list is rebuilt with the
      // stored fill type and style, and the dialog's chosen id is selected, so a null id ends on
      // the no-assignment entry.
      if ((int?)category.Type == -2)
      {
        ZalroRix.Shared.GUI.Forms.DlgCategories dlg = new Forms.DlgCategories();
        dlg.ShowDialog();

        switch (this.fillType)
        {
          case 1:
            FillCombo13(this.fillStyle);
            break;

          case 2:
            FillCombo24(this.fillStyle);
            break;

          default:
            FillComboAll(this.fillStyle);
            break;
        }

        this.SelectedCategoryId = dlg.SelectedGuid;
        return;
      }

      // Steps one row past a row with Type below -1 in the direction of travel: with lastIndex 2
      // and index 4 chosen it moves to 5, with lastIndex 6 it moves to 3; setting SelectedIndex
      // re-enters this handler, so the row reached is handled and reported before lastIndex is
      // stored.
      if ((int?)category.Type < -1)
      {
        if (this.lastIndex < this.comboBox1.SelectedIndex)
          this.comboBox1.SelectedIndex++;
        else
          this.comboBox1.SelectedIndex--;
        this.lastIndex = this.comboBox1.SelectedIndex;
        return;
      }


      if (this.SelectedCategoryChanged != null)
      {
        SelectedCategoryChanged(category);
      }
    }

    public event SelectedCategoryChangedHandler SelectedCategoryChanged;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CBCategories));
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // comboBox1
      // 
      resources.ApplyResources(this.comboBox1, "comboBox1");
      this.comboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.DropDownWidth = 260;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.combobox_DrawItem);
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
      // 
      // CBCategories
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.comboBox1);
      this.Name = "CBCategories";
      this.ResumeLayout(false);
    }
  }

  #endregion
}
