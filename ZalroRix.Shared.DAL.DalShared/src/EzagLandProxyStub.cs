/*
 * Wraps one EzagLand entity for XML or binary transport, exposing its columns, row state,
 * modified-column list and extra columns as public members. Column getters read through the Entity
 * property. Row state and column filtering use theEntity, which every constructor and the Entity
 * setter point at the same object. With dirtyColumnsOnly set, string columns outside the modified
 * list read as null, and a deleted row hides them all while its id comes from the original values.
 * Setting esRowState after deserialization replays that state onto the entity.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
namespace ZalroRix.Shared.DAL.DalShared
{
    [Serializable, XmlType("EzagLandProxyStub")]
    public class EzagLandProxyStub
    {
        /// <summary>
        /// Public but ignored by both serializers; the stub's data travels only through its
        /// properties.
        /// </summary>
        [NonSerialized, XmlIgnore, CLSCompliant(false)]
        public DalShared.EzagLand entity;
	
        [NonSerialized, XmlIgnore, CLSCompliant(false)]
        protected esEntity theEntity;

        /// <summary>
        /// Not serialized, so a deserialized stub has it false and shows every column of a row that
        /// is not deleted.
        /// </summary>
        [NonSerialized, XmlIgnore]
        protected bool dirtyColumnsOnly;

        public EzagLandProxyStub()
        {
            this.theEntity = this.entity = new DalShared.EzagLand();
        }

        public EzagLandProxyStub(DalShared.EzagLand obj)
        {
            this.theEntity = this.entity = obj;
        }

        public EzagLandProxyStub(DalShared.EzagLand obj, bool dirtyColumnsOnly)
        {
            this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
        }

        public static implicit operator DalShared.EzagLand(EzagLandProxyStub entity)
        {
            return entity.Entity;
        }

        public Type GetEntityType()
        {
            return typeof(DalShared.EzagLand);
        }

        public Int32? EzagLandId
        {
            get
            {
                // For a deleted row the original column value is returned, so the key of the
                // removed row still travels with the stub.
                if(this.Entity.es.IsDeleted)
				    return (Int32?)this.Entity.GetOriginalColumnValue("EzagLandId");
                return this.Entity.EzagLandId;
            }
            set
            {
                this.Entity.EzagLandId = value;
            }
        }

        public System.String Kennzeichen
        {
            get
            {
                // Returns null instead of the value when IncludeColumn rules the column out;
                // LandG, LandF, LandI and LandE below follow the same rule.
                if (this.IncludeColumn(EzagLandMetadata.ColumnNames.Kennzeichen) != true) return null;
                return this.Entity.Kennzeichen;
            }
            set
            {
                this.Entity.Kennzeichen = value;
            }
        }

        public System.String LandG
        {
            get
            {
                if (this.IncludeColumn(EzagLandMetadata.ColumnNames.LandG) != true) return null;
                return this.Entity.LandG;
            }
            set
            {
                this.Entity.LandG = value;
            }
        }

        public System.String LandF
        {
            get
            {
                if (this.IncludeColumn(EzagLandMetadata.ColumnNames.LandF) != true) return null;
                return this.Entity.LandF;
            }
            set
            {
                this.Entity.LandF = value;
            }
        }

        public System.String LandI
        {
            get
            {
                if (this.IncludeColumn(EzagLandMetadata.ColumnNames.LandI) != true) return null;
                return this.Entity.LandI;
            }
            set
            {
                this.Entity.LandI = value;
            }
        }

        public System.String LandE
        {
            get
            {
                if (this.IncludeColumn(EzagLandMetadata.ColumnNames.LandE) != true) return null;
                return this.Entity.LandE;
            }
            set
            {
                this.Entity.LandE = value;
            }
        }

        /// <summary>
        /// Carries the row state as its name, such as "Modified"; setting it runs the replay logic
        /// in TheRowState.
        /// </summary>
        public string esRowState
        {
            get { return this.TheRowState; }
            set { this.TheRowState = value; }
        }

        public List<string> ModifiedColumns
        {
            get { return this.Entity.es.ModifiedColumns; }
            // Appends to the entity's existing list rather than replacing it.
            set { this.Entity.es.ModifiedColumns.AddRange(value); }
        }

        /// <summary>
        /// Ignored by XmlSerializer, which cannot handle a Dictionary; _x_ExtraColumns carries the
        /// same data as an array.
        /// </summary>
        [XmlIgnore]
        public Dictionary<String, object>  esExtraColumns
        {
            get { return this.Entity.GetExtraColumns(); }
            set { this.Entity.SetExtraColumns(value); }
        }


        [XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                // Copies each pair into a DictionaryEntry in enumeration order; an empty
                // dictionary gives an empty array.
                Dictionary<String, object> list = this.Entity.GetExtraColumns();

                DictionaryEntry[] array = new DictionaryEntry[list.Count];

                int i = 0;
                foreach (KeyValuePair<String, object> kvp in list)
                {
                    DictionaryEntry d = new DictionaryEntry();
                    d.Key = kvp.Key;
                    d.Value = kvp.Value;
                    array[i] = d;
                    i += 1;
                }
                return array;
            }
            set
            {
                Dictionary<String, object> list = new Dictionary<String, object>();

                // Keys are cast to string and added with Dictionary.Add, so a repeated key throws
                // ArgumentException.
                for (int i = 0; i < value.Length; i++)
                {
                    list.Add((string)value[i].Key, value[i].Value);
                }
                
                this.Entity.SetExtraColumns(list);
            }
        }

		[XmlIgnore]
        public DalShared.EzagLand Entity
        {
            get
            {
                // Lazily creates a blank entity, so Entity never returns null; both fields are set
                // so they stay the same object.
                if (this.entity == null)
                    this.theEntity = this.entity = new DalShared.EzagLand();
                return this.entity;
            }
            set
            {
                // Both fields are replaced, so row state and column filtering use the new object.
                this.theEntity = this.entity = value;
            }
        }

		protected string TheRowState
		{
			get { return this.theEntity.es.RowState.ToString(); }
			set
			{
				// Each branch first calls AcceptChanges to reset the entity, then reapplies the
				// wanted state; an unrecognised name changes nothing.
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					case "Added": 
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified": 
						// The modified names are copied before AcceptChanges and added back
						// afterwards, so a Modified row keeps its dirty column list.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted": 
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

        /// <summary>
        /// Example: dirtyColumnsOnly true and ModifiedColumns holding only "LandG" shows LandG and
        /// hides Kennzeichen; with dirtyColumnsOnly false every column shows unless the row is
        /// deleted.
        /// </summary>
        protected bool IncludeColumn(string columnName)
        {
            bool includeColumn = false;

            if (dirtyColumnsOnly)
            {
                if (this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
                    includeColumn = true;
            }
            else if (!this.theEntity.es.IsDeleted)
            {
                includeColumn = true;
            }

            return includeColumn;
        }


    }
}
