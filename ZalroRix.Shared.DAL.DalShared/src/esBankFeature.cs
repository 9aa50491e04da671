/*
 * Abstract EntitySpaces entity base for one bank feature row, made of a Guid id, a clearing-number
 * string and fourteen nullable Boolean flags. Typed properties read and write the row's columns
 * through the base class's Get/Set helpers and raise a change notification when the base setter
 * reports true. The nested esStrings view and SetProperty let callers set the same columns from
 * text or from loosely typed values, and SetProperty parses text through that view. Loading by key
 * goes either through a dynamic BankFeatureQuery or a stored procedure, chosen by SQL access type.
 * Both the string view and the query are created on first use and cached in fields that
 * serialization skips.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Only members tagged DataMember take part in data-contract serialization, so the two cached
	/// fields at the end of the class are rebuilt on demand after a round trip.
	/// </summary>
	[Serializable, DataContract]
	abstract public class esBankFeature : esEntity
	{
		public esBankFeature()
		{
		}

		/// <summary>
		/// Dispatches on the access type of the entity's current connection: DynamicSQL builds a
		/// WHERE query, and every other value calls the stored procedure. The bool from the chosen
		/// path is returned unchanged.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid bankFeatureId)
		{
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(bankFeatureId);
			else
				return LoadByPrimaryKeyStoredProcedure(bankFeatureId);
		}

		/// <summary>
		/// Same dispatch, but the caller's access type replaces the connection setting for this one
		/// call.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid bankFeatureId)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(bankFeatureId);
			else
				return LoadByPrimaryKeyStoredProcedure(bankFeatureId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid bankFeatureId)
		{
			BankFeatureQuery query = new BankFeatureQuery();
			// The filter compares only the id column with the given Guid.
			query.Where(query.BankFeatureId == bankFeatureId);
			// Load(query) stores this query in the entity's query field, so afterwards the Query
			// property returns it rather than building a fresh one.
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid bankFeatureId)
		{
			esParameters parms = new esParameters();
			// The value is passed under the name BankFeatureId, so it has to agree with the
			// parameter the procedure named by es.spLoadByPrimaryKey declares; the dynamic path
			// does not depend on this name.
			parms.Add("BankFeatureId",bankFeatureId);
			return Load(esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}

		#region Data Properties

		/// <summary>
		/// EmitDefaultValue=false leaves the member out of serialized output while it is null, and
		/// every data property below carries the same setting.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? BankFeatureId
		{
			get
			{
				return base.GetSystemGuid(BankFeatureMetadata.ColumnNames.BankFeatureId);
			}
			
			set
			{
				// The change event fires only when SetSystemGuid returns true; all the typed
				// setters below follow this pattern with their own Get/Set helper.
				if(base.SetSystemGuid(BankFeatureMetadata.ColumnNames.BankFeatureId, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.BankFeatureId);
			}
		}
		
		/// <summary>
		/// The only string column; its esStrings counterpart maps null to an empty string on read.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String VALNERELClearingNo
		{
			get
			{
				return base.GetSystemString(BankFeatureMetadata.ColumnNames.VALNERELClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(BankFeatureMetadata.ColumnNames.VALNERELClearingNo, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.VALNERELClearingNo);
			}
		}
		
		/// <summary>
		/// Each flag is a nullable Boolean, so true, false and no value stay three distinct states
		/// here and in the query items.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? IBANConverterDebit
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.IBANConverterDebit);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.IBANConverterDebit, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.IBANConverterDebit);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? IBANConverterCredit
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.IBANConverterCredit);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.IBANConverterCredit, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.IBANConverterCredit);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Dta
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Dta);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Dta, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Dta);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Ezag
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Ezag);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Ezag, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Ezag);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Pain001
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain001);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain001, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain001);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Pain002
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain002);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain002, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain002);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Pain007
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain007);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain007, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain007);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Pain008
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain008);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Pain008, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain008);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Camt052
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Camt052);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Camt052, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Camt052);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Camt053
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Camt053);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Camt053, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Camt053);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? Camt054
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.Camt054);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.Camt054, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.Camt054);
			}
		}
		
		/// <summary>
		/// This flag and the two after it have typed accessors and query items but no member in
		/// esStrings, which is why SetProperty parses them itself.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? SendOnlyIso
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.SendOnlyIso);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.SendOnlyIso, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.SendOnlyIso);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? ExportOnlyIso
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.ExportOnlyIso);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.ExportOnlyIso, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.ExportOnlyIso);
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? SetIsoAsDefault
		{
			get
			{
				return base.GetSystemBoolean(BankFeatureMetadata.ColumnNames.SetIsoAsDefault);
			}
			
			set
			{
				if(base.SetSystemBoolean(BankFeatureMetadata.ColumnNames.SetIsoAsDefault, value))
					OnPropertyChanged(BankFeatureMetadata.PropertyNames.SetIsoAsDefault);
			}
		}
	

		#endregion

		#region String Properties

		/// <summary>
		/// Applies each key as a property name through SetProperty in the dictionary's enumeration
		/// order. Every key must be a string or the foreach cast throws, and if one entry throws,
		/// the entries already applied stay set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Three routes by name: a property known to the metadata goes through the string or typed
		/// accessors, a name that is not a metadata property but is a column on the entity is
		/// written raw with SetColumn, and anything else throws with the name in the message.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null) {
				// Null takes this branch as well, so a null value clears the column through the
				// string setters: BankFeatureId via IsNullOrEmpty, the others via their null
				// checks.
				if (value == null || value is System.String)
				{
					// SendOnlyIso, ExportOnlyIso and SetIsoAsDefault have no string accessor,
					// so they are parsed here directly.
					switch (name)
					{
						// Text goes through the esStrings setters, so SetProperty("BankFeatureId",
						// "") clears the id while SetProperty("Dta", "true") sets Dta to true.
						case "BankFeatureId": this.str().BankFeatureId = (string)value; break;
						case "VALNERELClearingNo": this.str().VALNERELClearingNo = (string)value; break;
						case "IBANConverterDebit": this.str().IBANConverterDebit = (string)value; break;
						case "IBANConverterCredit": this.str().IBANConverterCredit = (string)value; break;
						case "Dta": this.str().Dta = (string)value; break;
						case "Ezag": this.str().Ezag = (string)value; break;
						case "Pain001": this.str().Pain001 = (string)value; break;
						case "Pain002": this.str().Pain002 = (string)value; break;
						case "Pain007": this.str().Pain007 = (string)value; break;
						case "Pain008": this.str().Pain008 = (string)value; break;
						case "Camt052": this.str().Camt052 = (string)value; break;
						case "Camt053": this.str().Camt053 = (string)value; break;
						case "Camt054": this.str().Camt054 = (string)value; break;
						// Unlike the id, an empty string is not read as null here:
						// Convert.ToBoolean("") throws FormatException, so only null clears these
						// three flags.
						case "SendOnlyIso": this.SendOnlyIso = value == null ? (System.Boolean?)null : Convert.ToBoolean((string)value); break;
						case "ExportOnlyIso": this.ExportOnlyIso = value == null ? (System.Boolean?)null : Convert.ToBoolean((string)value); break;
						case "SetIsoAsDefault": this.SetIsoAsDefault = value == null ? (System.Boolean?)null : Convert.ToBoolean((string)value); break;
					}
				}
				else
				{
					// A non-string value must already have the column's type; one of another type,
					// such as the int 1 for a flag, is not assigned. VALNERELClearingNo has no
					// case here, so a non-string value for it reaches default and changes nothing.
					switch (name)
					{
						case "BankFeatureId":
						
							if (value == null || value is System.Guid)
								this.BankFeatureId = (System.Guid?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.BankFeatureId);
							break;
						
						case "IBANConverterDebit":
						
							if (value == null || value is System.Boolean)
								this.IBANConverterDebit = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.IBANConverterDebit);
							break;
						
						case "IBANConverterCredit":
						
							if (value == null || value is System.Boolean)
								this.IBANConverterCredit = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.IBANConverterCredit);
							break;
						
						case "Dta":
						
							if (value == null || value is System.Boolean)
								this.Dta = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Dta);
							break;
						
						case "Ezag":
						
							if (value == null || value is System.Boolean)
								this.Ezag = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Ezag);
							break;
						
						case "Pain001":
						
							if (value == null || value is System.Boolean)
								this.Pain001 = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain001);
							break;
						
						case "Pain002":
						
							if (value == null || value is System.Boolean)
								this.Pain002 = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain002);
							break;
						
						case "Pain007":
						
							if (value == null || value is System.Boolean)
								this.Pain007 = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain007);
							break;
						
						case "Pain008":
						
							if (value == null || value is System.Boolean)
								this.Pain008 = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Pain008);
							break;
						
						case "Camt052":
						
							if (value == null || value is System.Boolean)
								this.Camt052 = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Camt052);
							break;
						
						case "Camt053":
						
							if (value == null || value is System.Boolean)
								this.Camt053 = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Camt053);
							break;
						
						case "Camt054":
						
							if (value == null || value is System.Boolean)
								this.Camt054 = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.Camt054);
							break;
						
						case "SendOnlyIso":
						
							if (value == null || value is System.Boolean)
								this.SendOnlyIso = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.SendOnlyIso);
							break;
						
						case "ExportOnlyIso":
						
							if (value == null || value is System.Boolean)
								this.ExportOnlyIso = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.ExportOnlyIso);
							break;
						
						case "SetIsoAsDefault":
						
							if (value == null || value is System.Boolean)
								this.SetIsoAsDefault = (System.Boolean?)value;
							OnPropertyChanged(BankFeatureMetadata.PropertyNames.SetIsoAsDefault);
							break;

						// Metadata property names with no case above end here with nothing
						// changed.
						default:
						
							break;
					}		
				}
			} else if (this.ContainsColumn(name))
				this.SetColumn(name, value);
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}

		 
		/// <summary>
		/// Creates the string view on the first call and caches it; the field is NonSerialized, so
		/// after deserialization it starts null and is rebuilt here.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings; 
		}
		
		/// <summary>
		/// Text view over one entity: each member reads or writes the wrapped entity's typed
		/// property, so the view holds no column data of its own, and every getter returns an empty
		/// string for a null column.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// str() passes the owning entity, and the reference is kept for the view's lifetime.
			/// </summary>
			public esStrings(esBankFeature entity)
			{
				this.entity = entity;
			}
			
			public System.String BankFeatureId
			{
				get
				{
					System.Guid? data = entity.BankFeatureId;
					// Guid.ToString() gives the hyphenated 36-character form, which the Guid
					// constructor in the setter parses back to the same id.
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					// A null or empty string gives a null id; text that is not a Guid throws.
					entity.BankFeatureId = System.String.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String VALNERELClearingNo
			{
				get
				{
					System.String data = entity.VALNERELClearingNo;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					// The getter returns an empty string for both null and empty, so reading then
					// writing back turns a null clearing number into an empty one.
					entity.VALNERELClearingNo = value == null ? null : value;
				}
			}
			
			public System.String IBANConverterDebit
			{
				get
				{
					System.Boolean? data = entity.IBANConverterDebit;
					// A set flag reads as "True" or "False", which Convert.ToBoolean accepts on
					// the way back; a null flag reads as the empty string, which the setter
					// rejects, so pass null to clear.
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					// A null string keeps the column null. Text other than "True" or "False" in
					// any casing throws FormatException.
					entity.IBANConverterDebit = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String IBANConverterCredit
			{
				get
				{
					System.Boolean? data = entity.IBANConverterCredit;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.IBANConverterCredit = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Dta
			{
				get
				{
					System.Boolean? data = entity.Dta;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					// As with the other flags, a null string keeps the column null here instead
					// of turning it into false.
					entity.Dta = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Ezag
			{
				get
				{
					System.Boolean? data = entity.Ezag;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Ezag = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Pain001
			{
				get
				{
					System.Boolean? data = entity.Pain001;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Pain001 = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Pain002
			{
				get
				{
					System.Boolean? data = entity.Pain002;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Pain002 = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Pain007
			{
				get
				{
					System.Boolean? data = entity.Pain007;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Pain007 = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Pain008
			{
				get
				{
					System.Boolean? data = entity.Pain008;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Pain008 = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Camt052
			{
				get
				{
					System.Boolean? data = entity.Camt052;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Camt052 = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Camt053
			{
				get
				{
					System.Boolean? data = entity.Camt053;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Camt053 = value == null ? null : Convert.ToBoolean(value);
				}
			}
			
			public System.String Camt054
			{
				get
				{
					System.Boolean? data = entity.Camt054;
					return data == null ? System.String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Camt054 = value == null ? null : Convert.ToBoolean(value);
				}
			}
			

			/// <summary>
			/// Assigned once in the constructor; every accessor in the view goes through it.
			/// </summary>
			private esBankFeature entity;
		}
		#endregion
		
		/// <summary>
		/// SetProperty looks names up in these metadata columns, so a name missing from them falls
		/// through to ContainsColumn.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return BankFeatureMetadata.Meta();
			}
		}

		#region Query Logic
		/// <summary>
		/// Built on first access, wired by InitQuery and reused after that; Load(query) replaces it
		/// with the caller's query.
		/// </summary>
		public BankFeatureQuery Query
		{
			get
			{
				if(query == null)
				{
					query = new BankFeatureQuery();
					this.InitQuery(query);
				}
				
				return query;
			}
		}

		/// <summary>
		/// The passed query becomes the cached one before it runs, so Query returns it here and on
		/// later calls.
		/// </summary>
		public bool Load(BankFeatureQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(BankFeatureQuery query)
		{
			// The load callback is set on every call, so a query built elsewhere still hands its
			// results to this entity.
			query.OnLoadDelegate = OnQueryLoaded;
			
			// A query that already has a connection keeps it; only one without a connection takes
			// the entity's.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
		
		[NonSerialized]
		private esBankFeature.esStrings esstrings;	
		
		/// <summary>
		/// Left out of data-contract serialization, so a deserialized entity builds a fresh query
		/// on its next Query access.
		/// </summary>
		[IgnoreDataMember]
		private BankFeatureQuery query;		
	}
}
