/*
 * Wraps a single VWAccountTransactionMaxDate entity so that its column values, row state and extra
 * columns can be serialized and restored. Column getters consult IncludeColumn, which uses the
 * dirtyColumnsOnly flag, and return null for excluded columns. esRowState carries the entity's row
 * state as a string, and _x_ExtraColumns flattens the extra-column dictionary into an array for
 * XML.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using EntitySpaces.Interfaces;
    using EntitySpaces.Core;
    using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.DAL.DalUserData;


    [Serializable]
	[XmlType(TypeName="VWAccountTransactionMaxDateProxyStub")]
	public class VWAccountTransactionMaxDateProxyStub
	{
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		public VWAccountTransactionMaxDate entity;

		/// <summary>
		/// Holds the same object as entity, typed as the base esEntity. Each assignment in this
		/// class sets both fields together, and TheRowState and IncludeColumn read this one.
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Not serialized, so a deserialized stub has it false and includes every column unless the
		/// entity is marked deleted.
		/// </summary>
		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly;

		/// <summary>
		/// Create a new entity instance
		/// </summary>
		public VWAccountTransactionMaxDateProxyStub()
		{
			this.theEntity = this.entity = new VWAccountTransactionMaxDate();
		}
		
		/// <summary>
		/// Create a proxy stub from an entity
		/// </summary>
		public VWAccountTransactionMaxDateProxyStub(VWAccountTransactionMaxDate obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// Create a proxy stub from an entity
		/// specifying whether to include
		/// only the Dirty Columns
		/// </summary>
		public VWAccountTransactionMaxDateProxyStub(VWAccountTransactionMaxDate obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Converts the proxy stub to an entity
		/// </summary>
		public static implicit operator VWAccountTransactionMaxDate(VWAccountTransactionMaxDateProxyStub entity)
		{
			return entity.Entity;
		}

		/// <summary>
		/// Returns the Type of this Entity
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(VWAccountTransactionMaxDate);
		}

		public System.String Number
		{
get { 	if (IncludeColumn("Number"))
    		return Entity.Number; 
	else
		return null;
}
set { Entity.Number = value; }
		}
		
		public System.String PropNumber
		{
get { 	if (IncludeColumn("PropNumber"))
    		return Entity.PropNumber; 
	else
		return null;
}
set { Entity.PropNumber = value; }
		}
		
		public System.String Bc
		{
// The name checked here is "BC", which must match the name recorded in ModifiedColumns for the
// dirty-columns check to include this value.
get { 	if (IncludeColumn("BC"))
    		return Entity.Bc; 
	else
		return null;
}
set { Entity.Bc = value; }
		}
		
		public System.DateTime? MaxBookingDate
		{
get { 	if (IncludeColumn("MaxBookingDate"))
    		return Entity.MaxBookingDate; 
	else
		return null;
}
set { Entity.MaxBookingDate = value; }
		}

		public string esRowState
		{
			get { return TheRowState; }
			set { TheRowState = value; }
		}

		private List<string> ModifiedColumns
		{
			get { return Entity.es.ModifiedColumns; }
			// Appends to the entity's existing list rather than replacing it.
			set { Entity.es.ModifiedColumns.AddRange(value); }
		}

		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return Entity.GetExtraColumns(); }
			set { Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// XmlSerializer cannot serialize a Dictionary, so extra columns travel as an array of
		/// DictionaryEntry. esExtraColumns is XmlIgnore'd because it exposes the same data.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> extraColumns = Entity.GetExtraColumns();
				DictionaryEntry[] entries = new DictionaryEntry[extraColumns.Count];

				int index = 0;
				DictionaryEntry entry;
				foreach (KeyValuePair<string, object> pair in extraColumns)
				{
					entry = new DictionaryEntry();
					entry.Key = pair.Key;
					entry.Value = pair.Value;
					entries[index] = entry;
					index++;
				}

				return entries;
			}
			set
			{
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();

				// Keys are cast to string and added with Dictionary.Add, so a duplicate key throws
				// ArgumentException and a non-string key throws InvalidCastException.
				for (int index = 0; index < value.Length; index++)
				{
					extraColumns.Add((string)value[index].Key, value[index].Value);
				}

				Entity.SetExtraColumns(extraColumns);
			}
		}
	

		/// <summary>
		/// The entity that this class Proxy-Stubs for
		/// </summary>
		[XmlIgnore]
		public VWAccountTransactionMaxDate Entity
		{
			get
			{
				if(this.entity == null)
				{
					// Lazily creating the entity keeps theEntity in step; the setter below updates
					// both fields too.
					theEntity = this.entity = new VWAccountTransactionMaxDate();
				}
				return this.entity;
			}
			set{ this.theEntity = this.entity = value; }
		}

		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case first calls AcceptChanges so the target state is applied from a clean
				// base. For example, "Modified" ends with RowState set to Modified. Any string not
				// listed leaves the entity untouched.
				switch(value)
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Added;
						break;
					case "Modified":
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Modified;
						break;
					case "Deleted":
						theEntity.AcceptChanges();
						theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
						
			// With dirtyColumnsOnly, a column is included only if it is listed in ModifiedColumns,
			// even on a deleted entity. Otherwise every column is included unless the entity is
			// deleted, so a deleted row reads null for all columns.
			if(dirtyColumnsOnly)
			{
				if(theEntity.es.ModifiedColumns != null)
				{
					if (theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
				}
			}
			else
			{
				if(!theEntity.es.IsDeleted)
				{
					include = true;
				}
			}

		    return include;
		}
	}
}
