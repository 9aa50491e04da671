/*
 * Stores named files with their bytes and a usage kind, and manages the link rows
 * (EDocDocumentFile) that tie those files to documents. Create reuses a stored row whose name,
 * usage and bytes all match, and inserts a new one otherwise. GetMainFileFromDocumentId goes from
 * a document through its link rows to its Main file, and CollectGarbage deletes files that no link
 * row points to. Saves and loads go through DalDBManager retry helpers, with RetryOperations
 * keeping a save from starting a second retry inside the first. The collection and query classes
 * pass the database kind and open mode to DalDBManager and use the same retry wrappers.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
    using System.Linq;
    using System.Data.SQLite;
    using System.Collections.Generic;
    using System.Data;
    using ZalroRix.Shared.SwissQRCode;


    [Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    [XmlType("EDocFile")]
	public class EDocFile : esEDocFile
	{
        /// <summary>
        /// The stored value is numeric, so each alias equals its base member: Attachment and
        /// Payload are both 1, and a stored value cannot tell which of those names was used.
        /// </summary>
        public enum TypeOfFileUsage
        {
            Main = 0,
            Additional = 1,
            DocumentImage = 2,
            // The names the e-document center (PCEDocCenter) uses: the document's own file (the one shown), the files that
            // come with it, its pictures.
            eDocFile = Main, Description = Main, Attachment = Additional, Payload = Additional, Picture = DocumentImage, Logo = DocumentImage
        }

        /// <summary>
        /// Each of these three collections is built on first access, cached, and registered for
        /// post-save, so the fields hold state shared between the property getters and the
        /// associate and dissociate methods.
        /// </summary>
        private EDocDocumentCollection _UpToEDocDocumentCollection;
        private EDocDocumentFileCollection _EDocDocumentFileCollection;
        private EDocDocumentFileCollection _EDocDocumentFileCollectionByFileId;

        /// <summary>
        /// Files are de-duplicated by name, usage and exact content. Two calls with the same name,
        /// usage and bytes return the same FileId, while a second call whose bytes differ by one
        /// byte inserts a second row under the same name.
        /// </summary>
        public static EDocFile Create(string fileName, byte[] fileContent, TypeOfFileUsage fileUsageType)
        {
            EDocFile ret = new EDocFile(KindOfDB.Default, DbOpenMode.Permanent);
            EDocFileCollection docFile = new EDocFileCollection(KindOfDB.Default);
            // FileContent is selected because the match on content is made in memory, so every row
            // with this name and usage loads its full bytes.
            docFile.Query
                .Select(
                    docFile.Query.FileId,
                    docFile.Query.FileName,
                    docFile.Query.FileContent,
                    docFile.Query.FileUsageType
                )
                .Where(
                    docFile.Query.FileName.Equal(fileName) &
                    docFile.Query.FileUsageType.Equal((short)fileUsageType)
                );
            if (docFile.Query.Load())
            {
                foreach (var x in docFile)
                {
                    // Only the first row whose bytes match is taken; any later matching rows are
                    // left alone.
                    if(ByteArray.Equals(x.FileContent, fileContent))
                    {
                        ret = x;
                        break;
                    }
                }
                // A null FileId means no row matched and ret is still the fresh entity built
                // above, so it is inserted under a newly generated key.
                if(!ret.FileId.HasValue)
                {
                    // AddNew sets the Guid key on the client, so the new row's FileId is known
                    // before Save and is returned to the caller.
                    ret.AddNew();
                    ret.FileName = fileName;
                    ret.FileContent = fileContent;
                    ret.FileUsageType = (int)fileUsageType;
                    ret.Save();
                }
            }
            else
            {
                ret.AddNew();
                ret.FileName = fileName;
                ret.FileContent = fileContent;
                ret.FileUsageType = (int)fileUsageType;
                ret.Save();
            }
            return ret;
        }

        /// <summary>
        /// Returns the first linked file with Main usage, in the order the link rows come back, or
        /// null when the document has no link rows or none of its files is Main. Each file is
        /// loaded separately, one query per link row.
        /// </summary>
        public static EDocFile GetMainFileFromDocumentId(Guid documentId)
        {
            EDocFile ret = null;
            EDocDocumentFileCollection coll = EDocDocumentFile.GetCollectionFromDocumentId(documentId, DbOpenMode.ReadOnly);
            if(coll != null)
            {
                foreach (var r in coll)
                {
                    // Load returns null both for a missing row and after a failed query, so such
                    // link rows are skipped and the search goes on.
                    var e = EDocFile.Load(r.FileId.Value);
                    if (e != null)
                    {
                        if(e.FileUsageType == (int)EDocFile.TypeOfFileUsage.Main)
                        {
                            ret = e;
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns false with Strings.String1 in LastErrorMessage when the row is not found, and
        /// false with the exception message when loading or saving throws. The Permanent open mode
        /// is used so the delete can be written.
        /// </summary>
        public static bool DeleteEDocFile(Guid fileId)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                var x = EDocFile.Load(fileId, DbOpenMode.Permanent);
                if(x != null)
                {
                    x.MarkAsDeleted();
                    x.Save();
                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch(Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Will remove the files which are not referenced in EDocDocumentFile
        /// </summary>
        public static bool CollectGarbage(int mandatorId)
        {
            try
            {
                // Every link row is loaded and its FileId put in a Hashtable, which serves as the
                // set of file ids still in use.
                EDocDocumentFileCollection docFileCollection = new EDocDocumentFileCollection(KindOfDB.Default, DbOpenMode.Permanent);
                docFileCollection.LoadAll();
                Hashtable htFileIds = new Hashtable();
                foreach(var x in docFileCollection)
                {
                    // Several documents can share one file, and Hashtable.Add throws on a key it
                    // already holds, so each id is added only once.
                    if(htFileIds[x.FileId] == null)
                    {
                        htFileIds.Add(x.FileId, x.FileId);
                    }
                }
                EDocFileCollection fileCollection = new EDocFileCollection(KindOfDB.Default, DbOpenMode.Permanent);
                fileCollection.LoadAll();
                // Each stored file whose id is not in the set is deleted with Delete, one load and
                // one delete per file. Delete's result is not checked, so the method returns true
                // even when some of those deletes fail.
                foreach (var x in fileCollection)
                {
                    if((x.FileId != null)&& (htFileIds[x.FileId] == null))
                    {
                        EDocFile.Delete(x.FileId.Value);
                    }
                }
                return true;
            }
            catch(Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }


		/// <summary>
		/// While true, Save goes through DalDBManager.SaveEntityWithRetry. Save clears the flag
		/// during that call, so any Save on this entity made meanwhile goes straight to base.Save,
		/// and the finally block sets the flag back even when the save throws.
		/// </summary>
		public bool RetryOperations = true;


        /// <summary>
        /// Constructor.
        /// Kind of database = Default
        /// DbOpenMode = Transient
        /// </summary>
		public EDocFile() 
		{

		}

        /// <summary>
        /// Constructor.
        /// DbOpenMode = Transient
        /// </summary>
		public EDocFile(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			// With no open mode given, the connection is set up as Transient.
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Transient);
		}

        /// <summary>
        /// Constructor.
        /// </summary>
		public EDocFile(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{            
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Assigns a fresh Guid as the key. The key is generated here, not by the database, so it
		/// must be set before Save or before this entity's FileId is copied into link rows.
		/// </summary>
		public virtual void AddNew()
		{		
            this.FileId = Guid.NewGuid();		
		} 
		
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		override protected esEntityDebuggerView[] Debug
		{ 
			get { return base.Debug; }
		}		

		/// <summary>
		/// The parameterless constructor is used, so instances made this way get no connection
		/// string from DalDBManager.
		/// </summary>
		override public esEntity CreateInstance()
		{
			return new EDocFile();
		}		

		override public void Save()
		{
			if(RetryOperations)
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
		/// Returns null both when no row has this key and when the query throws. LastErrorMessage
		/// stays empty in the first case and holds the exception message in the second, which is
		/// how callers can tell the two apart.
		/// </summary>
		public static EDocFile Load(Guid fileId, DbOpenMode dbOpenMode = DbOpenMode.Transient)
		{
			UserContext.Instance.LastErrorMessage = "";
			EDocFile ret = new EDocFile(KindOfDB.Default, dbOpenMode);
			try
			{
				if(ret.LoadByPrimaryKey(fileId))
				{
					return ret;
				}
				else
				{
					return null;
				}
			}
			catch(Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Follows the same steps as DeleteEDocFile, with a Permanent connection.
		/// </summary>
		public static bool Delete(Guid fileId)
		{
			UserContext.Instance.LastErrorMessage = "";
			EDocFile ret = new EDocFile(KindOfDB.Default, DbOpenMode.Permanent);
			try
			{
				if(ret.LoadByPrimaryKey(fileId))
				{
					ret.MarkAsDeleted();
					ret.Save();
                    return true;
				}
				else
				{
					UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
				}
			}
			catch(Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
                return false;
			}
		}

		/// <summary>
		/// Deletes by key without reading the row first. AcceptChanges makes the key-only entity
		/// look like an unchanged loaded row, so MarkAsDeleted then turns the Save into a delete
		/// for that key. Exceptions are not caught here and reach the caller.
		/// </summary>
		public static void DeleteOptimistic(Guid fileId)
		{
			EDocFile obj = new EDocFile();
            obj.FileId = fileId;			
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			obj.Save();
		}

        /// <summary>
        /// Only the parameterless Save is overridden in this class, so this call goes to the base
        /// overload with the given access type rather than through the RetryOperations branch.
        /// </summary>
        public static void DeleteOptimistic(Guid fileId, esSqlAccessType sqlAccessType)
		{
			EDocFile obj = new EDocFile();
            obj.FileId = fileId;			
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			obj.Save(sqlAccessType);
		}

        public static implicit operator EDocFileProxyStub(EDocFile entity)
        {
            return new EDocFileProxyStub(entity);
        }

        /// <summary>
        /// Holds the documents linked to this file through an inner join on EDocDocumentFile by
        /// DocumentId. When lazy loading is disabled or FileId is null, an empty collection is
        /// cached and is not reloaded on later reads until the property is set to null.
        /// </summary>
        [XmlIgnore]
        public EDocDocumentCollection UpToEDocDocumentCollection
        {
            get
            {
                if (_UpToEDocDocumentCollection == null)
                {
                    _UpToEDocDocumentCollection = new EDocDocumentCollection();
                    _UpToEDocDocumentCollection.es.Connection.Name = this.es.Connection.Name;
                    _UpToEDocDocumentCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    // Registering the collection for post-save means changes made to it are saved
                    // after this entity.
                    this.SetPostSave("UpToEDocDocumentCollection", _UpToEDocDocumentCollection);

                    /* If this is a new object with no PK, do not try to load the collection, it'll fail */
                    if (!this.es.IsLazyLoadDisabled)
                    {
                        if (this.FileId != null)
                        {
                            EDocDocumentQuery m = new EDocDocumentQuery("m");
                            EDocDocumentFileQuery j = new EDocDocumentFileQuery("j");
                            m.Select(m);
                            m.InnerJoin(j).On(m.DocumentId == j.DocumentId);
                            m.Where(j.FileId == this.FileId);

                            _UpToEDocDocumentCollection.Load(m);
                        }
                    }
                }
                return _UpToEDocDocumentCollection;
            }
            set
            {
                // Only null is accepted. It drops the cached collection and its post-save
                // registration, so the next read builds and loads it again.
                if (value != null) throw new Exception("'value' Must be null");
                if (_UpToEDocDocumentCollection != null)
                {
                    this.RemovePostSave("UpToEDocDocumentCollection");
                    _UpToEDocDocumentCollection = null;
                } 
            }
        }

        /// <summary>
        /// Adds a new link row for this file and the given document to the cached link collection.
        /// The row is written when this entity is saved, through the post-save registration, so
        /// FileId must already be set.
        /// </summary>
        public void AssociateEDocDocumentCollection(EDocDocument entity)
        {
            if (_EDocDocumentFileCollection == null)
            {
                _EDocDocumentFileCollection = new EDocDocumentFileCollection();
                _EDocDocumentFileCollection.es.Connection.Name = this.es.Connection.Name;
                _EDocDocumentFileCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("EDocDocumentFileCollection", _EDocDocumentFileCollection);
            }

            EDocDocumentFile obj = _EDocDocumentFileCollection.AddNew();
            obj.FileId = this.FileId;
            obj.DocumentId = entity.DocumentId;
        }

        /// <summary>
        /// Builds a link row for the pair and marks it unchanged and then deleted, so the next save
        /// issues a delete for that pair without loading it first.
        /// </summary>
        public void DissociateEDocDocumentCollection(EDocDocument entity)
        {
            if (_EDocDocumentFileCollection == null)
            {
                _EDocDocumentFileCollection = new EDocDocumentFileCollection();
                _EDocDocumentFileCollection.es.Connection.Name = this.es.Connection.Name;
                _EDocDocumentFileCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("EDocDocumentFileCollection", _EDocDocumentFileCollection);
            }

            EDocDocumentFile obj = _EDocDocumentFileCollection.AddNew();
            obj.FileId = this.FileId;
            obj.DocumentId = entity.DocumentId;
            obj.AcceptChanges();
            obj.MarkAsDeleted();
        }

        /// <summary>
        /// Describes a one-column prefetch in which link rows are matched to their file by FileId
        /// on both sides.
        /// </summary>
        public static esPrefetchMap Prefetch_EDocDocumentFileCollectionByFileId
        {
            get
            {                
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = EDocDocumentFileCollectionByFileId_Delegate;
                map.PropertyName = "EDocDocumentFileCollectionByFileId";
                map.MyColumnName = "FileId";
                map.ParentColumnName = "FileId";
                map.IsMultiPartKey = false;
                return map;
            }
        }
			
		/// <summary>
		/// Extends a prefetch join chain. On the first level the link-row query becomes the root,
		/// the EDocFile query is joined to it on FileId, and data.You is set to that parent for the
		/// next level.
		/// </summary>
		static private void EDocDocumentFileCollectionByFileId_Delegate(esPrefetchParameters data)
		{
            EDocFileQuery parent = new EDocFileQuery(data.NextAlias());

            EDocDocumentFileQuery me = data.You != null ? data.You as EDocDocumentFileQuery : new EDocDocumentFileQuery(data.NextAlias());

			if (data.Root == null)
			{
				data.Root = me;
			}
			
			data.Root.InnerJoin(parent).On(parent.FileId == me.FileId);

			data.You = parent;
		}

        /// <summary>
        /// Holds the link rows whose FileId is this file's key. They are loaded only when FileId is
        /// set and lazy loading is enabled.
        /// </summary>
        [XmlIgnore]
        public EDocDocumentFileCollection EDocDocumentFileCollectionByFileId
        {
			get
			{
                if (_EDocDocumentFileCollectionByFileId == null)
                {
                    _EDocDocumentFileCollectionByFileId = new EDocDocumentFileCollection();
                    _EDocDocumentFileCollectionByFileId.es.Connection.Name = this.es.Connection.Name;
                    _EDocDocumentFileCollectionByFileId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("EDocDocumentFileCollectionByFileId", _EDocDocumentFileCollectionByFileId);

                    if (this.FileId != null)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _EDocDocumentFileCollectionByFileId.Query.Where(_EDocDocumentFileCollectionByFileId.Query.FileId == this.FileId);
                            _EDocDocumentFileCollectionByFileId.Query.Load();
                        }

                        // FileId is recorded in the collection's fks under "FileId", even when
                        // lazy loading skipped the query.
                        _EDocDocumentFileCollectionByFileId.fks.Add("FileId", this.FileId);
                    }
                }
                return _EDocDocumentFileCollectionByFileId;
            }
            
            set 
            { 
			    // As with UpToEDocDocumentCollection, only null is accepted, which clears the
			    // cache and its post-save registration.
			    if (value != null) throw new Exception("'value' Must be null");
			    if (_EDocDocumentFileCollectionByFileId != null)
                {
				    this.RemovePostSave("EDocDocumentFileCollectionByFileId");
				    _EDocDocumentFileCollectionByFileId = null;
				}
            }
        }

		/// <summary>
		/// Only "EDocDocumentFileCollectionByFileId" is served, by reading its property and so
		/// loading it if needed; any other name yields null.
		/// </summary>
		override protected esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			esEntityCollectionBase coll = null;

            if (name == "EDocDocumentFileCollectionByFileId")
            {
                coll = this.EDocDocumentFileCollectionByFileId;
            }			  
			return coll;
		}

		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
		override protected List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			// The link-row collection is the only child collection listed.
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

			props.Add(new esPropertyDescriptor(this, "EDocDocumentFileCollectionByFileId", typeof(EDocDocumentFileCollection), new EDocDocumentFile()));			
			
			return props;
		}		
	}




	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("EDocFileCollection")]
	public class EDocFileCollection : esEDocFileCollection, IEnumerable<EDocFile>
	{
        #region Constructors

        /// <summary>
        /// Creates a new EDocFileCollection of type Default with
        /// DbOpenMode = Transient.
        /// </summary>
        public EDocFileCollection()
        {
        }

        /// <summary>
        /// Creates a new EDocFileCollection of type KindOfDB with
        /// DbOpenMode = Transient.
        /// </summary>
        /// <param name="kindOfDB"></param>
        public EDocFileCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Transient);
        }

        /// <summary>
        /// Creates a new EDocFileCollection of type KindOfDB with
        /// a given DbOpenMode.
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="dbOpenMode"></param>
        public EDocFileCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        /// <summary>
        /// The base LoadAll is handed to DalDBManager.LoadAllWithRetry to be run with retry.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Every row added through the collection gets its own new Guid key at once, matching the
        /// entity's AddNew.
        /// </summary>
        public override EDocFile AddNew()
        {
            var ret = base.AddNew();
            ret.FileId = Guid.NewGuid();
            return ret;
        }

        /// <summary>
        /// Searches only the rows already in memory. It returns null when no row has the key and
        /// throws InvalidOperationException when more than one does.
        /// </summary>
        public EDocFile FindByPrimaryKey(Guid fileId)
        {
            return this.SingleOrDefault(e => e.FileId == fileId);
        }        

        public static implicit operator EDocFileCollectionProxyStub(EDocFileCollection coll)
        {
            return new EDocFileCollectionProxyStub(coll);
        }

        /// <summary>
        /// Carries the collection for WCF, with implicit conversions in both directions that only
        /// wrap or unwrap the Collection property.
        /// </summary>
        [DataContract]
        [KnownType(typeof(EDocFile))]
        public class EDocFileCollectionWCFPacket : esCollectionWCFPacket<EDocFileCollection>
        {
            public static implicit operator EDocFileCollection(EDocFileCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator EDocFileCollectionWCFPacket(EDocFileCollection collection)
            {
                EDocFileCollectionWCFPacket packet = new EDocFileCollectionWCFPacket();
                packet.Collection = collection;
                return packet;
            }
        }

    }




    [Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class EDocFileQuery : esEDocFileQuery
	{
        #region Constructors
        
		public EDocFileQuery()
		{
			
		}	
		
		public EDocFileQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
            // The connection is set on es2, and Initialize then sets the default join alias
            // "aeDocFile". The parameterless constructor runs neither step.
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.Transient);
            Initialize();
		}

        public EDocFileQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }
               
        /// <summary>
        /// Initialize runs first and the given alias then replaces the default, which lets several
        /// EDocFile queries appear in one join, as the prefetch delegate does.
        /// </summary>
        public EDocFileQuery(string joinAlias)
        {
            this.Initialize();
            this.es.JoinAlias = joinAlias;
        }
      
        private void Initialize()
        {
            this.es.JoinAlias = "aeDocFile";
        }
		
		#endregion

        /// <summary>
        /// The base Load is handed to DalDBManager.LoadWithRetry to be run with retry.
        /// </summary>
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "EDocFileQuery";
		}
		#region Explicit Casts

		/// <summary>
		/// The two explicit casts convert a query to XML text and back with
		/// esDynamicQuerySerializable.SerializeHelper.
		/// </summary>
		public static explicit operator string(EDocFileQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator EDocFileQuery(string query)
		{
		    return (EDocFileQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EDocFileQuery));
		}

		#endregion
	}




}
