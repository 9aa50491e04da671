/*
 * Shows the currencies stored in the shared database in an object list view, and lets the user
 * insert, edit, delete, print and design report templates for them through the overrides that
 * BaseDataContainer calls. PopulateDataListView reloads all currency rows and wires the column
 * getters. UpdateClicked takes the ISO codes shown in the first column and fetches rates on a
 * background task through UpdateCurrencies and GetRates. It then writes each returned rate into
 * the matching row and the database. The row Tag set by the row formatter carries the currency ID
 * that this write needs, and SetToolStripButtonCheck resets the update toggle when the work ends.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using DalShared = ZalroRix.Shared.DAL.DalShared;

#endregion

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    #region CurrencyContainer Class

    /// <summary>
    /// The overrides below are called by BaseDataContainer; listViewDataSet, RefreshList,
    /// listLabel1, ToolStrip and MenuStrip come from that base.
    /// </summary>
    public class CurrencyContainer : BaseDataContainer
    {
        #region SetToolStripButtonCheckDelegate Defintion

        /// <summary>
        /// Has the same signature as SetToolStripButtonCheck, so that method can re-invoke itself
        /// on the tool strip's thread.
        /// </summary>
        private delegate void SetToolStripButtonCheckDelegate(bool check);

        #endregion

        #region Public constants

        /// <summary>
        /// Custom numeric format with at least one integer digit and exactly five decimals:
        /// 1.2345678m becomes "1.23457" and 0.5m becomes "0.50000". It is used both when listing
        /// rows and when showing fetched rates.
        /// </summary>
        public const string RATE_FORMAT_STR = "###0.00000";

        #endregion

        #region Private Fields

        /// <summary>
        /// These columns are created in the constructor rather than by the designer; UpdateClicked
        /// reads their Index and IsVisible to find the cell to overwrite.
        /// </summary>
        private OLVColumn olvColumnIso;
        private OLVColumn olvColumnWaehrung;
        private OLVColumn olvColumnRate;
        private OLVColumn olvColumnLastUpdate;
        /// <summary>
        /// Owns the two image lists so that Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;

        #endregion

        #region C'tor

        /// <summary>
        /// The base receives the print tool name. The tool strip item "TUPDATE" is made visible
        /// here and is later toggled by UpdateClicked and SetToolStripButtonCheck.
        /// </summary>
        public CurrencyContainer() : base("CurrencyPrintTool")
        {
            // Must run first so that imageList1 and imageList2 exist before they are assigned to
            // the list view below.
            InitializeComponent();

            PanelTitle.Caption = Strings.String13;
            MenuStrip.Items[0].Text = Strings.String14;
            MenuStrip.Tag = "Currency";
            MenuStrip.Items[0].Tag = "Currency";
            MenuStrip.Items[1].Tag = "Currency";
            ToolStrip.Items[0].Text = Strings.String15;
            ToolStrip.Items[0].ToolTipText = Strings.String196;
            ToolStrip.Items["TUPDATE"].Visible = true;

            listViewDataSet.EmptyListMsg = Strings.String16;
            listViewDataSet.LargeImageList = imageList1;
            listViewDataSet.SmallImageList = imageList2;
            listViewDataSet.Tag = "CurrencyView";

            olvColumnIso = new OLVColumn();
            olvColumnWaehrung = new OLVColumn();
            olvColumnRate = new OLVColumn();
            olvColumnLastUpdate = new OLVColumn();
            //
            //  Iso
            //
            olvColumnIso.AspectName = "IsoCode";
            olvColumnIso.IsEditable = false;
            olvColumnIso.IsTileViewColumn = true;
            olvColumnIso.Text = Strings.String1;
            olvColumnIso.Width = 120;
            olvColumnIso.Tag = "IsoCode";
            //
            //  Waehrung
            //
            olvColumnWaehrung.AspectName = "Name";
            olvColumnWaehrung.GroupTitlePrefix = Strings.String2;
            olvColumnWaehrung.IsEditable = false;
            olvColumnWaehrung.IsTileViewColumn = true;
            olvColumnWaehrung.Text = Strings.String2;
            olvColumnWaehrung.Width = 300;
            olvColumnWaehrung.Tag = "Name";
            //
            //  Rate
            //
            olvColumnRate.AspectName = "Rate";
            olvColumnRate.GroupTitlePrefix = Strings.String102;
            olvColumnRate.IsEditable = false;
            olvColumnRate.IsTileViewColumn = true;
            olvColumnRate.Text = Strings.String102;
            olvColumnRate.Width = 100;
            olvColumnRate.Tag = "Rate";
            //
            //  LastUpdate
            //
            olvColumnLastUpdate.AspectName = "LastUpdate";
            olvColumnLastUpdate.GroupTitlePrefix = Strings.String103;
            olvColumnLastUpdate.IsEditable = false;
            olvColumnLastUpdate.IsTileViewColumn = true;
            olvColumnLastUpdate.Text = Strings.String103;
            olvColumnLastUpdate.Width = 150;
            olvColumnLastUpdate.Tag = "LastUpdate";

            // The column order fixes the sub-item positions: the ISO code is the first column,
            // which is why UpdateClicked can read it from each item's Text.
            this.listViewDataSet.Columns.AddRange(
                new ColumnHeader[] {
                    olvColumnIso,
                    olvColumnWaehrung,
                    olvColumnRate,
                    olvColumnLastUpdate,
                });
            this.listViewDataSet.InitializeColumns();

            this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
        }

        #endregion

        #region EventCaller Methods

        /// <summary>
        /// Returns true unconditionally, so this container never blocks closing.
        /// </summary>
        public bool ApplicationCloseSignal()
        {
            return true;
        }
        #endregion

        #region Abstract Methods

        protected override void EditClicked()
        {
            // Shows a warning when nothing is selected. Only the first selected row is edited,
            // even when several are selected.
            if (this.listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.String3, Strings.String4,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // CurrencyID is nullable, and .Value throws when it has no value.
            int id = ((DalShared.Currency)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject).CurrencyID.Value;
            if (id > 0)
            {
                //editieren der id enthaltenden Zeile
                DlgCurrency dlg = new DlgCurrency(id);
                // The list is rebuilt only when the dialog is confirmed, and the edited ID is
                // selected again.
                if (dlg.ShowDialog() == DialogResult.OK)
                    RefreshList(id);
            }
        }

        protected override void InsertClicked()
        {
            //einfügen der Daten aus dlg
            DlgCurrency dlg = new DlgCurrency();
            // AddedID is the new row's ID as reported by the dialog; it is used to select the
            // inserted currency after the reload.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //die Liste neu aufbauen und den eingefügten index transmittieren
                RefreshList(dlg.AddedID);
            }
        }

        protected override bool DeleteRows()
        {
            //rows löschen
            if (listViewDataSet.SelectedItems.Count > 0)
            {

                // Asks once for the whole selection, not once per row.
                DialogResult dr = MessageBox.Show(Strings.String11, Strings.String10,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (dr == DialogResult.Yes)
                {
                    // Deletes rows one by one. The first failure shows UserContext's last error
                    // message and stops the loop, so later rows stay while earlier deletions
                    // remain done.
                    foreach (ListViewItem lvi in listViewDataSet.SelectedItems)
                    {
                        if (!DalShared.Currency.Delete(((DalShared.Currency)((OLVListItem)lvi).RowObject).CurrencyID.Value))
                        {
                            MessageBox.Show(UserContext.Instance.LastErrorMessage);
                            break;
                        }
                    }
                    // Returns true whenever the user confirmed, including after the loop stopped
                    // early. False means nothing was selected or the user declined.
                    return true;
                }
            }
            return false;
        }

        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            // Clears the items, the selection and the data source before the freshly loaded
            // collection is bound.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            this.listViewDataSet.DataSource = null;

            DalShared.CurrencyCollection tbl = new DalShared.CurrencyCollection(KindOfDB.Shared);
            // If LoadAll fails, the view stays empty and no getters are reassigned.
            if (tbl.LoadAll())
            {
                // Every row uses image 0, which is the single image each image list holds.
                olvColumnIso.ImageGetter = delegate (object row) //images
                {
                    return 0;
                };

                olvColumnIso.ToolTipGetter = delegate (object row) //Tooltips
                {
                    string strTooltip = string.Format("{0}: {1}\n", Strings.String1, ((DalShared.Currency)row).IsoCode);
                    strTooltip += string.Format("{0}: {1}", Strings.String2, ((DalShared.Currency)row).Name);
                    return strTooltip;
                };

                olvColumnIso.AspectGetter = delegate (object row)
                {
                    return ((DalShared.Currency)row).IsoCode;
                };

                olvColumnWaehrung.AspectGetter = delegate (object row)
                {
                    return ((DalShared.Currency)row).Name;
                };

                olvColumnRate.AspectGetter = delegate (object row)
                {
                    // A missing rate is shown as 0.00000.
                    decimal rate = ((DalShared.Currency)row).Rate.HasValue ? ((DalShared.Currency)row).Rate.Value : 0.0m;
                    return rate.ToString(RATE_FORMAT_STR);
                };

                olvColumnLastUpdate.AspectGetter = delegate (object row)
                {
                    return ((DalShared.Currency)row).LastUpdate;
                };

                // Stores the currency ID in each item's Tag. UpdateClicked casts it back with
                // (int) before writing a rate to the database.
                this.listViewDataSet.RowFormatter = olvi =>
                {
                    olvi.Tag = ((DalShared.Currency)olvi.RowObject).CurrencyID;
                };

                listViewDataSet.RefreshColumns();
                this.listViewDataSet.DataSource = tbl;

                // List<object>.Contains compares by Equals on boxed values, so a boxed int entry
                // matches the boxed CurrencyID. Several rows can end up selected.
                if (idsToSelect != null)
                {
                    foreach (ListViewItem lvi in listViewDataSet.Items)
                    {
                        DalShared.Currency currency = (DalShared.Currency)((OLVListItem)lvi).RowObject;
                        if (idsToSelect.Contains(currency.CurrencyID))
                        {
                            lvi.Selected = lvi.Focused = true;
                            lvi.EnsureVisible();
                        }
                    }
                }
                else
                {
                    // selectFirst applies only when no IDs were passed.
                    if (selectFirst && listViewDataSet.Items.Count > 0)
                        listViewDataSet.Items[0].Selected = listViewDataSet.Items[0].Focused = true;
                }
            }
        }

        protected override void UpdateClicked()
        {
            // The button acts as a toggle, and nothing happens unless it is checked.
            var chk = ToolStrip.Items["TUPDATE"] as ToolStripButton;
            if (chk.Checked)
            {
                MsgBoxCheck msg = new MsgBoxCheck();
                // Cancel unchecks the button directly. OK starts the update, and the button is
                // unchecked when the UI action finishes.
                if (msg.Show("ShowCurrencyUpdateWarning", DialogResult.OK, Strings.String104, Strings.String105, Strings.String106, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    new ShowWaitCursor();

                    // Collects each item's Text, the ISO code column, as the codes to fetch. This
                    // is read on the UI thread before the background work starts.
                    List<string> rates = new List<string>();
                    foreach (ListViewItem lvi in listViewDataSet.Items)
                    {
                        rates.Add(lvi.Text);
                    }

                    // Background work: sets the thread's UI culture from the user context, then
                    // fetches the rates for the collected codes.
                    Func<List<RateObject>> function = new Func<List<RateObject>>(() =>
                    {
                        UserContext.Instance.SetCurrentThreadUICulture();
                        return this.UpdateCurrencies(rates);
                    });

                    // Applies the result after the background work. Each Ok rate above -1 is
                    // matched to the first item whose Text equals its code; its visible cells are
                    // updated, and the rate and date are saved. The date falls back to
                    // DateTime.Now when none came back.
                    Action<List<RateObject>> collection = new Action<List<RateObject>>((result) =>
                    {
                        try
                        {
                            List<RateObject> rateObjects = result;
                            if (rateObjects != null && rateObjects.Any())
                            {
                                foreach (var rateObject in rateObjects)
                                {
                                    // -1.0m is the value GetRate returns on failure. A non-Ok
                                    // state or a rate of -1 or below is logged instead of saved.
                                    if (rateObject.State == RateObject.RateState.Ok && rateObject.Rate > -1.0m)
                                    {
                                        foreach (ListViewItem lvi in listViewDataSet.Items)
                                        {
                                            if (lvi.Text == rateObject.Concurrency)
                                            {
                                                // Cells of hidden columns are not written, but the
                                                // database update below runs either way.
                                                if (olvColumnRate.IsVisible)
                                                    lvi.SubItems[this.olvColumnRate.Index].Text = rateObject.Rate.ToString(RATE_FORMAT_STR);
                                                if (olvColumnLastUpdate.IsVisible)
                                                    lvi.SubItems[this.olvColumnLastUpdate.Index].Text = rateObject.Date.HasValue ? rateObject.Date.Value.ToString() : DateTime.Now.ToString();

                                                // lvi.Tag holds the CurrencyID set by the row
                                                // formatter.
                                                DalShared.Currency.UpdateRate((int)lvi.Tag, rateObject.Rate, rateObject.Date.HasValue ? rateObject.Date.Value : DateTime.Now);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ErrorLevel, LogManager.LogType.FileAndDB, string.Format(Strings.CurrencyUpdateFailed, rateObject?.Concurrency ?? string.Empty));
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ErrorLevel, LogManager.LogType.FileAndDB, string.Format(Strings.CurrencyUpdateFailed, string.Empty), ex);
                        }
                        finally
                        {
                            // Runs after success, after an error and after an empty result alike,
                            // so the toggle is always reset once the UI action runs.
                            SetToolStripButtonCheck(false);
                        }
                    });
                    TaskExtensions.ExecuteFollowedByUIAction<List<RateObject>>(function, collection);
                }
                else
                {
                    chk.Checked = false;
                }
            }
        }

        protected override void Print(PrinterOutput output)
        {
            LLReportEngine instance;
            LLCurrencies report;
            instance = new LLCurrencies(listViewDataSet, new DalShared.Currency(), listLabel1);
            report = (LLCurrencies)instance;
            report.Print(output);
        }

        protected override void DesignTemplate()
        {
            using (DlgDesignTemplate dlg = new DlgDesignTemplate())
            {
                using (LLCurrencies report = new LLCurrencies(listViewDataSet, new DalShared.Currency(), listLabel1))
                {
                    dlg.SetTemplateClass(report);
                    dlg.ShowDialog();
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the current currencies and reading the latest rates.
        /// </summary>
        /// <remarks>
        /// Background Thread with Invoking !!!
        /// </remarks>
        private List<RateObject> UpdateCurrencies(List<string> concurrencies)
        {
            List<RateObject> ret = new List<RateObject>();
            // Null or empty input returns an empty list without any rate request.
            if (concurrencies != null && concurrencies.Any())
            {
                try
                {
                    RateResult rateResult = GetRates(concurrencies.ToArray(), "CHF");
                    // Any state other than Ok or ConnectionFailed falls through and leaves the
                    // list empty.
                    switch (rateResult.State)
                    {
                        case RateResult.ResultState.Ok:
                            foreach (RateObject rateObject in rateResult.Rates)
                            {
                                ret.Add(rateObject);
                            }
                            break;

                        case RateResult.ResultState.ConnectionFailed:
							// On connection failure the user is told, and an empty list is
							// returned.
							MessageBox.Show(Strings.String114, Strings.String115, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and an empty list is returned, so the UI action finds
                    // nothing to apply.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ErrorLevel, LogManager.LogType.FileAndDB, string.Format(Strings.CurrencyUpdateFailed, string.Empty), ex);
                }
            }
            return ret;
        }

        /// <summary>
        /// Fetches a single rate from the currency update web service. Any exception yields -1.0m,
        /// so callers must treat -1 as failure.
        /// </summary>
        public static decimal GetRate(string rateName)
        {
            //Call Webservice
            ch.c_channel.dom_001.it1.currency.CurrencyUpdateService currencyService = new ch.c_channel.dom_001.it1.currency.CurrencyUpdateService();
            // The endpoint URL is looked up by the configured key.
            currencyService.Url = InfoUrl.GetUrlFromKey("CurrencyUpdateWebservice_Prod");
            decimal rate = -1.0m;

            try
            {
                // Timeout is in milliseconds, so 15000 means 15 seconds for the call.
                currencyService.Timeout = 15000;
                rate = currencyService.GetCurrencyRate(rateName);
            }
            catch
            {
                return rate;
            }
            return rate;
        }

        /// <summary>
        /// Turns the exchange-rate dictionary into a RateResult. The state starts as
        /// ConnectionFailed and becomes Ok only when at least one rate came back. A dictionary with
        /// two codes gives two RateObjects and Ok, while null or empty keeps ConnectionFailed with
        /// no rates.
        /// </summary>
        public static RateResult GetRates(string[] concurrencies, string sourceCurrency)
        {
            RateResult retVal = new RateResult();
            retVal.State = RateResult.ResultState.ConnectionFailed;

            Dictionary<string, decimal> dictActualRates = ExchangeRatesManager.GetExchangeRates(concurrencies);
            if (dictActualRates != null && dictActualRates.Count > 0)
            {
                foreach (var rateData in dictActualRates)
                {
                    retVal.Rates.Add(new RateObject(rateData.Key, rateData.Value));
                }
                retVal.State = RateResult.ResultState.Ok;
            }

            return retVal;
        }

        /// <summary>
        /// Called from the UI action's finally block. Off the UI thread it marshals itself through
        /// Invoke, which blocks until the button has been set.
        /// </summary>
        public void SetToolStripButtonCheck(bool check)
        {
            if (ToolStrip.InvokeRequired)
            {
                SetToolStripButtonCheckDelegate ldel = new SetToolStripButtonCheckDelegate(SetToolStripButtonCheck);
                ToolStrip.Invoke(ldel, new object[] { check });
            }
            else
                (ToolStrip.Items["TUPDATE"]as ToolStripButton).Checked = check;
        }
        #endregion

        #region Dispose

        //
        // Standard-Implementierung
        //
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1 and imageList2, so disposing it releases both.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrencyContainer));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "waehrungen_32x32.png");
            //
            // imageList2
            //
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "waehrungen.png");
            //
            // CurrencyContainer
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CurrencyContainer";
            this.ResumeLayout(false);

        }
#endregion Component Designer generated code
    }

    #endregion CurrencyContainer Class
}
