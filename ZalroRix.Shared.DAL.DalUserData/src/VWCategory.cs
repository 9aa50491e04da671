/*
 * Reads category rows of the current mandator from the user-data store and turns them into grouped
 * lists for Windows Forms controls. GetCollection returns the sorted rows as they are. FillCombo,
 * FillDataTable and FillListBox read the rows in Type, MainCategory, Category order and insert a
 * heading whenever the type or the main category changes, marking headings with negative
 * CBItemType values. IsIncomeOrInvestment looks up one category by id. Save sends writes through
 * DalDBManager's retry helper and uses the RetryOperations flag so that a nested save does not
 * re-enter that path.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalroRix.Shared.DAL.DalShared;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
    using MainCategoryType = MainCategory.MainCategoryType;

	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContract]
	[System.Xml.Serialization.XmlType("VWCategory")]
	public class VWCategory : esVWCategory
	{
        /// <summary>
        /// Maps the nullable stored Type to Core.CategoryType. A null column reads as NullObject,
        /// and setting NullObject writes null, so the two round-trip; any other value is cast
        /// straight across with no range check.
        /// </summary>
        public ZalroRix.Shared.Core.CategoryType EnumType
        {
            get 
            { 
                if(base.Type == null) return Core.CategoryType.NullObject;
                return (Core.CategoryType)base.Type; 
            }
            set   
            {
                if(value == Core.CategoryType.NullObject) base.Type = null;
                                                     else base.Type = (short?)value; 
            }
        }

        /// <summary>
        /// Loads every category of the current mandator in display order: type, then main category,
        /// then category. Returns null, not an empty collection, when Load reports false, so
        /// callers must check for null.
        /// </summary>
        public static VWCategoryCollection GetCollection() 
        {
            VWCategoryCollection coll = new VWCategoryCollection(ZalroRix.Shared.Core.KindOfDB.UserData); 
            coll.Query.OrderBy(coll.Query.Type.Ascending, coll.Query.MainCategory.Ascending, coll.Query.Category.Ascending);
            coll.Query.Where(coll.Query.MandatorId.Equal(Core.UserContext.Instance.CurrentMandatorId));

            if (coll.Query.Load())
                return coll;

            return null;
        }

        /// <summary>
        /// Appends headings and categories of the current mandator to the combo without clearing it
        /// first, keeping only the requested types. Passing Unknown for both types leaves the type
        /// unfiltered.
        /// </summary>
        public static void FillCombo(ComboBox comboBox, MainCategory.MainCategoryType type1, MainCategory.MainCategoryType type2) 
        {
            VWCategoryCollection coll = new VWCategoryCollection(ZalroRix.Shared.Core.KindOfDB.UserData); 
            coll.Query.Select(coll.Query.CategoryId.As("CategoryId"),
	                          coll.Query.Type.As("Type"),
	                          coll.Query.MainCategory.As("MainCategory"),
	                          coll.Query.Category.As("Category"),
                              coll.Query.MandatorId.As("MandatorId"));

            List<object> list = new List<object>();
            // Each known type becomes one equality term and Unknown is skipped, so one known type
            // gives a single term and two give Type = type1 OR Type = type2.
            if(type1 != MainCategoryType.Unknown) list.Add(coll.Query.Type.Equal(type1));
            if(type2 != MainCategoryType.Unknown) list.Add(coll.Query.Type.Equal(type2));
            coll.Query.Where(coll.Query.MandatorId.Equal(Core.UserContext.Instance.CurrentMandatorId));
            // The OR is added only when there is at least one term, on top of the mandator filter
            // above.
            if(list.Count > 0) coll.Query.Where(coll.Query.Or(list.ToArray()));
            coll.Query.OrderBy(coll.Query.Type.Ascending, coll.Query.MainCategory.Ascending, coll.Query.Category.Ascending);

            if(coll.Query.Load())
            {
                string mainCategory = String.Empty;
                // -9 is a starting sentinel, so the first row with a Type opens a type heading
                // unless its type is -9 itself. mainCategory starts empty, so a first row with an
                // empty main category gets no sub-heading.
                int    type = -9;

                foreach (VWCategory obj in coll)
                {
                    // Rows with Type above 4 are skipped. A null Type makes the comparison false,
                    // so such rows pass and are listed under the current headings without a type
                    // heading of their own.
                    if(!(obj.Type > 4))
                    {
                        if(type != obj.Type && obj.Type.HasValue)
                        {
                            type = (int)obj.Type;

                            // Type headings are bare entities whose Type is MainMainCategory (-4)
                            // and whose Category holds the type's display text, which ToString
                            // shows in the combo. Example: rows (1, Auto, Fuel), (1, Auto,
                            // Repair), (2, Salary, Bonus) give: type-1 heading, Auto, Fuel,
                            // Repair, type-2 heading, Salary, Bonus.
                            VWCategory paramType     = new VWCategory();                        
                            paramType.Type           = (short)CBItemType.MainMainCategory;
                            paramType.Category       = Core.Enumerations.GetTextFromCategoryType(obj.EnumType);
                            comboBox.Items.Add(paramType);
                        }

                        if(mainCategory != obj.MainCategory)
                        {
                            mainCategory = obj.MainCategory;

                            // Main-category headings carry Type MainCategory (-3) and the current
                            // group type in SubType. Their CategoryId is left unset, so their
                            // negative Type is what tells them apart from real rows.
                            VWCategory param         = new VWCategory();                        
                            param.Type               = (short)CBItemType.MainCategory;
                            param.SubType            = (short)type;
                            param.Category           = mainCategory;
                            comboBox.Items.Add(param);
                        }
                        
                        comboBox.Items.Add(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the table with the same heading layout as FillCombo, but as rows. Headings have
        /// CategoryId Guid.Empty and a label indented by one tab for a type or two for a main
        /// category. The table must already have CategoryId, Type and Category columns. Returns the
        /// ids of the real category rows added, or an empty set when nothing loads.
        /// </summary>
        public static HashSet<Guid> FillDataTable(DataTable dataTable, MainCategory.MainCategoryType type1, MainCategory.MainCategoryType type2) 
        {
            HashSet<Guid> uniqueIds = new HashSet<Guid>();

            // Existing rows are removed even when the load below finds nothing, which leaves the
            // table empty.
            dataTable.Rows.Clear();

            VWCategoryCollection coll = new VWCategoryCollection(ZalroRix.Shared.Core.KindOfDB.UserData);
            coll.Query.Select(coll.Query.CategoryId.As("CategoryId"),
                              coll.Query.Type.As("Type"),
                              coll.Query.MainCategory.As("MainCategory"),
                              coll.Query.Category.As("Category"));            
            coll.Query.Where(coll.Query.MandatorId.Equal(Core.UserContext.Instance.CurrentMandatorId));

            // Two known types are ORed; one known type adds a single equality filter; with none,
            // all types of the mandator are read.
            if (type1 != MainCategoryType.Unknown && type2 != MainCategoryType.Unknown) coll.Query.Where(coll.Query.Or(coll.Query.Type.Equal(type1), coll.Query.Type.Equal(type2)));
            else
            {
                if(type1 != MainCategoryType.Unknown) coll.Query.Where(coll.Query.Type.Equal(type1));
                if(type2 != MainCategoryType.Unknown) coll.Query.Where(coll.Query.Type.Equal(type2));
            }
            coll.Query.OrderBy(coll.Query.Type.Ascending, coll.Query.MainCategory.Ascending, coll.Query.Category.Ascending);

            if(coll.Query.Load())
            {
                string       mainCategory = String.Empty;
                int          type         = -9;
                string       oldMainCat   = string.Empty;
                // Holds every category label already written, so a repeated name can be told apart
                // below.
                HashSet<string> uniqueCats = new HashSet<string>();

                foreach (VWCategory obj in coll)
                {
                    if(!(obj.Type > 4))
                    {
                        // As in the combo, the HasValue check keeps a null type from producing a
                        // heading, since the cast below would throw.
                        if(type != obj.Type && obj.Type.HasValue)
                        {
                            type = (int)obj.Type;

                            System.Data.DataRow dataRow = dataTable.NewRow();
                            dataRow["CategoryId"]       = Guid.Empty;
                            dataRow["Type"]             = (short)CBItemType.MainMainCategory;
                            dataRow["Category"]         = String.Format("\t{0}", ZalroRix.Shared.Core.Enumerations.GetTextFromCategoryType(obj.EnumType));                        
                            dataTable.Rows.Add(dataRow);                        
                        }

                        if(mainCategory != obj.MainCategory)
                        {
                            mainCategory = obj.MainCategory;

                            System.Data.DataRow dataRow = dataTable.NewRow();
                            dataRow["CategoryId"]       = Guid.Empty;
                            dataRow["Type"]             = (short)CBItemType.MainCategory;
                            dataRow["Category"]         = String.Format("\t\t{0}", mainCategory);
                            oldMainCat                  = mainCategory;
                            dataTable.Rows.Add(dataRow);
                        }

                        // A category name seen before is shown with its main category in brackets.
                        // Example: Fuel under Auto, then Fuel under Boat, gives the rows Fuel and
                        // Fuel (Boat). When the current main category is blank or whitespace, the
                        // repeat keeps its plain name.
                        if (!string.IsNullOrWhiteSpace(oldMainCat) && uniqueCats.Contains(obj.Category))
                        {
                            System.Data.DataRow dataRow = dataTable.NewRow();
                            dataRow["CategoryId"] = obj.CategoryId;
                            dataRow["Type"]       = obj.Type;
                            dataRow["Category"]   = obj.Category + " (" + oldMainCat + ")";
                            dataTable.Rows.Add(dataRow);

                            // CategoryId.Value throws when a listed row has a null CategoryId, so
                            // every row that passes the type check needs one.
                            uniqueIds.Add(obj.CategoryId.Value);
                            uniqueCats.Add(obj.Category + " (" + oldMainCat + ")");
                        }
                        else
                        {
                            System.Data.DataRow dataRow = dataTable.NewRow();
                            dataRow["CategoryId"]       = obj.CategoryId;
                            dataRow["Type"]             = obj.Type;
                            dataRow["Category"]         = obj.Category;
                            dataTable.Rows.Add(dataRow);

                            uniqueIds.Add(obj.CategoryId.Value);
                            uniqueCats.Add(obj.Category);
                        }
                    }
                }
            }
            return uniqueIds;
        }

        /// <summary>
        /// Looks up a category by id alone, without the mandator filter, and returns true only when
        /// its Type is 2 or 3. An unknown id or a null Type gives false.
        /// </summary>
        public static bool IsIncomeOrInvestment(Guid categoryId)
        {
            VWCategory entity = new VWCategory(ZalroRix.Shared.Core.KindOfDB.UserData); 
            entity.Query.Where(entity.Query.CategoryId.Equal(categoryId));

            if (entity.Query.Load())
                return (entity.Type == 2 || entity.Type == 3);

            return false;
        }

        public override string ToString()
        {
            return this.Category;
        }

        /// <summary>
        /// Rebuilds the list box from all categories of the current mandator with the same heading
        /// layout as FillCombo, then selects an item. A non-empty guidFocus picks the matching
        /// main-category heading or category and overrides indexFocus; the last match wins.
        /// Otherwise indexFocus is used as given, and -1 sets no selection.
        /// </summary>
        public static void FillListBox(ListBox listBox, Guid guidFocus , int indexFocus) 
        {
            listBox.Items.Clear();
            int index = 0;

            VWCategoryCollection coll = new VWCategoryCollection(ZalroRix.Shared.Core.KindOfDB.UserData); 
            coll.Query.Where(coll.Query.MandatorId.Equal(Core.UserContext.Instance.CurrentMandatorId));
            coll.Query.OrderBy(coll.Query.Type.Ascending, coll.Query.MainCategory.Ascending, coll.Query.Category.Ascending);

            if(coll.Query.Load())
            {
                string mainCategory = String.Empty;
                int    type = -9;

                foreach (VWCategory obj in coll)
                {
                    if(!(obj.Type > 4))
                    {
                        if(type != obj.Type && obj.Type.HasValue)
                        {
                            type = (int)obj.Type;

                            VWCategory paramType     = new VWCategory();                        
                            paramType.Type           = (short)CBItemType.MainMainCategory;
                            paramType.Category       = Core.Enumerations.GetTextFromCategoryType(obj.EnumType);
                            listBox.Items.Add(paramType);                        
                        }

                        if(mainCategory != obj.MainCategory)
                        {
                            mainCategory = obj.MainCategory;

                            VWCategory param         = new VWCategory();                        
                            // Main-category headings get the group's MainCategoryId as both ids,
                            // so guidFocus can select a heading. Type headings are never compared
                            // with guidFocus.
                            param.CategoryId         = param.MainCategoryId = obj.MainCategoryId;
                            param.Type               = (short)CBItemType.MainCategory;
                            param.SubType            = (short)type;
                            param.Category           = mainCategory;
                            index = listBox.Items.Add(param);

                            if(guidFocus != Guid.Empty && guidFocus == param.CategoryId) indexFocus = index;
                        }
                        
                        index = listBox.Items.Add(obj);
                        if(guidFocus != Guid.Empty && guidFocus == obj.CategoryId) indexFocus = index;
                    }
                }

                if(indexFocus != -1) 
                {
                    // An index past the end selects the last item. Example: indexFocus 12 with 10
                    // items selects index 9; with no items it sets -1, which clears the selection.
                    if(indexFocus >= listBox.Items.Count) listBox.SelectedIndex = listBox.Items.Count - 1;
                                                     else listBox.SelectedIndex = indexFocus;
                }
            }
        }
		/// <summary>
		/// While this is true, Save goes through the retry helper. Save clears it for the duration
		/// of that call, and a caller that clears it makes Save skip the helper.
		/// </summary>
		public bool RetryOperations = true;
		
        #region Simple Constructors
       
        public VWCategory()
        {
        }

        /// <summary>
        /// Points the entity at the given database in read-only mode. The parameterless constructor
        /// above does not touch the connection.
        /// </summary>
        public VWCategory(ZalroRix.Shared.Core.KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.Readonly);
        }

        public VWCategory(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

		public virtual void AddNew()
        {
        }

        #region UserDefinedTriggers     

		/// <summary>
		/// Re-declared only to attach RootHidden, so the debugger shows the base view's entries
		/// without the wrapping property.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

        /// <summary>
        /// Returns this subclass, built with the parameterless constructor, so no connection string
        /// is set on it.
        /// </summary>
        public override EntitySpaces.Core.esEntity CreateInstance()
        {
            return new VWCategory();
        }

        /// <summary>
        /// The flag is cleared before SaveEntityWithRetry runs, so any Save on this entity during
        /// that call goes straight to base.Save instead of re-entering the retry path. The finally
        /// block restores the flag even when the save throws.
        /// </summary>
        public override void Save()
        {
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

        /// <summary>
        /// Type codes for list items. The headings built by the fill methods use MainCategory (-3)
        /// and MainMainCategory (-4) as their Type.
        /// </summary>
        public enum CBItemType
        {
            NullObject    = 0,
            SplitObject   = -1,
            EditObject    = -2,
            MainCategory  = -3,
            MainMainCategory  = -4,
            // The names PCAccounts' category combos use: the no-assignment entry they start on, and the
            // split entry.
            Category = NullObject, CategoryType_Account = NullObject, Unknown = NullObject,
            Category_Splits = SplitObject,
            // The rule editor (PCAccounts) keeps rule amounts of the outgoing category types (stored
            // types 2 Auszahlungen and 4 Ausgaben, debited below zero) negative under these names.
            Transfer = 2, Income = 4,
        }

        /// <summary>
        /// Each conversion wraps the entity in a new VWCategoryProxyStub.
        /// </summary>
        public static implicit operator VWCategoryProxyStub(VWCategory entity)
        {
            return new VWCategoryProxyStub(entity);
        }
        #endregion
    }
}
