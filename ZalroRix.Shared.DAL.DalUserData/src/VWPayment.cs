/*
 * Reads payment rows from the user-data database through EntitySpaces query objects and wraps the
 * entity and its collection for saving, proxy conversion and WCF transport. Each static query
 * method creates a fresh VWPaymentCollection bound to KindOfDB.USERDATA, adds conditions to its
 * Query, then loads it. LoadAllWithFilter and GetTotals share SetFilter, which adds the mandator
 * scope and whichever optional filter parts are flagged. The statistics methods take the mandator
 * and date range as arguments rather than from UserContext, and turn an integer type code into a
 * grouping or ordering column. Save and the collection's LoadAll both route through DalDBManager
 * retry helpers.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using SELLAZA.CoreLib;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [XmlType("VWPayment")]
    [DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    public class VWPayment: esVWPayment, IPaymentAndHolderAddresses
	{
        /// <summary>
        /// When true, Save goes through DalDBManager.SaveEntityWithRetry; Save clears it for the
        /// length of that call.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Returns null when no row has this PaymentId, so callers must check before use.
        /// </summary>
        public static VWPayment LoadByPrimaryKey(Guid id)
        {
            VWPayment entityTest = new VWPayment(KindOfDB.USERDATA);
            entityTest.Query.Where(entityTest.Query.PaymentId.Equal(id));
            if (entityTest.Query.Load())
            {
                return entityTest;
            }
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty collection when nothing matches.
        /// </summary>
        public static VWPaymentCollection LoadAllWithFilter(PaymentFilter filter)
        {
            VWPaymentCollection paymentTestCollection = new VWPaymentCollection(KindOfDB.USERDATA);
            SetFilter(paymentTestCollection, filter);
            // This mandator condition is added whether or not CurrentMandatorAvailable is true, so
            // the result is always scoped to CurrentMandatorId even when SetFilter skipped its own
            // mandator clause.
            paymentTestCollection.Query.Where(
                paymentTestCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            // LoadAll is the override below, so this load goes through
            // DalDBManager.LoadAllWithRetry.
            if (paymentTestCollection.LoadAll())
            {
                return paymentTestCollection;
            }
            return null;
        }

        /// <summary>
        /// Runs one aggregate query over the filtered rows and writes the result into count and
        /// amount. If Query.Load returns false, both ref values keep whatever the caller passed in.
        /// Example: three matching payments of 10.50, 20 and 4.25 give count 3 and amount 34.75.
        /// </summary>
        public static void GetTotals(PaymentFilter filter, ref int count, ref decimal amount)
        {
            VWPaymentCollection paymentTestCollection = new VWPaymentCollection(KindOfDB.USERDATA);
            SetFilter(paymentTestCollection, filter);

            // The aliases "Count" and "Amount" are the names GetColumn reads back below; renaming
            // one side alone breaks the lookup.
            paymentTestCollection.Query.Select(
                paymentTestCollection.Query.PaymentId.Count().As("Count"),
                paymentTestCollection.Query.Amount.Sum().Round(8).As("Amount"));
            if (paymentTestCollection.Query.Load())
            {
                count = Convert.ToInt32(paymentTestCollection[0].GetColumn("Count"));
                amount = 0;
                // A SQL SUM over zero rows yields NULL, so the amount column is read only when at
                // least one row was counted; otherwise amount stays 0.
                if (count > 0)
                {
                    amount = Convert.ToDecimal(paymentTestCollection[0].GetColumn("Amount"));
                }
            }
        }

        /// <summary>
        /// Checks across all mandators, with no UserContext scope, whether any payment carries an
        /// EbppPaymentId. Only PaymentId is selected to keep each row narrow, but every matching
        /// row is still loaded.
        /// </summary>
        public static bool GetEbppUsage()
        {
            VWPaymentCollection paymentTestCollection = new VWPaymentCollection(KindOfDB.USERDATA);
            paymentTestCollection.Query.Where(paymentTestCollection.Query.EbppPaymentId.IsNotNull());
            paymentTestCollection.Query.Select(paymentTestCollection.Query.PaymentId);
            if (paymentTestCollection.Query.Load())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds conditions to coll.Query without loading it. The mandator clause depends only on
        /// CurrentMandatorAvailable; all other clauses run only when filter.FilterSet is true, and
        /// each one also needs its own flag. Every added clause further narrows the result.
        /// </summary>
        private static void SetFilter(VWPaymentCollection coll, PaymentFilter filter)
        {
            if (UserContext.Instance.CurrentMandatorAvailable)
            {
                coll.Query.Where(
                    coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            }

            // With FilterSet false the individual flags are not read at all, so setting a single
            // flag alone has no effect.
            if (filter.FilterSet)
            {
                if (filter.DebitAccountFilterSet)
                {
                    coll.Query.Where(
                        coll.Query.AccountId.Equal(filter.AccountId));
                }
                if (filter.NameFilterSet)
                {
                    // The creditor name matches as a substring of either BenAddr1 or BenName; for
                    // example "Meier" matches a BenName of "Hans Meier".
                    coll.Query.Where(
                        coll.Query.Or(coll.Query.BenAddr1.Like("%" + filter.CreditorName + "%"), coll.Query.BenName.Like("%" + filter.CreditorName + "%")));
                }
                if (filter.CreditAccountFilterSet)
                {
                    // The entered account is tried in four forms: the raw text with spaces
                    // removed, and the IBAN, ESR TN and ESR PK transfer formats. A row matches if
                    // its BenAccount contains any one of them.
                    string iban = IBANFunc.TransferFormat(filter.CreditAccount);
                    string tn = ESRFunc.TransferFormatTN(filter.CreditAccount);
                    string pk = ESRFunc.TransferFormatPK(filter.CreditAccount);
                    coll.Query.Where(
                        coll.Query.Or(
                            coll.Query.BenAccount.Like("%" + filter.CreditAccount.Replace(" ", "") + "%"),
                            coll.Query.BenAccount.Like("%" + iban + "%"),
                            coll.Query.BenAccount.Like("%" + tn + "%"),
                            coll.Query.BenAccount.Like("%" + pk + "%")));
                }
                if (filter.CategoryFilterSet)
                {
                    coll.Query.Where(
                        coll.Query.CategoryId.Equal(filter.CategoryId));
                }
                if (filter.BookingTextFilterSet)
                {
                    coll.Query.Where(
                        coll.Query.Bookingtext.Like("%" + filter.BookingText + "%"));
                }
                if (filter.ListNameFilterSet)
                {
                    coll.Query.Where(
                        coll.Query.ListName.Like("%" + filter.ListName + "%"));
                }
                if (filter.DateFromFilterSet)
                {
                    coll.Query.Where(
                        coll.Query.DueDate.GreaterThanOrEqual(filter.DateFrom));
                }
                if (filter.DateToFilterSet)
                {
                    coll.Query.Where(
                        coll.Query.DueDate.LessThanOrEqual(filter.DateTo));
                }
                if (filter.CurrencyFilterSet)
                {
                    coll.Query.Where(
                        coll.Query.Currency.Equal(filter.Currency));
                }
                if (filter.AmountFilterSet)
                {
                    // Comparer holds a symbol from the filter; any value other than the four
                    // listed, including null, falls through to an exact equality test.
                    switch (filter.Comparer)
                    {
                        case ">":
                            coll.Query.Where(
                                coll.Query.Amount.GreaterThan(filter.Amount));
                            break;
                        case "<":
                            coll.Query.Where(
                                coll.Query.Amount.LessThan(filter.Amount));
                            break;
                        case "≥":
                            coll.Query.Where(
                                coll.Query.Amount.GreaterThanOrEqual(filter.Amount));
                            break;
                        case "≤":
                            coll.Query.Where(
                                coll.Query.Amount.LessThanOrEqual(filter.Amount));
                            break;
                        default:
                            coll.Query.Where(
                                coll.Query.Amount.Equal(filter.Amount));
                            break;
                    }
                }

                #region Fibu fields

                // The search text matches as a substring of CMBookingId.
                if (filter.FibuSearchTextSet)
                {
                    coll.Query.Where(
                        coll.Query.CMBookingId.Like("%" + filter.FibuSearchText + "%"));
                }

                #endregion
            }
        }

        #region Statistikabfragen

        /// <summary>
        /// Groups the mandator's payments in the due-date range by a column picked by
        /// statisticType: 1 is Number, 2 is BenAccount, 3 is Beneficiary, 4 is Currency, and any
        /// other value is Bookingtext. Each group yields StatisticItem, Count and Sum. The grouped
        /// result is returned twice: as the dataTable out value and as the loaded collection.
        /// </summary>
        public static VWPaymentCollection GetStatistics(int currentMandator, int statisticType, DateTime dateFrom, DateTime dateTo, out DataTable dataTable)
        {
            VWPaymentCollection nativeTestCollection = new VWPaymentCollection(KindOfDB.USERDATA);
            switch (statisticType)
            {
                case 1:
                    // Every branch uses the same three aliases, so callers can read StatisticItem,
                    // Count and Sum without knowing which column was grouped.
                    nativeTestCollection.Query.Select(
                        nativeTestCollection.Query.Number.As("StatisticItem"),
                        nativeTestCollection.Query.PaymentId.Count().As("Count"),
                        nativeTestCollection.Query.Amount.Sum().Round(8).As("Sum"));
                    nativeTestCollection.Query.GroupBy(nativeTestCollection.Query.Number);
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Number.Ascending);
                    break;
                case 2:
                    nativeTestCollection.Query.Select(
                        nativeTestCollection.Query.BenAccount.As("StatisticItem"),
                        nativeTestCollection.Query.PaymentId.Count().As("Count"),
                        nativeTestCollection.Query.Amount.Sum().Round(8).As("Sum"));
                    nativeTestCollection.Query.GroupBy(nativeTestCollection.Query.BenAccount);
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.BenAccount.Ascending);
                    break;
                case 3:
                    nativeTestCollection.Query.Select(
                        nativeTestCollection.Query.Beneficiary.As("StatisticItem"),
                        nativeTestCollection.Query.PaymentId.Count().As("Count"),
                        nativeTestCollection.Query.Amount.Sum().Round(8).As("Sum"));
                    nativeTestCollection.Query.GroupBy(nativeTestCollection.Query.Beneficiary);
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Beneficiary.Ascending);
                    break;
                case 4:
                    nativeTestCollection.Query.Select(
                        nativeTestCollection.Query.Currency.As("StatisticItem"),
                        nativeTestCollection.Query.PaymentId.Count().As("Count"),
                        nativeTestCollection.Query.Amount.Sum().Round(8).As("Sum"));
                    nativeTestCollection.Query.GroupBy(nativeTestCollection.Query.Currency);
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Currency.Ascending);
                    break;
                default:
                    nativeTestCollection.Query.Select(
                        nativeTestCollection.Query.Bookingtext.As("StatisticItem"),
                        nativeTestCollection.Query.PaymentId.Count().As("Count"),
                        nativeTestCollection.Query.Amount.Sum().Round(8).As("Sum"));
                    nativeTestCollection.Query.GroupBy(nativeTestCollection.Query.Bookingtext);
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Bookingtext.Ascending);
                    break;
            }
            nativeTestCollection.Query.Where(
                nativeTestCollection.Query.MandatorId.Equal(currentMandator));
            // Both bounds use only the date part, so any time of day passed in dateFrom or dateTo
            // is dropped before comparing with DueDate.
            nativeTestCollection.Query.Where(
                nativeTestCollection.Query.DueDate.GreaterThanOrEqual(dateFrom.Date));
            nativeTestCollection.Query.Where(
                nativeTestCollection.Query.DueDate.LessThanOrEqual(dateTo.Date));
            // The query is executed here into a DataTable and executed again by the Load below to
            // fill the collection, so the database is queried twice.
            dataTable = nativeTestCollection.Query.LoadDataTable();

            nativeTestCollection.Query.Load();

            return nativeTestCollection;
        }

        /// <summary>
        /// Returns the ungrouped payment rows behind GetStatistics, using the same type codes only
        /// to choose the sort column. The collection is returned even when Load finds nothing,
        /// unlike LoadAllWithFilter, which returns null.
        /// </summary>
        public static VWPaymentCollection GetStatisticDetails(int currentMandator, int statisticType, DateTime dateFrom, DateTime dateTo)
        {
            VWPaymentCollection nativeTestCollection = new VWPaymentCollection(KindOfDB.USERDATA);
            switch (statisticType)
            {
                case 1:
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Number.Ascending);
                    break;
                case 2:
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.BenAccount.Ascending);
                    break;
                case 3:
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Beneficiary.Ascending);
                    break;
                case 4:
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Currency.Ascending);
                    break;
                default:
                    nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.Bookingtext.Ascending);
                    break;
            }
            nativeTestCollection.Query.Where(
                nativeTestCollection.Query.MandatorId.Equal(currentMandator));
            nativeTestCollection.Query.Where(
                nativeTestCollection.Query.DueDate.GreaterThanOrEqual(dateFrom.Date));
            nativeTestCollection.Query.Where(
                nativeTestCollection.Query.DueDate.LessThanOrEqual(dateTo.Date));

            nativeTestCollection.Query.Load();

            return nativeTestCollection;
        }

        #endregion

        #region esDefault

        /// <summary>
        /// Leaves the connection unset; the other two constructors bind it to a database through
        /// DalDBManager.
        /// </summary>
        public VWPayment()
        {
        }
        /// <summary>
        /// Same as the next constructor with DbOpenMode.Default.
        /// </summary>
        public VWPayment(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Default);
        }
        public VWPayment(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        public virtual void AddNew()
        {
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

        /// <summary>
        /// Returns an entity built by the parameterless constructor, so no connection string is
        /// applied here.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new VWPayment();
        }

        /// <summary>
        /// Clearing RetryOperations before calling the helper means any Save call made on this
        /// entity while the helper runs reaches base.Save instead of entering the helper again.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Runs even when the helper throws, so later Save calls use the retry path
                    // again.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        /// Lets a VWPayment be passed wherever a VWPaymentProxyStub is expected, wrapping it in a
        /// new stub.
        /// </summary>
        public static implicit operator VWPaymentProxyStub(VWPayment entity)
        {
            return new VWPaymentProxyStub(entity);
        }
    }

    [Serializable]
    [ToolboxItem(false)]
    [XmlType("VWPaymentCollection")]
    [CollectionDataContract]
    [DebuggerDisplay("Count = {Count}")]
	public class VWPaymentCollection : esVWPaymentCollection
    {
        /// <summary>
        /// Loads payments by id across all mandators, with no UserContext scope. Null or empty
        /// input gives an empty list, never null. The ids are split by Partition(200) and each
        /// sublist is fetched with its own IN query on the ids' string forms; results are appended
        /// sublist by sublist. The result is not reordered to match the input order.
        /// </summary>
        public static List<VWPayment> GetPayments(params Guid[] paymentIds)
        {
            List<VWPayment> paymentList = new List<VWPayment>();
            if (paymentIds != null && paymentIds.Length != 0)
            {
                foreach (List<Guid> paymentIdSubList in paymentIds.Partition(200))
                {
                    VWPaymentCollection payments = new VWPaymentCollection(KindOfDB.USERDATA);
                    // Query.Load is called directly, so these loads skip the LoadAllWithRetry path
                    // used by LoadAll.
                    payments.Query.Where(payments.Query.PaymentId.In((paymentIdSubList.Select(i => i.ToString())).ToArray()));
                    if (payments.Query.Load())
                    {
                        foreach (VWPayment payment in payments)
                        {
                            paymentList.Add(payment);
                        }
                    }
                }
            }

            return paymentList;
        }

        #region esDefault

        public VWPaymentCollection()
        {
        }
        public VWPaymentCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Default);
        }
        public VWPaymentCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        public override bool LoadAll()
        {
            // Passes base.LoadAll as the delegate, so the helper can run the framework's own load
            // under its retry handling.
            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }

        public static implicit operator VWPaymentCollectionProxyStub(VWPaymentCollection coll)
        {
            return new VWPaymentCollectionProxyStub(coll);
        }

        #region VWPaymentCollectionWCFPacket Class

        /// <summary>
        /// Wraps a collection for WCF transport; the two implicit operators convert between packet
        /// and collection in either direction.
        /// </summary>
        [DataContract]
        [KnownType(typeof(VWPayment))]
        public class VWPaymentCollectionWCFPacket : esCollectionWCFPacket<VWPaymentCollection>
        {
            public static implicit operator VWPaymentCollection(VWPaymentCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator VWPaymentCollectionWCFPacket(VWPaymentCollection collection)
            {
                return new VWPaymentCollectionWCFPacket { Collection = collection };
            }
        }

        #endregion
    }
}
