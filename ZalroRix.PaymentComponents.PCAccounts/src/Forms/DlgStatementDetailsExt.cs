/*
 * Shows a dialog listing the single bookings stored under one account transaction, in one of two
 * grids chosen by a detail type. The constructor builds the controls, shows one grid, hooks that
 * grid's reload event and loads it right away. Loading reads every detail record of the
 * transaction in Seq order and deserializes its stored data into TransactionDetails. It turns each
 * result into an ESR row or a generic row, points the grid columns at the row properties and binds
 * the list. The ESR path also reads the parent transaction for the booking and valuta dates shared
 * by all its rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Log = ZalroRix.Shared.Core.Log;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// Builds on DlgParent, whose customPanel and helpProvider are set up in InitializeComponent;
    /// the ESR grid is placed inside customPanel while the generic grid is added to the form
    /// itself.
    /// </summary>
    public class DlgStatementDetailsExt : Shared.GUI.Forms.DlgParent
    {
        /// <summary>
        /// Key of the parent account transaction; it is both the primary key for loading the parent
        /// and the filter for its detail records, so every reload queries the same entry.
        /// </summary>
        private readonly Guid _accountTransactionId;
        /// <summary>
        /// Set once in the constructor and tested against 2 both there and in PopulateDataListView;
        /// any other value, including null, means the generic grid.
        /// </summary>
        private Int32? _detailType;

        /// <summary>
        /// Designer container; Dispose only disposes it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Grid for detail type 2, with eleven columns added through Columns.AddRange in
        /// InitializeComponent.
        /// </summary>
        private DataListView listViewDataSetEsr;
        /// <summary>
        /// ESR grid columns; their display order comes from the AddRange call, where olvContact is
        /// fourth although it is declared last here.
        /// </summary>
        private OLVColumn olvType;
        private OLVColumn olvESRTN;
        private OLVColumn olvBESRID;
        private OLVColumn olvReference;
        private OLVColumn olvCurrency;
        private OLVColumn olvAmount;
        private OLVColumn olvDate1;
        private OLVColumn olvDate2;
        private OLVColumn olvDate3;
        private OLVColumn olvFee;
        private OLVColumn olvContact;
        /// <summary>
        /// Grid for every detail type other than 2, with five columns: contact, currency, amount
        /// and two message columns.
        /// </summary>
        private DataListView listViewDataSetExt;
        private OLVColumn olvExtContact;
        private OLVColumn olvExtCurrency;
        private OLVColumn olvExtAmount;
        private OLVColumn olvExtMessage1;
        private OLVColumn olvExtMessage2;
        /// <summary>
        /// Its Parent is set to this form in InitializeComponent.
        /// </summary>
        private ZalroRix.Shared.GUI.Classes.PersistClientWindowState persistClientWindowState;

        /// <summary>
        /// Row shown in the ESR grid for one single booking of a collective credit; Id is the row's
        /// position among the shown rows.
        /// </summary>
        internal class AccountTransactionDetailEsrPO
        {
            public Int32 Id { get; set; }
            public String Type { get; set; }
            public String EsrTn { get; set; }
            public String EsrId { get; set; }
            public String Contact { get; set; }
            public String Reference { get; set; }
            public String Currency { get; set; }
            public Decimal? Amount { get; set; }
            public DateTime? DatwelleTro { get; set; }
            public DateTime? DateProcessing { get; set; }
            public DateTime? DateCrediting { get; set; }
            public Decimal? FeesAmount { get; set; }

            /// <summary>
            /// The index comes from the caller's counter of shown rows; bookingDate and valutaDate
            /// are the parent transaction's dates, handed unchanged to every row and null when the
            /// parent was not found.
            /// </summary>
            public AccountTransactionDetailEsrPO(TransactionDetails trxDet, Int32 index, DateTime? bookingDate, DateTime? valutaDate)
            {
                this.Id = index;

                // Without a parent code the domain stays empty and the row falls through to the
                // default type.
                String domain = String.Empty;
                if (trxDet.TrxCodeParent != null)
                {
                    // The switch below compares this string ordinally and case-sensitively, so it
                    // has to match the literals exactly to get a named type.
                    domain = trxDet.TrxCodeParent.GetDomainString();
                }

                // Types are told apart by the parent transaction code "domain.family.subfamily";
                // every code not listed, including the named direct-debit and cash codes, shows as
                // "Unknown".
                switch (domain)
                {
                    case "PMNT.RCDT.VCOM":  // ISR credit
                        this.Type = Strings.IsrCredit;
                        break;
                    case "PMNT.ICDT.DAJT":  // cancellation of VCOM
                        this.Type = Strings.IsrCancellation;
                        break;
                    case "PMNT.RCDT.AUTT":  // postal account crediting
                        this.Type = Strings.PoCredit;
                        break;
                    case "PMNT.ICDT.CAJT":  // cancellation of postal account crediting
                        this.Type = Strings.PoCancellation;
                        break;
                    case "PMNT.CNTR.CWDL":  // deposit and disbursement (cash)
                    case "PMNT.RCDT.DAJT":
                    case "PMNT.IDDT.PRDD":  // proprietary direct debit
                    case "PMNT.RDDT.BBDD":
                    case "PMNT.RDDT.ESDD":
                    case "PMNT.RDDT.PMDD":
                    case "PMNT.RDDT.PRDD":  // proprietary direct debit, received
                    default:
                        this.Type = "Unknown";
                        break;
                }

                // The parent reference is formatted for display by the shared DisplayFormatTN
                // helper.
                this.EsrTn = SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(trxDet.ReferenceParent);
                this.Contact = GetAddressLine(trxDet);
                // Empty unless the payment reason is structured and carries creditor reference
                // info.
                this.Reference = GetEsrReferenceNumber(trxDet);
                this.Currency = trxDet.Currency;
                // Amount is nullable, so a detail without an amount leaves the cell blank instead
                // of showing 0.00.
                this.Amount = trxDet.Amount;

                // Payment date is the acceptance date from the related dates; it stays null when
                // either is missing.
                if (trxDet.RelDates != null)
                {
                    if (trxDet.RelDates.AcceptedAt.HasValue)
                    {
                        this.DatwelleTro = trxDet.RelDates.AcceptedAt;
                    }
                }

                // Processing and crediting dates come from the parent booking, so every row of one
                // statement entry shows the same two dates.
                this.DateProcessing = bookingDate;
                this.DateCrediting = valutaDate;

                // Fees show 0 rather than blank when there are no charges; with charges they are
                // summed, e.g. 0.90 and 0.30 give 1.20.
                this.FeesAmount = Decimal.Zero;
                if (trxDet.Charges != null && trxDet.Charges.Any())
                {
                    this.FeesAmount = trxDet.Charges.Select(x => x.TotalAmount).Sum();
                }
            }

            /// <summary>
            /// Returns the creditor reference exactly as stored, with no display formatting, unlike
            /// EsrTn.
            /// </summary>
            private String GetEsrReferenceNumber(TransactionDetails trxDet)
            {
                PaymentInformation pi = trxDet.PaymentReason;
                if (pi == null)
                {
                    return String.Empty;
                }

                // Only a structured payment reason carries a creditor reference; unstructured or
                // missing reasons give an empty reference.
                if (pi is PaymentInformationStructured refStruct)
                {
                    if (refStruct.CreditorRefInfo == null)
                    {
                        return String.Empty;
                    }
                    // The is test also accepts subclasses of PaymentInformationStructured, unlike
                    // the exact type comparison in the generic row's GetPaymentInformation.
                    return refStruct.CreditorRefInfo.Reference;
                }

                return String.Empty;
            }

            /// <summary>
            /// Builds the contact text from the debitor's name and address, handing the same
            /// separator to Address.ToString so that both parts use one delimiter.
            /// </summary>
            private String GetAddressLine(TransactionDetails trxDet)
            {
                String separator = ", ";

                // Debitor is the payer; with no related parties or no debitor the contact is
                // empty.
                if (trxDet.RelatedParties == null || trxDet.RelatedParties.Debitor == null)
                {
                    return String.Empty;
                }

                Party pa = trxDet.RelatedParties.Debitor;
                // Because the name is trimmed, a name made only of spaces counts as empty in the
                // test below, and the address is returned alone.
                String customerName = pa.Name.Trim();
                String customerAddress = pa.Address.ToString(separator);
                // Name and address are joined with ", " only when both are present, e.g. "A.
                // Muster, Bahnhofstrasse 1, 3000 Bern"; otherwise the non-empty one is returned
                // alone.
                if (String.IsNullOrEmpty(customerAddress))
                {
                    return customerName;
                }

                if (String.IsNullOrEmpty(customerName))
                {
                    return customerAddress;
                }
                return String.Format("{0}{1}{2}", customerName, separator, customerAddress);
            }

        }

        /// <summary>
        /// Row shown in the generic grid: payer, amount and up to two message lines.
        /// </summary>
        internal class AccountTransactionDetailExtPO
        {
            public Int32 Id { get; set; }
            public String Contact { get; set; }
            public String Currency { get; set; }
            public Decimal? Amount { get; set; }
            public String Message1 { get; set; }
            public String Message2 { get; set; }

            /// <summary>
            /// Same sources as the ESR row for contact, currency and amount, but with no dates,
            /// fees or type; the index is the caller's count of shown rows.
            /// </summary>
            public AccountTransactionDetailExtPO(TransactionDetails trxDet, Int32 index)
            {
                this.Id = index;

                // This class has its own copy of GetAddressLine with the same rules, so a change
                // to one contact format does not reach the other grid.
                this.Contact = GetAddressLine(trxDet);
                this.Currency = trxDet.Currency;
                this.Amount = trxDet.Amount;

                // Message1 takes the payment reason text; the first return info line goes to
                // Message1 if that is still empty, otherwise to Message2, so the second column
                // only fills when both sources exist.
                String MessageLine = String.Empty;
                if (trxDet.PaymentReason != null)
                {
                    // The result may span several lines and end with a line break when the reason
                    // is structured.
                    MessageLine = GetPaymentInformation(trxDet.PaymentReason);
                }
                // An empty message leaves Message1 null rather than an empty string.
                if (!String.IsNullOrEmpty(MessageLine))
                {
                    this.Message1 = MessageLine;
                }

                // Reset so that the return info test below does not see the payment reason text.
                MessageLine = String.Empty;
                // Only the first additional return info line is shown; further lines are dropped.
                if (trxDet.ReturnInfo != null && trxDet.ReturnInfo.AdditionalInfo != null && trxDet.ReturnInfo.AdditionalInfo.Any())
                {
                    MessageLine = trxDet.ReturnInfo.AdditionalInfo.First();
                }
                if (!String.IsNullOrEmpty(MessageLine))
                {
                    if (String.IsNullOrEmpty(Message1))
                    {
                        // Example: with no payment reason text, return info "Account closed" lands
                        // here and Message2 stays null.
                        this.Message1 = MessageLine;
                    }
                    else
                    {
                        // Example: reason "Invoice 42" plus return info "Account closed" gives
                        // Message1 "Invoice 42" and Message2 "Account closed".
                        this.Message2 = MessageLine;
                    }
                }
            }

            private String GetAddressLine(TransactionDetails trxDet)
            {
                String separator = ", ";

                if (trxDet.RelatedParties == null || trxDet.RelatedParties.Debitor == null)
                {
                    return String.Empty;
                }

                Party pa = trxDet.RelatedParties.Debitor;
                String customerName = pa.Name.Trim();
                String customerAddress = pa.Address.ToString(separator);
                if (String.IsNullOrEmpty(customerAddress))
                {
                    return customerName;
                }

                if (String.IsNullOrEmpty(customerName))
                {
                    return customerAddress;
                }
                return String.Format("{0}{1}{2}", customerName, separator, customerAddress);
            }

            /// <summary>
            /// Turns a payment reason into message text: a structured reason gives its joined
            /// additional info lines, an unstructured one gives its Value, and any other type or
            /// any exception gives an empty string.
            /// </summary>
            private String GetPaymentInformation(PaymentInformation pi)
            {
                if (pi == null)
                {
                    return String.Empty;
                }

                try
                {
                    // Exact type comparison, so subclasses of either payment information type
                    // yield an empty message.
                    if (pi.GetType() == typeof(PaymentInformationStructured))
                    {
                        PaymentInformationStructured refStruct = (PaymentInformationStructured)pi;
                        if (refStruct != null)
                        {
                            // Non-empty additional info lines are joined with line breaks, and a
                            // trailing line break remains after the last line.
                            StringBuilder sb = new StringBuilder();

                            if (refStruct.AdditionalInfo != null)
                            {
                                foreach (String s in refStruct.AdditionalInfo)
                                {
                                    if (!String.IsNullOrEmpty(s))
                                    {
                                        // AppendLine adds Environment.NewLine after each kept
                                        // line, e.g. lines "A", "" and "B" give "A", a break, "B"
                                        // and a break.
                                        sb.AppendLine(s);
                                    }
                                }
                            }

                            return sb.ToString();
                        }
                    }

                    if (pi.GetType() == typeof(PaymentInformationUnstructured))
                    {
                        PaymentInformationUnstructured refUStruct = (PaymentInformationUnstructured)pi;
                        if (refUStruct != null)
                        {
                            // Value is returned unchanged; a null here reaches the caller, whose
                            // IsNullOrEmpty test then leaves Message1 unset.
                            return refUStruct.Value;
                        }
                    }

                    return String.Empty;
                }
                catch (Exception)
                {
                    // Any exception while reading the reason yields an empty message, so one bad
                    // reason costs only its message text and not the row or the grid.
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the grids and columns used below are created
        /// there; the data is loaded before the constructor returns.
        /// </summary>
        public DlgStatementDetailsExt(Guid accountTransactionId, Int32? detailType)
        {
            InitializeComponent();

            this._accountTransactionId = accountTransactionId;
            // Both fields have to be set before PopulateDataListView runs at the end, since it
            // reads them.
            this._detailType = detailType;

            // Only detail type 2 uses the ESR grid; null or any other value falls through to the
            // generic grid. PopulateDataListView must test the same condition, or the visible grid
            // and the filled grid would differ.
            if (detailType.HasValue && detailType == 2)
            {
                this.listViewDataSetEsr.Visible = true;
                this.listViewDataSetExt.Visible = false;

                this.listViewDataSetEsr.InitializeColumns();
                // Only the visible grid gets the reload handler, so the hidden grid never triggers
                // a load.
                this.listViewDataSetEsr.PopulateListView += this.ListViewDataSet_PopulateListView;
            }
            else
            {
                // Only the generic path sets a caption; the ESR path keeps the title applied from
                // the resources.
                this.Text = Strings.PaymentDetails;

                this.listViewDataSetEsr.Visible = false;
                this.listViewDataSetExt.Visible = true;

                this.listViewDataSetExt.InitializeColumns();
                this.listViewDataSetExt.PopulateListView += this.ListViewDataSet_PopulateListView;
            }

            // Runs last, after the fields, the grid choice and the handler are all in place.
            this.PopulateDataListView();
        }

        /// <summary>
        /// Chooses which grid to fill by the same detail type test as the constructor and shows a
        /// wait cursor during the database work.
        /// </summary>
        private void PopulateDataListView()
        {
            // Any failure while loading is logged and swallowed, so the dialog still opens, with
            // an empty or partly filled grid.
            using (new ShowWaitCursor(this))
            {
                try
                {
                    // Must match the constructor's choice of visible grid, since only that grid's
                    // AspectGetters are assigned below.
                    if (_detailType != null && _detailType == 2)
                    {
                        PopulateDataListViewEsr();
                    }
                    else
                    {
                        PopulateDataListViewExt();
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged at error level as a client message under "Display
                    // details".
                    Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Client, "Display details", ex);
                }
            }
        }

        /// <summary>
        /// Fills the ESR grid: it loads the parent's dates, builds one row for each detail record
        /// that deserializes, sets the column getters and binds the list.
        /// </summary>
        private void PopulateDataListViewEsr()
        {
            DateTime? bookingDate = null;
            DateTime? valutaDate = null;

            // Clears the grid and drops the old data source before rebuilding, because this also
            // runs on every PopulateListView event from the grid.
            this.listViewDataSetEsr.Items.Clear();
            this.listViewDataSetEsr.SelectedIndices.Clear();
            this.listViewDataSetEsr.DataSource = null;
            // The alternating row color comes from the navigation bar color table of the current
            // user context, so the grid follows that bar's colors.
            this.listViewDataSetEsr.AlternateRowBackColor = ((ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;

            // Despite its name, this list holds the ESR rows that are bound to the grid.
            List<AccountTransactionDetailEsrPO> userViewGroupMemberships = new List<AccountTransactionDetailEsrPO>();

            // If the parent transaction is not found, both dates stay null and every row shows
            // empty processing and crediting dates.
            AccountTransaction acct = new AccountTransaction(KindOfDB.UserData);
            // LoadByPrimaryKey reports whether the parent was found; only then are the two dates
            // read.
            if (acct.LoadByPrimaryKey(_accountTransactionId))
            {
                bookingDate = acct.BookingDate;
                valutaDate = acct.ValutaDate;
            }

            AccountTransactionDetailCollection transactionDetails = new AccountTransactionDetailCollection(KindOfDB.UserData);
            // Only details of this transaction that have stored data are read, in ascending Seq
            // order, which is the order of the rows in the grid.
            transactionDetails.Query.Where(transactionDetails.Query.AccountTransactionId.Equal(_accountTransactionId) &
                               transactionDetails.Query.TransactionDetailData.IsNotNull());
            transactionDetails.Query.OrderBy(transactionDetails.Query.Seq.Ascending);

            // When LoadAll finds no rows, no getters are set and DataSource stays null, so the
            // grid shows its empty state.
            if (transactionDetails.LoadAll())
            {
                int i = 0;
                foreach (AccountTransactionDetail accountTrx in transactionDetails)
                {
                    // Records whose data does not deserialize are skipped without a row, so the
                    // row index only counts rows actually shown and can differ from Seq.
                    TransactionDetails trxDet = AccountTransactionDetail.DeserializeTransactionDetails(accountTrx.TransactionDetailData);

                    if (trxDet != null)
                    {
                        // Post-increment gives the first shown row Id 0; e.g. with Seq 1, 2 and 3
                        // where Seq 2 does not deserialize, the rows get Ids 0 and 1.
                        userViewGroupMemberships.Add(new AccountTransactionDetailEsrPO(trxDet, i++, bookingDate, valutaDate));
                    }
                }

                // AspectGetters replace the designer AspectNames, which name properties such as
                // "TypeName" and "ESRTN" that these row classes do not have; without them those
                // columns would show nothing.
                this.olvType.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).Type; };
                this.olvESRTN.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).EsrTn; };
                this.olvBESRID.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).EsrId; };
                this.olvContact.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).Contact; };
                this.olvReference.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).Reference; };
                this.olvCurrency.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).Currency; };
                this.olvAmount.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).Amount; };

                this.olvDate1.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).DatwelleTro; };
                this.olvDate2.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).DateProcessing; };
                this.olvDate3.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).DateCrediting; };
                this.olvFee.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailEsrPO)row).FeesAmount; };

                // The list is bound only after every getter is set, so the grid's first fill
                // already uses them.
                this.listViewDataSetEsr.DataSource = userViewGroupMemberships;
            }
        }

        /// <summary>
        /// Fills the generic grid with the same steps as the ESR path, but without loading the
        /// parent transaction, since these rows carry no dates.
        /// </summary>
        private void PopulateDataListViewExt()
        {
            this.listViewDataSetExt.Items.Clear();
            this.listViewDataSetExt.SelectedIndices.Clear();
            this.listViewDataSetExt.DataSource = null;
            // Same color source as the ESR grid, so both grids alternate rows alike.
            this.listViewDataSetExt.AlternateRowBackColor = ((ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.AlternateData;

            List<AccountTransactionDetailExtPO> userViewGroupMemberships = new List<AccountTransactionDetailExtPO>();

            AccountTransactionDetailCollection details = new AccountTransactionDetailCollection(KindOfDB.UserData);
            details.Query.Where(details.Query.AccountTransactionId.Equal(_accountTransactionId) &
                               details.Query.TransactionDetailData.IsNotNull());
            // Seq order here too, so row order matches the stored order of the details.
            details.Query.OrderBy(details.Query.Seq.Ascending);

            if (details.LoadAll())
            {
                int i = 0;
                foreach (AccountTransactionDetail accountTrx in details)
                {
                    TransactionDetails trxDet = AccountTransactionDetail.DeserializeTransactionDetails(accountTrx.TransactionDetailData);

                    if (trxDet != null)
                    {
                        // As in the ESR path, the Id counts only details that deserialized,
                        // starting at 0.
                        userViewGroupMemberships.Add(new AccountTransactionDetailExtPO(trxDet, i++));
                    }
                }

                // As in the ESR grid, these getters stand in for designer AspectNames like
                // "ExtContact" that do not exist on AccountTransactionDetailExtPO.
                this.olvExtContact.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailExtPO)row).Contact; };
                this.olvExtCurrency.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailExtPO)row).Currency; };
                this.olvExtAmount.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailExtPO)row).Amount; };

                this.olvExtMessage1.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailExtPO)row).Message1; };
                this.olvExtMessage2.AspectGetter = delegate (Object row) { return ((AccountTransactionDetailExtPO)row).Message2; };

                // Bound last, after the five getters are in place.
                this.listViewDataSetExt.DataSource = userViewGroupMemberships;
            }
        }


        /// <summary>
        /// Raised by the grid to ask for a reload; it re-reads both the parent transaction and its
        /// details from the database.
        /// </summary>
        private void ListViewDataSet_PopulateListView(object sender, EventArgs e)
        {
            // The sender is not used; PopulateDataListView tests the detail type again and refills
            // the grid chosen in the constructor.
            this.PopulateDataListView();
        }

        /// <summary>
        /// Releases the designer container when disposing and then lets the base form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: captions, sizes and help settings come from the resources, the amount
        /// and fee columns use "{0:#,##0.00}" so 1234.5 shows as 1,234.50, and the date columns use
        /// "{0:d}", the short date pattern of the current culture. The ESR grid sits inside
        /// customPanel, while the generic grid is added to the form and moved to the front through
        /// SetChildIndex.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStatementDetailsExt));
            this.listViewDataSetEsr = new DataListView();
            this.olvType = new OLVColumn();
            this.olvESRTN = new OLVColumn();
            this.olvBESRID = new OLVColumn();
            this.olvContact = new OLVColumn();
            this.olvReference = new OLVColumn();
            this.olvCurrency = new OLVColumn();
            this.olvAmount = new OLVColumn();
            this.olvDate1 = new OLVColumn();
            this.olvDate2 = new OLVColumn();
            this.olvDate3 = new OLVColumn();
            this.olvFee = new OLVColumn();
            this.listViewDataSetExt = new DataListView();
            this.olvExtContact = new OLVColumn();
            this.olvExtCurrency = new OLVColumn();
            this.olvExtAmount = new OLVColumn();
            this.olvExtMessage1 = new OLVColumn();
            this.olvExtMessage2 = new OLVColumn();
            this.persistClientWindowState = new ZalroRix.Shared.GUI.Classes.PersistClientWindowState();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSetEsr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSetExt)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(189, 193, 200);
            this.customPanel.Controls.Add(this.listViewDataSetEsr);
            resources.ApplyResources(this.customPanel, "customPanel");
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // listViewDataSetEsr
            // 
            this.listViewDataSetEsr.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSetEsr.Columns.AddRange(new ColumnHeader[] {
                this.olvType,
                this.olvESRTN,
                this.olvBESRID,
                this.olvContact,
                this.olvReference,
                this.olvCurrency,
                this.olvAmount,
                this.olvDate1,
                this.olvDate2,
                this.olvDate3,
                this.olvFee});
            this.listViewDataSetEsr.DataSource = null;
            resources.ApplyResources(this.listViewDataSetEsr, "listViewDataSetEsr");
            this.listViewDataSetEsr.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.listViewDataSetEsr.EnableQuickSearch = false;
            this.listViewDataSetEsr.FullRowSelect = true;
            this.listViewDataSetEsr.Name = "listViewDataSetEsr";
            this.listViewDataSetEsr.ShowGroups = false;
            this.helpProvider.SetShowHelp(this.listViewDataSetEsr, ((bool)(resources.GetObject("listViewDataSetEsr.ShowHelp"))));
            this.listViewDataSetEsr.Tag = "ESRStatementsDetailView";
            this.listViewDataSetEsr.UseCompatibleStateImageBehavior = false;
            this.listViewDataSetEsr.View = View.Details;
            // 
            // olvType
            // 
            this.olvType.AspectName = "TypeName";
            this.olvType.Tag = "Type";
            resources.ApplyResources(this.olvType, "olvType");
            // 
            // olvESRTN
            // 
            this.olvESRTN.AspectName = "ESRTN";
            this.olvESRTN.Tag = "ESRTN";
            resources.ApplyResources(this.olvESRTN, "olvESRTN");
            // 
            // olvBESRID
            // 
            this.olvBESRID.AspectName = "BESRID";
            this.olvBESRID.Tag = "BESRID";
            resources.ApplyResources(this.olvBESRID, "olvBESRID");
            // 
            // olvContact
            // 
            this.olvContact.AspectName = "Contact";
            this.olvContact.Tag = "Contact";
            resources.ApplyResources(this.olvContact, "olvContact");
            // 
            // olvReference
            // 
            this.olvReference.AspectName = "Reference";
            this.olvReference.Tag = "Ref";
            resources.ApplyResources(this.olvReference, "olvReference");
            // 
            // olvCurrency
            // 
            this.olvCurrency.AspectName = "Currency";
            this.olvCurrency.Tag = "Curr";
            resources.ApplyResources(this.olvCurrency, "olvCurrency");
            // 
            // olvAmount
            // 
            this.olvAmount.AspectName = "Amount";
            this.olvAmount.AspectToStringFormat = "{0:#,##0.00}";
            this.olvAmount.Tag = "Amount";
            resources.ApplyResources(this.olvAmount, "olvAmount");
            // 
            // olvDate1
            // 
            this.olvDate1.AspectName = "DatwelleTro";
            this.olvDate1.AspectToStringFormat = "{0:d}";
            this.olvDate1.Tag = "Date1";
            resources.ApplyResources(this.olvDate1, "olvDate1");
            // 
            // olvDate2
            // 
            this.olvDate2.AspectName = "DateProcessed";
            this.olvDate2.AspectToStringFormat = "{0:d}";
            this.olvDate2.Tag = "Date2";
            resources.ApplyResources(this.olvDate2, "olvDate2");
            // 
            // olvDate3
            // 
            this.olvDate3.AspectName = "DateValuta";
            this.olvDate3.AspectToStringFormat = "{0:d}";
            this.olvDate3.Tag = "Date3";
            resources.ApplyResources(this.olvDate3, "olvDate3");
            // 
            // olvFee
            // 
            this.olvFee.AspectName = "Fee";
            this.olvFee.AspectToStringFormat = "{0:#,##0.00}";
            this.olvFee.Tag = "Fee";
            resources.ApplyResources(this.olvFee, "olvFee");
            // 
            // listViewDataSetExt
            // 
            this.listViewDataSetExt.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSetExt.Columns.AddRange(new ColumnHeader[] {
                this.olvExtContact,
                this.olvExtCurrency,
                this.olvExtAmount,
                this.olvExtMessage1,
                this.olvExtMessage2});
            this.listViewDataSetExt.DataSource = null;
            resources.ApplyResources(this.listViewDataSetExt, "listViewDataSetExt");
            this.listViewDataSetExt.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.listViewDataSetExt.EnableQuickSearch = false;
            this.listViewDataSetExt.FullRowSelect = true;
            this.listViewDataSetExt.Name = "listViewDataSetExt";
            this.listViewDataSetExt.ShowGroups = false;
            this.helpProvider.SetShowHelp(this.listViewDataSetExt, ((bool)(resources.GetObject("listViewDataSetExt.ShowHelp"))));
            this.listViewDataSetExt.Tag = "ExtStatementsDetailView";
            this.listViewDataSetExt.UseCompatibleStateImageBehavior = false;
            this.listViewDataSetExt.View = View.Details;
            // 
            // olvExtContact
            // 
            this.olvExtContact.AspectName = "ExtContact";
            this.olvExtContact.Tag = "ExtContact";
            resources.ApplyResources(this.olvExtContact, "olvExtContact");
            // 
            // olvExtCurrency
            // 
            this.olvExtCurrency.AspectName = "ExtCurrency";
            this.olvExtCurrency.Tag = "ExtCurr";
            resources.ApplyResources(this.olvExtCurrency, "olvExtCurrency");
            // 
            // olvExtAmount
            // 
            this.olvExtAmount.AspectName = "ExtAmount";
            this.olvExtAmount.AspectToStringFormat = "{0:#,##0.00}";
            this.olvExtAmount.Tag = "ExtAmount";
            resources.ApplyResources(this.olvExtAmount, "olvExtAmount");
            // 
            // olvExtMessage1
            // 
            this.olvExtMessage1.AspectName = "ExtMessage1";
            this.olvExtMessage1.AspectToStringFormat = "";
            this.olvExtMessage1.Tag = "ExtMessage1";
            resources.ApplyResources(this.olvExtMessage1, "olvExtMessage1");
            // 
            // olvExtMessage2
            // 
            this.olvExtMessage2.AspectName = "ExtMessage2";
            this.olvExtMessage2.AspectToStringFormat = "";
            this.olvExtMessage2.Tag = "ExtMessage2";
            resources.ApplyResources(this.olvExtMessage2, "olvExtMessage2");
            // 
            // persistClientWindowState
            // 
            this.persistClientWindowState.Parent = this;
            // 
            // DlgStatementDetailsExt
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.listViewDataSetExt);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgStatementDetailsExt";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.listViewDataSetExt, 0);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSetEsr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSetExt)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
