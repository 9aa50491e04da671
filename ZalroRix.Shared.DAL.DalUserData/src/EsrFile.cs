using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using System.Data.SqlClient;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	/// <summary>
	/// Encapsulates the 'ESRFile' table
	/// </summary>

	[Serializable, XmlType("EsrFile"), DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContract(Namespace = EsrFileProxyStub.Library)] 
	public class EsrFile : esEsrFile
	{
		#region Static Helper Functions

		/// <summary>
		/// Get all data from the esrFileData table for the given esrFileId uniqueidentifier 
		/// </summary>
		/// <param name="esrFileId">Primary Key</param>
		/// <returns>string containing the file data</returns>
		public static string GetEsrFileData(Guid esrFileId)
		{
			// Get the EsrFile instance by using a Load method
			EsrFile esrFile = new EsrFile(KindOfDB.UserDataDbConnection);
			// A missing record and a record whose data converts to an empty string both come back
			// as String.Empty, so callers cannot tell the two apart.
			if (esrFile.LoadByPrimaryKey(esrFileId))
			{
				// Convert byte array to string
				return Utilities.ByteArrayToString(esrFile.FileData);		
			}
			return String.Empty;
		}

		/// <summary>
		/// Get  record corresponding to the given esrFileId uniqueidentifier 
		/// </summary>
		/// <param name="kindOfDB">Which database is to use</param>
		/// <param name="esrFileId">Primary Key</param>
		/// <returns>EsrFile instance</returns>
		public static EsrFile GetEsrFile(KindOfDB kindOfDB, Guid esrFileId)
		{
			EsrFile esrFile = new EsrFile(kindOfDB);
			// Returns null rather than throwing when no record has this key, so callers must check
			// the result before use.
			if (esrFile.LoadByPrimaryKey(esrFileId))
			{
				return esrFile;
			}

			return null;
		}

		/// <summary>
		/// Add new record to the esrFile table
		/// </summary>
		/// <param name="kindOfDB">Which database is to use</param>
		/// <param name="bankName">The bank name the file was taken from</param>
		/// <param name="originalData">Raw file data as byte sequence</param>
		/// <param name="count">Number of financial transactions</param> 
		/// <param name="type">What kind of file it is</param> 
		/// <param name="esrFileNo">File number of the added entry</param>
		/// <returns>primary key of added file</returns>
		public static Guid AddFileEntry(KindOfDB kindOfDB, string bankName, byte[] originalData, int count, int type, out int esrFileNo)
		{
			string xBankName = bankName;
			// Bank names longer than 50 characters are cut to their first 50; for example, a
			// 63-character name keeps only its first 50. A null or empty name is stored unchanged.
			if (!string.IsNullOrEmpty(xBankName) && xBankName.Length > 50)
			{
				xBankName = xBankName.Substring(0, 50);
			}
			// The entity opens the database in read-write mode because the default constructor
			// opens it read-only, and Save would need write access.
			EsrFile esrFile = new EsrFile(kindOfDB, DbOpenMode.ReadWrite);
			// The key is assigned in AddNew on the client, so EsrFileId.Value is already set when
			// it is read after Save.
			esrFile.AddNew();
			esrFile.Type = type;
			esrFile.Created = DateTime.Now;
			esrFile.UserName = UserContext.Instance.UserName;
			esrFile.Count = count;
			esrFile.FileData = originalData;
			esrFile.TechBankName = xBankName;
			esrFile.Save();
			// FileNumber is read after Save because it is only filled in once the row has been
			// written. GetSafeInt turns a missing value into an int for the out parameter.
			esrFileNo = Utilities.GetSafeInt(esrFile.FileNumber);
			return esrFile.EsrFileId.Value;
		}
		#endregion

		/// <summary>
		/// This flag keeps Save from recursing: the retry helper is expected to call Save again,
		/// and with the flag cleared that call goes to base.Save.
		/// </summary>
		public bool RetryOperations = true;

		public EsrFile()
		{
		}

		public EsrFile(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EsrFile(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

		public virtual void AddNew()
		{
			EsrFileId = System.Guid.NewGuid();
		}

		#region Standard Properties

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}
		#endregion

		#region Standard EntitySpaces Methods

		/// <summary>
		/// Creates a new instance of the EsrFile object.
		/// </summary>
		/// <returns>Returns a new instance of the EsrFile .</returns>
		public override esEntity CreateInstance()
		{
			return new EsrFile();
		}

		/// <summary>
		/// Save in DB with retry
		/// </summary>
		public override void Save()
		{ 
			// The flag is cleared before the retry helper runs and is always restored in the
			// finally block, so after an exception the next Save still retries.
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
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

		/// <summary>
		/// Load record corresponding to client provided esrFileId
		/// </summary>
		/// <param name="esrFileId">esrFileId</param>
		/// <param name="dbOpenMode">ReadOnly, ReadWrite</param>
		/// <returns>Loaded EsrFile instance</returns>
		public static EsrFile Load(Guid esrFileId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			// LastErrorMessage is cleared first, so after a null result callers can tell a missing
			// record (empty message) from a failure (the exception text).
			UserContext.Instance.LastErrorMessage = "";
			EsrFile esrFile = new EsrFile(KindOfDB.UserDataDbConnection, dbOpenMode);
			try
			{
				if (esrFile.LoadByPrimaryKey(esrFileId))
				{
					return esrFile;
				}

				return null;
			}
			catch (Exception ex)
			{
				// Exceptions are not passed on; they are logged, their message is stored, and null
				// is returned.
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Delete ESR file entry from DB (with primary key provided by client).
		/// </summary>
		/// <param name="esrFileId">Primary key</param>
		/// <returns>true: Success; 
		///         false: delete failed</returns>		
		public static bool Delete(System.Guid esrFileId)
		{
			// This returns false on both a missing record and an exception, and LastErrorMessage
			// holds the reason in either case.
			UserContext.Instance.LastErrorMessage = "";
			// Load ESR file
			EsrFile esrFile = new EsrFile(KindOfDB.UserDataDbConnection, DbOpenMode.ReadWrite);
			try
			{
				if (esrFile.LoadByPrimaryKey(esrFileId))
				{
					// The row is deleted by marking the loaded entity and then saving it, so this
					// delete also goes through the retry path.
					esrFile.MarkAsDeleted();
					esrFile.Save();

					// Done
					return true;
				}
				else
				{
					UserContext.Instance.LastErrorMessage = Strings.EsrBrowserCouldNotLoadEsrFile;
					return false;
				}
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}

 		/// <summary>
		/// Deletes an existing record in table with at least one primary key.
		/// Uses Optimistic Concurrency.
		/// </summary>
		/// <param name="esrFileId">Primary key</param>
		public static void DeleteOptimistic(Guid esrFileId)
		{
			// No load happens here; only the key is set on a new entity.
			EsrFile esrFile = new EsrFile
				{
					EsrFileId = esrFileId
				};
			// AcceptChanges makes the new entity count as unchanged and existing, so MarkAsDeleted
			// produces a DELETE instead of discarding a pending insert.
			esrFile.AcceptChanges();
			esrFile.MarkAsDeleted();
			esrFile.Save();
		}

        /// <summary>
		/// Deletes an existing record in table with at least one primary key.
		/// Uses Optimistic Concurrency and SqlAccessType provided by the caller.
		/// </summary>
		/// <param name="esrFileId">Primary key</param>
        /// <param name="sqlAccessType">Dynamic or Stored Procedure</param>
		public static void DeleteOptimistic(Guid esrFileId, esSqlAccessType sqlAccessType)
		{
			EsrFile esrFile = new EsrFile
				{
					EsrFileId = esrFileId
				};
			// The same order is needed here as in the overload above: AcceptChanges must come
			// before MarkAsDeleted.
			esrFile.AcceptChanges();
			esrFile.MarkAsDeleted();
			esrFile.Save(sqlAccessType);
		}

		/// <summary>
		/// For conversions between EsrFileProxyStub and EsrFile
		/// </summary>
		public static implicit operator EsrFileProxyStub(EsrFile entity)
		{
			return new EsrFileProxyStub(entity);
		}
		#endregion

		#region Static PrefetchDelegates
	 
		public static esPrefetchMap Prefetch_EsrStatementCollectionByEsrFileId
		{
			get
			{
				esPrefetchMap Lmap = new esPrefetchMap();
                Lmap.PrefetchDelegate = EsrStatementCollectionByEsrFileId_Delegate;
				Lmap.PropertyName = "EsrStatementCollectionByEsrFileId";
				Lmap.MyColumnName = "EsrFileId";
				Lmap.ParentColumnName = "EsrFileId";
				Lmap.IsMultiPartKey = false;
				return Lmap;
			}
		}
	
		private static void EsrStatementCollectionByEsrFileId_Delegate(esPrefetchParameters data)
		{
			EsrFileQuery parent = new EsrFileQuery(data.NextAlias());
			// A statement query passed in by an earlier prefetch step is reused; otherwise a new
			// one is created with the next alias.
			EsrStatementQuery me = data.You != null ? data.You as EsrStatementQuery : new EsrStatementQuery(data.NextAlias());

			if (data.Root == null)
			    data.Root = me;

			// Statements are joined to their parent file on EsrFileId. Setting data.You to the
			// parent lets the next prefetch level chain onto this join.
			data.Root.InnerJoin(parent).On(parent.EsrFileId == me.EsrFileId); 
			data.You = parent;
		}		
		#endregion
		
		#region Properties
	
        [XmlIgnore]
		public EsrStatementCollection EsrStatementCollectionByEsrFileId
		{
			get
			{
				// The collection is built lazily on first access and reuses this entity's
				// connection name and string, so a read-write entity also loads its statements
				// read-write.
				if(_EsrStatementCollectionByEsrFileId == null)
				{
					_EsrStatementCollectionByEsrFileId = new EsrStatementCollection();
					((esEntityCollectionBase)_EsrStatementCollectionByEsrFileId).es.Connection.Name = es.Connection.Name;
					((esEntityCollectionBase)_EsrStatementCollectionByEsrFileId).es.Connection.ConnectionString = es.Connection.ConnectionString;
					SetPostSave("EsrStatementCollectionByEsrFileId", _EsrStatementCollectionByEsrFileId);
				
					// An entity without a key gets an empty collection with no foreign key set.
					if(EsrFileId.HasValue)
					{
						if(!es.IsLazyLoadDisabled)
						{
							_EsrStatementCollectionByEsrFileId.Query.Where(_EsrStatementCollectionByEsrFileId.Query.EsrFileId == EsrFileId); 
							_EsrStatementCollectionByEsrFileId.Query.Load();
						}
						_EsrStatementCollectionByEsrFileId.fks.Add("EsrFileId", EsrFileId);
					}
				}

				return _EsrStatementCollectionByEsrFileId;
			}
			
			set
			{
				// Only null may be assigned. It drops the cached collection and its post-save
				// registration, so the next read reloads it.
				if(value != null) throw new Exception("'value' Must be null");
				
				if(_EsrStatementCollectionByEsrFileId != null) 
				{ 
					RemovePostSave("EsrStatementCollectionByEsrFileId");
					_EsrStatementCollectionByEsrFileId = null;
					
				} 
			} 			
		}

		private EsrStatementCollection _EsrStatementCollectionByEsrFileId;

		#endregion

		#region esPrefetchUpdate

		override protected esEntityCollectionBase CreateCollectionForPrefetch(string name) 
		{
			esEntityCollectionBase coll = null;
		
			switch (name) 
			{
				// Any other name returns null.
				case "EsrStatementCollectionByEsrFileId":
					coll = this.EsrStatementCollectionByEsrFileId;
					break;
			}

			return coll;
		}
		#endregion
		
		#region IHierarchical interface
		
		/// <summary>
		/// Used internally for retrieving AutoUpdatable and DynamicUpdatable relations. 
		/// </summary>
		override protected List<esPropertyDescriptor> GetHierarchicalProperties()
		{			
			// EsrStatementCollectionByEsrFileId
			esPropertyDescriptor esPropertyDescriptor1 = new esPropertyDescriptor(this, "EsrStatementCollectionByEsrFileId", typeof(EsrStatementCollection), new EsrStatement());
			
			var props = new List<esPropertyDescriptor> { esPropertyDescriptor1 };

			return props;
		}		
		#endregion
		
	}
}
