/*
 * Reads the VWContractMandatorUser view through EntitySpaces entity and collection classes, and
 * looks up the contracts a user has for one mandator and bank clearing number. The public lookup
 * calls a private recursive version that queries on ePlug4_4. When nothing matches, that version
 * tries once more with an alternative clearing number from
 * SELLAZA.CoreLib.Constant.GetAlternativeConstant. ToString builds a display text for a contract
 * from its name or number and its description. Save and LoadAll go through DalDBManager retry
 * helpers.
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
	/// Encapsulates the 'VWContractMandatorUser' view
	/// </summary>

	[Serializable]
	[XmlType("VWContractMandatorUser")]
	[DataContract]
	[DebuggerDisplay("Data = {Debug}")]
	public class VWContractMandatorUser : esVWContractMandatorUser
	{
		/// <summary>
		/// Enables the fallback, so a clearing number that matches no contract is tried again under
		/// its alternative value.
		/// </summary>
		public static VWContractMandatorUserCollection GetContractsForUserMandatorBank(int userID, int mandatorID, string valnerelClearingNo)
		{
			return GetContractsForUserMandatorBank(userID, mandatorID, valnerelClearingNo, true);
		}

		public override string ToString()
		{
			// A contract counts as set only when ContractId is non-null and positive. Otherwise
			// the raw ContractNo is returned, which may itself be null.
			if (this.ContractId != null && this.ContractId > 0)
			{
				// The name is preferred over the number, and each branch uses the two-argument
				// format only when Description is non-empty.
				if (!string.IsNullOrEmpty(this.ContractName))
				{
					return string.IsNullOrEmpty(this.Description) ? string.Format(Strings.String3Valnerel, this.ContractName) : string.Format(Strings.String6Valnerel, this.ContractName, this.Description);
				}
				else
				{
					return string.IsNullOrEmpty(this.Description) ? string.Format(Strings.ConfigurationString3Valnerel, this.ContractNo) : string.Format(Strings.ConfigurationString6Valnerel, this.ContractNo, this.Description);
				}
			}
			else
			{
				return this.ContractNo;
			}
		}

		/// <summary>
		/// A null or empty clearing number drops the bank filter, so all VALNEREL or untyped contracts
		/// of the user and client are returned.
		/// </summary>
		private static VWContractMandatorUserCollection GetContractsForUserMandatorBank(int userID, int mandatorID, string valnerelClearingNo, bool includeFallBack)
		{
			VWContractMandatorUserCollection col = new VWContractMandatorUserCollection(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);
			// Each Where adds a condition that every row must meet, so results are limited to this
			// user and this mandator together.
			col.Query.Where(col.Query.UserId == userID);
			col.Query.Where(col.Query.MandatorId == mandatorID);
			// Keeps contracts with no bank connection type as well as VALNEREL ones; IsNull is needed
			// because equality never matches NULL.
			col.Query.Where(col.Query.Or(col.Query.BankConnectionTypeName.IsNull(), col.Query.BankConnectionTypeName == "VALNEREL"));

			if (!string.IsNullOrEmpty(valnerelClearingNo))
			{
				col.Query.Where(col.Query.ValnerelClearingNo == valnerelClearingNo);
			}
			col.Query.OrderBy(col.Query.ContractNo.Ascending);
			// The boolean result of Load is ignored; the fallback below decides by Count instead.
			col.Query.Load();

			// The recursive call passes includeFallBack false, so at most two queries run. If the
			// first finds no rows and the alternative is non-empty, the second query's result is
			// returned even when it is also empty.
			if (includeFallBack && col.Count == 0 && !string.IsNullOrEmpty(SELLAZA.CoreLib.Constant.GetAlternativeConstant(valnerelClearingNo)))
			{
				col = GetContractsForUserMandatorBank(userID, mandatorID, SELLAZA.CoreLib.Constant.GetAlternativeConstant(valnerelClearingNo), false);
			}

			return col;
		}

		public bool RetryOperations = true;

		public VWContractMandatorUser()
		{
		}

		/// <summary>
		/// Binds the entity to the KindOfDB database with the given open mode.
		/// </summary>
		public VWContractMandatorUser(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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
			return new VWContractMandatorUser();
		}

		/// <summary>
		/// The flag is false only while SaveEntityWithRetry runs, so a nested Save on this entity
		/// goes to base.Save. The finally block restores true even if the helper throws.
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

		public static implicit operator VWContractMandatorUserProxyStub(VWContractMandatorUser entity)
		{
			return new VWContractMandatorUserProxyStub(entity);
		}
	}

	[Serializable]
	[XmlType("VWContractMandatorUserCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	public class VWContractMandatorUserCollection : esVWContractMandatorUserCollection, IEnumerable<VWContractMandatorUser>
	{
		public VWContractMandatorUserCollection()
		{
		}

		public VWContractMandatorUserCollection(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

		public VWContractMandatorUserCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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

		public static implicit operator VWContractMandatorUserCollectionProxyStub(VWContractMandatorUserCollection coll)
		{
			return new VWContractMandatorUserCollectionProxyStub(coll);
		}

		[DataContract]
		[KnownType(typeof(VWContractMandatorUser))]
		public class VWContractMandatorUserCollectionWCFPacket : esCollectionWCFPacket<VWContractMandatorUserCollection>
		{
			public static implicit operator VWContractMandatorUserCollection(VWContractMandatorUserCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWContractMandatorUserCollectionWCFPacket(VWContractMandatorUserCollection collection)
			{
				var result = new VWContractMandatorUserCollectionWCFPacket();
				result.Collection = collection;
				return result;
			}
		}
	}
}
