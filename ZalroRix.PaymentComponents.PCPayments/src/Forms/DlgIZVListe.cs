/*
 * Shows a filterable list of entries read from a tab-separated file in the user's data folder, and
 * can replace that file with a fresh download. On load, the three filter combo boxes are filled
 * while vetoUpdate suppresses their change events. One filter pass then reads the matching lines
 * into masterList and hands them to the list view. Every later selection change in any combo
 * reruns that pass, and so does a successful download. The static members let other code check the
 * file's age and build the country lookup without showing the form.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  using ZalroRix.PaymentComponents.PCPayments.Classes;
  using ZalroRix.Shared.Core;
  using ZalroRix.Shared.Core.Log;
  using ZalroRix.Shared.DAL.DalShared;
  using ZalroRix.Shared.DAL.DalUserData;
  using ZalroRix.Shared.GUI.Classes;
  using ZalroRix.Shared.GUI.Controls;
  using ZalroRix.Shared.GUI.Forms;
  using EntitySpaces.DynamicQuery;

  /// <summary>
  /// The dialog keeps its state in the fields below; the list view only ever shows the current
  /// contents of masterList.
  /// </summary>
  public class DlgIZVListe : DlgParent
  {
    /// <summary>
    /// The file is resolved against UserContext.Instance.UserDataPath. Downloads write it, and
    /// RefreshNeeded and LoadIZVListe read it.
    /// </summary>
    private const string FileName = "destinationen_2.txt";
    /// <summary>
    /// Set only by the first constructor. The Shown handler consumes it once to start a download as
    /// soon as the dialog appears.
    /// </summary>
    private bool clickButtonUpdate;
    private string filePath = string.Empty;
    /// <summary>
    /// Cleared and refilled on every filter pass, then passed to PopulateList.
    /// </summary>
    private List<IZVItem> masterList = new List<IZVItem>();

    /// <summary>
    /// Liste der Ländercodes
    /// </summary>
    private List<CountryCodeName> landTable = new List<CountryCodeName>();

    /// <summary>
    /// Mapping von Ländercode auf Name
    /// </summary>
    private Hashtable landHash = new Hashtable();

    /// <summary>
    /// Set only by the second constructor. FillCbCountry preselects the country whose code equals
    /// it.
    /// </summary>
    private string initialLand = string.Empty;
    /// <summary>
    /// While true, LoadIZVListe returns at once. This lets Load fill the combos without every
    /// SelectedIndex assignment triggering a file read.
    /// </summary>
    private bool vetoUpdate;

    /// <summary>
    /// Opens with no preselected country; passing true makes the dialog download the file right
    /// after it is shown.
    /// </summary>
    public DlgIZVListe(bool clickButtonUpdate)
    {
      this.InitializeComponent();

      this.filePath = Path.Combine(UserContext.Instance.UserDataPath, FileName);

      this.clickButtonUpdate = clickButtonUpdate;
    }

    /// <summary>
    /// Opens with the given country code preselected in the country filter; no automatic download.
    /// </summary>
    public DlgIZVListe(string landCode)
    {
      this.InitializeComponent();

      this.filePath = Path.Combine(UserContext.Instance.UserDataPath, FileName);

      this.initialLand = landCode;
    }

    #region public methods

    /// <summary>
    /// Appends every code/name pair from the shared lookup to both collections. Entries with a
    /// blank code are dropped when excludeEmptyCountryCode is true. Hashtable.Add throws on a key
    /// it already holds, so countryHash must not already contain these codes.
    /// </summary>
    public static void BuildCountryMap(List<CountryCodeName> countryMap, Hashtable countryHash, bool excludeEmptyCountryCode = false)
    {
      foreach (KeyValuePair<string, string> keyValue in EzgLandManager.GetCountryNameByCodeLookupTable())
      {
        // skip empty entry if indicated
        if (!excludeEmptyCountryCode || !string.IsNullOrWhiteSpace(keyValue.Key))
        {
          countryMap.Add(new CountryCodeName(keyValue.Key, keyValue.Value));
          countryHash.Add(keyValue.Key, keyValue.Value);
        }
      }
    }

    /// <summary>
    /// Returns true only when the file is older than 90 days and the user answers Yes to the
    /// prompt.
    /// </summary>
    public static bool RefreshNeeded()
    {
      string fileName = Path.Combine(UserContext.Instance.UserDataPath, FileName);

      // For a missing file this yields a very early placeholder time, so a missing file always
      // counts as stale.
      DateTime lastUpdate = File.GetLastWriteTime(fileName);
      // The stored time includes the time of day. A file written exactly 90 days ago at 10:00
      // gives today 10:00, which is not earlier than today's midnight, so no prompt appears until
      // the next day.
      if (lastUpdate.AddDays(90) < DateTime.Today)
      {
        // es wird eine Meldung angezeigt, dass die Liste aktualisiert werden müsste,
        // diese ist jedoch noch nicht da
        string ausgabe = Strings.String149;
        // The default message covers a missing file; an existing file gets the variant with its
        // last write date.
        if (File.Exists(fileName))
        {
          ausgabe = string.Format(Strings.String150, lastUpdate.ToShortDateString());
        }

        if (MessageBox.Show(string.Format("{0}\n{1}", Strings.String148, ausgabe), Strings.String147, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Reads every line without filters, so masterList receives all records. Country codes of lines
    /// with product "GI" and first field "1" are added to gipList.
    /// </summary>
    public bool LoadIZVListe(List<IZVItem> masterList, List<string> gipList)
    {
      return this.LoadIZVListe(masterList, gipList, string.Empty, string.Empty, string.Empty);
    }
    #endregion

    #region Events

    /// <summary>
    /// Runs before Shown. The list is filled from the existing file before any automatic download
    /// starts.
    /// </summary>
    private void DlgIZVListe_Load(object sender, EventArgs e)
    {
      this.vetoUpdate = true;
      this.ReportLastUpdate();
      this.FillCbDebitCurrency();
      // Must run before FillCbCountry, which adds the entries of landTable. Blank codes are
      // excluded, so the only blank-code country item is the "all" row.
      BuildCountryMap(this.landTable, this.landHash, true);
      this.FillCbCountry();
      this.FillCbCreditCurrency();
      this.vetoUpdate = false;
      // The combos fired their change events while vetoed, so this single explicit call performs
      // the first real load.
      this.OnFilterComboSelectedIndexChanged(null, new EventArgs());
    }

    private void btnUpdate_Click(object sender, EventArgs e)
    {
      // Only a successful download and save re-reads the file; on failure the current list stays
      // as it is.
      if (this.RefreshList())
      {
        this.OnFilterComboSelectedIndexChanged(null, new EventArgs());
      }
    }

    /// <summary>
    /// The blank-code "all" entry is drawn bold with a line beneath it in the drop-down. The closed
    /// box (ComboBoxEdit state) draws it in the normal font.
    /// </summary>
    private void cbCountry_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      e.DrawFocusRectangle();

      if (e.Index >= 0)
      {
        Font fnt;
        bool editMode = (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;
        CountryCodeName currency = (CountryCodeName)this.cbCountry.Items[e.Index];
        if (currency.Kennz == string.Empty && !editMode)
        {
          fnt = new Font(this.Font, FontStyle.Bold);
        }
        else
        {
          fnt = this.Font;
        }

        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
          e.Graphics.DrawString(currency.ToString(), fnt, new SolidBrush(SystemColors.HighlightText), new Point(e.Bounds.X, e.Bounds.Y));
        }
        else
        {
          e.Graphics.DrawString(currency.ToString(), fnt, new SolidBrush(SystemColors.WindowText), new Point(e.Bounds.X, e.Bounds.Y));
        }

        if (currency.Kennz == string.Empty && !editMode)
        {
          e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black), 1), new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height - 1), new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height - 1));
        }
      }
    }

    /// <summary>
    /// Same drawing rule as the country combo, keyed on an empty IsoCode.
    /// </summary>
    private void cbCreditCurrency_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      e.DrawFocusRectangle();

      if (e.Index >= 0)
      {
        Font fnt;
        bool editMode = (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;
        Currency currency = (Currency)this.cbCreditCurrency.Items[e.Index];
        if (currency.IsoCode == string.Empty && !editMode)
        {
          fnt = new Font(this.Font, FontStyle.Bold);
        }
        else
        {
          fnt = this.Font;
        }

        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
          e.Graphics.DrawString(currency.ToString(), fnt, new SolidBrush(SystemColors.HighlightText), new Point(e.Bounds.X, e.Bounds.Y));
        }
        else
        {
          e.Graphics.DrawString(currency.ToString(), fnt, new SolidBrush(SystemColors.WindowText), new Point(e.Bounds.X, e.Bounds.Y));
        }

        if (currency.IsoCode == string.Empty && !editMode)
        {
          e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black), 1), new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height - 1), new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height - 1));
        }
      }
    }

    /// <summary>
    /// Shared handler for all three combos; a blank code means that filter is off. The null checks
    /// matter during Load, when some combos are still empty and have no selection.
    /// </summary>
    private void OnFilterComboSelectedIndexChanged(object sender, EventArgs e)
    {
      var DebitWaehrung = (this.cbDebitCurrency.SelectedItem as CurrencyCodeName);
      var Land = (this.cbCountry.SelectedItem as CountryCodeName);
      var Currency = (this.cbCreditCurrency.SelectedItem as Currency);

      this.LoadIZVListe(this.masterList,
                        null,
                        (DebitWaehrung != null) ? DebitWaehrung.PostCode : string.Empty,
                        (Land != null) ? Land.Kennz : string.Empty,
                        (Currency != null) ? Currency.IsoCode : string.Empty);

      this.PopulateList(this.masterList);
    }

    /// <summary>
    /// Same drawing rule as the other combos, keyed on an empty PostCode.
    /// </summary>
    private void cbDebitCurrency_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      e.DrawFocusRectangle();

      if (e.Index >= 0)
      {
        Font fnt;
        bool editMode = (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;
        CurrencyCodeName currency = (CurrencyCodeName)this.cbDebitCurrency.Items[e.Index];

        if (currency.PostCode == string.Empty && !editMode)
        {
          fnt = new Font(this.Font, FontStyle.Bold);
        }
        else
        {
          fnt = this.Font;
        }

        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
          e.Graphics.DrawString(currency.ToString(), fnt, new SolidBrush(SystemColors.HighlightText), new Point(e.Bounds.X, e.Bounds.Y));
        }
        else
        {
          e.Graphics.DrawString(currency.ToString(), fnt, new SolidBrush(SystemColors.WindowText), new Point(e.Bounds.X, e.Bounds.Y));
        }

        if (currency.PostCode == string.Empty && !editMode)
        {
          e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black), 1), new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height - 1), new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height - 1));
        }
      }
    }
    #endregion

    private void DlgIZVListe_Shown(object sender, EventArgs e)
    {
      // Cleared before the click so the download happens only once, even if Shown is raised again.
      if (this.clickButtonUpdate)
      {
        this.clickButtonUpdate = false;
        this.btnUpdate.PerformClick();
      }
    }

    /// <summary>
    /// Returns true only when the setting is non-empty, the download returns content and the file
    /// is written. Each failure shows a warning and returns false, leaving the old file untouched.
    /// </summary>
    private bool RefreshList()
    {
      // Reads the address from the profile settings, falling back to the built-in default.
      string pofiIzvUrl = GlobalSettings.GetProfileString("PostFinance", "IZVList", "http://izv-list.example/izv-pofi", null, false);

      if (pofiIzvUrl == string.Empty)
      {
        MessageBox.Show(string.Format(Strings.String132, Strings.String133), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      string content = string.Empty;
      string errorText = string.Empty;
      content = Utilities.GetHTTPFile(pofiIzvUrl, ref errorText);

      // An empty response counts as failure; errorText supplies the reason shown to the user.
      if (content == string.Empty)
      {
        MessageBox.Show(string.Format(Strings.String132, errorText), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      // in Datei schreiben (überschreiben)
      try
      {
        // StreamWriter truncates an existing file, so the download fully replaces the old list.
        using (TextWriter twr = new StreamWriter(this.filePath))
        {
          twr.Write(content);
          twr.Close();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format(Strings.String132, ex.Message), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      // Refreshes the label from the new file's write time before the confirmation appears.
      this.ReportLastUpdate();

      // Meldung anzeigen, dass Download erfolgt ist
      MessageBox.Show(Strings.String146, Strings.String147, MessageBoxButtons.OK, MessageBoxIcon.Information);
      return true;
    }

    /// <summary>
    /// The codes "1" and "2" are compared with the first field of each line, so they must match the
    /// file's values exactly.
    /// </summary>
    private void FillCbDebitCurrency()
    {
      this.cbDebitCurrency.Items.Clear();

      // Zeile für alle Länder/Währungen (Leereintrag)
      this.cbDebitCurrency.Items.Add(new CurrencyCodeName(string.Empty, Strings.String145));

      this.cbDebitCurrency.Items.Add(new CurrencyCodeName("1", Strings.String138));
      this.cbDebitCurrency.Items.Add(new CurrencyCodeName("2", Strings.String139));

      // Moving from no selection to index 0 raises SelectedIndexChanged; during Load, vetoUpdate
      // absorbs it.
      this.cbDebitCurrency.SelectedIndex = 0;
    }

    /// <summary>
    /// The "all" row is a Currency with an empty IsoCode. Database currencies follow in ascending
    /// IsoCode order; if LoadAll returns false, only the "all" row remains. The code is compared
    /// with the fourth field of each line.
    /// </summary>
    private void FillCbCreditCurrency()
    {
      this.cbCreditCurrency.Items.Clear();

      // Zeile für alle Währungen (Leereintrag)
      Currency currency = new Currency();
      currency.IsoCode = string.Empty;
      currency.Name = Strings.String145;

      this.cbCreditCurrency.Items.Add(currency);

      CurrencyCollection currencyCollection = new CurrencyCollection(KindOfDB.shared);
      currencyCollection.Query.OrderBy(currencyCollection.Query.IsoCode.Ascending);
      if (currencyCollection.LoadAll())
      {
        foreach (Currency c in currencyCollection)
        {
          this.cbCreditCurrency.Items.Add(c);
        }
      }

      this.cbCreditCurrency.SelectedIndex = 0;
    }

    private void FillCbCountry()
    {
      this.cbCountry.Items.Clear();

      // Zeile für alle Länder
      this.cbCountry.Items.Add(new CountryCodeName(string.Empty, Strings.String144));

      // Stays 0, the "all" row, when no code matches. With an empty initialLand nothing matches,
      // because blank codes were excluded from landTable.
      int index = 0;
      int newIndex = 0;
      foreach (CountryCodeName element in this.landTable)
      {
        // Items.Add returns the new item's index, which is kept for preselection.
        newIndex = this.cbCountry.Items.Add(element);
        if (element.Kennz == this.initialLand)
        {
          index = newIndex;
        }
      }

      this.cbCountry.SelectedIndex = index;
    }

    /// <summary>
    /// Shows the file's last write time, or a separate message when the file does not exist.
    /// </summary>
    private void ReportLastUpdate()
    {
      if (File.Exists(this.filePath))
      {
        this.lblLastUpdate.Text = string.Format(Strings.String135, File.GetLastWriteTime(this.filePath).ToString());
      }
      else
      {
        this.lblLastUpdate.Text = Strings.String136;
      }
    }

    /// <summary>
    /// Aspect getters turn each item into column text and are reassigned on every call. SetObjects
    /// then replaces the whole list contents.
    /// </summary>
    private void PopulateList(List<IZVItem> list)
    {
      #region Anonymous Functions for OLV List

      this.olvDCurrency.AspectGetter = delegate(object row)
                                           {
                                             // Any value other than 1 shows the second label,
                                             // matching the two debit entries of the filter combo.
                                             return ((IZVItem)row).Konto == 1 ? Strings.String138 : Strings.String139;
                                           };

      this.olvCountry.AspectGetter = delegate(object row)
                                         {
                                           // A code missing from landHash yields null, which
                                           // formats as empty text, so only the code in brackets
                                           // is shown.
                                           return string.Format("{0} ({1})", this.landHash[((IZVItem)row).Land], ((IZVItem)row).Land);
                                         };

      this.olvType.AspectGetter = delegate(object row)
                                      {
                                        // Only the four product codes BGI, GI, PGI and CI get a
                                        // label; any other code shows an empty cell.
                                        if (((IZVItem)row).Produkt == "BGI")
                                        {
                                          return Strings.String140;
                                        }
                                        else if (((IZVItem)row).Produkt == "GI")
                                        {
                                          return Strings.String141;
                                        }
                                        else if (((IZVItem)row).Produkt == "PGI")
                                        {
                                          return Strings.String142;
                                        }
                                        else if (((IZVItem)row).Produkt == "CI")
                                        {
                                          return Strings.String143;
                                        }

                                        return string.Empty;
                                      };

      this.olvCCurrency.AspectGetter = delegate(object row)
                                           {
                                             return ((IZVItem)row).Waehrung;
                                           };

      // Maps the boolean aspect to an image: false to the empty image, true to the check image.
      this.olvOurCost.Renderer = new MappedImageRenderer(false, Images.leer, true, Images.ok);

      this.olvOurCost.AspectGetter = delegate(object row)
                                         {
                                           return ((IZVItem)row).OurCost;
                                         };

      this.olvUrgent.Renderer = new MappedImageRenderer(false, Images.leer, true, Images.ok);

      this.olvUrgent.AspectGetter = delegate(object row)
                                        {
                                          return ((IZVItem)row).Urgent;
                                        };

      #endregion

      this.objectListView1.SetObjects(list);
    }

    /// <summary>
    /// Returns false without touching the list while vetoed. Otherwise it clears masterList first,
    /// so a missing or unreadable file leaves it empty or partial.
    /// </summary>
    private bool LoadIZVListe(List<IZVItem> masterList, List<string> gipList, string debitCurrency, string kennz, string creditCurrency)
    {
      if (this.vetoUpdate)
      {
        return false;
      }

      masterList.Clear();

      string fullPath = Path.Combine(UserContext.Instance.UserDataPath, FileName);

      if (!File.Exists(fullPath))
      {
        return false;
      }

      StreamReader strRead = null;
      try
      {
        strRead = new StreamReader(fullPath);
        string zeile = string.Empty;
        while ((zeile = strRead.ReadLine()) != null)
        {
          // A limit of 6 keeps any further tabs inside the sixth field. A blank line yields one
          // field and so also aborts the load below.
          string[] record = zeile.Split(new[] { '\t' }, 6);

          if (record.Length == 0)
          {
            break;
          }

          // The load stops at the first short line, and rows added before it stay in masterList.
          if (record.Length < 6)
          {
            MessageBox.Show(Strings.String137, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, Strings.String137, zeile);
            return false;
          }

          // Fields are compared exactly, so filter codes must match the file's spelling and case.
          // For example, with country filter "DE", a line whose second field is "AT" is skipped.
          if (debitCurrency.Length > 0 && record[0] != debitCurrency)
          {
            continue;
          }

          if (kennz.Length > 0 && record[1] != kennz)
          {
            continue;
          }

          if (creditCurrency.Length > 0 && record[3] != creditCurrency)
          {
            continue;
          }

          // Fields pass positionally. The first becomes 1 only for "1" and 2 for any other value,
          // and the last two become true only when they equal "1". For example,
          // "1\tDE\tGI\tEUR\t1\t0" gives 1, DE, GI, EUR, true, false.
          masterList.Add(new IZVItem(record[0] == "1" ? 1 : 2, record[1], record[2], record[3], record[4] == "1" ? true : false, record[5] == "1" ? true : false));

          // A country is added once per matching line, so it can appear more than once in gipList.
          if (gipList != null && record[2] == "GI" && record[0] == "1")
          {
            gipList.Add(record[1]);
          }
        }

        return true;
      }
      catch (Exception err)
      {
        // Read errors are logged rather than shown; the caller only sees false.
        Utilities.LogException(err);
        return false;
      }
      finally
      {
        // Closes the reader on every path, including the early returns above.
        if (strRead != null)
        {
          strRead.Close();
        }
      }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer-created controls. The three combos and the column objects are also used by the
    /// handlers above.
    /// </summary>
    private IContainer components;
    private Label label1;
    private PictureBox pictureBox1;
    private GroupBox groupBox2;
    private GroupBox groupBox1;
    private ComboBox cbCountry;
    private ComboBox cbDebitCurrency;
    private Label label3;
    private Label label2;
    private ComboBox cbCreditCurrency;
    private Label label4;
    private Label label8;
    private Label label7;
    private Label label6;
    private Label label5;
    private ObjectListView objectListView1;
    private OLVColumn olvDCurrency;
    private OLVColumn olvCountry;
    private OLVColumn olvType;
    private OLVColumn olvCCurrency;
    private OLVColumn olvOurCost;
    private OLVColumn olvUrgent;
    private GlassButton btnClose;
    private GlassButton btnUpdate;
    private Label lblLastUpdate;

    /// <summary>
    /// Disposes the designer's component container along with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Wires all three combos to the same SelectedIndexChanged handler with owner-drawn items. It
    /// also hooks Load and Shown, which drive the startup order described above.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgIZVListe));
      this.pictureBox1 = new PictureBox();
      this.label1 = new Label();
      this.groupBox1 = new GroupBox();
      this.label4 = new Label();
      this.cbCreditCurrency = new ComboBox();
      this.cbCountry = new ComboBox();
      this.cbDebitCurrency = new ComboBox();
      this.label3 = new Label();
      this.label2 = new Label();
      this.groupBox2 = new GroupBox();
      this.label8 = new Label();
      this.label7 = new Label();
      this.label6 = new Label();
      this.label5 = new Label();
      this.objectListView1 = new ObjectListView();
      this.olvDCurrency = new OLVColumn();
      this.olvCountry = new OLVColumn();
      this.olvType = new OLVColumn();
      this.olvCCurrency = new OLVColumn();
      this.olvOurCost = new OLVColumn();
      this.olvUrgent = new OLVColumn();
      this.btnClose = new GlassButton();
      this.btnUpdate = new GlassButton();
      this.lblLastUpdate = new Label();
      this.customPanel.SuspendLayout();
      ((ISupportInitialize)this.pictureBox1).BeginInit();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((ISupportInitialize)this.objectListView1).BeginInit();
      this.SuspendLayout();

      // customPanel
      resources.ApplyResources(this.customPanel, "customPanel");
      this.customPanel.BackColor = SystemColors.ControlDark;
      this.customPanel.Controls.Add(this.objectListView1);
      this.customPanel.Controls.Add(this.groupBox2);
      this.customPanel.Controls.Add(this.groupBox1);
      this.customPanel.Controls.Add(this.label1);
      this.customPanel.Controls.Add(this.pictureBox1);
      this.helpProvider.SetShowHelp(this.customPanel, (bool)resources.GetObject("customPanel.ShowHelp"));

      // helpProvider
      resources.ApplyResources(this.helpProvider, "helpProvider");

      // pictureBox1
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.helpProvider.SetShowHelp(this.pictureBox1, (bool)resources.GetObject("pictureBox1.ShowHelp"));
      this.pictureBox1.TabStop = false;

      // label1
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.helpProvider.SetShowHelp(this.label1, (bool)resources.GetObject("label1.ShowHelp"));

      // groupBox1
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.cbCreditCurrency);
      this.groupBox1.Controls.Add(this.cbCountry);
      this.groupBox1.Controls.Add(this.cbDebitCurrency);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.helpProvider.SetShowHelp(this.groupBox1, (bool)resources.GetObject("groupBox1.ShowHelp"));
      this.groupBox1.TabStop = false;

      // label4
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      this.helpProvider.SetShowHelp(this.label4, (bool)resources.GetObject("label4.ShowHelp"));

      // cbCreditCurrency
      this.cbCreditCurrency.DrawMode = DrawMode.OwnerDrawFixed;
      this.cbCreditCurrency.DropDownHeight = 300;
      this.cbCreditCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbCreditCurrency.FormattingEnabled = true;
      resources.ApplyResources(this.cbCreditCurrency, "cbCreditCurrency");
      this.cbCreditCurrency.Name = "cbCreditCurrency";
      this.helpProvider.SetShowHelp(this.cbCreditCurrency, (bool)resources.GetObject("cbCreditCurrency.ShowHelp"));
      this.cbCreditCurrency.DrawItem += new DrawItemEventHandler(this.cbCreditCurrency_DrawItem);
      this.cbCreditCurrency.SelectedIndexChanged += new EventHandler(this.OnFilterComboSelectedIndexChanged);

      // cbCountry
      this.cbCountry.DrawMode = DrawMode.OwnerDrawFixed;
      this.cbCountry.DropDownHeight = 300;
      this.cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.cbCountry, "cbCountry");
      this.cbCountry.Name = "cbCountry";
      this.helpProvider.SetShowHelp(this.cbCountry, (bool)resources.GetObject("cbCountry.ShowHelp"));
      this.cbCountry.DrawItem += new DrawItemEventHandler(this.cbCountry_DrawItem);
      this.cbCountry.SelectedIndexChanged += new EventHandler(this.OnFilterComboSelectedIndexChanged);

      // cbDebitCurrency
      this.cbDebitCurrency.DrawMode = DrawMode.OwnerDrawFixed;
      this.cbDebitCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbDebitCurrency.FormattingEnabled = true;
      resources.ApplyResources(this.cbDebitCurrency, "cbDebitCurrency");
      this.cbDebitCurrency.Name = "cbDebitCurrency";
      this.helpProvider.SetShowHelp(this.cbDebitCurrency, (bool)resources.GetObject("cbDebitCurrency.ShowHelp"));
      this.cbDebitCurrency.DrawItem += new DrawItemEventHandler(this.cbDebitCurrency_DrawItem);
      this.cbDebitCurrency.SelectedIndexChanged += new EventHandler(this.OnFilterComboSelectedIndexChanged);

      // label3
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      this.helpProvider.SetShowHelp(this.label3, (bool)resources.GetObject("label3.ShowHelp"));

      // label2
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      this.helpProvider.SetShowHelp(this.label2, (bool)resources.GetObject("label2.ShowHelp"));

      // groupBox2
      this.groupBox2.Controls.Add(this.label8);
      this.groupBox2.Controls.Add(this.label7);
      this.groupBox2.Controls.Add(this.label6);
      this.groupBox2.Controls.Add(this.label5);
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Name = "groupBox2";
      this.helpProvider.SetShowHelp(this.groupBox2, (bool)resources.GetObject("groupBox2.ShowHelp"));
      this.groupBox2.TabStop = false;

      // label8
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      this.helpProvider.SetShowHelp(this.label8, (bool)resources.GetObject("label8.ShowHelp"));

      // label7
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      this.helpProvider.SetShowHelp(this.label7, (bool)resources.GetObject("label7.ShowHelp"));

      // label6
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      this.helpProvider.SetShowHelp(this.label6, (bool)resources.GetObject("label6.ShowHelp"));

      // label5
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      this.helpProvider.SetShowHelp(this.label5, (bool)resources.GetObject("label5.ShowHelp"));

      // objectListView1
      this.objectListView1.AlternateRowBackColor = Color.Empty;
      resources.ApplyResources(this.objectListView1, "objectListView1");
      this.objectListView1.Columns.AddRange(new ColumnHeader[] { this.olvDCurrency, this.olvCountry, this.olvType, this.olvCCurrency, this.olvOurCost, this.olvUrgent });
      this.objectListView1.HideSelection = false;
      this.objectListView1.Name = "objectListView1";
      this.objectListView1.OwnerDraw = true;
      this.objectListView1.ShowGroups = false;
      this.helpProvider.SetShowHelp(this.objectListView1, (bool)resources.GetObject("objectListView1.ShowHelp"));
      this.objectListView1.Tag = "DlgIZVListe";
      this.objectListView1.UseCompatibleStateImageBehavior = false;
      this.objectListView1.View = View.Details;

      // olvDCurrency
      this.olvDCurrency.AspectName = "DCurrency";
      resources.ApplyResources(this.olvDCurrency, "olvDCurrency");

      // olvCountry
      this.olvCountry.AspectName = "Country";
      resources.ApplyResources(this.olvCountry, "olvCountry");

      // olvType
      this.olvType.AspectName = "Type";
      resources.ApplyResources(this.olvType, "olvType");

      // olvCCurrency
      this.olvCCurrency.AspectName = "CCurrency";
      resources.ApplyResources(this.olvCCurrency, "olvCCurrency");

      // olvOurCost
      this.olvOurCost.AspectName = "OurCost";
      resources.ApplyResources(this.olvOurCost, "olvOurCost");

      // olvUrgent
      this.olvUrgent.AspectName = "Urgent";
      resources.ApplyResources(this.olvUrgent, "olvUrgent");

      // btnClose
      resources.ApplyResources(this.btnClose, "btnClose");
      this.btnClose.DialogResult = DialogResult.Cancel;
      this.btnClose.Name = "btnClose";
      this.helpProvider.SetShowHelp(this.btnClose, (bool)resources.GetObject("btnClose.ShowHelp"));

      // btnUpdate
      resources.ApplyResources(this.btnUpdate, "btnUpdate");
      this.btnUpdate.Name = "btnUpdate";
      this.helpProvider.SetShowHelp(this.btnUpdate, (bool)resources.GetObject("btnUpdate.ShowHelp"));
      this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);

      // lblLastUpdate
      resources.ApplyResources(this.lblLastUpdate, "lblLastUpdate");
      this.lblLastUpdate.Name = "lblLastUpdate";
      this.helpProvider.SetShowHelp(this.lblLastUpdate, (bool)resources.GetObject("lblLastUpdate.ShowHelp"));

      // DlgIZVListe
      this.AcceptButton = this.btnClose;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.Controls.Add(this.lblLastUpdate);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.btnUpdate);
      this.FormBorderStyle = FormBorderStyle.Sizable;
      this.HelpButton = true;
      this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
      this.Name = "DlgIZVListe";
      this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
      this.ShowIcon = false;
      this.Load += new EventHandler(this.DlgIZVListe_Load);
      this.Shown += new EventHandler(this.DlgIZVListe_Shown);
      this.Controls.SetChildIndex(this.btnUpdate, 0);
      this.Controls.SetChildIndex(this.btnClose, 0);
      this.Controls.SetChildIndex(this.lblLastUpdate, 0);
      this.Controls.SetChildIndex(this.customPanel, 0);
      this.customPanel.ResumeLayout(false);
      this.customPanel.PerformLayout();
      ((ISupportInitialize)this.pictureBox1).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      ((ISupportInitialize)this.objectListView1).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
