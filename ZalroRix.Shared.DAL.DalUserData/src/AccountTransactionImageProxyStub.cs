#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Proxy class for the entity 'AccountTransactionImage' enabling Serialization without composite to itself. Formal .NET Serialization and lazy loading is NOT supported.
	/// </summary>
	[Serializable]
	[XmlTypeAttribute(TypeName="AccountTransactionImageProxyStub")]
	public class AccountTransactionImageProxyStub
	{
		#region Proxy Entity - by default we create an empty Entity

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public AccountTransactionImage entity;

		#endregion

		#region Dynamic Properties

        [NonSerialized]
        [XmlIgnore]
        [CLSCompliant(false)]
        protected esEntity theEntity;

		#endregion

        #region ShouldSerialize Helper - supports only saving dirty columns (instead of whole objects) during serialization

        // you can use this optional boolean property to only serialize dirty columns (instead of whole row)
        // this prevents overwriting live data with stale data when saving from disconnected clients

        [XmlIgnore]
        [NonSerialized]
        protected bool dirtyColumnsOnly;

        #endregion

		#region Proxy Constructors

		/// <summary>
		/// Every constructor sets entity and theEntity to the same object. RowState and
		/// IncludeColumn read theEntity, and the column properties read Entity.
		/// </summary>
		public AccountTransactionImageProxyStub()
		{
			this.theEntity = this.entity = new AccountTransactionImage();
		}

		public AccountTransactionImageProxyStub(AccountTransactionImage obj)
		{
			this.theEntity = this.entity = obj;
		}

        /// <summary>
        /// With dirtyColumnsOnly set, the getters emit only modified columns, so a save from a
        /// disconnected client does not overwrite columns it never changed.
        /// </summary>
        public AccountTransactionImageProxyStub(AccountTransactionImage obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		#endregion

		#region Proxy Operators

		/// <summary>
		/// A null proxy makes this throw NullReferenceException.
		/// </summary>
		public static implicit operator AccountTransactionImage(AccountTransactionImageProxyStub entity)
		{
			return entity.Entity;
		}

		#endregion

		public Type GetEntityType()
		{
			return typeof(AccountTransactionImage);
		}

		#region Columns

			

		/// <summary>
		/// 'AccountTransactionImageId' column value.
		/// </summary>		
		public System.Nullable<System.Guid> AccountTransactionImageId
		{
			get 
			{
				// The key is always serialized. For a deleted row it comes from the original
				// value, because the current value of a deleted row cannot be read.
				return (this.Entity.es.IsDeleted ? (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue(AccountTransactionImageMetadata.ColumnNames.AccountTransactionImageId)
                                     : (this.Entity.AccountTransactionImageId));
			}
			
			set
			{
				this.Entity.AccountTransactionImageId = value;
			}
			
		}

		/// <summary>
		/// 'AccountTransactionId' column value.
		/// </summary>		
		public System.Nullable<System.Guid> AccountTransactionId
		{
			get 
			{
                // Returns null when the column is excluded. With EmitDefaultValue-style omission,
                // the column is then left out of the output.
                if (this.IncludeColumn(AccountTransactionImageMetadata.ColumnNames.AccountTransactionId))
					return this.Entity.AccountTransactionId;			
				return null;	
			}
			
			set
			{
				this.Entity.AccountTransactionId = value;
			}
			
		}

		/// <summary>
		/// 'Filename' column value.
		/// </summary>		
		public System.String Filename
		{
			get 
			{
                if (this.IncludeColumn(AccountTransactionImageMetadata.ColumnNames.Filename))
					return this.Entity.Filename;			
				return null;	
			}
			
			set
			{
				this.Entity.Filename = value;
			}
			
		}

		/// <summary>
		/// 'Filetype' column value.
		/// </summary>		
		public System.String Filetype
		{
			get 
			{
                if (this.IncludeColumn(AccountTransactionImageMetadata.ColumnNames.Filetype))
					return this.Entity.Filetype;			
				return null;	
			}
			
			set
			{
				this.Entity.Filetype = value;
			}
			
		}

		/// <summary>
		/// 'SlipImage' column value.
		/// </summary>		
		public System.Byte[] SlipImage
		{
			get 
			{
                if (this.IncludeColumn(AccountTransactionImageMetadata.ColumnNames.SlipImage))
					return this.Entity.SlipImage;			
				return null;	
			}
			
			set
			{
				this.Entity.SlipImage = value;
			}
			
		}


		/// <summary>
		/// Represents the column info for the wrapped entity.  Setting this property
		/// will force this column info to overlay the wrapped entity's current column info.
		/// </summary>
		public string esRowState
		{
			get
			{
				// Serialized as the enum's name, such as "Added", which the setter parses back.
				return TheRowState;
			}
			set
			{
				TheRowState = value;
			}
		}

        public List<String> ModifiedColumns
        {
            get
            {
                return this.Entity.es.ModifiedColumns;
            }
            set
            {
                this.Entity.es.ModifiedColumns.AddRange(value);
            }
        }

		#region IExtensibleObject Members

		/// <summary>
		/// This method returns a name-value collection of all the dynamic properties
		/// that were loaded during query operations.
		/// </summary>
		[XmlIgnore]		
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// This property is used to serialize/deserialize the esExtraColumns property which 
		/// cannot be inherently serialized because it returns an interface.
		/// </summary>
		[XmlArray("_x_ExtraColumns"),
		XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
                Dictionary<string, object> eColumns = this.Entity.GetExtraColumns();
                System.Collections.DictionaryEntry[] theArray = new System.Collections.DictionaryEntry[eColumns.Count];

                int cnt = 0;
                System.Collections.DictionaryEntry de;
                foreach(KeyValuePair<string, object> kvp in eColumns)
                {
                    de = new System.Collections.DictionaryEntry();
                    de.Key = kvp.Key;
                    de.Value = kvp.Value;
                    theArray[cnt] = de;
                    cnt++;
                }
				
                return theArray;				
			}

            // A null array throws here. Duplicate keys make Dictionary.Add throw.
            set
			{
                Dictionary<string, object> eColumns = new Dictionary<string,object>();
				for (int i = 0; i < value.Length; i++)
                    eColumns.Add((String)value[i].Key, value[i].Value);

                this.Entity.SetExtraColumns(eColumns);
			}
		}
        #endregion

		#endregion Columns

		#region Entity Property

		/// <summary>
		/// Gets or sets the inner wrapped entity.
		/// </summary>
		[XmlIgnore]
		public AccountTransactionImage Entity
		{
			get
			{
				if (this.entity == null)
					this.theEntity = this.entity = new AccountTransactionImage();
				return this.entity;
			}
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}

		#endregion

        #region protected members

        /// <summary>
        /// Represents the RowState for the wrapped entity
        /// </summary>
        protected string TheRowState
        {
            get
            {
                return this.theEntity.es.RowState.ToString();
            }
            set
            {
                // AcceptChanges runs first so that only the requested state remains. An unknown
                // value changes nothing.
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
                        List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
                        this.theEntity.AcceptChanges();
                        this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
                        this.theEntity.es.ModifiedColumns.AddRange(modified);
                        break;
                    case "Deleted":
                        this.theEntity.AcceptChanges();
                        this.theEntity.MarkAsDeleted();
                        break;
                }//switch
            }
        }

        // helper method to support dirtyColumnsOnly serialization

        protected bool IncludeColumn(string columnName)
        {
            bool includeColumn = false;

            if (this.dirtyColumnsOnly)
            {
                if (this.theEntity.es.ModifiedColumns != null)
                    if (this.theEntity.es.ModifiedColumns.Contains(columnName))
                        includeColumn = true;
            }
            else
            {
                if (!this.theEntity.es.IsDeleted)
                    includeColumn = true;
            }

            return includeColumn;
        }

        #endregion
	}

}
