/*
 * Shows the rows of the VWArchiv view whose beneficiary matches a given account and/or holder name
 * for the current mandator, in a list inside a user control. RefreshHistory stores the account, a
 * display-formatted form of it and the holder in fields. Reload reads those fields to build a
 * query, runs it through ExecuteFollowedByUIAction and fills the list in the UI step through
 * PopulateDataListView. Reload also runs on EventCenter pending or archived payment changes, on
 * the list's PopulateListView event and the first time the list becomes visible. Double-clicking a
 * row opens that payment through PaymentManager.Show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZalroRix.PaymentComponents.PCPayments.Managers;

using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;

using SELLAZA.CoreLib;

using EntitySpaces.DynamicQuery;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public class PendentHistoryPanel : UserControl
    {
        /// <summary>
        /// Raised after a double-clicked payment's dialog returns DialogResult.Abort; the null
        /// check before raising means no subscriber is needed.
        /// </summary>
        public event F8PressedHandler F8Pressed;

        /// <summary>
        /// Raw account as passed to RefreshHistory; Reload matches BenAccount against both this and
        /// accountDisplay, so an account stored in either form is found.
        /// </summary>
        private string account = string.Empty;
        private string accountDisplay = string.Empty;

        /// <summary>
        /// Never null, because RefreshHistory turns a null or empty name into string.Empty; Reload
        /// matches it against BenAddr1 or BenName.
        /// </summary>
        private string holder = string.Empty;
        /// <summary>
        /// Lets the first VisibleChanged of the list trigger a load only once.
        /// </summary>
        private bool listInitialized;

        public PendentHistoryPanel()
        {
            // Must run first, because every following line uses controls that InitializeComponent
            // creates.
            InitializeComponent();

            panelTitle1.MainTitle = false;

            listViewDataSet.InitializeColumns();
            // Any repopulate request from the list goes through Reload, so the current account,
            // holder and mandator filters are applied again.
            listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;

            // These are static events, so they keep the panel reachable until Dispose removes the
            // same four handlers.
            EventCenter.ArchivedPaymentsChanged += EventCenter_ArchivedPaymentsChanged;
            EventCenter.PendingPaymentsChanged += EventCenter_PendingPaymentsChanged;
            EventCenter.ColorsChanged += EventCenter_ColorsChanged;
            EventCenter.PaymentHistoryVisibleChanged += EventCenter_PaymentHistoryVisibleChanged;

            loadingCircle1.Color = ColorSettings.GlobalButtonBackground;

            // The starting visibility comes from the "IxsaTro/ShowHistory" profile setting,
            // which defaults to true. Later changes come from UserContext through
            // PaymentHistoryVisibleChanged.
            Visible = DalUserData.Settings.GetProfileBool(
                "IxsaTro",
                "ShowHistory",
                true,
                null,
                false);
        }

        /// <summary>
        /// Returns without storing anything while the panel is hidden, so the fields keep their
        /// previous values. strAccount must not be null, because its Length is read.
        /// </summary>
        public void RefreshHistory(string strAccount, string strName)
        {
            if (!Visible)
            {
                return;
            }

            accountDisplay = strAccount;
            // Display form is chosen in steps: IBAN format first, then the ESR PK format if
            // DisplayFormatPK accepts the value, otherwise the TN format if DisplayFormatTN does;
            // a rejected format leaves the IBAN result. An empty account keeps accountDisplay
            // empty.
            if (strAccount.Length > 0)
            {
                accountDisplay = IBANFunc.DisplayFormat(strAccount);
                string displayAccount = accountDisplay;
                if (ESRFunc.DisplayFormatPK(ref displayAccount))
                {
                    accountDisplay = displayAccount;
                }
                else
                {
                    if (ESRFunc.DisplayFormatTN(ref displayAccount))
                    {
                        accountDisplay = displayAccount;
                    }
                }
            }

            account = strAccount;
            holder = !string.IsNullOrEmpty(strName) ? strName : string.Empty;

            Reload();
        }

        #region Event Handlers

        private void EventCenter_PaymentHistoryVisibleChanged()
        {
            // Visibility follows UserContext here, while the constructor reads the stored profile
            // setting.
            Visible = UserContext.Instance.PaymentsShowHistory;
        }

        private void EventCenter_ColorsChanged()
        {
            loadingCircle1.Color = ColorSettings.GlobalButtonBackground;
        }

        /// <summary>
        /// The changed payment's id is not used; the whole list is queried again.
        /// </summary>
        private void EventCenter_PendingPaymentsChanged(Guid paymentId)
        {
            Reload();
        }

        private void EventCenter_ArchivedPaymentsChanged(Guid paymentId)
        {
            Reload();
        }

        private void listViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            Reload();
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Items, selection and data source are cleared first, so a denied permission or a null
        /// collection leaves an empty list. The column getters are assigned again on every call
        /// that gets a collection.
        /// </summary>
        private void PopulateDataListView(VWArchivCollection tba)
        {
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            // Wenn der Benützer nicht die Berechtigung hat, dann nichts laden
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentHistory, null))
            {
                return;
            }

            if (tba != null)
            {
                // Returns an index into imageList1. For the ESR range the enum value itself is the
                // index. A null PaymentType makes every comparison false, so the row gets index 0.
                olvColumnBeg.ImageGetter = delegate(object row)
                                               {
                                                   int? intPaymentType = ((VWArchiv)row).PaymentType;

                                                   if ((intPaymentType >= (int)PaymentType.CHF_ESR) &&
                                                       (intPaymentType <= (int)PaymentType.EUR_ESR_S))
                                                   {
                                                       return intPaymentType;
                                                   }

                                                   if (intPaymentType == (int)PaymentType.EUR_GIP)
                                                       return 6;
                                                   if (intPaymentType == (int)PaymentType.EUR_SEPA)
                                                       return 7;
                                                   if (intPaymentType == (int)PaymentType.EUR_PTA)
                                                       return 8;
                                                   if (intPaymentType == (int)PaymentType.CHF_GIP)
                                                       return 9;
                                                   if (intPaymentType == (int)PaymentType.InEinzahlung)
                                                       return 10;
                                                   if (intPaymentType == (int)PaymentType.InDTAUberweisung)
                                                       return 11;
                                                   if (intPaymentType == (int)PaymentType.InDTAUberweisungSalaer)
                                                       return 12;

                                                   // All three QR-code payment types share the QR icon
                                                   // at index 13.
                                                   if ((intPaymentType == (int)PaymentType.QRCodeCCDomain) ||
                                                       (intPaymentType == (int)PaymentType.QRCodeQRDomain) ||
                                                       (intPaymentType == (int)PaymentType.CHF_QRCode))
                                                   {
                                                       return 13;
                                                   }

                                                   if (intPaymentType == (int)PaymentType.PPXML_CHFBC)
                                                       return 3;

                                                   if (intPaymentType == (int)PaymentType.PPXML_EURBC)
                                                       return 4;
                                                   return 0;
                                               };
                // Tooltip leaves the due or archive date empty when that date is null on the
                // row. The amount uses the same "#,##0.00"
                // pattern as the amount column, e.g. 12345.5 shows as "12,345.50" under an
                // invariant-style culture.
                olvColumnBeg.ToolTipGetter = delegate(object row)
                                                 {
                                                     string strKonto;
                                                     strKonto = string.Format(
                                                         "{0}: {1}\n",
                                                         "Begünstigter",
                                                         ((VWArchiv)row).GetBeneficiaryAddress().GetNameOrAddressLine1());
                                                     strKonto += string.Format("Termin: {0}\n", ((VWArchiv)row).DueDate.HasValue ? ((VWArchiv)row).DueDate.Value.ToShortDateString() : string.Empty);
                                                     strKonto += string.Format("Archiviert: {0}\n", ((VWArchiv)row).Archived.HasValue ? ((VWArchiv)row).Archived.Value.ToShortDateString() : string.Empty);
                                                     strKonto += string.Format("Betrag: {0} {1:#,##0.00}", ((VWArchiv)row).Currency, ((VWArchiv)row).Amount);
                                                     return strKonto;
                                                 };

                // Four limits split amounts into five labelled groups, e.g. an amount of 5000
                // falls between 1000 and 10000 and gets the second label. InitializeComponent sets
                // ShowGroups to false, so the groups only appear where grouping is turned on.
                olvColumnBetrag.MakeGroupies(
                    new[] { 1000m, 10000m, 50000m, 100000m },
                    new[]
                        {
                            "kleiner" + " 1'000.-",
                            "1'000.- " + "bis" + " 10'000.-",
                            "10'000.- " + "bis" + " 50'000.-",
                            "50'000.- " + "bis" + " 100'000.-",
                            "grösser" + " 100'000.-"
                        });

                olvColumnBeg.AspectGetter = delegate(object row)
                                                {
                                                    return ((VWArchiv)row).GetBeneficiaryAddress().GetNameOrAddressLine1();
                                                };
                // These getters return raw values; the date and amount text comes from
                // AspectToStringFormat set in InitializeComponent ("{0:d}" and "{0:#,##0.00}").
                olvColumnTermin.AspectGetter = delegate(object row) { return ((VWArchiv)row).DueDate; };
                olvColumnArchiv.AspectGetter = delegate(object row) { return ((VWArchiv)row).Archived; };
                olvColumnWaehrung.AspectGetter = delegate(object row) { return ((VWArchiv)row).Currency; };
                olvColumnBetrag.AspectGetter = delegate(object row) { return ((VWArchiv)row).Amount; };

                // A null BenAccount shows as empty. CHF_ESR rows use the TN format, and
                // InEinzahlung rows without a valid bank address use the PK format; in both cases
                // a rejected format shows the raw value. All other rows use the DisplayFormat
                // extension.
                olvColumnBegKonto.AspectGetter = delegate(object row)
                                                     {
                                                         string strKonto = string.Empty;
                                                         if (((VWArchiv)row).BenAccount != null)
                                                         {
                                                             strKonto = ((VWArchiv)row).BenAccount;

                                                             string tn = strKonto;
                                                             if (((VWArchiv)row).PaymentType == (int)PaymentType.CHF_ESR)
                                                             {
                                                                 if (ESRFunc.DisplayFormatTN(ref tn))
                                                                 {
                                                                     strKonto = tn;
                                                                 }
                                                             }
                                                             else if ((((VWArchiv)row).PaymentType == (int)PaymentType.InEinzahlung)
                                                                      && !((VWArchiv)row).GetBankAddress().IsValid(false))
                                                             {
                                                                 if (ESRFunc.DisplayFormatPK(ref tn))
                                                                 {
                                                                     strKonto = tn;
                                                                 }
                                                             }
                                                             else
                                                             {
                                                                 strKonto = strKonto.DisplayFormat();
                                                             }
                                                         }
                                                         return strKonto;
                                                     };
                olvColumnLastkonto.AspectGetter = delegate(object row)
                                                      {
                                                          string strKonto = string.Empty;
                                                          // A null Number shows as empty; otherwise Number is
                                                          // formatted together with Bc.
                                                          if (((VWArchiv)row).Number != null)
                                                          {
                                                              strKonto = Utility.DisplayFormat(
                                                                  ((VWArchiv)row).Number,
                                                                  ((VWArchiv)row).Bc);
                                                          }

                                                          return strKonto;
                                                      };

                olvColumnBookingtext.AspectGetter = delegate(object row) { return ((VWArchiv)row).Bookingtext; };

                // Each list item's Tag holds the row's PaymentId.
                listViewDataSet.RowFormatter = olvi => olvi.Tag = ((VWArchiv)olvi.RowObject).PaymentId;
                // Columns are refreshed with the new getters before the data source is bound,
                // which fills the rows.
                listViewDataSet.RefreshColumns();
                listViewDataSet.DataSource = tba;
            }
        }

        #endregion

        private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
        {
            // Skipped in the designer. Later visibility changes do not reload, because the flag is
            // set after the first load.
            if (!Utilities.DesignMode() && listViewDataSet.Visible && !listInitialized)
            {
                Reload();
                listInitialized = true;
            }
        }

        /// <summary>
        /// Needs a non-blank account or holder. Otherwise the caption is reset to String309 and the
        /// list is emptied without any query.
        /// </summary>
        private void Reload()
        {
            if (!string.IsNullOrWhiteSpace(account) || !string.IsNullOrWhiteSpace(holder))
            {
                Func<VWArchivCollection> loadData = () =>
                {
                    VWArchivCollection accounts = new VWArchivCollection(KindOfDB.UserData);

                    // Each Where adds a condition that EntitySpaces ANDs with the others. With
                    // account "X" and an empty holder, for example, only the account pair and the
                    // mandator filter apply.
                    if (account.Length > 0)
                    {
                        accounts.Query.Where(
                            accounts.Query.Or(
                                accounts.Query.BenAccount.Equal(account),
                                accounts.Query.BenAccount.Equal(accountDisplay)));
                    }

                    if (holder.Length > 0)
                    {
                        accounts.Query.Where(
                            accounts.Query.Or(
                                accounts.Query.BenAddr1.Equal(holder),
                                accounts.Query.BenName.Equal(holder)));
                    }

                    // Always limits rows to the current mandator, whichever of account and holder
                    // is set.
                    accounts.Query.Where(
                        accounts.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

                    // A failed or empty load returns null, which PopulateDataListView treats like
                    // no data.
                    return accounts.Query.Load() ? accounts : null;
                };

                Action<VWArchivCollection> updateUI = accounts =>
                {
                    // The caption names the account only when one is set, formatting String310
                    // with accountDisplay and holder; a holder-only search shows String309.
                    if (!string.IsNullOrWhiteSpace(account))
                    {
                        panelTitle1.Caption = string.Format(
                            Strings.String310,
                            accountDisplay,
                            holder);
                    }
                    else
                    {
                        panelTitle1.Caption = Strings.String309;
                    }

                    PopulateDataListView(accounts);
                };

                // loadData runs first and its collection is handed to updateUI, which sets the
                // caption and fills the list.
                loadData.ExecuteFollowedByUIAction(updateUI, true, null);
            }
            else
            {
                panelTitle1.Caption = Strings.String309;
                PopulateDataListView(null);
            }
        }

        private void listViewDataSet_SizeChanged(object sender, EventArgs e)
        {
            Size size = listViewDataSet.Size;
            Size sizeCircle = loadingCircle1.Size;
            // Centers the loading circle over the list, e.g. a 400×300 list and a 32×32 circle
            // give location (184, 134).
            loadingCircle1.Location = new Point((size.Width - sizeCircle.Width) / 2, (size.Height - sizeCircle.Height) / 2);
        }

        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
            // Make sure something is selected 
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                return;
            }

            // MultiSelect is false, so the first selected item is the only one. The row object is
            // the VWArchiv bound by PopulateDataListView.
            VWArchiv row = (VWArchiv)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
            int paymentType = row.PaymentType.Value;
            Guid paymentId = row.PaymentId.Value;

            // An empty PaymentId opens nothing.
            if (paymentId != Guid.Empty)
            {
                DialogResult dlgResult = PaymentManager.Show(
                    this,
                    (PaymentType)paymentType,
                    paymentId,
                    true,
                    true,
                    false);

                // An Abort result from the payment dialog is passed on to F8Pressed subscribers.
                if (dlgResult == DialogResult.Abort && F8Pressed != null)
                {
                    // Wechsel zur Zahlung erwünscht
                    F8Pressed();
                }
            }
        }

        #region Componentdesigner UI

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Removing the static EventCenter handlers stops events from calling into a disposed
            // panel.
            if (disposing)
            {
                EventCenter.ArchivedPaymentsChanged -= EventCenter_ArchivedPaymentsChanged;
                EventCenter.PendingPaymentsChanged -= EventCenter_PendingPaymentsChanged;
                EventCenter.ColorsChanged -= EventCenter_ColorsChanged;
                EventCenter.PaymentHistoryVisibleChanged -= EventCenter_PaymentHistoryVisibleChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. The order of the imageList1 keys sets the indexes that the
        /// ImageGetter in PopulateDataListView returns, e.g. index 13 is the QR icon.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PendentHistoryPanel));

            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.loadingCircle1 = new ZalroRix.Shared.GUI.Controls.LoadingCircle();
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvColumnBeg = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnTermin = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnArchiv = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnWaehrung = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBetrag = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBegKonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnLastkonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBookingtext = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.loadingCircle1);
            this.panel2.Controls.Add(this.listViewDataSet);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.White;
            this.loadingCircle1.Color = System.Drawing.Color.Coral;
            this.loadingCircle1.InnerCircleRadius = 8;
            resources.ApplyResources(this.loadingCircle1, "loadingCircle1");
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 24;
            this.loadingCircle1.OuterCircleRadius = 9;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.SpokeThickness = 4;
            this.loadingCircle1.StylePreset = ZalroRix.Shared.GUI.Controls.LoadingCircle.StylePresets.IE7;
            this.loadingCircle1.TimerAction = null;
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnBeg,
            this.olvColumnTermin,
            this.olvColumnArchiv,
            this.olvColumnWaehrung,
            this.olvColumnBetrag,
            this.olvColumnBegKonto,
            this.olvColumnLastkonto,
            this.olvColumnBookingtext});
            this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.GridLines = true;
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.MultiSelect = false;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.ShowGroups = false;
            this.listViewDataSet.ShowItemToolTips = true;
            this.listViewDataSet.SmallImageList = this.imageList1;
            this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
            this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDataSet.Tag = "PendentHistoryView";
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SizeChanged += new System.EventHandler(this.listViewDataSet_SizeChanged);
            this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            // 
            // olvColumnBeg
            // 
            this.olvColumnBeg.AspectName = "PABegAddr1";
            this.olvColumnBeg.IsEditable = false;
            this.olvColumnBeg.IsTileViewColumn = true;
            this.olvColumnBeg.Tag = "BEG";

            resources.ApplyResources(this.olvColumnBeg, "olvColumnBeg");
            // 
            // olvColumnTermin
            // 
            this.olvColumnTermin.AspectName = "PATermin";
            this.olvColumnTermin.AspectToStringFormat = "{0:d}";
            resources.ApplyResources(this.olvColumnTermin, "olvColumnTermin");
            this.olvColumnTermin.IsEditable = false;
            this.olvColumnTermin.Tag = "DUEDATE";
            // 
            // olvColumnArchiv
            // 
            this.olvColumnArchiv.AspectName = "PAArchiv";
            this.olvColumnArchiv.AspectToStringFormat = "{0:d}";

            resources.ApplyResources(this.olvColumnArchiv, "olvColumnArchiv");
            this.olvColumnArchiv.IsEditable = false;
            this.olvColumnArchiv.IsTileViewColumn = true;
            this.olvColumnArchiv.Tag = "ARCHDATE";
            // 
            // olvColumnWaehrung
            // 
            this.olvColumnWaehrung.AspectName = "PAWaehrung";

            resources.ApplyResources(this.olvColumnWaehrung, "olvColumnWaehrung");
            this.olvColumnWaehrung.IsEditable = false;
            this.olvColumnWaehrung.IsTileViewColumn = true;
            this.olvColumnWaehrung.Tag = "CURR";
            // 
            // olvColumnBetrag
            // 
            this.olvColumnBetrag.AspectName = "PABetrag";
            this.olvColumnBetrag.AspectToStringFormat = "{0:#,##0.00}";
            resources.ApplyResources(this.olvColumnBetrag, "olvColumnBetrag");
            this.olvColumnBetrag.IsEditable = false;
            this.olvColumnBetrag.IsTileViewColumn = true;
            this.olvColumnBetrag.Tag = "AMOUNT";
            // 
            // olvColumnBegKonto
            // 
            this.olvColumnBegKonto.AspectName = "PABegKonto";
            resources.ApplyResources(this.olvColumnBegKonto, "olvColumnBegKonto");
            this.olvColumnBegKonto.IsEditable = false;
            this.olvColumnBegKonto.Tag = "BEGACC";
            // 
            // olvColumnLastkonto
            // 
            this.olvColumnLastkonto.AspectName = "ACNummer";
            resources.ApplyResources(this.olvColumnLastkonto, "olvColumnLastkonto");
            this.olvColumnLastkonto.IsEditable = false;
            this.olvColumnLastkonto.Tag = "DEBACC";
            // 
            // olvColumnBookingtext
            // 
            this.olvColumnBookingtext.AspectName = "Bookingtext";
            this.olvColumnBookingtext.Tag = "BOOKTXT";
            resources.ApplyResources(this.olvColumnBookingtext, "olvColumnBookingtext");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "idi_orange.png");
            this.imageList1.Images.SetKeyName(1, "idi_red.png");
            this.imageList1.Images.SetKeyName(2, "idi_ipi.ico");
            this.imageList1.Images.SetKeyName(3, "idi_utrag.ico");
            this.imageList1.Images.SetKeyName(4, "earth.png");
            this.imageList1.Images.SetKeyName(5, "schweiz.png");
            this.imageList1.Images.SetKeyName(6, "post16.png");
            this.imageList1.Images.SetKeyName(7, "GIP.png");
            this.imageList1.Images.SetKeyName(8, "BGI.png");
            this.imageList1.Images.SetKeyName(9, "PCA.png");
            this.imageList1.Images.SetKeyName(10, "ZA.png");
            this.imageList1.Images.SetKeyName(11, "wir.png");
            this.imageList1.Images.SetKeyName(12, "wird.png");
            this.imageList1.Images.SetKeyName(13, "Icon_QR_Code_16x16.png");
            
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelTitle1);
            this.Name = "PendentHistoryPanel";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        private IContainer components;

        private Panel panel1;
        private Panel panel2;
        private PanelTitle panelTitle1;
        private DataListView listViewDataSet;
        private OLVColumn olvColumnBeg;
        private OLVColumn olvColumnTermin;
        private OLVColumn olvColumnArchiv;
        private OLVColumn olvColumnWaehrung;
        private OLVColumn olvColumnBetrag;
        private OLVColumn olvColumnBegKonto;
        private OLVColumn olvColumnLastkonto;
        private OLVColumn olvColumnBookingtext;
        private ContextMenuStrip contextMenuStrip1;

        private ImageList imageList1;

        /// <summary>
        /// Starts inactive. Its color follows ColorSettings, and its position is recentered
        /// whenever the list is resized.
        /// </summary>
        private LoadingCircle loadingCircle1;

        #endregion
    }
}
