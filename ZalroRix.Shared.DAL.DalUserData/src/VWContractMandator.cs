/*
 * Reads the VWContractMandator view through EntitySpaces entity, collection and query classes,
 * each of which can be bound to a database chosen by KindOfDB. The two static helpers build a
 * VWContractMandatorQuery on ePlug4_4, sort it and return the whole view as a DataTable; they
 * differ only in the sort column. Query loads, the collection's LoadAll and the entity's Save run
 * through DalDBManager retry helpers. The query also converts to and from an XML string.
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
	/// Encapsulates the 'VWContractMandator' view
	/// </summary>

	[Serializable]
	[XmlType("VWContractMandator")]
	[DataContract]
	[DebuggerDisplay("Data = {Debug}")]
	public class VWContractMandator : esVWContractMandator
	{
		/// <summary>
		/// Returns all rows sorted by Name, or null if building or loading the query throws. The
		/// exception is caught and discarded, so null is the only sign of failure and callers must
		/// check for it.
		/// </summary>
		public static System.Data.DataTable GetMandatorContractTable()
		{
			// Clears the error message of the current UserContext before the query runs.
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				ZalroRix.Shared.DAL.DalUserData.VWContractMandatorQuery vWContractMandator = new ZalroRix.Shared.DAL.DalUserData.VWContractMandatorQuery(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);
				vWContractMandator.OrderBy(vWContractMandator.Name.Ascending);

				return vWContractMandator.LoadDataTable();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Works the same way as GetMandatorContractTable, except that rows are sorted by
		/// ContractNo.
		/// </summary>
		public static System.Data.DataTable GetContractMandatorTable()
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				ZalroRix.Shared.DAL.DalUserData.VWContractMandatorQuery vWContractMandator = new ZalroRix.Shared.DAL.DalUserData.VWContractMandatorQuery(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);
				vWContractMandator.OrderBy(vWContractMandator.ContractNo.Ascending);

				return vWContractMandator.LoadDataTable();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Read by Save: true routes saving through SaveEntityWithRetry, and false calls base.Save.
		/// </summary>
		public bool RetryOperations = true;

		public VWContractMandator()
		{
		}

		public VWContractMandator(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

		public VWContractMandator(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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
			return new VWContractMandator();
		}

		/// <summary>
		/// While the retry helper runs, the flag is false, so a nested Save on this entity uses
		/// base.Save. The finally block puts it back to true even when the helper throws.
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

		public static implicit operator VWContractMandatorProxyStub(VWContractMandator entity)
		{
			return new VWContractMandatorProxyStub(entity);
		}
	}

	[Serializable]
	[XmlType("VWContractMandatorCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	public class VWContractMandatorCollection : esVWContractMandatorCollection, IEnumerable<VWContractMandator>
	{
		public VWContractMandatorCollection()
		{
		}

		public VWContractMandatorCollection(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

		public VWContractMandatorCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Runs base.LoadAll inside DalDBManager.LoadAllWithRetry using dynamic SQL.
		/// </summary>
		public override bool LoadAll()
		{
			return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL, base.LoadAll);
		}

		public static implicit operator VWContractMandatorCollectionProxyStub(VWContractMandatorCollection coll)
		{
			return new VWContractMandatorCollectionProxyStub(coll);
		}

		[DataContract]
		[KnownType(typeof(VWContractMandator))]
		public class VWContractMandatorCollectionWCFPacket : esCollectionWCFPacket<VWContractMandatorCollection>
		{
			public static implicit operator VWContractMandatorCollection(VWContractMandatorCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWContractMandatorCollectionWCFPacket(VWContractMandatorCollection collection)
			{
				var result = new VWContractMandatorCollectionWCFPacket();
				result.Collection = collection;
				return result;
			}
		}
	}

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class VWContractMandatorQuery : esVWContractMandatorQuery
	{
		public VWContractMandatorQuery()
			: base()
		{
		}

		/// <summary>
		/// Binds the query's own connection, reached through es2, to the KindOfDB database; the
		/// static helpers above use this to read from ePlug4_4.
		/// </summary>
		public VWContractMandatorQuery(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}

		public VWContractMandatorQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Sets only the join alias and leaves the connection unset.
		/// </summary>
		public VWContractMandatorQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		/// <summary>
		/// Load runs base.Load under DalDBManager.LoadWithRetry.
		/// </summary>
		public override bool Load()
		{
			return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

		protected override string GetQueryName() { return "VWContractMandatorQuery"; }

		/// <summary>
		/// Turns the query definition into XML; the next operator parses such XML back into a
		/// VWContractMandatorQuery.
		/// </summary>
		public static explicit operator string(VWContractMandatorQuery query)
		{
			return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWContractMandatorQuery(string query)
		{
			return (VWContractMandatorQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWContractMandatorQuery));
		}
	}
}
