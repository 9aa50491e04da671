/*
 * Data access for the VWCategoryTransactions view through EntitySpaces, made of an entity, a
 * collection and a query class, plus static helpers that run filtered or aggregate queries on a
 * collection bound to ePlug4_4. Each helper fills the collection's Query with select, group,
 * filter and sort clauses and then calls Query.Load, which the query class routes through
 * DalDBManager.LoadWithRetry. LoadAll and Save also go through DalDBManager retry helpers.
 * Constructors that take a KindOfDB set the connection before any load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VWCategoryTransactions' view
	/// </summary>

	[Serializable]
	[XmlType("VWCategoryTransactions")]
	[DataContract]
	[DebuggerDisplay("Data = {Debug}")]
	public class VWCategoryTransactions : esVWCategoryTransactions
	{
		/// <summary>
		/// Loads every row through the retrying LoadAll below, and returns null rather than an
		/// empty collection when LoadAll reports false.
		/// </summary>
		public static VWCategoryTransactionsCollection GetCollection()
		{
			VWCategoryTransactionsCollection coll = new VWCategoryTransactionsCollection(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);
			if (coll.LoadAll())
				return coll;
			else
				return null;
		}
		/// <summary>
		/// Sums Amount per category for one mandator, one main category type and one BookingDate
		/// range. Each row carries the category and main category keys and names, SumAmount rounded
		/// to 8 decimals, and CountAmount, which counts only non-null Amount values because it is a
		/// SQL COUNT on a column. With groupByCostCenter true, a category booked on two cost
		/// centers yields two rows instead of one.
		/// </summary>
		public static VWCategoryTransactionsCollection GetSummaryByDate(MainCategory.MainCategoryType type, DateTime from, DateTime to, bool groupByCostCenter, int mandatorId)
		{
			VWCategoryTransactionsCollection coll = new VWCategoryTransactionsCollection(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);

			// Both branches keep every non-aggregated selected column in GroupBy; adding a column
			// to Select without grouping by it would make the SQL invalid.
			if (groupByCostCenter)
			{
				coll.Query.Select(coll.Query.CategoryId.As("CategoryId"), coll.Query.Name.As("Name"), coll.Query.MainCategoryId.As("MainCategoryId"),
					coll.Query.Type.As("Type"), coll.Query.MainName.As("MainName"), coll.Query.Amount.Sum().Round(8).As("SumAmount"), coll.Query.Amount.Count().As("CountAmount"),
					coll.Query.CostCenterId.As("CostCenterId"));
				coll.Query.GroupBy(coll.Query.CategoryId, coll.Query.Name, coll.Query.MainCategoryId, coll.Query.Type, coll.Query.MainName, coll.Query.CostCenterId);
			}
			else
			{
				coll.Query.Select(coll.Query.CategoryId.As("CategoryId"), coll.Query.Name.As("Name"), coll.Query.MainCategoryId.As("MainCategoryId"),
					coll.Query.Type.As("Type"), coll.Query.MainName.As("MainName"), coll.Query.Amount.Sum().Round(8).As("SumAmount"), coll.Query.Amount.Count().As("CountAmount"));
				coll.Query.GroupBy(coll.Query.CategoryId, coll.Query.Name, coll.Query.MainCategoryId, coll.Query.Type, coll.Query.MainName);
			}
			// Each Where adds a condition that every row must meet. Both date bounds are
			// inclusive, so if BookingDate carries a time, a to value at midnight leaves out
			// bookings later that day.
			coll.Query.Where(coll.Query.MandatorId.Equal(mandatorId));
			coll.Query.Where(coll.Query.BookingDate >= from);
			coll.Query.Where(coll.Query.BookingDate <= to);
			coll.Query.Where(coll.Query.Type == type);
			coll.Query.OrderBy(coll.Query.MainName.Ascending, coll.Query.Name.Ascending);
			// Callers must check for null, because a false result from Load is returned as null
			// and not as the collection.
			if (coll.Query.Load())
				return coll;
			else
				return null;
		}

		/// <summary>
		/// Uses the same filters as GetSummaryByDate but groups only by main category, so all
		/// categories under one main category add up to a single SumAmount and CountAmount.
		/// </summary>
		public static VWCategoryTransactionsCollection GetMainSummaryByDate(MainCategory.MainCategoryType type, DateTime from, DateTime to, int mandatorId)
		{
			VWCategoryTransactionsCollection coll = new VWCategoryTransactionsCollection(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);

			coll.Query.Select(coll.Query.MainCategoryId.As("MainCategoryId"),
					coll.Query.Type.As("Type"), coll.Query.MainName.As("MainName"), coll.Query.Amount.Sum().Round(8).As("SumAmount"), coll.Query.Amount.Count().As("CountAmount"));
			coll.Query.Where(coll.Query.MandatorId.Equal(mandatorId));
			coll.Query.Where(coll.Query.BookingDate >= from);
			coll.Query.Where(coll.Query.BookingDate <= to);
			coll.Query.Where(coll.Query.Type == type);
			coll.Query.GroupBy(coll.Query.MainCategoryId, coll.Query.Type, coll.Query.MainName);
			coll.Query.OrderBy(coll.Query.MainName.Ascending);
			if (coll.Query.Load())
				return coll;
			else
				return null;
		}

		/// <summary>
		/// Returns every column for one category within an inclusive date range, oldest first, with
		/// no mandator or type filter.
		/// </summary>
		public static VWCategoryTransactionsCollection GetTransactionsPerCategory(Guid categoryId, System.DateTime from, System.DateTime to)
		{
			VWCategoryTransactionsCollection coll = new VWCategoryTransactionsCollection(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);

			coll.Query.Where(coll.Query.BookingDate >= from);
			coll.Query.Where(coll.Query.BookingDate <= to);
			coll.Query.Where(coll.Query.CategoryId == categoryId);
			coll.Query.OrderBy(coll.Query.BookingDate.Ascending);
			if (coll.Query.Load())
				return coll;
			else
				return null;
		}

		/// <summary>
		/// Read by Save: true routes saving through DalDBManager.SaveEntityWithRetry, and false
		/// calls base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		public VWCategoryTransactions()
		{
		}

		public VWCategoryTransactions(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

		public VWCategoryTransactions(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug { get { return base.Debug; } }

		public virtual void AddNew()
		{
		}

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			return new VWCategoryTransactions();
		}

		/// <summary>
		/// The flag is cleared before the retry helper runs, so any Save on this entity made during
		/// that helper goes straight to base.Save and does not nest another retry. The finally
		/// block restores true even when the helper throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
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

		public static implicit operator VWCategoryTransactionsProxyStub(VWCategoryTransactions entity)
		{
			return new VWCategoryTransactionsProxyStub(entity);
		}
	}

	[Serializable]
	[XmlType("VWCategoryTransactionsCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	public class VWCategoryTransactionsCollection : esVWCategoryTransactionsCollection, IEnumerable<VWCategoryTransactions>
	{
		public VWCategoryTransactionsCollection()
		{
		}

		public VWCategoryTransactionsCollection(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

		public VWCategoryTransactionsCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Passes base.LoadAll to DalDBManager.LoadAllWithRetry as the operation to run, with
		/// dynamic SQL as the access type.
		/// </summary>
		public override bool LoadAll()
		{
			return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL, base.LoadAll);
		}

		public static implicit operator VWCategoryTransactionsCollectionProxyStub(VWCategoryTransactionsCollection coll)
		{
			return new VWCategoryTransactionsCollectionProxyStub(coll);
		}

		/// <summary>
		/// The two implicit operators let a packet and a collection stand in for each other, and
		/// KnownType lets the serializer accept VWCategoryTransactions items.
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWCategoryTransactions))]
		public class VWCategoryTransactionsCollectionWCFPacket : esCollectionWCFPacket<VWCategoryTransactionsCollection>
		{
			public static implicit operator VWCategoryTransactionsCollection(VWCategoryTransactionsCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWCategoryTransactionsCollectionWCFPacket(VWCategoryTransactionsCollection collection)
			{
				var result = new VWCategoryTransactionsCollectionWCFPacket();
				result.Collection = collection;
				return result;
			}
		}
	}

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class VWCategoryTransactionsQuery : esVWCategoryTransactionsQuery
	{
		public VWCategoryTransactionsQuery()
			: base()
		{
		}

		/// <summary>
		/// This constructor and the next one set the connection through es2. The joinAlias
		/// constructor sets no connection and only gives this query an alias for joins.
		/// </summary>
		public VWCategoryTransactionsQuery(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}

		public VWCategoryTransactionsQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public VWCategoryTransactionsQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		/// <summary>
		/// Every Load on this query, including the calls made by the static helpers above, runs
		/// base.Load under DalDBManager.LoadWithRetry.
		/// </summary>
		public override bool Load()
		{
			return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

		protected override string GetQueryName() { return "VWCategoryTransactionsQuery"; }

		/// <summary>
		/// Serializes the query definition to XML; the operator below rebuilds a
		/// VWCategoryTransactionsQuery from such a string.
		/// </summary>
		public static explicit operator string(VWCategoryTransactionsQuery query)
		{
			return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWCategoryTransactionsQuery(string query)
		{
			return (VWCategoryTransactionsQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWCategoryTransactionsQuery));
		}
	}
}
