/*
 * Wraps a MultiColumnComboBox that lists currencies from Currency.GetCurrencies, showing the
 * IsoCode column with Name as value member, and reports each selection change with the displayed
 * text. The list loads when the control loads outside design mode, and again whenever
 * SetSwissCurrenciesOnly is set, and each load preselects CHF by its text.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;


namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
  #region CBCurrencies

  public class CBCurrencies : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components = null;
    private MultiColumnComboBox multiColumnComboBox1;

    public CBCurrencies()
    {
      this.InitializeComponent();
    }


    /// <summary>
    /// Text is passed straight through to the inner combo box.
    /// </summary>
    public override string Text
    {
      get
      {
        return this.multiColumnComboBox1.Text;
      }
      set
      {
        this.multiColumnComboBox1.Text = value;
      }
    }

    public MultiColumnComboBox ComboBox
    {
      get { return this.multiColumnComboBox1; }
    }

    private bool setSwissCurrenciesOnly = false;
    public bool SetSwissCurrenciesOnly
    {
      get { return setSwissCurrenciesOnly; }
      // Setting the property reloads the list at once, even at design time, because only the Load
      // handler checks design mode.
      set { setSwissCurrenciesOnly = value; FillCombo(); }
    }

    public void ShowDropDown(bool bShow)
    {
      this.multiColumnComboBox1.DroppedDown = bShow;
    }

    private void MCCBWaehrungen_Load(object sender, EventArgs e)
    {
      if (!ZalroRix.Shared.Core.Utilities.DesignMode())
        FillCombo();
    }

    private void FillCombo()
    {
      DataTable table = Currency.GetCurrencies();
      if (table != null)
      {
        if (setSwissCurrenciesOnly)
        {
          // Walks the rows backwards and keeps only CHF and EUR; Delete only marks rows, and
          // AcceptChanges drops the marked ones before the table is bound.
          for (int i = table.Rows.Count - 1; i >= 0; i--)
          {
            DataRow row = table.Rows[i];
            string s = row["IsoCode"]?.ToString();
            if (!(s.Equals("CHF") || s.Equals("EUR")))
              row.Delete();
          }
          table.AcceptChanges();
        }
        this.multiColumnComboBox1.DataSource = table;
        this.multiColumnComboBox1.DisplayMember = "IsoCode";
        this.multiColumnComboBox1.ValueMember = "Name";
        // Clearing the index and then setting Text to CHF preselects that currency by its display
        // text.
        this.multiColumnComboBox1.SelectedIndex = -1;
        this.multiColumnComboBox1.Text = "CHF";
      }
    }

    private void multiColumnComboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Listeners get the displayed IsoCode text, not the Name value member.
      if (EventCurrencySelectionChangedHandler != null)
        EventCurrencySelectionChangedHandler(this.multiColumnComboBox1.Text);
    }

    public event EventCurrencySelectionChanged EventCurrencySelectionChangedHandler;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CBCurrencies));
      this.multiColumnComboBox1 = new MultiColumnComboBox();
      this.SuspendLayout();
      // 
      // multiColumnComboBox1
      // 
      this.multiColumnComboBox1.AutoComplete = true;
      this.multiColumnComboBox1.AutoDropdown = true;
      this.multiColumnComboBox1.BackColorEven = System.Drawing.Color.White;
      this.multiColumnComboBox1.BackColorOdd = System.Drawing.Color.White;
      this.multiColumnComboBox1.ColumnNames = "";
      this.multiColumnComboBox1.ColumnWidthDefault = 100;
      this.multiColumnComboBox1.ColumnWidths = "50;200";
      this.multiColumnComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.multiColumnComboBox1.FormattingEnabled = true;
      this.multiColumnComboBox1.LinkedColumnIndex = 0;
      this.multiColumnComboBox1.LinkedTextBox = null;
      resources.ApplyResources(this.multiColumnComboBox1, "multiColumnComboBox1");
      this.multiColumnComboBox1.Name = "multiColumnComboBox1";
      this.multiColumnComboBox1.SelectedIndexChanged += new System.EventHandler(this.multiColumnComboBox1_SelectedIndexChanged);
      // 
      // CBCurrencies
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.multiColumnComboBox1);
      this.Name = "CBCurrencies";
      this.Load += new System.EventHandler(this.MCCBWaehrungen_Load);
      this.ResumeLayout(false);
    }
  }

  #endregion
}
