/*
 * Wraps the table of localized link entries as an InfoUrl entity, an InfoUrlCollection and an
 * InfoUrlQuery. Two static lookups on InfoUrl filter the table by its Key column through a
 * read-only Advert collection query. One lookup picks the URL column that matches the current
 * user's language, and the other reads a description. InfoUrl keys are Guids, and both the entity
 * and the collection can assign a new one when adding. Saving, loading and deleting follow the
 * same DalDBManager retry and LastErrorMessage pattern as the other entity types in this assembly.
 */
using System;
using System.Linq;
using EntitySpaces.Core;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract, XmlType("InfoUrl")]
	public class InfoUrl : esInfoUrl
	{
		#region Public variables

		/// <summary>
		/// Key values stored in the Key column, suitable as the argument to GetUrlFromKey.
		/// </summary>
		public const string urlKeySepaInfo = "SepaInfo";
		public const string urlKeyIbanInfo = "IbanInfo";
		public const string urlKeyIbanInfo2 = "IbanInfo2";

		/// <summary>
		/// Returns an empty string when the query loads nothing, so callers must handle "" rather
		/// than null for unknown keys.
		/// </summary>
		public static string GetUrlFromKey(string key)
		{
			string url = string.Empty;
			InfoUrlCollection urlCollection = new InfoUrlCollection(ZalroRix.Shared.Core.KindOfDB.Advert);
			urlCollection.Query.Where(urlCollection.Query.Key.Equal(key));
			// Only the first loaded row is read, so if several rows share a key the others are
			// ignored.
			if (urlCollection.Query.Load())
			{
				// English, French and Italian have their own columns, and every other language
				// value reads UrlDe.
				switch (ZalroRix.Shared.Core.UserContext.Instance.Language)
				{
					case Constants.UserLanguage.English:
						url = urlCollection[0].UrlEn;
						break;
					case Constants.UserLanguage.French:
						url = urlCollection[0].UrlFr;
						break;
					case Constants.UserLanguage.Italian:
						url = urlCollection[0].UrlIt;
						break;
					default:
						url = urlCollection[0].UrlDe;
						break;
				}
				// A missing translation falls back to German. For example, an Italian user whose
				// row has UrlIt null or "" gets UrlDe.
				if (string.IsNullOrEmpty(url))
				{
					url = urlCollection[0].UrlDe;
				}
			}

			return url;
		}

		/// <summary>
		/// Reads the Description of the row keyed "TestEnvironment", not any URL column. Returns an
		/// empty string when no such row loads.
		/// </summary>
		public static string GetTestEnvName()
		{
			string value = string.Empty;
			InfoUrlCollection urlCollection = new InfoUrlCollection(ZalroRix.Shared.Core.KindOfDB.Advert);
			urlCollection.Query.Where(urlCollection.Query.Key.Equal("TestEnvironment"));
			if (urlCollection.Query.Load())
			{
				value = urlCollection[0].Description;
			}

			return value;
		}


		public bool RetryOperations = true;

		#endregion

		#region Constructors

		public InfoUrl() : base() {}

		public InfoUrl(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public InfoUrl(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion
  
		#region Collection Initializers and AddNew	
		/// <summary>
		/// The primary key is a Guid generated on the client, so calling this before saving gives
		/// the entity its key.
		/// </summary>
		public virtual void AddNew()
		{
            this.InfoUrlId = System.Guid.NewGuid();								
		}
		#endregion
    
		#region Protected attributes		
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		#endregion
		
		public override esEntity CreateInstance()
		{
			return new InfoUrl();
		}
		#region Save & Delete Methods
		/// <summary>
		/// The flag stops a nested Save from re-entering the retry helper, and finally resets it
		/// even if saving throws.
		/// </summary>
		public override void Save()
		{
			if (this.RetryOperations == true)
			{
				this.RetryOperations = false;

				try
				{					
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
                    this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
		
		/// <summary>
		/// Null covers both a missing row and a failure. LastErrorMessage stays empty for the first
		/// case and holds the exception message for the second.
		/// </summary>
		public static InfoUrl Load(Guid infoUrlId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			InfoUrl entity = new InfoUrl(ZalroRix.Shared.Core.KindOfDB.Advert, dbOpenMode);
			try
			{
				if (entity.LoadByPrimaryKey(infoUrlId))
				{
					return entity;
				}
				return null;
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				ZalroRix.Shared.Core.Utilities.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Returns false with Strings.String1 in LastErrorMessage when the Guid is not found.
		/// Exceptions are logged and also give false.
		/// </summary>
		public static bool Delete(Guid infoUrlId)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			InfoUrl entity = new InfoUrl(ZalroRix.Shared.Core.KindOfDB.Advert, DbOpenMode.ReadWrite);
			try
			{
				if (entity.LoadByPrimaryKey(infoUrlId))
				{
					entity.MarkAsDeleted();
					entity.Save();
					return true;
				}
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = Strings.String1;
				return false;
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				ZalroRix.Shared.Core.Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Marks a keyed, unchanged entity as deleted so the delete runs by key without a read.
		/// This entity has no connection string set here, and errors propagate.
		/// </summary>
		public static void DeleteOptimistic(System.Guid infoUrlId)
		{
			InfoUrl entity = new InfoUrl();
			entity.InfoUrlId = infoUrlId;
					
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			
			entity.Save();
		}
		
		public static void DeleteOptimistic(System.Guid infoUrlId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
		{
			InfoUrl entity = new InfoUrl();
			entity.InfoUrlId = infoUrlId;
					
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			
			entity.Save(sqlAccessType);
		}
		#endregion
		
		#region Custom Class methods and properties
		public static implicit operator InfoUrlProxyStub(InfoUrl entity)
		{
			return new InfoUrlProxyStub(entity);
		}		
		#endregion

	}


	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract, XmlType("InfoUrlCollection")]
	public class InfoUrlCollection : esInfoUrlCollection, IEnumerable<InfoUrl>
	{
		#region Constructors

		public InfoUrlCollection() : base() {}

		public InfoUrlCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
		public InfoUrlCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB,  DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion

		#region LoadAll
		
		public override bool LoadAll()
		{			
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion

		#region IEnumerable<> Members

		IEnumerator<InfoUrl> IEnumerable<InfoUrl>.GetEnumerator()
		{
			int length = this.Count;
			
			for(int i = 0; i < length; i++)
			{
				yield return this[i];
			}
		}

		#endregion
		#region AddNew
		/// <summary>
		/// Entities added through the collection receive a new Guid key straight away, just like
		/// InfoUrl.AddNew.
		/// </summary>
		public override InfoUrl AddNew()
		{
			InfoUrl entity = base.AddNew();
			entity.InfoUrlId = System.Guid.NewGuid();
			return entity;
		}
		#endregion


		#region LINQ extension methods		
		/// <summary>
		/// Searches loaded entities only. Returns null when absent and throws if the key appears
		/// twice.
		/// </summary>
		public InfoUrl FindByPrimaryKey(System.Guid infoUrlId)
		{
			return this.SingleOrDefault(e => e.InfoUrlId == infoUrlId);
		}
		
		#endregion

		#region Custom Class methods and properties
		public static implicit operator InfoUrlCollectionProxyStub(InfoUrlCollection coll)
		{
            return new InfoUrlCollectionProxyStub(coll);
		}

		[DataContract, KnownType(typeof(InfoUrl))]
		public class InfoUrlCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<InfoUrlCollection>
		{
			public static implicit operator InfoUrlCollection(InfoUrlCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator InfoUrlCollectionWCFPacket(InfoUrlCollection collection)
			{
				return new InfoUrlCollectionWCFPacket(){ Collection = collection };
			}
		}
		#endregion
		
		
	}



	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class InfoUrlQuery : esInfoUrlQuery
	{
		public InfoUrlQuery() : base() {}	

		public InfoUrlQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
		public InfoUrlQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public InfoUrlQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		#region LoadAll

		override public bool Load()
		{			
			return DalDBManager.LoadWithRetry(this, base.Load);
		}
		#endregion
		
		#region Private Methods
		protected override string GetQueryName()
		{
			return "InfoUrlQuery";
		}
		
		#endregion
				
		#region Operators
		
		public static explicit operator string(InfoUrlQuery query)
		{
			return (string)esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		public static explicit operator InfoUrlQuery(string query)
		{
			return (InfoUrlQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(InfoUrlQuery));
		}
		#endregion
	}
}
