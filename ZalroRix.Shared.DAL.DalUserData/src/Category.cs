/*
 * Provides data access for category rows in the user-data database, built on the EntitySpaces
 * entity base. It covers lookups by id or name, inserting and updating categories, deleting them,
 * and seeding a fixed default tree of main categories and subcategories for a mandator. Most
 * static helpers create their own entity or collection and pick the connection through KindOfDB
 * and DbOpenMode. Several of them report failure by storing the exception message in
 * UserContext.Instance.LastErrorMessage and logging it, rather than throwing. Deleting a category
 * through DeleteCategory also deletes its main category once no category refers to it. Instance
 * members expose five child collections keyed by CategoryId and the parent main category, each
 * loaded on first access, with prefetch maps and join delegates for bulk loading; Save routes
 * through a retry helper guarded by a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'Category' table
	/// </summary>

	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[System.Xml.Serialization.XmlType("Category")]
	[System.Runtime.Serialization.DataContractAttribute]
	public class Category : esCategory
	{
        /// <summary>
        /// While true, Save hands this entity to DalDBManager.SaveEntityWithRetry. Save clears the
        /// flag for the length of that call, so a nested Save on the same instance falls through to
        /// base.Save. Setting it to false beforehand makes every Save a single plain base.Save.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Loads by primary key on a read-only user-data connection and returns null when no row
        /// matches. Unlike Load further down, it does not catch exceptions from the query.
        /// </summary>
        public static Category GetCategory(Guid categoryId)
        {
            Category category = new Category(KindOfDB.UserData);
            if(category.LoadByPrimaryKey(categoryId))
            {
                return category;
            }
            return null;
        }

        /// <summary>
        /// Returns string.Empty rather than null for an unknown id, so a caller cannot tell a
        /// missing category from one stored with an empty name.
        /// </summary>
        public static string GetNameFromId(Guid categoryId)
        {
            Category category = new Category(KindOfDB.UserData);
            if(category.LoadByPrimaryKey(categoryId))
            {
                return category.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a new category under the given main category, named with the Strings.String28
        /// resource text and with no budget values. Like WriteCategory, it returns the new id, or
        /// Guid.Empty on failure.
        /// </summary>
        public static Guid AddDummy(Guid mainCategoryId, int mandatorId)
        {
            return WriteCategory(mainCategoryId, Guid.Empty, Strings.String28, null, null, null, mandatorId);
        }

        /// <summary>
        /// Upserts a category. An empty or unknown categoryId inserts a new row with a freshly
        /// generated key; otherwise the loaded row is overwritten. Returns the saved CategoryId, or
        /// Guid.Empty after recording and logging the exception.
        /// </summary>
        public static Guid  WriteCategory(Guid mainCategoryId, Guid categoryId, string categoryName, decimal? budget, int? period, string start, int mandatorId)
        {
            // Cleared first, so a caller that checks LastErrorMessage after a successful call does
            // not see the message from an earlier failure.
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                Category category;

                category = new Category(KindOfDB.UserData, DbOpenMode.ReadWrite);
                // Short-circuits, so an empty id makes no database lookup and goes straight to
                // AddNew. A well-formed id that matches no row also reaches AddNew, and the stored
                // row then gets a new key, not the id the caller passed.
                if (categoryId == Guid.Empty || !category.LoadByPrimaryKey(categoryId))
                {
                    // AddNew of this class assigns a new Guid to CategoryId before the columns
                    // below are filled in.
                    category.AddNew();
                }

                category.MainCategoryId = mainCategoryId;
                // State is reset to 0 on every write, for updates of an existing row as well as
                // for inserts.
                category.State = 0;
                category.Name = categoryName;
                category.Budget = budget;
                category.BudgetPeriode = period;
                category.BudgetStart = start;
                // Calls the Save override of this class, so the write goes through the retry
                // helper unless RetryOperations is false.
                category.Save();

                // CategoryId is non-null at this point because it came either from the loaded row
                // or from AddNew.
                return category.CategoryId.Value;
            }
            catch (Exception ex)
            {
                // The exception is swallowed. Callers detect the failure through the Guid.Empty
                // return value and the message stored here.
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Finds a category by exact name within one main category. If several rows match, the id
        /// of the first loaded row is returned; no match gives Guid.Empty. Exceptions are not
        /// caught.
        /// </summary>
        public static Guid GetIdFromName(string name, Guid mainCategoryId)
        {
            CategoryCollection items = new CategoryCollection(KindOfDB.UserData);
            items.Query.Where(items.Query.Name.Equal(name));
            items.Query.Where(items.Query.MainCategoryId.Equal(mainCategoryId));
            // Query.Load reports true only when at least one row came back, which is what makes
            // items[0] valid inside the branch.
            if (items.Query.Load())
            {
                return items[0].CategoryId.Value;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Deletes one category and then, if no category is left under its main category, deletes
        /// that main category through MainCategory.DeleteCategory. It returns false only when an
        /// exception occurred; an id with no row still returns true.
        /// </summary>
        public static bool DeleteCategory(Guid catId)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                // Stays Guid.Empty when catId has no row, and the emptiness check below then runs
                // against Guid.Empty.
                Guid mainId = Guid.Empty;

                Category category = new Category(KindOfDB.UserData, DbOpenMode.ReadWrite);
                if (category.LoadByPrimaryKey(catId))
                {
                    // Read before MarkAsDeleted, so the parent id is still at hand for the
                    // follow-up check.
                    mainId = category.MainCategoryId.Value;
                    category.MarkAsDeleted();
                    category.Save();
                }

                // check if last cat to main cat -> delete mainCat
                if (GetCollectionForMainCategory(mainId) == null)
                {
                    // GetCollectionForMainCategory returns null for an empty result. Null here
                    // therefore means that no category row refers to mainId any more.
                    MainCategory.DeleteCategory(mainId);
                }

                return true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the categories of one main category, or null rather than an empty collection
        /// when there are none. DeleteCategory relies on that null to decide whether to remove the
        /// parent.
        /// </summary>
        public static CategoryCollection GetCollectionForMainCategory(Guid mainCategoryId)
        {
            CategoryCollection items = new CategoryCollection(KindOfDB.UserData);
            items.Query.Where(items.Query.MainCategoryId.Equal(mainCategoryId));
            if (items.Query.Load())
            {
                return items;
            }

            return null;
        }

        /// <summary>
        /// Checks whether categoryName is free within the main category mainGuid. originalGuid is
        /// the id of the category being edited, or Guid.Empty for a new one. Returns false when
        /// another category under the same main category already uses that name.
        /// </summary>
        public static bool Validate(Guid mainGuid, Guid originalGuid, string categoryName)
        {
            // if new Maincategory, all ok
            if (mainGuid == Guid.Empty)
            {
                return true;
            }

            // Name matching is done by the database query, so case and whitespace handling follow
            // the Name column's comparison rules.
            CategoryCollection items = new CategoryCollection(KindOfDB.UserData);
            items.Query.Where(items.Query.Name.Equal(categoryName));
            items.Query.Where(items.Query.MainCategoryId.Equal(mainGuid));
            if (items.Query.Load())
            {
                // A new category (originalGuid empty) clashes with any existing row of the same
                // name under this main category.
                if (originalGuid == Guid.Empty)
                {
                    return false;
                }
                // For an edit, the name passes only if every match is the edited category itself.
                // Example: with originalGuid A, matches {A} give true, while matches {A, B} return
                // false when B is reached.
                foreach (Category category in items)
                {
                    if (originalGuid != category.CategoryId)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes every category row reachable on a read-write user-data connection, whatever its
        /// mandator or main category. Any exception is swallowed and shows up only as false; no
        /// message is stored and nothing is logged.
        /// </summary>
        public static bool DeleteAll()
        {
            try
            {
                using (CategoryCollection Items = new CategoryCollection(KindOfDB.UserData, DbOpenMode.ReadWrite))
                {
                    // LoadAll is false for an empty table. Nothing is then saved, and the method
                    // still returns true.
                    if(Items.LoadAll())
                    {
                        Items.MarkAllAsDeleted();
                        Items.Save();
                        Items.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads through the VWCategory view because the mandator id is filtered there. A failed
        /// query yields true, so AddDefaultCategories leaves the mandator's categories untouched.
        /// </summary>
        public static bool HasCategories(int  mandatorId)
        {
            try
            {
                using (VWCategoryCollection Items = new VWCategoryCollection(KindOfDB.UserData))
                {
                    // An empty result falls through to false, the only outcome that lets
                    // AddDefaultCategories seed data.
                    Items.Query.Where(Items.Query.MandatorId == mandatorId);
                    if (Items.Query.Load())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Seeds the default tree for a mandator only when HasCategories finds none. It writes
        /// fifteen main categories, each followed by its subcategories, with every name taken from
        /// a Strings resource. The leading number passed to MainCategory.WriteCategory (1, 2, 3 or
        /// 4) matches the first digit in that main category's resource name.
        /// </summary>
        public static void AddDefaultCategories(int mandatorId)
        {
            if (!HasCategories(mandatorId))
            {
                // HasCategories returns true when its query fails, so this clearing step runs only
                // after a successful query that found nothing for the mandator.
                MainCategory.DeleteAll(mandatorId);

                bool errorOccured = false;
                Guid mainId = MainCategory.WriteCategory(1, Guid.Empty, Strings.MCat_1_1, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    // If a main-category write fails, it returns Guid.Empty; its subcategories are
                    // skipped and seeding continues with the next main category. Failures of
                    // individual subcategory writes are not checked, and each later WriteCategory
                    // call clears LastErrorMessage again.
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_1_1_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_1_1_2, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(2, Guid.Empty, Strings.MCat_2_1, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_2_1_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_2_1_2, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(3, Guid.Empty, Strings.MCat_3_1, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_3_1_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_3_1_2, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_3_1_3, null, null, null, mandatorId);
                }

                // The leading number 3 is used a second time here, so one number can carry more
                // than one main category.
                mainId = MainCategory.WriteCategory(3, Guid.Empty, Strings.MCat_3_2, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_3_2_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_3_2_2, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_3_2_3, null, null, null, mandatorId);
                }

                // From here on, eleven main categories share the leading number 4, each with
                // between one and four subcategories.
                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_1, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_1_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_1_2, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_1_3, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_2, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    // Same shape as the blocks above, with a single subcategory.
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_2_1, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_3, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_3_1, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_4, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_4_1, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_5, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_5_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_5_2, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_6, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_6_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_6_2, null, null, null, mandatorId);
                    // This main category gets four subcategories, the most of any group, as
                    // MCat_4_11 does below.
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_6_3, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_6_4, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_7, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_7_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_7_2, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_8, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_8_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_8_2, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_9, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_9_1, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_10, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_10_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_10_2, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_10_3, null, null, null, mandatorId);
                }

                mainId = MainCategory.WriteCategory(4, Guid.Empty, Strings.MCat_4_11, false, ref errorOccured, mandatorId);
                // add cat to main
                if (mainId != Guid.Empty)
                {
                    // Last group of the seed. Nothing is returned, so callers learn of failures
                    // only through LastErrorMessage and the log.
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_11_1, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_11_2, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_11_3, null, null, null, mandatorId);
                    WriteCategory(mainId, Guid.Empty, Strings.Cat_4_11_4, null, null, null, mandatorId);
                }
            }
        }

		/// <summary>
		/// Sets no connection here, unlike the two constructors below. CreateInstance and both
		/// DeleteOptimistic overloads use this constructor, so they run without the DalDBManager
		/// connection setup.
		/// </summary>
		public Category()
		{
		}

        /// <summary>
        /// Configures the entity for a read-only connection to the given database kind. Write
        /// helpers use the two-argument constructor with DbOpenMode.ReadWrite instead.
        /// </summary>
        public Category(KindOfDB kindOfDB)
        {
            // set connection string
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        /// <summary>
        /// Lets the caller choose the open mode. WriteCategory, DeleteCategory and Delete pass
        /// ReadWrite, and Load passes whatever mode its caller requests.
        /// </summary>
        public Category(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            // set connection string
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Assigns a client-generated Guid key to a new row. WriteCategory calls it before setting
        /// the other columns, so the key is known before Save.
        /// </summary>
        public virtual void AddNew()
        {
            CategoryId = Guid.NewGuid();
        }

        /// <summary>
        /// Passes through the base debugger view that the class's DebuggerDisplay attribute refers
        /// to. RootHidden shows its entries directly, without an extra node.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        /// <summary>
        /// Factory that EntitySpaces uses when it needs a new instance of this type. It uses the
        /// parameterless constructor, so no connection string is set by this class.
        /// </summary>
        public override EntitySpaces.Core.esEntity CreateInstance()
        {
            return new Category();
        }

        /// <summary>
        /// The flag is cleared before delegating to DalDBManager.SaveEntityWithRetry, so any Save
        /// call back into this instance during the retry runs base.Save instead of recursing. The
        /// finally block restores the flag even when the helper throws.
        /// </summary>
        public override void Save()
        {
            if( RetryOperations)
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
		/// Loads a category with the chosen open mode and returns null both when no row matches and
		/// when the query throws. The two cases differ only in LastErrorMessage, which is empty for
		/// a missing row and holds the exception message for a failure.
		/// </summary>
		public static Category Load(Guid categoryId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			UserContext.Instance.LastErrorMessage = "";
			Category category = new Category(KindOfDB.UserData, dbOpenMode);
			try
			{
				if (category.LoadByPrimaryKey(categoryId))
				{
					return category;
				}
				return null;
			}
			catch (Exception exc)
			{
				UserContext.Instance.LastErrorMessage = exc.Message;
				Utilities.LogException(exc);
				return null;
			}
		}

        /// <summary>
        /// Deletes a single category and, unlike DeleteCategory, leaves its main category alone. A
        /// missing row returns false with Strings.String1 as the error message; an exception
        /// returns false with the exception's own message and is logged.
        /// </summary>
        public static bool Delete(Guid categoryId)
        {
            UserContext.Instance.LastErrorMessage = "";
            Category category = new Category(KindOfDB.UserData, DbOpenMode.ReadWrite);
            try
            {
                if (category.LoadByPrimaryKey(categoryId))
                {
                    category.MarkAsDeleted();
                    category.Save();
                    return true;
                }
                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception exc)
            {
                UserContext.Instance.LastErrorMessage = exc.Message;
                Utilities.LogException(exc);
                return false;
            }
        }

        /// <summary>
        /// Deletes by key without reading the row first. The entity holds only CategoryId and no
        /// DalDBManager connection setup, and exceptions reach the caller.
        /// </summary>
        public static void DeleteOptimistic(Guid categoryId)
        {
            Category cat = new Category() { CategoryId = categoryId };

            // Eliminate Concurrency issues
            cat.AcceptChanges();

            // After AcceptChanges the object counts as an unchanged loaded row, so MarkAsDeleted
            // leads to a delete by key when saved.
            cat.MarkAsDeleted();
            cat.Save();
        }

        /// <summary>
        /// Same as the overload above, except that the access type goes to Save(esSqlAccessType).
        /// That overload is not overridden here, so this path skips the retry helper.
        /// </summary>
        public static void DeleteOptimistic(Guid categoryId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
        {
            Category cat = new Category() { CategoryId = categoryId };
    
            // Eliminate Concurrency issues
            cat.AcceptChanges();

            cat.MarkAsDeleted();
            cat.Save(sqlAccessType);
        }

		/// <summary>
		/// Lets a Category be used wherever a CategoryProxyStub is expected; every conversion wraps
		/// the entity in a new stub.
		/// </summary>
		public static implicit operator CategoryProxyStub(Category entity) 
		{
			return new CategoryProxyStub(entity);
		}

		/// <summary>
		/// Prefetch map for AccountTransactionDescription children. PropertyName must match a case
		/// in CreateCollectionForPrefetch, and both column names are CategoryId, which makes the
		/// join single-column.
		/// </summary>
		public static EntitySpaces.Interfaces.esPrefetchMap Prefetch_AccountTransactionDescriptionCollectionByCategoryId
		{
			get
			{
				return new EntitySpaces.Interfaces.esPrefetchMap()
				{
					PrefetchDelegate = AccountTransactionDescriptionCollectionByCategoryId_Delegate,
					PropertyName = "AccountTransactionDescriptionCollectionByCategoryId",
					MyColumnName = "CategoryId",
					ParentColumnName = "CategoryId",
					IsMultiPartKey = false
				};
			}
		}
		
		/// <summary>
		/// Adds one step to a prefetch join chain. The child query, either data.You or a new
		/// aliased query, becomes the root on the first step. The category query is then
		/// inner-joined on CategoryId and passed on as data.You for the next level.
		/// </summary>
		private static void AccountTransactionDescriptionCollectionByCategoryId_Delegate(EntitySpaces.Interfaces.esPrefetchParameters data)
		{
			CategoryQuery parent = new CategoryQuery(data.NextAlias());
			AccountTransactionDescriptionQuery me = data.You != null ? data.You as AccountTransactionDescriptionQuery : new AccountTransactionDescriptionQuery(data.NextAlias());
			
			if (data.Root == null)
			{
				data.Root = me;
			}
			
			data.Root.InnerJoin(parent).On(parent.CategoryId == me.CategoryId);

			data.You = parent;
		}

		/// <summary>
		/// Cached child collection. It is null until the getter first runs, and again after the
		/// setter resets it.
		/// </summary>
		private AccountTransactionDescriptionCollection _AccountTransactionDescriptionCollectionByCategoryId;

		[System.Xml.Serialization.XmlIgnore]
		public AccountTransactionDescriptionCollection AccountTransactionDescriptionCollectionByCategoryId
		{
			get
			{
				// Built once: it copies this entity's connection name and string and registers the
				// collection to be saved after this entity. It then loads the matching rows unless
				// lazy loading is disabled, and records CategoryId as the foreign key for rows
				// added later. Without a CategoryId the collection stays empty and unkeyed.
				if(_AccountTransactionDescriptionCollectionByCategoryId == null)
				{
					_AccountTransactionDescriptionCollectionByCategoryId = new AccountTransactionDescriptionCollection();
					this._AccountTransactionDescriptionCollectionByCategoryId.es.Connection.Name = this.es.Connection.Name;
					this._AccountTransactionDescriptionCollectionByCategoryId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("AccountTransactionDescriptionCollectionByCategoryId", _AccountTransactionDescriptionCollectionByCategoryId);
					
					if(this.CategoryId != null)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._AccountTransactionDescriptionCollectionByCategoryId.Query.Where(this._AccountTransactionDescriptionCollectionByCategoryId.Query.CategoryId == this.CategoryId);
							this._AccountTransactionDescriptionCollectionByCategoryId.Query.Load();
						}

						// Auto-hook up the foreign key properties
						_AccountTransactionDescriptionCollectionByCategoryId.fks.Add("CategoryId", this.CategoryId);
					}
				}

				return _AccountTransactionDescriptionCollectionByCategoryId;
			}
			
			set
			{
				// Only null is accepted. It drops the cached collection and its post-save
				// registration, so the next get rebuilds and reloads it; any other value throws.
				if(value != null) throw new Exception("'value' Must be null");
				
				if(_AccountTransactionDescriptionCollectionByCategoryId != null) 
				{ 
					RemovePostSave("AccountTransactionDescriptionCollectionByCategoryId");
					_AccountTransactionDescriptionCollectionByCategoryId = null;
					
				} 
			} 			
		}

		/// <summary>
		/// Prefetch map for CategoryRoule children, joined single-column on CategoryId like the map
		/// above.
		/// </summary>
		public static EntitySpaces.Interfaces.esPrefetchMap Prefetch_CategoryRouleCollectionByCategoryId
		{
			get
			{
				return new EntitySpaces.Interfaces.esPrefetchMap()
				{
					PrefetchDelegate = CategoryRouleCollectionByCategoryId_Delegate,
					PropertyName = "CategoryRouleCollectionByCategoryId",
					MyColumnName = "CategoryId",
					ParentColumnName = "CategoryId",
					IsMultiPartKey = false
				};
			}
		}
		
		/// <summary>
		/// Same join step as the AccountTransactionDescription delegate, using CategoryRouleQuery
		/// for the child side.
		/// </summary>
		private static void CategoryRouleCollectionByCategoryId_Delegate(EntitySpaces.Interfaces.esPrefetchParameters data)
		{
			CategoryQuery parent = new CategoryQuery(data.NextAlias());
			CategoryRouleQuery me = data.You != null ? data.You as CategoryRouleQuery : new CategoryRouleQuery(data.NextAlias());
			
			if (data.Root == null)
			{
				data.Root = me;
			}
			
			data.Root.InnerJoin(parent).On(parent.CategoryId == me.CategoryId);

			data.You = parent;
		}

		private CategoryRouleCollection _CategoryRouleCollectionByCategoryId;

		[System.Xml.Serialization.XmlIgnore]
		public CategoryRouleCollection CategoryRouleCollectionByCategoryId
		{
			get
			{
				// Same lazy build as the AccountTransactionDescription getter: shared connection,
				// post-save registration, a load unless lazy loading is off, and CategoryId as the
				// foreign key.
				if(_CategoryRouleCollectionByCategoryId == null)
				{
					_CategoryRouleCollectionByCategoryId = new CategoryRouleCollection();
					this._CategoryRouleCollectionByCategoryId.es.Connection.Name = this.es.Connection.Name;
					this._CategoryRouleCollectionByCategoryId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("CategoryRouleCollectionByCategoryId", _CategoryRouleCollectionByCategoryId);
					
					if(this.CategoryId != null)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._CategoryRouleCollectionByCategoryId.Query.Where(this._CategoryRouleCollectionByCategoryId.Query.CategoryId == this.CategoryId);
							this._CategoryRouleCollectionByCategoryId.Query.Load();
						}

						// Auto-hook up the foreign key properties
						_CategoryRouleCollectionByCategoryId.fks.Add("CategoryId", this.CategoryId);
					}
				}

				return _CategoryRouleCollectionByCategoryId;
			}
			
			set
			{
				// Accepts only null, which clears the cache and its post-save entry.
				if(value != null) throw new Exception("'value' Must be null");
				
				if(_CategoryRouleCollectionByCategoryId != null) 
				{ 
					RemovePostSave("CategoryRouleCollectionByCategoryId");
					_CategoryRouleCollectionByCategoryId = null;
					
				} 
			} 			
		}

		/// <summary>
		/// Prefetch map for Payment children, joined on CategoryId.
		/// </summary>
		public static EntitySpaces.Interfaces.esPrefetchMap Prefetch_PaymentCollectionByCategoryId
		{
			get
			{
				return new EntitySpaces.Interfaces.esPrefetchMap()
				{
					PrefetchDelegate = PaymentCollectionByCategoryId_Delegate,
					PropertyName = "PaymentCollectionByCategoryId",
					MyColumnName = "CategoryId",
					ParentColumnName = "CategoryId",
					IsMultiPartKey = false
				};
			}
		}
		
		/// <summary>
		/// Join step for payments: the PaymentQuery is the root on the first step, and the category
		/// query becomes data.You afterwards.
		/// </summary>
		private static void PaymentCollectionByCategoryId_Delegate(EntitySpaces.Interfaces.esPrefetchParameters data)
		{
			CategoryQuery parent = new CategoryQuery(data.NextAlias());
			PaymentQuery me = data.You != null ? data.You as PaymentQuery : new PaymentQuery(data.NextAlias());
			
			if (data.Root == null)
			{
				data.Root = me;
			}
			
			data.Root.InnerJoin(parent).On(parent.CategoryId == me.CategoryId);

			data.You = parent;
		}

		private PaymentCollection _PaymentCollectionByCategoryId;

		[System.Xml.Serialization.XmlIgnore]
		public PaymentCollection PaymentCollectionByCategoryId
		{
			get
			{
				// Created on first access with this entity's connection, loaded by CategoryId
				// unless lazy loading is disabled, and saved after this entity.
				if(_PaymentCollectionByCategoryId == null)
				{
					_PaymentCollectionByCategoryId = new PaymentCollection();
					this._PaymentCollectionByCategoryId.es.Connection.Name = this.es.Connection.Name;
					this._PaymentCollectionByCategoryId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("PaymentCollectionByCategoryId", _PaymentCollectionByCategoryId);
					
					if(this.CategoryId != null)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._PaymentCollectionByCategoryId.Query.Where(this._PaymentCollectionByCategoryId.Query.CategoryId == this.CategoryId);
							this._PaymentCollectionByCategoryId.Query.Load();
						}

						// Auto-hook up the foreign key properties
						_PaymentCollectionByCategoryId.fks.Add("CategoryId", this.CategoryId);
					}
				}

				return _PaymentCollectionByCategoryId;
			}
			
			set
			{
				// Accepts only null; resetting forces a reload on the next get.
				if(value != null) throw new Exception("'value' Must be null");
				
				if(_PaymentCollectionByCategoryId != null) 
				{ 
					RemovePostSave("PaymentCollectionByCategoryId");
					_PaymentCollectionByCategoryId = null;
					
				} 
			} 			
		}

		/// <summary>
		/// Prefetch map for PaymentListItem children, joined on CategoryId.
		/// </summary>
		public static EntitySpaces.Interfaces.esPrefetchMap Prefetch_PaymentListItemCollectionByCategoryId
		{
			get
			{
				return new EntitySpaces.Interfaces.esPrefetchMap()
				{
					PrefetchDelegate = PaymentListItemCollectionByCategoryId_Delegate,
					PropertyName = "PaymentListItemCollectionByCategoryId",
					MyColumnName = "CategoryId",
					ParentColumnName = "CategoryId",
					IsMultiPartKey = false
				};
			}
		}
		
		/// <summary>
		/// Join step for payment list items, in the same order as the other delegates: root first,
		/// then the join, then hand-off.
		/// </summary>
		private static void PaymentListItemCollectionByCategoryId_Delegate(EntitySpaces.Interfaces.esPrefetchParameters data)
		{
			CategoryQuery parent = new CategoryQuery(data.NextAlias());
			PaymentListItemQuery me = data.You != null ? data.You as PaymentListItemQuery : new PaymentListItemQuery(data.NextAlias());
			
			if (data.Root == null)
			{
				data.Root = me;
			}
			
			data.Root.InnerJoin(parent).On(parent.CategoryId == me.CategoryId);

			data.You = parent;
		}

		private PaymentListItemCollection _PaymentListItemCollectionByCategoryId;

		[System.Xml.Serialization.XmlIgnore]
		public PaymentListItemCollection PaymentListItemCollectionByCategoryId
		{
			get
			{
				// Built and cached like the other child collections, with the foreign key set only
				// when CategoryId is known.
				if(_PaymentListItemCollectionByCategoryId == null)
				{
					_PaymentListItemCollectionByCategoryId = new PaymentListItemCollection();
					this._PaymentListItemCollectionByCategoryId.es.Connection.Name = this.es.Connection.Name;
					this._PaymentListItemCollectionByCategoryId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("PaymentListItemCollectionByCategoryId", _PaymentListItemCollectionByCategoryId);
					
					if(this.CategoryId != null)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._PaymentListItemCollectionByCategoryId.Query.Where(this._PaymentListItemCollectionByCategoryId.Query.CategoryId == this.CategoryId);
							this._PaymentListItemCollectionByCategoryId.Query.Load();
						}

						// Auto-hook up the foreign key properties
						_PaymentListItemCollectionByCategoryId.fks.Add("CategoryId", this.CategoryId);
					}
				}

				return _PaymentListItemCollectionByCategoryId;
			}
			
			set
			{
				// Accepts only null and removes the post-save registration before dropping the
				// cache.
				if(value != null) throw new Exception("'value' Must be null");
				
				if(_PaymentListItemCollectionByCategoryId != null) 
				{ 
					RemovePostSave("PaymentListItemCollectionByCategoryId");
					_PaymentListItemCollectionByCategoryId = null;
					
				} 
			} 			
		}

		/// <summary>
		/// Prefetch map for PlannedTransactionDescription children, joined on CategoryId.
		/// </summary>
		public static EntitySpaces.Interfaces.esPrefetchMap Prefetch_PlannedTransactionDescriptionCollectionByCategoryId
		{
			get
			{
				return new EntitySpaces.Interfaces.esPrefetchMap()
				{
					PrefetchDelegate = PlannedTransactionDescriptionCollectionByCategoryId_Delegate,
					PropertyName = "PlannedTransactionDescriptionCollectionByCategoryId",
					MyColumnName = "CategoryId",
					ParentColumnName = "CategoryId",
					IsMultiPartKey = false
				};
			}
		}
		
		/// <summary>
		/// Join step for planned transaction descriptions, chained the same way as the other four
		/// delegates.
		/// </summary>
		private static void PlannedTransactionDescriptionCollectionByCategoryId_Delegate(EntitySpaces.Interfaces.esPrefetchParameters data)
		{
			CategoryQuery parent = new CategoryQuery(data.NextAlias());
			PlannedTransactionDescriptionQuery me = data.You != null ? data.You as PlannedTransactionDescriptionQuery : new PlannedTransactionDescriptionQuery(data.NextAlias());
			
			if (data.Root == null)
			{
				data.Root = me;
			}
			
			data.Root.InnerJoin(parent).On(parent.CategoryId == me.CategoryId);

			data.You = parent;
		}

		private PlannedTransactionDescriptionCollection _PlannedTransactionDescriptionCollectionByCategoryId;

		[System.Xml.Serialization.XmlIgnore]
		public PlannedTransactionDescriptionCollection PlannedTransactionDescriptionCollectionByCategoryId
		{
			get
			{
				// Last of the five lazily built child collections, following the same connection,
				// post-save and foreign-key steps.
				if(_PlannedTransactionDescriptionCollectionByCategoryId == null)
				{
					_PlannedTransactionDescriptionCollectionByCategoryId = new PlannedTransactionDescriptionCollection();
					this._PlannedTransactionDescriptionCollectionByCategoryId.es.Connection.Name = this.es.Connection.Name;
					this._PlannedTransactionDescriptionCollectionByCategoryId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("PlannedTransactionDescriptionCollectionByCategoryId", _PlannedTransactionDescriptionCollectionByCategoryId);
					
					if(this.CategoryId != null)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._PlannedTransactionDescriptionCollectionByCategoryId.Query.Where(this._PlannedTransactionDescriptionCollectionByCategoryId.Query.CategoryId == this.CategoryId);
							this._PlannedTransactionDescriptionCollectionByCategoryId.Query.Load();
						}

						// Auto-hook up the foreign key properties
						_PlannedTransactionDescriptionCollectionByCategoryId.fks.Add("CategoryId", this.CategoryId);
					}
				}

				return _PlannedTransactionDescriptionCollectionByCategoryId;
			}
			
			set
			{
				// Accepts only null; any other value throws.
				if(value != null) throw new Exception("'value' Must be null");
				
				if(_PlannedTransactionDescriptionCollectionByCategoryId != null) 
				{ 
					RemovePostSave("PlannedTransactionDescriptionCollectionByCategoryId");
					_PlannedTransactionDescriptionCollectionByCategoryId = null;
					
				} 
			} 			
		}

		/// <summary>
		/// Parent main category, reached through MainCategoryId. The getter returns null whenever
		/// lazy loading is disabled, even if a value was assigned through the setter. Otherwise it
		/// loads the parent once and registers it to be saved before this entity.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public ZalroRix.Shared.DAL.DalUserData.MainCategory UpToMainCategoryByMainCategoryId
		{
			get
			{
                if (es.IsLazyLoadDisabled)
                {
                   return null;
                }

				if(_UpToMainCategoryByMainCategoryId == null && MainCategoryId != null)
				{
					_UpToMainCategoryByMainCategoryId = new ZalroRix.Shared.DAL.DalUserData.MainCategory();
					_UpToMainCategoryByMainCategoryId.es.Connection.Name = this.es.Connection.Name;
					_UpToMainCategoryByMainCategoryId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToMainCategoryByMainCategoryId", _UpToMainCategoryByMainCategoryId);
					_UpToMainCategoryByMainCategoryId.Query.Where(_UpToMainCategoryByMainCategoryId.Query.MainCategoryId == this.MainCategoryId);
					_UpToMainCategoryByMainCategoryId.Query.Load();
				}

				return _UpToMainCategoryByMainCategoryId;
			}
			
			set
			{
				// The old pre-save registration is removed first, so at most one parent is queued
				// for saving before this entity.
				RemovePreSave("UpToMainCategoryByMainCategoryId");
				

				// Null clears both the foreign key and the cached parent. A value copies its
				// MainCategoryId into this row and registers that parent for pre-save.
				if(value == null)
				{
					this.MainCategoryId = null;
					this._UpToMainCategoryByMainCategoryId = null;
				}
				else
				{
					this.MainCategoryId = value.MainCategoryId;
					this._UpToMainCategoryByMainCategoryId = value;
					this.SetPreSave("UpToMainCategoryByMainCategoryId", _UpToMainCategoryByMainCategoryId);
				}
				
			}
		}

		/// <summary>
		/// Maps a prefetch PropertyName to the getter of the matching child collection, which
		/// creates and caches it. An unrecognised name returns null.
		/// </summary>
		protected override EntitySpaces.Core.esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			EntitySpaces.Core.esEntityCollectionBase coll = null;

			switch (name)
			{
				case "AccountTransactionDescriptionCollectionByCategoryId":
					coll = this.AccountTransactionDescriptionCollectionByCategoryId;
					break;
				case "CategoryRouleCollectionByCategoryId":
					coll = this.CategoryRouleCollectionByCategoryId;
					break;
				case "PaymentCollectionByCategoryId":
					coll = this.PaymentCollectionByCategoryId;
					break;
				case "PaymentListItemCollectionByCategoryId":
					coll = this.PaymentListItemCollectionByCategoryId;
					break;
				case "PlannedTransactionDescriptionCollectionByCategoryId":
					coll = this.PlannedTransactionDescriptionCollectionByCategoryId;
					break;
			}

			return coll;
		}

		/// <summary>
		/// Describes the five child collections for hierarchical binding, each with its collection
		/// type and a blank sample entity. A new list and new sample entities are built on every
		/// call.
		/// </summary>
		protected override List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<EntitySpaces.Core.esPropertyDescriptor> props = new List<EntitySpaces.Core.esPropertyDescriptor>();

			props.Add(new EntitySpaces.Core.esPropertyDescriptor(this, "AccountTransactionDescriptionCollectionByCategoryId", typeof(AccountTransactionDescriptionCollection), new AccountTransactionDescription()));
			props.Add(new EntitySpaces.Core.esPropertyDescriptor(this, "CategoryRouleCollectionByCategoryId", typeof(CategoryRouleCollection), new CategoryRoule()));
			props.Add(new EntitySpaces.Core.esPropertyDescriptor(this, "PaymentCollectionByCategoryId", typeof(PaymentCollection), new Payment()));
			props.Add(new EntitySpaces.Core.esPropertyDescriptor(this, "PaymentListItemCollectionByCategoryId", typeof(PaymentListItemCollection), new PaymentListItem()));
			props.Add(new EntitySpaces.Core.esPropertyDescriptor(this, "PlannedTransactionDescriptionCollectionByCategoryId", typeof(PlannedTransactionDescriptionCollection), new PlannedTransactionDescription()));

			return props;
		}
	}
}
