/*
 * Entity for one Pain001BLevel row, keyed by a Guid, which links up to a Pain001File and down to a
 * collection of Pain001CLevel rows. Static helpers find, load and delete rows by creating a
 * collection or entity on the chosen KindOfDB connection and loading it; failures are reported
 * through UserContext.Instance.LastErrorMessage and Utilities.LogException. The related-row
 * properties load on first access, copy this entity's connection onto the related object and
 * register it to be saved before or after this row. Save is routed once through DalDBManager's
 * retry helper, and RetryOperations guards it against re-entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ZalroRix.Shared.Core;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[System.Xml.Serialization.XmlType("Pain001BLevel")]
	[System.Runtime.Serialization.DataContract]
	public class Pain001BLevel : esPain001BLevel
	{
		/// <summary>
		/// Cache for the child collection. It stays null until
		/// Pain001CLevelCollectionByPain001BLevelId is first read, and returns to null only when
		/// null is assigned to that property.
		/// </summary>
		private Pain001CLevelCollection _Pain001CLevelCollectionByPain001BLevelId;

		public Pain001BLevel()
		{
        }

        public Pain001BLevel(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
        }

        public Pain001BLevel(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {
		    // Assigning the key here gives a new row its Guid before it is saved, so related rows
		    // can reference it straight away.
		    this.Pain001BLevelId = Guid.NewGuid();
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		#region Convenience Static Methods
        /// <summary>
        /// Finds the B-level id for a payment information id within one file, always against
        /// KindOfDB.TestData. If several rows match, only the first row's id is returned; the
        /// result is null when the load returns false.
        /// </summary>
        public static Guid? GetIdFromPmtInfId(Guid aLvlId, string bLvlId)
        {   
            Pain001BLevelCollection pain001BLevelCollection = new Pain001BLevelCollection(KindOfDB.TestData);

            pain001BLevelCollection.Query.Where(pain001BLevelCollection.Query.Pain001FileId.Equal(aLvlId)).
                          Where(pain001BLevelCollection.Query.PmtInfId.Equal(bLvlId));

            if (pain001BLevelCollection.Query.Load())
            {
                return pain001BLevelCollection[0].Pain001BLevelId;
            }

            return null;
        }
		#endregion

		#region MSDN Example Methods

        /// <summary>
        /// When true, Save goes through the retry helper. Save clears it for the duration of that
        /// call.
        /// </summary>
        public bool RetryOperations = true;

        public override esEntity CreateInstance()
        {
            return new Pain001BLevel();
        }

        public override void Save()
        {
            // Clearing the flag before the call means any Save reached again during
            // SaveEntityWithRetry goes straight to base.Save instead of re-entering the retry
            // wrapper.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so the next Save retries again even if this one threw.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

		#endregion

        #region SELLAZA

        /// <summary>
        /// Returns null both when nothing matches and when more than one row matches; only exactly
        /// one row yields an entity.
        /// </summary>
        public static Pain001BLevel Get(KindOfDB kindOfDB, Guid pain001BLevelId)
        {
            var pain001BLevel = default(Pain001BLevel);

            Pain001BLevelCollection pain001BLevelCollection = new Pain001BLevelCollection(kindOfDB);

            pain001BLevelCollection.Query.Where(pain001BLevelCollection.Query.Pain001BLevelId.Equal(pain001BLevelId));

            if (pain001BLevelCollection.Query.Load())
            {
                if (pain001BLevelCollection.Count == 1)
                {
                    pain001BLevel = pain001BLevelCollection[0];
                }
            }
            return pain001BLevel;
        }

        /// <summary>
        /// Deletes the B-level row and its Pain001File only when the row has no C-level children.
        /// With children present, or when the key is not found, nothing is deleted and true is
        /// still returned. False comes back only when the delete throws, after the message has been
        /// recorded and logged.
        /// </summary>
        public static bool Delete(KindOfDB kindOfDB, Guid pain001BLevelId)
        {
            Pain001CLevelCollection pain001CLevelCollection = Pain001CLevel.GetByPain001BLevelId(kindOfDB, pain001BLevelId);
            if (pain001CLevelCollection == null
             || pain001CLevelCollection.Count == 0) // no associated C-Level objects
            {
                Pain001BLevel pain001BLevel = new Pain001BLevel(kindOfDB, DbOpenMode.ReadWrite);
                if (pain001BLevel.LoadByPrimaryKey(pain001BLevelId))
                {
                    try
                    {
                        // Value throws if Pain001FileId is null, and the catch below then turns
                        // that into a false result.
                        Guid fileId = pain001BLevel.Pain001FileId.Value;

                        // delete referenced Pain001File
                        Pain001File.Delete(kindOfDB, fileId);
                        // delete "this" Pain001BLevel
                        pain001BLevel.MarkAsDeleted();
                        pain001BLevel.Save();
                    }
                    catch (Exception ex)
                    {
                        UserContext.Instance.LastErrorMessage = ex.Message;
                        Utilities.LogException(ex);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null rather than an empty collection when the load returns false, so callers
        /// must check for null.
        /// </summary>
        public static Pain001BLevelCollection GetByPain001FileId(KindOfDB kindOfDB, Guid pain001FileId)
        {
            Pain001BLevelCollection pain001BLevelCollection = new Pain001BLevelCollection(kindOfDB);

            pain001BLevelCollection.Query.Where(pain001BLevelCollection.Query.Pain001FileId.Equal(pain001FileId));

            if (!pain001BLevelCollection.Query.Load())
            {
                pain001BLevelCollection = null;
            }
            return pain001BLevelCollection;
        }

        /// <summary>
        /// Pain001BLevel Load
        /// </summary>
        /// <returns>Pain001BLevel</returns>
        public static Pain001BLevel Load(Guid pain001BLevelId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            // Cleared first so that a message from an earlier call does not survive a successful
            // load. The entity always uses KindOfDB.TestData.
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
            var pain001BLevel = new Pain001BLevel(KindOfDB.TestData, dbOpenMode);

            try
            {
                // Exceptions from the load are caught below, so callers see only an entity or null
                // and must read LastErrorMessage to tell a missing row from a failure.
                if (pain001BLevel.LoadByPrimaryKey(pain001BLevelId))
                    return pain001BLevel;
                else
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
        /// Delete Pain001BLevel
        /// </summary>
        public static bool Delete(Guid pain001BLevelId)
        {
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
            var pain001BLevel = new Pain001BLevel(KindOfDB.TestData, DbOpenMode.ReadWrite);
            try
            {
                if (pain001BLevel.LoadByPrimaryKey(pain001BLevelId))
                {
                    pain001BLevel.MarkAsDeleted();
                    pain001BLevel.Save();
                    return true;
                }
                else
                {
                    ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
                ZalroRix.Shared.Core.Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes by key without reading the row first. AcceptChanges makes the key-only entity
        /// count as an unchanged existing row, so MarkAsDeleted and Save issue a delete for that
        /// key. The parameterless constructor applies no KindOfDB connection, and exceptions are
        /// not caught here.
        /// </summary>
        public static void DeleteOptimistic(Guid pain001BLevelId)
        {
            var pain001BLevel = new Pain001BLevel();
            pain001BLevel.Pain001BLevelId = pain001BLevelId;
            pain001BLevel.AcceptChanges();
            pain001BLevel.MarkAsDeleted();
            pain001BLevel.Save();
        }

        /// <summary>
        /// Same key-only delete, but saved with the access type the caller chooses.
        /// </summary>
        public static void DeleteOptimistic(Guid pain001BLevelId, esSqlAccessType sqlAccessType)
        {
            var pain001BLevel = new Pain001BLevel();
            pain001BLevel.Pain001BLevelId = pain001BLevelId;
            pain001BLevel.AcceptChanges();
            pain001BLevel.MarkAsDeleted();
            pain001BLevel.Save(sqlAccessType);
        }

        public static implicit operator Pain001BLevelProxyStub(Pain001BLevel entity)
        {
            return new Pain001BLevelProxyStub(entity);
        }

        /// <summary>
        /// Maps to Pain001CLevel.Pain001BLevelId by FK.
        /// </summary>
        public static esPrefetchMap Prefetch_Pain001CLevelCollectionByPain001BLevelId
        {
            get
            {
                // Describes the one-to-many link for prefetching: which child collection property
                // to fill, and the single column Pain001BLevelId that joins both tables.
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = Pain001CLevelCollectionByPain001BLevelId_Delegate;
                map.PropertyName = "Pain001CLevelCollectionByPain001BLevelId";
                map.MyColumnName = "Pain001BLevelId";
                map.ParentColumnName = "Pain001BLevelId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Called once per level of a prefetch chain. "me" is the query handed on in data.You by
        /// the previous level, or a new aliased C-level query on the first level, which then also
        /// becomes data.Root. Root is inner-joined to a new aliased B-level query on the key, and
        /// that parent is stored in data.You so a further level joins onto it.
        /// </summary>
        static private void Pain001CLevelCollectionByPain001BLevelId_Delegate(esPrefetchParameters data)
        {
            Pain001BLevelQuery parent = new Pain001BLevelQuery(data.NextAlias());
            Pain001CLevelQuery me = data.You != null ? data.You as Pain001CLevelQuery : new Pain001CLevelQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }


            data.Root.InnerJoin(parent)
                .On(parent.Pain001BLevelId == me.Pain001BLevelId
                );
            data.You = parent;
        }
        #endregion

        #region Foreign Keys  

        [System.Xml.Serialization.XmlIgnore]
        public Pain001CLevelCollection Pain001CLevelCollectionByPain001BLevelId
        {
            // Created on first read with this entity's connection name and string copied, so the
            // children load and save on the same database. It is registered as post-save so it is
            // saved after this row.
            get
            {
                if(_Pain001CLevelCollectionByPain001BLevelId == null)
                {
                    _Pain001CLevelCollectionByPain001BLevelId = new Pain001CLevelCollection();
                    _Pain001CLevelCollectionByPain001BLevelId.es.Connection.Name = this.es.Connection.Name;
                    _Pain001CLevelCollectionByPain001BLevelId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("Pain001CLevelCollectionByPain001BLevelId", _Pain001CLevelCollectionByPain001BLevelId);
                
                    // A new entity without a key gets an empty collection. With a key, the
                    // children are queried unless lazy loading is disabled, and either way the key
                    // is recorded in fks under the C-level foreign key column.
                    if (this.Pain001BLevelId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _Pain001CLevelCollectionByPain001BLevelId.Query.Where(_Pain001CLevelCollectionByPain001BLevelId.Query.Pain001BLevelId == this.Pain001BLevelId);
                            _Pain001CLevelCollectionByPain001BLevelId.Query.Load();
                        }
                        _Pain001CLevelCollectionByPain001BLevelId.fks.Add(Pain001CLevelMetadata.ColumnNames.Pain001BLevelId, this.Pain001BLevelId);
                    }
                }

                return _Pain001CLevelCollectionByPain001BLevelId;
            }

            set
            {
                // Only null may be assigned. Doing so drops the cached collection and its
                // post-save registration, so the next read builds and loads a fresh collection.
                if(value != null) throw new Exception("'value' Must be null");
                
                if(_Pain001CLevelCollectionByPain001BLevelId != null) 
                {
                    this.RemovePostSave("Pain001CLevelCollectionByPain001BLevelId");
                    _Pain001CLevelCollectionByPain001BLevelId = null;
                }
            }
        }
	
		#endregion
		
		#region Foreign Key Properties

        /// <summary>
        /// Up Type: ZalroRix.Shared.DAL.DalUserData.Pain001File
        /// Many To One
        /// 1
        /// Pain001File
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ZalroRix.Shared.DAL.DalUserData.Pain001File UpToPain001FileByPain001FileId
        {
            get
            {
                // Returns null whenever lazy loading is disabled, even if a file was assigned
                // earlier.
                if(this.es.IsLazyLoadDisabled)
                {
                   return null;
                }

            
                if (_UpToPain001FileByPain001FileId == null)
                {
                    // With no Pain001FileId there is nothing to load, so the cache stays null and
                    // the next read tries again.
                    if(Pain001FileId.HasValue)
                    {
                        _UpToPain001FileByPain001FileId = new ZalroRix.Shared.DAL.DalUserData.Pain001File();
                        _UpToPain001FileByPain001FileId.es.Connection.Name = this.es.Connection.Name;
                        _UpToPain001FileByPain001FileId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        // Registered as pre-save, so the parent file is saved before this row.
                        this.SetPreSave("UpToPain001FileByPain001FileId", _UpToPain001FileByPain001FileId);

                        _UpToPain001FileByPain001FileId.Query.Where(_UpToPain001FileByPain001FileId.Query.Pain001FileId == this.Pain001FileId);
                        _UpToPain001FileByPain001FileId.Query.Load();
                    }
                    else
                    {
                        _UpToPain001FileByPain001FileId = null;
                    }
                }

                return _UpToPain001FileByPain001FileId;
            }

            
            set
            {
                // The old pre-save registration is always dropped first. Assigning null clears
                // both the key and the cache; assigning a file copies its key and registers that
                // file to be saved before this row.
                this.RemovePreSave("UpToPain001FileByPain001FileId");

                if (value == null)
                {
                    this.Pain001FileId = null;
                    this._UpToPain001FileByPain001FileId = null;
                }
                else
                {
                    this.Pain001FileId = value.Pain001FileId;
                    this._UpToPain001FileByPain001FileId = value;
                    this.SetPreSave("UpToPain001FileByPain001FileId", _UpToPain001FileByPain001FileId);
                }
                
            }
        }
		#endregion	

		/// <summary>
		/// Maps a prefetch property name to its collection, and unknown names yield null. Reading
		/// the property can trigger its lazy load.
		/// </summary>
		protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			esEntityCollectionBase coll = null;
		
			switch (name)
			{
				case "Pain001CLevelCollectionByPain001BLevelId":
					coll = this.Pain001CLevelCollectionByPain001BLevelId;
					break;
				default:
                    break;
			}

			return coll;
		}

        /// <summary>
        /// Exposes the child collection as the only hierarchical property, passing a new
        /// Pain001CLevel instance for its item type.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

            props.Add(new esPropertyDescriptor(this, "Pain001CLevelCollectionByPain001BLevelId", typeof(Pain001CLevelCollection), new Pain001CLevel()));

            return props;
        }
	}
}
