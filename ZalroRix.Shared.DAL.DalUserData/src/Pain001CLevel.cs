/*
 * Wraps rows of the Pain001CLevel table as EntitySpaces entities and adds lookups, deletes and
 * lazily loaded relations on top of the generated base class. The static Get methods build a
 * Pain001CLevelCollection query, load it and accept a row only when exactly one matches, logging
 * the other cases. Load and Delete work by primary key on the UserData database and report
 * failures through UserContext.Instance.LastErrorMessage. Save goes through
 * DalDBManager.SaveEntityWithRetry unless RetryOperations is false. The navigation properties give
 * the related Pain002Status, Pain001BLevel and Payment objects this entity's connection and
 * register them to be saved before or after this row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'Pain001CLevel' table
	/// </summary>

	[Serializable, DebuggerDisplay("Data = {Debug}"), DataContract, XmlType("Pain001CLevel")]
	public class Pain001CLevel : esPain001CLevel
	{
        //NOTE: default behavior for save with retry is active by default 
        //and try to realize the save with retry operation. If the property RetryOperations is set to false the save is executed without retry.

        public bool RetryOperations = true;

        /// <summary>
        /// Cache for the child collection. It is created and queried on the first read of
        /// Pain002StatusCollectionByPain001CLevelId and is cleared only by assigning null to that
        /// property.
        /// </summary>
        private Pain002StatusCollection _Pain002StatusCollectionByPain001CLevelId;

        #region Static Quick Access Methods

        /// <summary>
        /// Looks up one row by its instruction and end-to-end identifiers and returns null unless
        /// exactly one row matches. A null or empty identifier adds no condition, and with both
        /// empty no query runs and the "no entry" error is logged. Example:
        /// instructionIdentification "X" with a null endToEndIdentification filters on InstrId
        /// only, so two rows sharing "X" give null and a "more than one" error.
        /// </summary>
        public static Pain001CLevel Get(KindOfDB kindOfDB, string instructionIdentification, string endToEndIdentification)
        {
            Pain001CLevel pain001CLevel = null;

            bool searchFilterDefined = false;

            Pain001CLevelCollection pain001CLevelCollection = new Pain001CLevelCollection(kindOfDB);


            if (!string.IsNullOrEmpty(endToEndIdentification))
            {
                pain001CLevelCollection.Query.Where(pain001CLevelCollection.Query.EndToEndId.Equal(endToEndIdentification));
                searchFilterDefined = true;
            }

            if (!string.IsNullOrEmpty(instructionIdentification))
            {
                pain001CLevelCollection.Query.Where(pain001CLevelCollection.Query.InstrId.Equal(instructionIdentification));
                searchFilterDefined = true;
            }

            // Set when the duplicate error is written, so the check below does not also log "no
            // entry" for the same call.
            bool severalEntriesAlreadyLogged = false;
            if (searchFilterDefined && pain001CLevelCollection.Query.Load())
            {
                // A successful Load whose count is not one is reported as duplicates.
                if (pain001CLevelCollection.Count == 1)
                {
                    pain001CLevel = pain001CLevelCollection[0];
                }
                else
                {
                    severalEntriesAlreadyLogged = true;

                    string message = string.Format("Pain001CLevel: More than one entry with the InstructionIdentification \"{0}\" and with EndToEndIdentification \"{1}\" exists!", instructionIdentification, endToEndIdentification);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DAL, message);
                }
            }

            // Reached when no filter was given or Load found nothing. This miss is logged at Error
            // level, while the PaymentId lookup logs its miss at Info.
            if (pain001CLevel == null && !severalEntriesAlreadyLogged)
            {
                string message = string.Format("Pain001CLevel: No entry with the InstructionIdentification \"{0}\" and with EndToEndIdentification \"{1}\" exists!", instructionIdentification, endToEndIdentification);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DAL, message);
            }

            return pain001CLevel;
        }


        /// <summary>
        /// Returns the entry for the pain001CLevel with the searched identification.
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="paymentId"></param>
        /// <returns></returns>
        public static Pain001CLevel Get(KindOfDB kindOfDB, Guid paymentId)
        {
            // Unlike the identifier lookup, a missing row is logged at Info level and duplicates
            // at Error. In both cases the result is null unless exactly one row has this
            // PaymentId.
            Pain001CLevel pain001CLevel = null;

            Pain001CLevelCollection pain001CLevelCollection = new Pain001CLevelCollection(kindOfDB);

            pain001CLevelCollection.Query.Where(pain001CLevelCollection.Query.PaymentId.Equal(paymentId));

            if (pain001CLevelCollection.Query.Load())
            {
                if (pain001CLevelCollection.Count == 1)
                {
                    pain001CLevel = pain001CLevelCollection[0];
                }
                else
                {
                    string message = string.Format("Pain001CLevel: More than one entry for PaymentId \"{0}\" exists!", paymentId);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DAL, message);
                }
            }
            else
            {
                string message = string.Format("Pain001CLevel: No entry for PaymentId \"{0}\" exists!", paymentId);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.DAL, message);
            }

            return pain001CLevel;
        }


        /// <summary>
        /// Returns all Pain001CLevel-entries for the given Pain001BLevel.
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="pain001BLevelId"></param>
        /// <returns></returns>
        public static Pain001CLevelCollection GetByPain001BLevelId(KindOfDB kindOfDB, Guid pain001BLevelId)
        {
            Pain001CLevelCollection pain001CLevelCollection = new Pain001CLevelCollection(kindOfDB);

            pain001CLevelCollection.Query.Where(pain001CLevelCollection.Query.Pain001BLevelId.Equal(pain001BLevelId));

            // Returns null rather than an empty collection when Load finds no rows, so callers
            // must test for null before using Count or iterating.
            if (pain001CLevelCollection.Query.Load() == false)
            {
                pain001CLevelCollection = null;
            }

            return pain001CLevelCollection;
        }

        #endregion // Static Quick Access Methods



        #region Constructors
        /// <summary>
        /// Leaves the connection at the EntitySpaces default. The other constructors set it through
        /// DalDBManager for a given database and mode.
        /// </summary>
        public Pain001CLevel()
        {
        }

        /// <summary>
        /// Always opens for reading. Delete and the other write paths in this document pass
        /// DbOpenMode.ForWriting through the next overload instead.
        /// </summary>
        public Pain001CLevel(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ForReading);
        }

        public Pain001CLevel(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion // Constructors

        #region Members & Properties
        /// <summary>
        /// Creates new entry and sets new guid.
        /// </summary>
        public virtual void AddNew()
        {
            // Only assigns a fresh Guid as the primary key. The caller sets the remaining columns
            // and then calls Save.
            this.Pain001CLevelId = Guid.NewGuid();
        }

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        #endregion // Members & Properties

        #region Overridden database access methods
        /// <summary>
        /// Factory the EntitySpaces base uses to create new entities of this subclass.
        /// </summary>
        public override esEntity CreateInstance()
	    {
            return new Pain001CLevel();
	    }

        public override void Save()
        {
            // The flag is cleared while DalDBManager.SaveEntityWithRetry runs. Any Save call on
            // this entity during that time therefore falls through to base.Save instead of
            // re-entering the retry path. The finally restores the flag even when the save throws.
            // If RetryOperations is set to false beforehand, Save is a plain base.Save.
            if (this.RetryOperations)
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

        #endregion // Overridden database access methods

        #region Quick Access Methods

        /// <summary>
        /// Loads one row of the UserData database by key. The error message is cleared first, so
        /// null with an empty LastErrorMessage means the key was not found. Null with a message
        /// means an exception was caught and logged.
        /// </summary>
        public static Pain001CLevel Load(Guid pain001CLevelId, DbOpenMode dbOpenMode = DbOpenMode.ForReading)
        {
            UserContext.Instance.LastErrorMessage = "";

            Pain001CLevel pain001CLevel = new Pain001CLevel(KindOfDB.UserData, dbOpenMode);

            try
            {
                if (pain001CLevel.LoadByPrimaryKey(pain001CLevelId))
                {
                    return pain001CLevel;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the row with a writing connection and deletes it through the retry-aware Save.
        /// Returns false with Strings.String1 in LastErrorMessage when the key is absent. Returns
        /// false with the exception text when loading or saving throws.
        /// </summary>
        public static bool Delete(Guid pain001CLevelId)
        {
            UserContext.Instance.LastErrorMessage = "";

            Pain001CLevel pain001CLevel = new Pain001CLevel(KindOfDB.UserData, DbOpenMode.ForWriting);

            try
            {
                if (pain001CLevel.LoadByPrimaryKey(pain001CLevelId))
                {
                    pain001CLevel.MarkAsDeleted();
                    pain001CLevel.Save();
                    return true;
                }
                UserContext.Instance.LastErrorMessage = Strings.String1;                                
                return false;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }


        /// <summary>
        /// Deletes without reading the row first. The entity holds only the key, and AcceptChanges
        /// marks it unchanged, so MarkAsDeleted turns it into a delete by key. The parameterless
        /// constructor sets no connection through DalDBManager, and exceptions are not caught here.
        /// </summary>
        public static void DeleteOptimistic(Guid pain001CLevelId)
        {
            Pain001CLevel pain001CLevel = new Pain001CLevel();
            pain001CLevel.Pain001CLevelId = pain001CLevelId;
            pain001CLevel.AcceptChanges();
            pain001CLevel.MarkAsDeleted();
            pain001CLevel.Save();
        }


        /// <summary>
        /// Same steps as the overload above, but it saves through Save(esSqlAccessType) rather than
        /// the overridden parameterless Save; this class does not override that overload.
        /// </summary>
        public static void DeleteOptimistic(Guid pain001CLevelId, esSqlAccessType sqlAccessType)
        {
            Pain001CLevel pain001CLevel = new Pain001CLevel();
            pain001CLevel.Pain001CLevelId = pain001CLevelId;
            pain001CLevel.AcceptChanges();
            pain001CLevel.MarkAsDeleted();
            pain001CLevel.Save(sqlAccessType);
        }
        #endregion

        #region Query Logic
        /// <summary>
        /// Converts to Pain001CLevelProxyStub; used for WCF services.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
		public static implicit operator Pain001CLevelProxyStub(Pain001CLevel entity)
		{
			// Wraps the entity in a new WCF proxy stub wherever a Pain001CLevel is used in place
			// of a Pain001CLevelProxyStub.
			return new Pain001CLevelProxyStub(entity);
		}
        #endregion

        #region Esprefetch Methods

        /// <summary>
        /// Prefetch description for loading Pain002Status children in bulk. Both sides join on the
        /// single-part Pain001CLevelId column. PropertyName matches the name handled in
        /// CreateCollectionForPrefetch.
        /// </summary>
        public static esPrefetchMap Prefetch_Pain002StatusCollectionByPain001CLevelId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = Pain002StatusCollectionByPain001CLevelId_Delegate;
                map.PropertyName = "Pain002StatusCollectionByPain001CLevelId";
                map.MyColumnName = "Pain001CLevelId";
                map.ParentColumnName = "Pain001CLevelId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Adds one join step to a prefetch chain. On the first step data.You is null, so a new
        /// Pain002StatusQuery is created and becomes the root. Each step inner-joins a fresh
        /// Pain001CLevelQuery on Pain001CLevelId and stores it in data.You, so a further step can
        /// join from it. NextAlias gives every query its own alias.
        /// </summary>
        static private void Pain002StatusCollectionByPain001CLevelId_Delegate(esPrefetchParameters data)
        {
            Pain001CLevelQuery parent = new Pain001CLevelQuery(data.NextAlias());
            Pain002StatusQuery me = data.You != null ? data.You as Pain002StatusQuery : new Pain002StatusQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.Pain001CLevelId == me.Pain001CLevelId);
            data.You = parent;
        }
        #endregion

        #region ForeignKeys
        #region CollectionProperties
		/// <summary>
		/// Represents the collection of Pain002Status for ForeignKey ByPain001CLevelId.
		/// </summary>
		[XmlIgnore]
		public Pain002StatusCollection Pain002StatusCollectionByPain001CLevelId
		{
			get
			{
				// Built once per entity. The connection name and string are copied so the children
				// come from the same database, and SetPostSave registers the collection to be
				// saved after this entity.
				if(this._Pain002StatusCollectionByPain001CLevelId == null)
				{
					this._Pain002StatusCollectionByPain001CLevelId = new Pain002StatusCollection();
					this._Pain002StatusCollectionByPain001CLevelId.es.Connection.Name = this.es.Connection.Name;
					this._Pain002StatusCollectionByPain001CLevelId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("Pain002StatusCollectionByPain001CLevelId", this._Pain002StatusCollectionByPain001CLevelId);
					
					// With a key present, the children are queried only when lazy loading is
					// enabled. The key is recorded under Pain001CLevelId in fks in both cases, so
					// the collection stays tied to this row even when nothing was loaded.
					if(this.Pain001CLevelId != null)
					{
                        if (!this.es.IsLazyLoadDisabled)
						{
							this._Pain002StatusCollectionByPain001CLevelId.Query.Where(this._Pain002StatusCollectionByPain001CLevelId.Query.Pain001CLevelId == this.Pain001CLevelId);
							this._Pain002StatusCollectionByPain001CLevelId.Query.Load();
                        }

                        this._Pain002StatusCollectionByPain001CLevelId.fks.Add("Pain001CLevelId", this.Pain001CLevelId);
					}
					
				}
				
				return this._Pain002StatusCollectionByPain001CLevelId;
			}
			set
			{
                // Only null is accepted; any other value throws. Null drops the cached collection
                // and its post-save registration, so the next read creates and queries a new one.
                if (value != null) throw new Exception("'value' Must be null");
				
				if(this._Pain002StatusCollectionByPain001CLevelId != null) 
				{ 
					this.RemovePostSave("Pain002StatusCollectionByPain001CLevelId"); 
					this._Pain002StatusCollectionByPain001CLevelId = null;
					
				} 
			} 			
		}

		#endregion

        #region UpToEntityProperties
		/// <summary>
		/// Composite Property for <see cref="Pain001BLevel.Pain001BLevelId"/> which is related to <see cref="Pain001CLevel.Pain001BLevelId"/>.
		/// </summary>
		[XmlIgnore]
		public Pain001BLevel UpToPain001BLevelByPain001BLevelId
		{
			get
			{
                // Returns null whenever lazy loading is disabled, even if a parent was assigned
                // through the setter.
                if(es.IsLazyLoadDisabled) return null;

				if(this._UpToPain001BLevelByPain001BLevelId == null)
				{
					// When Pain001BLevelId is null no query runs and the cache stays null, so
					// every later read checks again.
					if (this.Pain001BLevelId != null)
					{
						this._UpToPain001BLevelByPain001BLevelId = new Pain001BLevel();
						this._UpToPain001BLevelByPain001BLevelId.es.Connection.Name = this.es.Connection.Name;
						this._UpToPain001BLevelByPain001BLevelId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
						// Registered as pre-save so the parent is saved before this row.
						this.SetPreSave("UpToPain001BLevelByPain001BLevelId", this._UpToPain001BLevelByPain001BLevelId);

						this._UpToPain001BLevelByPain001BLevelId.Query.Where(this._UpToPain001BLevelByPain001BLevelId.Query.Pain001BLevelId == this.Pain001BLevelId);
						this._UpToPain001BLevelByPain001BLevelId.Query.Load();
					}
				}

				return this._UpToPain001BLevelByPain001BLevelId;
			}
			
			set
			{
                // The old pre-save registration is removed first, so only the current parent is
                // saved with this row. Assigning a parent copies its key into Pain001BLevelId, and
                // assigning null clears both the key and the cached parent.
                this.RemovePreSave("UpToPain001BLevelByPain001BLevelId");
				
				if(value == null)
				{
					this.Pain001BLevelId = null;
					this._UpToPain001BLevelByPain001BLevelId = null;
				}
				else
				{
					this.Pain001BLevelId = value.Pain001BLevelId;
					this._UpToPain001BLevelByPain001BLevelId = value;
					this.SetPreSave("UpToPain001BLevelByPain001BLevelId", this._UpToPain001BLevelByPain001BLevelId);
				}
				
			}
		}

		/// <summary>
		/// Composite Property for <see cref="Payment.PaymentId"/> which is related to <see cref="Pain001CLevel.PaymentId"/>.
		/// </summary>
		[XmlIgnore]
		public Payment UpToPaymentByPaymentId
		{
			get
			{
                // Same lazy-load, shared-connection and pre-save pattern as
                // UpToPain001BLevelByPain001BLevelId, applied to the Payment row referenced by
                // PaymentId.
                if(es.IsLazyLoadDisabled) return null;

				if(this._UpToPaymentByPaymentId == null)
				{
					if (this.PaymentId != null)
					{
						this._UpToPaymentByPaymentId = new Payment();
						this._UpToPaymentByPaymentId.es.Connection.Name = this.es.Connection.Name;
						this._UpToPaymentByPaymentId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
						this.SetPreSave("UpToPaymentByPaymentId", this._UpToPaymentByPaymentId);

						this._UpToPaymentByPaymentId.Query.Where(this._UpToPaymentByPaymentId.Query.PaymentId == this.PaymentId);
						this._UpToPaymentByPaymentId.Query.Load();
					}
				}

				return this._UpToPaymentByPaymentId;
			}
			
			set
			{
                // Assigning null clears PaymentId as well as the cache. A non-null Payment
                // supplies the key and is re-registered for pre-save.
                this.RemovePreSave("UpToPaymentByPaymentId");
				
				if(value == null)
				{
					this.PaymentId = null;
					this._UpToPaymentByPaymentId = null;
				}
				else
				{
					this.PaymentId = value.PaymentId;
					this._UpToPaymentByPaymentId = value;
					this.SetPreSave("UpToPaymentByPaymentId", this._UpToPaymentByPaymentId);
				}
				
			}
		}
		#endregion
		
		#region Protected - ForeignKey Members
		
		/// <summary>
		/// Resolves a prefetch property name to its collection. Only
		/// Pain002StatusCollectionByPain001CLevelId is known, and reading it here runs the lazy
		/// getter above. Any other name returns null.
		/// </summary>
		protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			esEntityCollectionBase coll = null;

			switch (name)
			{
				case "Pain002StatusCollectionByPain001CLevelId":
					coll = this.Pain002StatusCollectionByPain001CLevelId;
					break;
				default:
					break;
			}

			return coll;
		}
		
		#endregion

		#region Protected - HierarchicalProperties Members
		
		/// <summary>
		/// Exposes the Pain002Status child collection as the one hierarchical property of this
		/// entity, with a new Pain002Status as its item template.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			
			props.Add(new esPropertyDescriptor(this, "Pain002StatusCollectionByPain001CLevelId", typeof(Pain002StatusCollection), new Pain002Status()));

			return props;			
		}
		
		#endregion						
		#endregion
	}
}
