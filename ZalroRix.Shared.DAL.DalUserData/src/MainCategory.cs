/*
 * Static helpers and an EntitySpaces entity for main category rows in the user-data database,
 * where each row is scoped by mandator and type. Lookups build a MainCategoryCollection query
 * filtered on mandator, type and name. Writers open entities in write mode and send Save through
 * DalDBManager's retry wrapper. Several helpers clear UserContext.Instance.LastErrorMessage first;
 * on an exception they store its message, log it and return a failure value instead of throwing.
 * The lazily loaded child CategoryCollection and the Mandator parent are registered through
 * SetPostSave and SetPreSave for hierarchical saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Entity class MainCategory.
/// </summary>
[Serializable]
[DebuggerDisplay("Data = {Debug}")]
[DataContractAttribute]
[XmlType("MainCategory")]
public class MainCategory : esMainCategory
{
	/// <summary>
	/// Cached child collection behind CategoryCollectionByMainCategoryId. It stays null until the
	/// first read and is reset to null by that property's setter.
	/// </summary>
	private CategoryCollection _CategoryCollectionByMainCategoryId;

    public static string GetNameFromType(MainCategoryType type)
    {
        // Casts to int so both overloads share one switch; for example, Ausgaben (4) maps to
        // Strings.String27.
        return GetNameFromType((int)type);
    }

	public static MainCategoryCollection GetCollection(MainCategoryType type, int mandatorId)
	{
		MainCategoryCollection coll = new MainCategoryCollection(KindOfDB.UserData);
		coll.Query.Where(coll.Query.MandatorId.Equal(mandatorId));
		coll.Query.Where(coll.Query.Type.Equal(type));
		coll.Query.OrderBy(coll.Query.Name.Ascending);
		// Returns null rather than an empty collection when no row matches, so callers must check
		// for null; rows that are found come sorted by name ascending.
		if (coll.Query.Load())
		{
			return coll;
		}

		return null;
	}

    public static string GetNameFromType(int? type)
    {
        // A null type gives an empty string. Any value outside the four named cases, including
        // Unknown (0), also falls through to the empty string at the end.
        if (!type.HasValue)
        {
            return String.Empty;
        }

		if (type.HasValue)
		{
			switch (type.Value)
			{
				case (int)MainCategoryType.Auszahlungen:
					return Strings.String24;
				case (int)MainCategoryType.Einzahlungen:
					return Strings.String25;
				case (int)MainCategoryType.Einnahmen:
					return Strings.String26;
				case (int)MainCategoryType.Ausgaben:
					return Strings.String27;
			}
		}

		return String.Empty;
    }

    public static string GetNameFromId(Guid categoryId)
    {
        MainCategory entity = new MainCategory(KindOfDB.UserData);
		// An unknown key gives an empty string instead of an error.
		if (entity.LoadByPrimaryKey(categoryId))
		{
			return entity.Name;
		}

        return String.Empty;
    }

	public static Guid GetIdFromName(string name, MainCategoryType type, int mandatorId)
	{
		MainCategoryCollection categories = new MainCategoryCollection(KindOfDB.UserData);
		categories.Query.Where(categories.Query.Name.Equal(name));
		categories.Query.Where(categories.Query.MandatorId.Equal(mandatorId));
		categories.Query.Where(categories.Query.Type.Equal(type));
		// If several rows share name, type and mandator, the first row loaded is used and no order
		// is set; with no match the result is Guid.Empty.
		if (categories.Query.Load())
		{
			return categories[0].MainCategoryId.Value;
		}

		return System.Guid.Empty;
	}

	/// <summary>
	///		map to mainCategoryTable
	/// </summary>
	/// <param name="categoryName"></param>
	/// <param name="mainCategoryType">
	///		0 = Unknown
	///		1 = Einzahlungen (EKP)
	///		2 = Auszahlungen (EKP)
	///		3 = Einnahmen (erf. EKP)
	///		4 = Ausgaben (erfolgs EKP)
	///	</param>
	/// <returns>
	///		category guid: Success!
	///		Guid.Empty:	 Something gone wrong!!
	/// </returns>
	public static Guid WriteCategory(int mainCategoryType, Guid mainCategoryId, string categoryName, bool addDummy, 
		ref bool isMainCategoryId, int mandatorId)
	{
		UserContext.Instance.LastErrorMessage = string.Empty;
		// Starts as true and is set to false only when the returned guid belongs to a dummy
		// Category, which tells the caller which table the id refers to.
		isMainCategoryId = true;

		try
		{
			// The row is resolved in three steps: load by mainCategoryId if it is not empty;
			// otherwise reuse a row with the same name, type and mandator; otherwise create one
			// with a fresh key through AddNew. Example: id Guid.Empty, name "Rent", type 4,
			// mandator 7, with such a row present, reuses that row and saves it again instead of
			// inserting a duplicate.
			MainCategory main = new MainCategory(KindOfDB.UserData, DbOpenMode.Write);
			// wir unterscheiden- MainKategory schon vorhanden -> updaten,
			// MainKat noch nicht vorhanden -> eventuell unter anderem namen schon vorhanden -> suchen
			// sonst neu
			if (!(mainCategoryId != Guid.Empty && main.LoadByPrimaryKey(mainCategoryId)))
			{
				MainCategoryCollection sameMains = new MainCategoryCollection(KindOfDB.UserData);
				sameMains.Query.Where(sameMains.Query.Name.Equal(categoryName));
				sameMains.Query.Where(sameMains.Query.Type.Equal(mainCategoryType));
				sameMains.Query.Where(sameMains.Query.MandatorId.Equal(mandatorId));

				// a mainkategory with same name already exists
				if (sameMains.Query.Load())
				{
					// use it because of forigen key in category table
					main = sameMains[0];
				}
				else
				{
					// neu
					main.AddNew();
				}
			}
			else
			{
				// if main exists -> do not add category with same name like mainkategory
				addDummy = false;
			}

			// Every path overwrites name, type and mandator and resets SubType to 0, so a row
			// loaded by id is renamed to categoryName.
			main.Name = categoryName;
			main.SubType = 0;
			main.Type = (short)mainCategoryType;
			main.MandatorId = mandatorId;
			main.Save();

			// add dummy category, same name like main!!
			if (addDummy)
			{
				// Reached only when the row was found by name or newly created, because loading by
				// id clears addDummy. The guid returned is then the dummy Category's key, not the
				// main category's.
				isMainCategoryId = false;
				// add dummy category
				return Category.AddDummy(main.MainCategoryId.Value, mandatorId);
			}

			return main.MainCategoryId.Value;
		}
		catch (Exception ex)
		{
			// Any failure, including inside Save or Category.AddDummy, yields Guid.Empty, with the
			// message left in LastErrorMessage.
			UserContext.Instance.LastErrorMessage = ex.Message;
			Utilities.LogException(ex);
			return Guid.Empty;
		}
	}

	public static bool DeleteCategory(Guid mainCatId)
	{
		UserContext.Instance.LastErrorMessage = string.Empty;
		try
		{
			MainCategory entity = new MainCategory(KindOfDB.UserData, DbOpenMode.Write);
			if (entity.LoadByPrimaryKey(mainCatId))
			{
				entity.MarkAsDeleted();
				entity.Save();
			}

			// Also returns true when no row has that key; only an exception gives false.
			return true;
		}
		catch (Exception ex)
		{
			UserContext.Instance.LastErrorMessage = ex.Message;
			Utilities.LogException(ex);
		}

		return false;
	}

	public static bool DeleteIfNoChildren(Guid mainCatId)
	{
		UserContext.Instance.LastErrorMessage = string.Empty;
		try
		{
			// Deletes only when no Category row references this main category. Returns true once
			// the child query has run, whether or not a row was deleted.
			CategoryCollection children = new CategoryCollection(KindOfDB.UserData);
			children.Query.Where(children.Query.MainCategoryId.Equal(mainCatId));

			// no children -> delete
			if (!children.Query.Load())
			{
				DeleteCategory(mainCatId);
			}

			return true;
		}
		catch (Exception ex)
		{
			UserContext.Instance.LastErrorMessage = ex.Message;
			Utilities.LogException(ex);
		}

		return false;
	}

	public static bool Validate(int type, Guid mainGuid, string categoryName, int mandatorId)
	{
		MainCategoryCollection coll = new MainCategoryCollection(KindOfDB.UserData);
		coll.Query.Where(coll.Query.Type.Equal(type));
		coll.Query.Where(coll.Query.Name.Equal(categoryName));
		coll.Query.Where(coll.Query.MandatorId.Equal(mandatorId));
		// Returns false as soon as a row with the same type, name and mandator has a key other
		// than mainGuid. Example: adding a new "Rent" (mainGuid empty) while "Rent" exists gives
		// false; saving that same row with its own id gives true.
		if (coll.Query.Load())
		{
			foreach (MainCategory entity in coll)
			{
				if (mainGuid != Guid.Empty)
				{
					if (mainGuid != entity.MainCategoryId)
					{
						return false;
					}
				}
				else if (mainGuid != entity.MainCategoryId)
				{
					return false;
				}
			}
		}

		return true;
	}

	public static bool DeleteAll(int mandatorNr)
	{
		// Any exception is swallowed: the result is false, with nothing logged and
		// LastErrorMessage left untouched.
		try
		{
			using (MainCategoryCollection categories = new MainCategoryCollection(KindOfDB.UserData, DbOpenMode.Write))
			{
				categories.Query.Where(categories.Query.MandatorId.Equal(mandatorNr));
				if (categories.LoadAll())
				{
					categories.MarkAllAsDeleted();
					categories.Save();
				}
			}

			return true;
		}
		catch
		{
		}

		return false;
	}

	public override string ToString()
    {
        return this.Name;
    }

	/// <summary>
	/// Public flag; while true, Save goes through DalDBManager.SaveEntityWithRetry instead of
	/// straight to base.Save.
	/// </summary>
	public bool RetryOperations = true;

    public MainCategory() : base()
    {
    }

    public MainCategory(KindOfDB kindOfDB) : base()
    {
        // Uses a read connection by default. Initialize then defaults MandatorId to the current
        // mandator, a step the parameterless constructor used by CreateInstance skips.
        DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read);
        this.Initialize();
    }

    public MainCategory(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
    {
        DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        this.Initialize();
    }

	/// <summary>
	/// Called by DAL layer to initialize members with default values.
	/// </summary>
	private void Initialize()
	{
		this.MandatorId = UserContext.Instance.CurrentMandatorId;
	}

	/// <summary>
	/// Must be called when a record is added. Takes care of generating new primary key values.
	/// </summary>
	public virtual void AddNew()
	{
		// The key is generated on the client, so it is known before Save and WriteCategory can
		// return it right after saving.
		this.MainCategoryId = Guid.NewGuid();
	}

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.RootHidden)]
    protected override esEntityDebuggerView[] Debug 
    {
        get	
        { 		
            return base.Debug; 
        }
    }

    #region IEntity Implementation
	public override EntitySpaces.Core.esEntity CreateInstance()
	{
		return new MainCategory();
	}

	public override void Save()
	{
		if (RetryOperations)
		{
			// The flag is cleared before delegating, so any Save on this entity made from inside
			// SaveEntityWithRetry goes to base.Save instead of recursing; finally restores it even
			// if the retry throws.
			RetryOperations = false;

			try
			{
				DalDBManager.SaveEntityWithRetry(this);
			}
			finally
			{
				RetryOperations = true;
			}

			return;
		}

		base.Save();
	}
    #endregion

	/// <summary>
	/// Gets the specified main category. 
	/// </summary>
	/// <param name="mainCategoryId">The primary key of the main category to load</param>
	/// <param name="dbOpenMode">Kind of db connection to open for loading or save operations</param>
	/// <returns>An instance of the <see cref="MainCategory"/> class with loaded data or null if no data is available.</returns>
	public static MainCategory Load(Guid mainCategoryId, DbOpenMode dbOpenMode = DbOpenMode.Read)
	{
		UserContext.Instance.LastErrorMessage = "";
		MainCategory entity = new MainCategory(KindOfDB.UserData, dbOpenMode);
		try
		{
			if (entity.LoadByPrimaryKey(mainCategoryId))
			{
				return entity;
			}
            
			// Null means either a missing row or an exception; LastErrorMessage tells them apart,
			// since it stays empty when the row is just missing.
			return null;
		}
		catch (Exception ex)
		{
			UserContext.Instance.LastErrorMessage = ex.Message;
			Utilities.LogException(ex);
			return null;
		}
	}

	/// <summary>
	/// Method for deleting a db record, the mainCategoryId parameter defines the record which shall be removed
	/// </summary>
	public static bool Delete(Guid mainCategoryId)
	{
		UserContext.Instance.LastErrorMessage = "";
		MainCategory entity = new MainCategory(KindOfDB.UserData, DbOpenMode.Write);
		try
		{
			if (entity.LoadByPrimaryKey(mainCategoryId))
			{
				entity.MarkAsDeleted();
				entity.Save();
                return true;
			}
            
			// Unlike DeleteCategory, a missing row counts as a failure here and is reported with
			// Strings.String1.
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
	/// Method for deleting a db record optimistically, the mainCategoryId parameter defines the record which shall be removed
	/// </summary>
	public static void DeleteOptimistic(Guid mainCategoryId)
	{
		MainCategory entity = new MainCategory
		{
			MainCategoryId = mainCategoryId,
		};
		// The entity carries only its key and is marked unchanged by AcceptChanges, so
		// MarkAsDeleted turns it into a delete by primary key without reading the row first.
		// Exceptions reach the caller.
		entity.AcceptChanges();
		entity.MarkAsDeleted();
		entity.Save();
	}

	/// <summary>
	/// Method for deleting a db record optimistically, the mainCategoryId parameter defines the record which shall be removed
	/// </summary>
	public static void DeleteOptimistic(Guid mainCategoryId, esSqlAccessType sqlAccessType)
	{
		MainCategory entity = new MainCategory
		{
			MainCategoryId = mainCategoryId,
		};
		// Same delete by key as above, with the access type passed to the base Save overload.
		entity.AcceptChanges();
		entity.MarkAsDeleted();
		entity.Save(sqlAccessType);
	}
	public static implicit operator MainCategoryProxyStub(MainCategory entity)
	{
		return new MainCategoryProxyStub(entity);
	}

	#region Prefetch
	public static esPrefetchMap Prefetch_CategoryCollectionByMainCategoryId
	{
		get
		{
			esPrefetchMap map = new esPrefetchMap();            
			map.PrefetchDelegate = CategoryCollectionByMainCategoryId_Delegate;
			map.PropertyName = "CategoryCollectionByMainCategoryId";
			map.MyColumnName = "MainCategoryId";
			map.ParentColumnName = "MainCategoryId";
			map.IsMultiPartKey = false;
			return map;
		}
	}
	private static void CategoryCollectionByMainCategoryId_Delegate(esPrefetchParameters data)
	{
		MainCategoryQuery parent = new MainCategoryQuery(data.NextAlias());
		                
		// One prefetch join step: reuse the incoming child query or create an aliased
		// CategoryQuery, and make it the root on the first step. The step then inner-joins a fresh
		// MainCategoryQuery on MainCategoryId and stores it in data.You so the next level joins
		// from it.
		CategoryQuery child = data.You != null ? data.You as CategoryQuery : new CategoryQuery(data.NextAlias());
        if (data.Root == null)
        {
            data.Root = child;
        }
        
		data.Root.InnerJoin(parent).On(parent.MainCategoryId == child.MainCategoryId);
		data.You = parent;
	}
	#endregion
	
	#region CategoryCollectionByMainCategoryId
    /// <summary>
    /// Represents the collection of CategoryCollection for a MainCategory
    /// </summary>
	[XmlIgnore]
	public CategoryCollection CategoryCollectionByMainCategoryId
	{
		get
		{
			if (this._CategoryCollectionByMainCategoryId == null)
			{
				// The child collection copies this entity's connection name and string so it uses
				// the same database, and SetPostSave registers it to be saved after this entity.
				this._CategoryCollectionByMainCategoryId = new CategoryCollection();
				this._CategoryCollectionByMainCategoryId.es.Connection.Name = this.es.Connection.Name;
				this._CategoryCollectionByMainCategoryId.es.Connection.ConnectionString =
					this.es.Connection.ConnectionString;
				this.SetPostSave("CategoryCollectionByMainCategoryId", this._CategoryCollectionByMainCategoryId);
				
				if (this.MainCategoryId.HasValue)
				{
					// Loads only when a key exists and lazy loading is on. The fks entry is added
					// either way, so new child rows receive this MainCategoryId as their foreign
					// key.
					if (!this.es.IsLazyLoadDisabled)
					{
						this._CategoryCollectionByMainCategoryId.Query.Where(
							this._CategoryCollectionByMainCategoryId.Query.MainCategoryId == this.MainCategoryId);
						this._CategoryCollectionByMainCategoryId.Query.Load();
					}

					this._CategoryCollectionByMainCategoryId.fks.Add("MainCategoryId", this.MainCategoryId);
				}
			}

			return this._CategoryCollectionByMainCategoryId;
		}
		set
		{
            // Only null is accepted; it drops the cached collection and its post-save
            // registration, so the next get builds and loads a new one.
            if (value != null)
				throw new Exception("'value' Must be null");
            
            if (this._CategoryCollectionByMainCategoryId != null)
            {
                this.RemovePostSave("CategoryCollectionByMainCategoryId");
                this._CategoryCollectionByMainCategoryId = null;
            }
		}
	}

	#endregion
    
	#region UpToMandatorByMandatorId - One To Many
	/// <summary>
	/// Maps to Mandator.PK_Mandator
	/// </summary>
	[XmlIgnore]
	public Mandator UpToMandatorByMandatorId
	{
		get
		{
			// Returns null whenever lazy loading is disabled, even if a Mandator was assigned
			// through the setter.
			if (this.es.IsLazyLoadDisabled) return null;

			if(this._UpToMandatorByMandatorId == null && MandatorId.HasValue)
			{
				this._UpToMandatorByMandatorId = new Mandator();
				this._UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
                this._UpToMandatorByMandatorId.es.Connection.ConnectionString =
                    this.es.Connection.ConnectionString;
				this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
				this._UpToMandatorByMandatorId.Query.Where(this._UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
				this._UpToMandatorByMandatorId.Query.Load();
			}
			return this._UpToMandatorByMandatorId;
		}
		
		set
		{
			// Keeps MandatorId in step with the assigned Mandator: null clears both, and a
			// non-null value is registered again for pre-save.
			this.RemovePreSave("UpToMandatorByMandatorId");
            
			if(value == null)
			{
				this.MandatorId = null;
				this._UpToMandatorByMandatorId = null;
			}
			else
			{
				this.MandatorId = value.MandatorId;
				this._UpToMandatorByMandatorId = value;
				this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
			}
		}
	}
	#endregion

	protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
	{
		esEntityCollectionBase coll = null;

		// Only this property name is known; any other name returns null.
		if (name == "CategoryCollectionByMainCategoryId")
		{
			coll = this.CategoryCollectionByMainCategoryId;
		}
		return coll;
	}
	
	/// <summary>
	/// Used internally for retrieving AutoIncrementing keys
	/// during hierarchical PreSave.
	/// </summary>
	protected override List<esPropertyDescriptor> GetHierarchicalProperties()
	{
		List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
		// Lists the child category collection as the only hierarchical property.
		props.Add(new esPropertyDescriptor(this, "CategoryCollectionByMainCategoryId", typeof(CategoryCollection), new Category()));
		return props;
	}
	
	/// <summary>
	/// Used internally to retrieve AutoIncrementing keys
	/// during hierarchical PreSave.
	/// </summary>	
	protected override void ApplyPreSaveKeys()
	{
		// Unless the row is being deleted, copies the key from the assigned Mandator so a key set
		// during its pre-save ends up in MandatorId.
		if (!this.es.IsDeleted)
		{
			if (this._UpToMandatorByMandatorId != null)
			{
				this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
			}
		}
	}

	#region Enumerations
	/// <summary>
	/// Enumerated type for MainCategory.Type
	/// </summary>
	public enum MainCategoryType
	{
		/// <summary>
		/// Stored in the short Type column; 0 has no display name in GetNameFromType.
		/// </summary>
		Unknown = 0,
		Einzahlungen = 1,
		Auszahlungen = 2,
		Einnahmen = 3,
		Ausgaben = 4,
	}
	#endregion
}
}
