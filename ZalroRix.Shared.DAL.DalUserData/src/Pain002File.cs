/*
 * Reads, adds and deletes Pain002File rows, each keyed by a Guid and carrying a message
 * identification and raw XML bytes. The static helpers open their own entity or collection with a
 * chosen KindOfDB and DbOpenMode. Most of them catch exceptions, store the message in
 * UserContext.Instance.LastErrorMessage, log it, and report failure through the return value. Save
 * goes through DalDBManager.SaveEntityWithRetry, with the RetryOperations flag guarding against
 * re-entry. The rest of the class links each file to its Pain002Status rows, through a lazily
 * loaded child collection and a prefetch map that joins status queries to file queries on
 * Pain002FileId.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DataContract]
    [XmlType("Pain002File")]
	[DebuggerDisplay("Data = {Debug}")]
	public class Pain002File : esPain002File
	{
		#region static methods Add and Get
		public static Guid Add(KindOfDB kindOfDB, string messageIdentification, byte[] pain002FileContent)
		{
			// Failure is tracked in this flag rather than returned from the catch, so one exit
			// path decides the Guid.
			bool success = true;

			Pain002File item = new Pain002File(kindOfDB, DbOpenMode.ReadWrite);
			// AddNew assigns the new Guid before the fields are set, and that key is read back
			// after Save.
			item.AddNew();

			// Pain002File Data
			item.MessageIdentification = messageIdentification;
			item.XmlData = pain002FileContent;


			try
			{
				item.Save();
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				success = false;
			}

			// Callers detect failure by getting Guid.Empty back and then reading LastErrorMessage.
			Guid UniqueId = Guid.Empty;
			if (success)
			{
				UniqueId = (Guid)item.Pain002FileId;
			}

			return UniqueId;
		}

		public static Pain002File Get(KindOfDB kindOfDB, Guid pain002FileId)
		{
			Pain002File item = null;
			Pain002FileCollection coll = new Pain002FileCollection(kindOfDB);
			coll.Query.Where(coll.Query.Pain002FileId.Equal(pain002FileId));
			if (coll.Query.Load())
			{
				// A row is returned only for exactly one match. No match, several matches or a
				// failed load all give null.
				if (coll.Count == 1) item = coll[0];
			}
			return item;
		}

		#endregion

		#region static methods called on Pain002File after Received
		/// <summary>
		/// Delete all Pain002.xml files with same message identification as the one that calls this function
		/// </summary>
		/// <returns></returns>
		internal static bool DeleteByMessageIdentification(KindOfDB kindOfDB, string messageIdentification)
		{
			Pain002FileCollection coll = new Pain002FileCollection(kindOfDB, DbOpenMode.ReadWrite);
			coll.Query.Where(coll.Query.MessageIdentification.Equal(messageIdentification));
			// If the load returns false, nothing is deleted and the method still returns true.
			// Only exceptions from marking or saving turn into false; an exception from the load
			// itself is not caught here.
			if (coll.Query.Load() )
			{
				try
				{
					coll.MarkAllAsDeleted();
					coll.Save();
				}
				catch (Exception ex)
				{
                    UserContext.Instance.LastErrorMessage = ex.Message;
                    Utilities.LogException(ex);
                    return false;
				}
			}
            return true;
		}
		#endregion

		/// <summary>
		/// Property used in Save method to use es2008 Retry functionality.
		/// </summary>
		public bool RetryOperations = true;

		#region Constructors

		public Pain002File()
		{

		}

		/// <summary>
		/// Constructor with KindOfDB enumerator parameter
		/// </summary>
		/// <param name="kindOfDB">enumerator</param>
		public Pain002File(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB);
		}

		/// <summary>
		/// Constructor with KindOfDB and DbOpenMode parameters 
		/// </summary>
		/// <param name="kindOfDB"></param>
		/// <param name="dbOpenMode">DbOpenMode enumerator</param>
		public Pain002File(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion

		#region Entity Initialization
		public virtual void AddNew()
		{
			Pain002FileId = Guid.NewGuid();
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

		public override esEntity CreateInstance() 
		{ 
			return new Pain002File(); 
		}

		#region Save related
		/// <summary>
		/// Supplied als test-environment for Es2008 Retry Operations
		/// </summary>
		public override void Save()
		{
			// The flag is cleared before calling SaveEntityWithRetry. Any Save made on this entity
			// while that call runs then takes the else branch to base.Save instead of re-entering
			// this branch. The finally block restores the flag even when the save throws, so the
			// next Save goes through DalDBManager again.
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
		#endregion


#region static methods Load and Delete
        /// <summary>
        /// Loads the Pain002File with the given primary key
        /// </summary>
        /// <param name="pain002FileId"></param>
        /// <param name="dbOpenMode">defaulted to DbOpenMode.ReadOnly</param>
        /// <returns></returns>
        public static Pain002File Load(System.Guid pain002FileId,
			DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
		  // The message is cleared first, so an empty LastErrorMessage with a null result means
		  // the key was not found, while a filled one means an exception occurred.
		  UserContext.Instance.LastErrorMessage = "";
            // This method always reads from KindOfDB.UserData; only the open mode can be chosen.
            var pain002FileEntityReadOnly = new Pain002File(KindOfDB.UserData, dbOpenMode);
            try
            {
                if (pain002FileEntityReadOnly.LoadByPrimaryKey(pain002FileId))
                {
                    return pain002FileEntityReadOnly;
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

        public static bool Delete(System.Guid pain002FileId)
        {
            UserContext.Instance.LastErrorMessage = "";
            var pain002FileRW = new Pain002File(KindOfDB.UserData, DbOpenMode.ReadWrite);

            try
            {
                if (pain002FileRW.LoadByPrimaryKey(pain002FileId))
                {
                    pain002FileRW.MarkAsDeleted();
                    pain002FileRW.Save();
                    return true;
                }
                else
                {
                    // A missing row is reported as false with this fixed message. An exception is
                    // reported as false with the exception's own message.
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

		public static void DeleteOptimistic(System.Guid pain002FileId) 
		{
			// No row is loaded. The entity is built with only its key, and AcceptChanges marks it
			// as an existing unchanged row, so MarkAsDeleted and Save issue a delete by key alone.
			// No KindOfDB is set here, and exceptions from Save reach the caller.
			var obj = new ZalroRix.Shared.DAL.DalUserData.Pain002File();
			obj.Pain002FileId = pain002FileId;
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			obj.Save();
		}
         
		public static void DeleteOptimistic(System.Guid pain002FileId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType) 
		{
			var obj = new ZalroRix.Shared.DAL.DalUserData.Pain002File();
			obj.Pain002FileId = pain002FileId;
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			// This overload matches the one above, except that sqlAccessType is passed on to Save.
			obj.Save(sqlAccessType);
		}
#endregion

        #region Data Transfer stubs
		
		public static implicit operator Pain002FileProxyStub(Pain002File entity)
		{
			return new Pain002FileProxyStub(entity);
		}

        #endregion
		///////////////////////////////////////////////////////////////////////////////////////////
		// [BEGIN] Hierarichal Methods - Leave these alone just add to them if need be
		///////////////////////////////////////////////////////////////////////////////////////////


		#region Prefetch Methods

		public static esPrefetchMap Prefetch_Pain002StatusCollectionByPain002FileId
		{
			// Each read of this property builds a new map. The map links this property name to the
			// delegate below and ties child Pain002FileId to parent Pain002FileId.
			get { return new esPrefetchMap() 
				{ PrefetchDelegate = new esPrefetchDelegate(Pain002StatusCollectionByPain002FileId_Delegate), 
				 PropertyName = "Pain002StatusCollectionByPain002FileId", 
				 MyColumnName = "Pain002FileId", 
				 ParentColumnName = "Pain002FileId", 
				 IsMultiPartKey = false }; 
			}
		}
		private static void Pain002StatusCollectionByPain002FileId_Delegate(esPrefetchParameters data)
		{
			// The parent query takes the next alias from data, so each join level gets its own
			// table alias.
			ZalroRix.Shared.DAL.DalUserData.Pain002FileQuery parent = new ZalroRix.Shared.DAL.DalUserData.Pain002FileQuery(data.NextAlias());
			ZalroRix.Shared.DAL.DalUserData.Pain002StatusQuery me = data.You != null ? data.You as ZalroRix.Shared.DAL.DalUserData.Pain002StatusQuery : new ZalroRix.Shared.DAL.DalUserData.Pain002StatusQuery(data.NextAlias());
			// On the first call the status query becomes the root that every later join is added
			// to.
			if (data.Root == null)
			{
				data.Root = me;
			}
			data.Root.InnerJoin(parent).On(parent.Pain002FileId == me.Pain002FileId);
			// data.You is set to the file query so the next prefetch level can join onto it.
			data.You = parent;
		}
		#endregion

		#region esPain002FileCollectionByPain002FileId - Zero To Many
		
		/// <summary>
		/// Zero to Many
		/// </summary>
		[XmlIgnore]
		public Pain002StatusCollection Pain002StatusCollectionByPain002FileId
		{
			get
			{
				// The child collection is created only once and then cached until the setter
				// clears it.
				if(this._Pain002StatusCollectionByPain002FileId == null)
				{
					this._Pain002StatusCollectionByPain002FileId = new Pain002StatusCollection();
					// The connection name and string are copied so the status rows are read from
					// and saved to the same database as this file.
					this._Pain002StatusCollectionByPain002FileId.es.Connection.Name = this.es.Connection.Name;
					this._Pain002StatusCollectionByPain002FileId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					// Registering the collection here makes it saved after this entity is saved.
					this.SetPostSave("Pain002StatusCollectionByPain002FileId", this._Pain002StatusCollectionByPain002FileId);
					// With no key yet, nothing is loaded and no foreign key is recorded, so the
					// collection starts empty.
					if(this.Pain002FileId != null)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._Pain002StatusCollectionByPain002FileId.Query.Where(this._Pain002StatusCollectionByPain002FileId.Query.Pain002FileId == this.Pain002FileId);
							this._Pain002StatusCollectionByPain002FileId.Query.Load();
						}

						// Auto-hookup Foreign Keys
						this._Pain002StatusCollectionByPain002FileId.fks.Add("Pain002FileId", this.Pain002FileId);
					}
				}
				return this._Pain002StatusCollectionByPain002FileId;
			}
			
			set 
			{ 
				// Only null is accepted, which clears the cache. Any other value throws.
				if(value != null) throw new Exception("'value' Must be null"); 
				
				if(this._Pain002StatusCollectionByPain002FileId != null) 
				{ 
					// The post-save registration is removed along with the cache, so the dropped
					// collection is no longer saved, and the next get builds and loads a new one.
					this.RemovePostSave("Pain002StatusCollectionByPain002FileId"); 
					this._Pain002StatusCollectionByPain002FileId = null;
					
				} 
			} 			
		}

		private Pain002StatusCollection _Pain002StatusCollectionByPain002FileId;
		#endregion

		protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			esEntityCollectionBase coll = null;
			// Only this one property name is mapped; any other name returns null.
			if(name == "Pain002StatusCollectionByPain002FileId")
			{
				coll = this.Pain002StatusCollectionByPain002FileId;
			}
			return coll;
		}


		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			// A single hierarchical property is exposed, describing the status child collection
			// with a Pain002Status as its item template.
			props.Add(new esPropertyDescriptor(this, "Pain002StatusCollectionByPain002FileId", typeof(ZalroRix.Shared.DAL.DalUserData.Pain002StatusCollection), new Pain002Status()));
		
			return props;
		}


		///////////////////////////////////////////////////////////////////////////////////////////
		// [END] Hierarichal Methods - Leave these alone just add to them if need be
		///////////////////////////////////////////////////////////////////////////////////////////
	}
}
