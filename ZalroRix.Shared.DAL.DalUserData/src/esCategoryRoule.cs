/*
 * Maps one CategoryRoule row onto an EntitySpaces entity. Typed nullable properties read and write
 * columns named by CategoryRouleMetadata, and setters of foreign-key columns drop the cached
 * related object for that key. Loading by primary key goes either through a CategoryRouleQuery
 * with a where clause or through the metadata's load stored procedure, chosen by the SQL access
 * type. SetProperty and the nested esStrings class let callers assign columns by name from text or
 * boxed values, parsing text into each column's type. A query is created lazily per entity and
 * wired to this entity's load callback and connection before it runs.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// DataMember on each property with EmitDefaultValue false means a property whose value is null
	/// is left out of the serialized data.
	/// </summary>
	[Serializable, DataContract]
	abstract public class esCategoryRoule : esEntity
	{
		/// <summary>
		/// Cached related Account for AccountId; the AccountId setter sets it to null whenever the
		/// key changes, so it cannot keep pointing at the old key.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Account _UpToAccountByAccountId;
		/// <summary>
		/// Cached related Category, set to null by the CategoryId setter when that key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Category _UpToCategoryByCategoryId;
		/// <summary>
		/// Cached related CostCenter, set to null by the CostCenterId setter when that key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal CostCenter _UpToCostCenterByCostCenterId;
		/// <summary>
		/// Cached related Mandator, set to null by the MandatorId setter when that key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>
		/// Loads an entity instance from the datasource using the
		/// provided primary key values.
		/// </remarks>
		/// <param name="categoryRouleId">System.Guid</param>
		/// <returns>Returns true on successful load, and false if nothing was loaded.</returns>		
		public virtual bool LoadByPrimaryKey(System.Guid categoryRouleId) 
		{ 
			// Chooses the load path from the connection's configured access type; any value other
			// than DynamicSQL uses the stored procedure.
			if(es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(categoryRouleId);
			else
				return LoadByPrimaryKeyStoredProcedure(categoryRouleId);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>
		/// Loads an entity instance from the datasource using the
		/// provided primary key values.
		/// </remarks>
		/// <param name="categoryRouleId">System.Guid</param>
		/// <returns>Returns true on successful load, and false if nothing was loaded.</returns>		
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid categoryRouleId)
		{
			// Same dispatch, but the caller supplies the access type instead of reading it from
			// the connection, e.g. forcing DynamicSQL on a connection set up for stored
			// procedures.
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(categoryRouleId);
			else
				return LoadByPrimaryKeyStoredProcedure(categoryRouleId);
		}

		/// <summary>
		/// Loads an entity by primary key using dynamic SQL pattern
		/// </summary>
		/// <remarks>
		/// Loads an entity instance from the datasource using the
		/// provided primary key values.
		/// </remarks>
		/// <param name="categoryRouleId">System.Guid</param>
		/// <returns>Returns true on successful load, and false if nothing was loaded.</returns>		
		private bool LoadByPrimaryKeyDynamic(System.Guid categoryRouleId)
		{
			CategoryRouleQuery query = new CategoryRouleQuery();
			// Filters on the key column only; Load(query) then stores this query as the entity's
			// Query, hooks it to this entity and runs it, so after the call Query carries this
			// where clause.
			query.Where(query.CategoryRouleId == categoryRouleId);
			return Load(query);
		}		
		
		/// <summary>
		/// Loads an entity by primary key using stored procedures
		/// </summary>
		/// <remarks>
		/// Loads an entity instance from the datasource using the
		/// provided primary key values.
		/// </remarks>
		/// <param name="categoryRouleId">System.Guid</param>
		/// <returns>Returns true on successful load, and false if nothing was loaded.</returns>		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid categoryRouleId)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the one the load procedure declares; the procedure
			// name comes from es.spLoadByPrimaryKey.
			parms.Add("CategoryRouleId",categoryRouleId);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region Properties
	
		///<summary>
		/// 
		///		Primary Key Property.
		///  
		///</summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? CategoryRouleId
		{
			get
			{
				return base.GetSystemGuid(CategoryRouleMetadata.ColumnNames.CategoryRouleId);
			}
			
			set
			{
				// Notification is raised only when SetSystemGuid returns true, so an assignment it
				// does not report as a change raises nothing.
				if(base.SetSystemGuid(CategoryRouleMetadata.ColumnNames.CategoryRouleId, value))
					OnPropertyChanged("CategoryRouleId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? AccountId
		{
			get
			{
				return base.GetSystemGuid(CategoryRouleMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				// When the key changes, the cached Account is dropped, and listeners are told
				// about the navigation property first and then the key.
				if(base.SetSystemGuid(CategoryRouleMetadata.ColumnNames.AccountId, value))
				{
					this._UpToAccountByAccountId = null;
					this.OnPropertyChanged("UpToAccountByAccountId");
					OnPropertyChanged("AccountId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? CategoryId
		{
			get
			{
				return base.GetSystemGuid(CategoryRouleMetadata.ColumnNames.CategoryId);
			}
			
			set
			{
				// Same pattern as AccountId: a changed key clears the cached Category before both
				// notifications.
				if(base.SetSystemGuid(CategoryRouleMetadata.ColumnNames.CategoryId, value))
				{
					this._UpToCategoryByCategoryId = null;
					this.OnPropertyChanged("UpToCategoryByCategoryId");
					OnPropertyChanged("CategoryId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? CostCenterId
		{
			get
			{
				return base.GetSystemGuid(CategoryRouleMetadata.ColumnNames.CostCenterId);
			}
			
			set
			{
				// A changed key clears the cached CostCenter before both notifications.
				if(base.SetSystemGuid(CategoryRouleMetadata.ColumnNames.CostCenterId, value))
				{
					this._UpToCostCenterByCostCenterId = null;
					this.OnPropertyChanged("UpToCostCenterByCostCenterId");
					OnPropertyChanged("CostCenterId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? RouleStatus
		{
			get
			{
				return base.GetSystemBoolean(CategoryRouleMetadata.ColumnNames.RouleStatus);
			}
			
			set
			{
				if(base.SetSystemBoolean(CategoryRouleMetadata.ColumnNames.RouleStatus, value))
					OnPropertyChanged("RouleStatus");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? RouleIndex
		{
			get
			{
				return base.GetSystemInt32(CategoryRouleMetadata.ColumnNames.RouleIndex);
			}
			
			set
			{
				if(base.SetSystemInt32(CategoryRouleMetadata.ColumnNames.RouleIndex, value))
					OnPropertyChanged("RouleIndex");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String RouleName
		{
			get
			{
				return base.GetSystemString(CategoryRouleMetadata.ColumnNames.RouleName);
			}
			
			set
			{
				if(base.SetSystemString(CategoryRouleMetadata.ColumnNames.RouleName, value))
					OnPropertyChanged("RouleName");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Decimal? Amount1
		{
			get
			{
				return base.GetSystemDecimal(CategoryRouleMetadata.ColumnNames.Amount1);
			}
			
			set
			{
				if(base.SetSystemDecimal(CategoryRouleMetadata.ColumnNames.Amount1, value))
					OnPropertyChanged("Amount1");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Decimal? Amount2
		{
			get
			{
				return base.GetSystemDecimal(CategoryRouleMetadata.ColumnNames.Amount2);
			}
			
			set
			{
				if(base.SetSystemDecimal(CategoryRouleMetadata.ColumnNames.Amount2, value))
					OnPropertyChanged("Amount2");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? PositiveAmount
		{
			get
			{
				return base.GetSystemBoolean(CategoryRouleMetadata.ColumnNames.PositiveAmount);
			}
			
			set
			{
				if(base.SetSystemBoolean(CategoryRouleMetadata.ColumnNames.PositiveAmount, value))
					OnPropertyChanged("PositiveAmount");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BookingText
		{
			get
			{
				return base.GetSystemString(CategoryRouleMetadata.ColumnNames.BookingText);
			}
			
			set
			{
				if(base.SetSystemString(CategoryRouleMetadata.ColumnNames.BookingText, value))
					OnPropertyChanged("BookingText");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Boolean? UseAnd
		{
			get
			{
				return base.GetSystemBoolean(CategoryRouleMetadata.ColumnNames.UseAnd);
			}
			
			set
			{
				if(base.SetSystemBoolean(CategoryRouleMetadata.ColumnNames.UseAnd, value))
					OnPropertyChanged("UseAnd");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Comment
		{
			get
			{
				return base.GetSystemString(CategoryRouleMetadata.ColumnNames.Comment);
			}
			
			set
			{
				if(base.SetSystemString(CategoryRouleMetadata.ColumnNames.Comment, value))
					OnPropertyChanged("Comment");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32(CategoryRouleMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				// A changed id clears the cached Mandator before both notifications.
				if(base.SetSystemInt32(CategoryRouleMetadata.ColumnNames.MandatorId, value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}

		#endregion
		
		#region String Properties
		
		/// <summary>
		/// Applies each key through SetProperty in enumeration order. Keys must be strings or the
		/// loop's cast throws. The first name that fails throws and leaves earlier keys already
		/// set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			// Three routes: a mapped property name goes through the text or typed setters, a name
			// that is only a column in the row goes straight to SetColumn, and any other name
			// throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and strings go through the string accessors, which parse the text into the
				// column type; a null here reaches str(), whose setters clear the column or store a
				// default.
				if (value == null || value is System.String)
				{
					switch (name)
					{				
						case "CategoryRouleId":
							// The cast cannot fail because this branch receives only null or
							// strings.
							this.str().CategoryRouleId = (string)value;
							break;
													
						case "AccountId":
							this.str().AccountId = (string)value;
							break;
													
						case "CategoryId":
							this.str().CategoryId = (string)value;
							break;
													
						case "CostCenterId":
							this.str().CostCenterId = (string)value;
							break;
													
						case "RouleStatus":
							this.str().RouleStatus = (string)value;
							break;
													
						case "RouleIndex":
							this.str().RouleIndex = (string)value;
							break;
													
						case "RouleName":
							this.str().RouleName = (string)value;
							break;
													
						case "Amount1":
							this.str().Amount1 = (string)value;
							break;
													
						case "Amount2":
							this.str().Amount2 = (string)value;
							break;
													
						case "PositiveAmount":
							this.str().PositiveAmount = (string)value;
							break;
													
						case "BookingText":
							this.str().BookingText = (string)value;
							break;
													
						case "UseAnd":
							this.str().UseAnd = (string)value;
							break;
													
						case "Comment":
							this.str().Comment = (string)value;
							break;
													
						case "MandatorId":
							this.str().MandatorId = (string)value;
							break;
					}
				}
				else
				{
					// Boxed values must already have the exact column type; e.g. a long 5 for
					// RouleIndex fails the Int32 test, so the column keeps its old value while the
					// RouleIndex change notification is still raised. The string columns have no
					// case here because text always takes the branch above.
					switch (name)
					{
						case "CategoryRouleId":
							if (value == null || value is System.Guid)
								this.CategoryRouleId = (System.Guid?)value;
							OnPropertyChanged("CategoryRouleId");
							break;

						case "AccountId":
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							OnPropertyChanged("AccountId");
							break;

						case "CategoryId":
							if (value == null || value is System.Guid)
								this.CategoryId = (System.Guid?)value;
							OnPropertyChanged("CategoryId");
							break;

						case "CostCenterId":
							if (value == null || value is System.Guid)
								this.CostCenterId = (System.Guid?)value;
							OnPropertyChanged("CostCenterId");
							break;

						case "RouleStatus":
							if (value == null || value is System.Boolean)
								this.RouleStatus = (System.Boolean?)value;
							OnPropertyChanged("RouleStatus");
							break;

						case "RouleIndex":
							if (value == null || value is System.Int32)
								this.RouleIndex = (System.Int32?)value;
							OnPropertyChanged("RouleIndex");
							break;

						case "Amount1":
							if (value == null || value is System.Decimal)
								this.Amount1 = (System.Decimal?)value;
							OnPropertyChanged("Amount1");
							break;

						case "Amount2":
							if (value == null || value is System.Decimal)
								this.Amount2 = (System.Decimal?)value;
							OnPropertyChanged("Amount2");
							break;

						case "PositiveAmount":
							if (value == null || value is System.Boolean)
								this.PositiveAmount = (System.Boolean?)value;
							OnPropertyChanged("PositiveAmount");
							break;

						case "UseAnd":
							if (value == null || value is System.Boolean)
								this.UseAnd = (System.Boolean?)value;
							OnPropertyChanged("UseAnd");
							break;

						case "MandatorId":
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Covers columns in the underlying data that have no property on this class; the
				// value is stored without type conversion.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// Creates the text view once and reuses it. The field is not serialized, so a deserialized
		/// entity builds a new view on its first call.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
				esstrings = new esStrings(this);
				
			return esstrings;
		}

		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Text view of each column. Getters format the value with ToString and mostly return empty
		/// text for null. Setters parse text and assign it through the typed properties, so
		/// key-change handling and notifications still run.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCategoryRoule entity)
			{
				this.entity = entity;
			}
			
			public System.String CategoryRouleId
			{
				get
				{
					System.Guid? data = entity.CategoryRouleId;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Null or empty text clears the key.
					entity.CategoryRouleId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
				
			public System.String AccountId
			{
				get
				{
					System.Guid? data = entity.AccountId;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Null or empty text clears the account key; text that is not a valid GUID
					// makes the Guid constructor throw.
					entity.AccountId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
				
			public System.String CategoryId
			{
				get
				{
					System.Guid? data = entity.CategoryId;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.CategoryId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
				
			public System.String CostCenterId
			{
				get
				{
					System.Guid? data = entity.CostCenterId;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Null or empty text clears the cost centre; other text must be a valid GUID or
					// the constructor throws.
					entity.CostCenterId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
				
			public System.String RouleStatus
			{
				get
				{
					System.Boolean? data = entity.RouleStatus;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Convert.ToBoolean accepts only "true" or "false" text, ignoring case. Null
					// gives false instead of clearing the column, and empty text throws.
					entity.RouleStatus = Convert.ToBoolean(value);
				}
			}
				
			public System.String RouleIndex
			{
				get
				{
					System.Int32? data = entity.RouleIndex;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Convert.ToInt32 turns null into 0. It throws on empty or non-numeric text
					// and on values outside Int32, e.g. "2147483648".
					entity.RouleIndex = Convert.ToInt32(value);
				}
			}
				
			public System.String RouleName
			{
				get
				{
					System.String data = entity.RouleName;
					// Unlike the other getters, a null value stays null here instead of becoming
					// empty text.
					return data == null ? (System.String)null : data.ToString();
				}
				
				set
				{
					entity.RouleName = Convert.ToString(value);
				}
			}
				
			public System.String Amount1
			{
				get
				{
					System.Decimal? data = entity.Amount1;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Null or empty text clears the amount; other text is parsed with the current
					// culture's number format, so the accepted decimal separator depends on that
					// culture.
					entity.Amount1 = string.IsNullOrEmpty(value) ? (System.Decimal?)null : Convert.ToDecimal(value);
				}
			}
				
			public System.String Amount2
			{
				get
				{
					System.Decimal? data = entity.Amount2;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Amount2 = string.IsNullOrEmpty(value) ? (System.Decimal?)null : Convert.ToDecimal(value);
				}
			}
				
			public System.String PositiveAmount
			{
				get
				{
					System.Boolean? data = entity.PositiveAmount;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Only null clears this flag; empty text reaches Convert.ToBoolean and throws.
					entity.PositiveAmount = (value == null) ? (System.Boolean?)null : Convert.ToBoolean(value);
				}
			}
				
			public System.String BookingText
			{
				get
				{
					System.String data = entity.BookingText;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					// Convert.ToString on a string returns it unchanged, so the text is stored as
					// given.
					entity.BookingText = (value == null) ? (System.String)null : Convert.ToString(value);
				}
			}
				
			public System.String UseAnd
			{
				get
				{
					System.Boolean? data = entity.UseAnd;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// As with PositiveAmount, null clears the flag and empty text throws.
					entity.UseAnd = (value == null) ? (System.Boolean?)null : Convert.ToBoolean(value);
				}
			}
				
			public System.String Comment
			{
				get
				{
					System.String data = entity.Comment;
					return data == null ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.Comment = (value == null) ? (System.String)null : Convert.ToString(value);
				}
			}
				
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? String.Empty : data.Value.ToString();
				}
				
				set
				{
					// Null text becomes 0 rather than a cleared column. The MandatorId setter then
					// drops the cached Mandator if the id changed.
					entity.MandatorId = Convert.ToInt32(value);
				}
			}
			
			private esCategoryRoule entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Column list used by the FindByPropertyName lookup in SetProperty and by the base entity.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return CategoryRouleMetadata.Meta();
			}
		}	
		
		public CategoryRouleQuery Query
		{
			get
			{
				// Built on first access and kept, so where clauses added through Query accumulate
				// until Load replaces the query.
				if (this.query == null)
				{
					this.query = new CategoryRouleQuery();
					InitQuery(this.query);
				}

				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces any earlier query, so Query afterwards returns the one passed in, now hooked to
		/// this entity.
		/// </summary>
		public bool Load(CategoryRouleQuery query)
		{
			this.query = query;
			
			InitQuery(this.query);

			return (this.Query.Load());
		}

		protected void InitQuery(CategoryRouleQuery query)
		{
			// Loaded rows reach this entity through OnQueryLoaded. The connection is copied only
			// if the query has none, so a connection set by the caller is kept.
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
				query.es2.Connection = this.es.Connection;
		}
		
		/// <summary>
		/// Excluded from data-contract serialization, so a deserialized entity starts without a
		/// query.
		/// </summary>
		[IgnoreDataMember]
		CategoryRouleQuery query;		
		#endregion	
	}
}
