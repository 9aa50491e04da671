/*
 * Loads archived payment rows from the database selected by KindOfDB.ArchivEF and offers a
 * single-row lookup, filtered lists, totals and grouped statistics over them. Each query method
 * builds a fresh VWArchivCollection, adds conditions to its Query and then loads it. The list and
 * totals paths share SetFilter, which turns a PaymentFilter into mandator and field conditions.
 * Loads go through the retry-wrapped overrides in the collection and query classes. Save goes
 * through DalDBManager.SaveEntityWithRetry, guarded by the RetryOperations flag. Several methods
 * read UserContext.Instance for the current mandator, so that context has to be set before they
 * are called.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    #region Usings

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Xml.Serialization;
    using System.Data;
    using System.Runtime.Serialization;

    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;

    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Extensions;
    using ZalroRix.Shared.DAL.DalShared;

    using SELLAZA.CoreLib;

    using ZalroRix.Shared.Core.StructuredAddress;

    #endregion

    [Serializable]
    [DataContract]
    [DebuggerDisplay("Data = {Debug}")]
    [XmlType("VWArchiv")]
    public class VWArchiv : esVWArchiv, IPaymentAndHolderAddresses
    {
        #region Public methods
        /// <summary>
        /// Hides the base lookup and matches PaymentId against id on the archive database. Returns
        /// null, not an empty entity, when the query loads no row.
        /// </summary>
        public static new VWArchiv LoadByPrimaryKey(Guid id)
        {
            VWArchiv entity = new VWArchiv(KindOfDB.ArchivEF);
            entity.Query.Where(entity.Query.PaymentId.Equal(id));

            if (entity.Query.Load())
            {
                return entity;
            }
            return null;
        }

        /// <summary>
        /// Applies SetFilter, then restricts to UserContext.Instance.CurrentMandatorId without
        /// checking CurrentMandatorAvailable. LoadAll runs through the collection's retry override,
        /// and null is returned instead of an empty collection when nothing loads.
        /// </summary>
        public static VWArchivCollection LoadAllWithFilter(PaymentFilter filter)
        {
            VWArchivCollection coll = new VWArchivCollection(KindOfDB.ArchivEF);
            SetFilter(coll, filter);

            coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (coll.LoadAll())
            {
                return coll;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Computes the row count and amount sum for the same filter as LoadAllWithFilter, but
        /// without its extra unconditional mandator condition. Both ref values are left untouched
        /// if the aggregate query loads nothing.
        /// </summary>
        public static void GetTotals(PaymentFilter filter, ref int count, ref decimal amount)
        {
            VWArchivCollection coll = new VWArchivCollection(KindOfDB.ArchivEF);
            SetFilter(coll, filter);

            // One aggregate row comes back and is read by its aliases Count and Amount. The sum is
            // rounded to 8 decimal places inside the query.
            coll.Query.Select(coll.Query.PaymentId.Count().As("Count"),
                              coll.Query.Amount.Sum().Round(8).As("Amount"));

            if (coll.Query.Load())
            {
                count = Convert.ToInt32(coll[0].GetColumn("Count"));
                amount = new decimal(0);

                // With zero matching rows, SQL SUM yields NULL, so the Amount column is converted
                // only when count is positive; otherwise amount stays 0.
                if (count > 0)
                {
                    amount = Convert.ToDecimal(coll[0].GetColumn("Amount"));
                }
            }
        }

        /// <summary>
        /// Appends conditions to coll.Query. Each Where adds one more condition that rows must also
        /// meet, so every set sub-filter narrows the result. When FilterSet is false, only the
        /// mandator condition can apply. Text filters use Like with % on both sides, so they match
        /// substrings: CreditorName "Bau" matches any Beneficiary containing "Bau".
        /// </summary>
        private static void SetFilter(VWArchivCollection coll, PaymentFilter filter)
        {
            // The mandator restriction depends only on the user context, not on the filter.
            if (UserContext.Instance.CurrentMandatorAvailable)
            {
                coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            }

            if (filter.FilterSet)
            {
                if (filter.DebitAccountFilterSet)
                {
                    coll.Query.Where(coll.Query.AccountId.Equal(filter.AccountId));
                }

                if (filter.NameFilterSet)
                {
                    coll.Query.Where(coll.Query.Beneficiary.Like("%" + filter.CreditorName + "%"));
                }

                if (filter.CreditAccountFilterSet)
                {
                    // The credit account is matched against BenAccount in four spellings: the
                    // input with spaces removed, its IBAN transfer format, and its TN and PK
                    // transfer formats. A substring match on any one of them is enough.
                    var benAccountTransferFormat = IBANFunc.TransferFormat(filter.CreditAccount);
                    var tnTransferFormat = ESRFunc.TransferFormatTN(filter.CreditAccount);
                    var pkTransferFormat = ESRFunc.TransferFormatPK(filter.CreditAccount);
                    var beneficiaryAccountSearchPattern = filter.CreditAccount.ToBeneficiaryAccountSearchPattern(false);

                    // An exact match on the derived search pattern is added only when that pattern
                    // is non-blank and differs from the raw input. For input "CH12 34", the first
                    // Like uses "%CH1234%".
                    if (!string.IsNullOrWhiteSpace(beneficiaryAccountSearchPattern) && beneficiaryAccountSearchPattern != filter.CreditAccount)
                    {
                        coll.Query.Where(coll.Query.Or(coll.Query.BenAccount.Like("%" + filter.CreditAccount.Replace(" ", "") + "%"),
                                                       coll.Query.BenAccount.Like("%" + benAccountTransferFormat + "%"),
                                                       coll.Query.BenAccount.Like("%" + tnTransferFormat + "%"),
                                                       coll.Query.BenAccount.Like("%" + pkTransferFormat + "%"),
                                                       coll.Query.BenAccount.Equal(beneficiaryAccountSearchPattern)));
                    }
                    else
                    {
                        coll.Query.Where(coll.Query.Or(coll.Query.BenAccount.Like("%" + filter.CreditAccount.Replace(" ", "") + "%"),
                                                       coll.Query.BenAccount.Like("%" + benAccountTransferFormat + "%"),
                                                       coll.Query.BenAccount.Like("%" + tnTransferFormat + "%"),
                                                       coll.Query.BenAccount.Like("%" + pkTransferFormat + "%")));
                    }
                }

                if (filter.CategoryFilterSet)
                {
                    coll.Query.Where(coll.Query.CategoryId.Equal(filter.CategoryId));
                }

                if (filter.BookingTextFilterSet)
                {
                    coll.Query.Where(coll.Query.Bookingtext.Like("%" + filter.BookingText + "%"));
                }

                if (filter.ListNameFilterSet)
                {
                    coll.Query.Where(coll.Query.ListName.Like("%" + filter.ListName + "%"));
                }

                // DueDate bounds are inclusive at both ends; with only one bound set, the range is
                // open on the other side.
                if (filter.DateFromFilterSet)
                {
                    coll.Query.Where(coll.Query.DueDate.GreaterThanOrEqual(filter.DateFrom));
                }

                if (filter.DateToFilterSet)
                {
                    coll.Query.Where(coll.Query.DueDate.LessThanOrEqual(filter.DateTo));
                }

                // Archived is bounded inclusively in the same way, independent of the DueDate
                // range.
                if(filter.ArchivFromFilterSet)
                {
                    coll.Query.Where(coll.Query.Archived.GreaterThanOrEqual(filter.ArchivFrom));
                }

                if(filter.ArchivToFilterSet)
                {
                    coll.Query.Where(coll.Query.Archived.LessThanOrEqual(filter.ArchivTo));
                }

                if (filter.CurrencyFilterSet)
                {
                    coll.Query.Where(coll.Query.Currency.Equal(filter.Currency));
                }

                if (filter.AmountFilterSet)
                {
                    // Comparer selects the operator. Any value other than the four symbols,
                    // including null or an empty string, falls through to equality, so Comparer
                    // "=" with Amount 100 matches only rows of exactly 100.
                    switch (filter.Comparer)
                    {
                        case ">":
                            coll.Query.Where(coll.Query.Amount.GreaterThan(filter.Amount));
                            break;
                        case "<":
                            coll.Query.Where(coll.Query.Amount.LessThan(filter.Amount));
                            break;
                        case "≥":
                            coll.Query.Where(coll.Query.Amount.GreaterThanOrEqual(filter.Amount));
                            break;
                        case "≤":
                            coll.Query.Where(coll.Query.Amount.LessThanOrEqual(filter.Amount));
                            break;
                        default:
                            coll.Query.Where(coll.Query.Amount.Equal(filter.Amount));
                            break;
                    }
                }

                // Matches the search text as a substring of CMBookingId.
                if (filter.FibuSearchTextSet)
                {
                    coll.Query.Where(coll.Query.CMBookingId.Like("%" + filter.FibuSearchText + "%"));
                }
            }
        }

        /// <summary>
        /// Reports whether any archived row has an EbppPaymentId, across all mandators, since no
        /// mandator condition is added. Only PaymentId is selected, so the check loads one narrow
        /// column.
        /// </summary>
        public static bool GetEbppUsage()
        {
            VWArchivCollection coll = new VWArchivCollection(KindOfDB.ArchivEF);

            coll.Query.Where(coll.Query.EbppPaymentId.IsNotNull());
            coll.Query.Select(coll.Query.PaymentId);

            if (coll.Query.Load())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the mandator's rows whose DueDate lies between dateFrom.Date and dateTo.Date and
        /// groups them by a column chosen by statisticType. Each group returns the item as
        /// StatisticItem, the row Count and the amount Sum rounded to 8 places, ordered ascending
        /// by that item.
        /// </summary>
        public static VWArchivCollection GetStatistics(int currentMandator, int statisticType, DateTime dateFrom, DateTime dateTo, out DataTable dataTable)
        {
            VWArchivCollection coll = new VWArchivCollection(KindOfDB.ArchivEF);

            // 1 groups by Number, 2 by BenAccount, 3 by Beneficiary and 4 by Currency; any other
            // value, including 0 or negatives, groups by Bookingtext.
            switch (statisticType)
            {
                case 1:
                    coll.Query.Select(coll.Query.Number.As("StatisticItem"), coll.Query.PaymentId.Count().As("Count"),
                                      coll.Query.Amount.Sum().Round(8).As("Sum"));
                    coll.Query.GroupBy(coll.Query.Number);
                    coll.Query.OrderBy(coll.Query.Number.Ascending);
                    break;
                case 2:
                    coll.Query.Select(coll.Query.BenAccount.As("StatisticItem"), coll.Query.PaymentId.Count().As("Count"),
                                      coll.Query.Amount.Sum().Round(8).As("Sum"));
                    coll.Query.GroupBy(coll.Query.BenAccount);
                    coll.Query.OrderBy(coll.Query.BenAccount.Ascending);
                    break;
                case 3:
                    coll.Query.Select(coll.Query.Beneficiary.As("StatisticItem"), coll.Query.PaymentId.Count().As("Count"),
                                      coll.Query.Amount.Sum().Round(8).As("Sum"));
                    coll.Query.GroupBy(coll.Query.Beneficiary);
                    coll.Query.OrderBy(coll.Query.Beneficiary.Ascending);
                    break;
                case 4:
                    coll.Query.Select(coll.Query.Currency.As("StatisticItem"), coll.Query.PaymentId.Count().As("Count"),
                                      coll.Query.Amount.Sum().Round(8).As("Sum"));
                    coll.Query.GroupBy(coll.Query.Currency);
                    coll.Query.OrderBy(coll.Query.Currency.Ascending);
                    break;
                default:
                    coll.Query.Select(coll.Query.Bookingtext.As("StatisticItem"), coll.Query.PaymentId.Count().As("Count"),
                                      coll.Query.Amount.Sum().Round(8).As("Sum"));
                    coll.Query.GroupBy(coll.Query.Bookingtext);
                    coll.Query.OrderBy(coll.Query.Bookingtext.Ascending);
                    break;
            }

            coll.Query.Where(coll.Query.MandatorId.Equal(currentMandator));
            // .Date drops the time of day, so both bounds are midnight; a dateTo with any time
            // still compares against the start of that day.
            coll.Query.Where(coll.Query.DueDate.GreaterThanOrEqual(dateFrom.Date));
            coll.Query.Where(coll.Query.DueDate.LessThanOrEqual(dateTo.Date));

            // The same query is executed twice: once into the out DataTable and once into the
            // collection, so both hold the grouped rows.
            dataTable = coll.Query.LoadDataTable();
            coll.Query.Load();

            return coll;
        }

        /// <summary>
        /// Returns the ungrouped rows behind GetStatistics for the same mandator and DueDate range.
        /// They are ordered by the column that statisticType would group by there, using the same
        /// number mapping with Bookingtext as the default.
        /// </summary>
        public static VWArchivCollection GetStatisticDetails(int currentMandator, int statisticType, DateTime dateFrom, DateTime dateTo)
        {
            VWArchivCollection coll = new VWArchivCollection(KindOfDB.ArchivEF);

            switch (statisticType)
            {
                case 1:
                    coll.Query.OrderBy(coll.Query.Number.Ascending);
                    break;
                case 2:
                    coll.Query.OrderBy(coll.Query.BenAccount.Ascending);
                    break;
                case 3:
                    coll.Query.OrderBy(coll.Query.Beneficiary.Ascending);
                    break;
                case 4:
                    coll.Query.OrderBy(coll.Query.Currency.Ascending);
                    break;
                default:
                    coll.Query.OrderBy(coll.Query.Bookingtext.Ascending);
                    break;
            }

            coll.Query.Where(coll.Query.MandatorId.Equal(currentMandator));
            coll.Query.Where(coll.Query.DueDate.GreaterThanOrEqual(dateFrom.Date));
            coll.Query.Where(coll.Query.DueDate.LessThanOrEqual(dateTo.Date));

            // The Load result is not checked, so the collection is returned even when it has no
            // rows, unlike LoadAllWithFilter, which returns null.
            coll.Query.Load();

            return coll;
        }

        #endregion

        #region Public fields
        /// <summary>
        /// Defaults to true, so Save takes the retry path; Save clears it only for the duration of
        /// that call.
        /// </summary>
        public bool RetryOperations = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Sets no connection string here; CreateInstance uses this constructor.
        /// </summary>
        public VWArchiv()
        {
          
        }

        /// <summary>
        /// Points the entity at the given database, with ReadWriteWithRetriesNoTransaction as the
        /// open mode.
        /// </summary>
        public VWArchiv(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadWriteWithRetriesNoTransaction);
        }

        public VWArchiv(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

        #region Overrides

        #region AddNew
        /// <summary>
        /// Empty body, so calling AddNew on a VWArchiv does nothing.
        /// </summary>
        public virtual void AddNew()
        {
        }
        #endregion

        #region Debug
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }
        #endregion

        #region CreateInstance
        /// <summary>
        /// New instances are created without a KindOfDB, so this class sets no connection string
        /// for them.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new VWArchiv();
        }
        #endregion

        #region Save
        /// <summary>
        /// When RetryOperations is true, the entity is handed to SaveEntityWithRetry with the flag
        /// cleared. Any call back into Save during that helper therefore reaches base.Save instead
        /// of recursing. The finally block restores the flag even when saving throws.
        /// </summary>
        public override void Save()
        {
            if(RetryOperations)
            {
                RetryOperations = false;

                try
                {
                    // Save Entity with Retry
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }
        #endregion

        #region implicit Stub Operator
        /// <summary>
        /// Lets a VWArchiv be passed wherever a VWArchivProxyStub is expected, by wrapping it in a
        /// new stub.
        /// </summary>
        public static implicit operator VWArchivProxyStub(VWArchiv entity)
        {
            return new VWArchivProxyStub(entity);
        }
        #endregion

        #endregion
    }
}
