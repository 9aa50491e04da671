/*
 * Abstract base of the VWCategory entity. Its typed nullable properties store their values through
 * esEntity's getters and setters, keyed by column name. SetProperty sets a value by name: text or
 * null goes through the nested esStrings view, which parses it; typed values are assigned when
 * their type matches; unknown names fall back to SetColumn or throw. Query lazily builds a
 * VWCategoryQuery tied to this entity's load callback and connection, and Load replaces that
 * query.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.DynamicQuery;



namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DataContract]
	abstract public class esVWCategory : esEntity
	{
		/// <summary>
		/// Created on first use by str(). It is not serialized, so it is rebuilt after
		/// deserialization.
		/// </summary>
		[NonSerialized] 
		private esVWCategory.esStrings esstrings;
		public esVWCategory()
		{

		}

		#region CategoryId
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? CategoryId
		{
			get { return base.GetSystemGuid("CategoryId"); }
			// OnPropertyChanged is raised only when SetSystemGuid returns true; the other
			// properties follow the same pattern.
			set { if(base.SetSystemGuid("CategoryId", value)) OnPropertyChanged("CategoryId"); }
		}
		#endregion
		
		#region Type
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Type
		{
			get { return base.GetSystemInt16("Type"); }
			set { if(base.SetSystemInt16("Type", value)) OnPropertyChanged("Type"); }
		}
		#endregion
		
		#region SubType
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? SubType
		{
			get { return base.GetSystemInt16("SubType"); }
			set { if(base.SetSystemInt16("SubType", value)) OnPropertyChanged("SubType"); }
		}
		#endregion
		
		#region MainCategoryId
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? MainCategoryId
		{
			get { return base.GetSystemGuid("MainCategoryId"); }
			set { if(base.SetSystemGuid("MainCategoryId", value)) OnPropertyChanged("MainCategoryId"); }
		}
		#endregion
		
		#region MainCategory
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String MainCategory
		{
			get { return base.GetSystemString("MainCategory"); }
			set { if(base.SetSystemString("MainCategory", value)) OnPropertyChanged("MainCategory"); }
		}
		#endregion
		
		#region Category
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Category
		{
			get { return base.GetSystemString("Category"); }
			set { if(base.SetSystemString("Category", value)) OnPropertyChanged("Category"); }
		}
		#endregion
		
		#region Budget
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Decimal? Budget
		{
			get { return base.GetSystemDecimal("Budget"); }
			set { if(base.SetSystemDecimal("Budget", value)) OnPropertyChanged("Budget"); }
		}
		#endregion
		
		#region BudgetPeriode
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? BudgetPeriode
		{
			get { return base.GetSystemInt32("BudgetPeriode"); }
			set { if(base.SetSystemInt32("BudgetPeriode", value)) OnPropertyChanged("BudgetPeriode"); }
		}
		#endregion
		
		#region BudgetStart
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BudgetStart
		{
			get { return base.GetSystemString("BudgetStart"); }
			set { if(base.SetSystemString("BudgetStart", value)) OnPropertyChanged("BudgetStart"); }
		}
		#endregion
		
		#region MandatorId
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? MandatorId
		{
			get { return base.GetSystemInt32("MandatorId"); }
			set { if(base.SetSystemInt32("MandatorId", value)) OnPropertyChanged("MandatorId"); }
		}
		#endregion
		
		
		#region String Properties

		/// <summary>
		/// Applies each key in dictionary order; keys must be strings. The first failing key stops
		/// the loop, and values set before it stay.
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

			// Only names found by property name in the metadata take the typed paths below.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null value always takes this branch. For example, "Budget" with null clears
				// Budget, and "Budget" with "12.5" is parsed by Convert.ToDecimal under the
				// current culture.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "CategoryId": this.str().CategoryId = (string)value; break;
						case "Type": this.str().Type = (string)value; break;
						case "SubType": this.str().SubType = (string)value; break;
						case "MainCategoryId": this.str().MainCategoryId = (string)value; break;
						case "MainCategory": this.str().MainCategory = (string)value; break;
						case "Category": this.str().Category = (string)value; break;
						case "Budget": this.str().Budget = (string)value; break;
						case "BudgetPeriode": this.str().BudgetPeriode = (string)value; break;
						case "BudgetStart": this.str().BudgetStart = (string)value; break;
						case "MandatorId": this.str().MandatorId = (string)value; break;
					}
				}
				else
				{
					// A value of the wrong type, such as an Int32 for "Type", skips the assignment
					// but still raises OnPropertyChanged. MainCategory, Category and BudgetStart
					// have no case here, so a non-string value for them changes nothing.
					switch (name)
					{
						case "CategoryId":
							if (value == null || value is System.Guid)
								this.CategoryId = (System.Guid?)value;
							OnPropertyChanged("CategoryId");
							break;
						case "Type":
							if (value == null || value is System.Int16)
								this.Type = (System.Int16?)value;
							OnPropertyChanged("Type");
							break;
						case "SubType":
							if (value == null || value is System.Int16)
								this.SubType = (System.Int16?)value;
							OnPropertyChanged("SubType");
							break;
						case "MainCategoryId":
							if (value == null || value is System.Guid)
								this.MainCategoryId = (System.Guid?)value;
							OnPropertyChanged("MainCategoryId");
							break;
						case "Budget":
							if (value == null || value is System.Decimal)
								this.Budget = (System.Decimal?)value;
							OnPropertyChanged("Budget");
							break;
						case "BudgetPeriode":
							if (value == null || value is System.Int32)
								this.BudgetPeriode = (System.Int32?)value;
							OnPropertyChanged("BudgetPeriode");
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
				this.SetColumn(name, value);
			}
			else
			{
				// Any other name throws a general Exception that contains the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		
		#region esStrings Methods
		/// <summary>
		/// Returns one esStrings per entity, created on first call and reused after.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esVWCategory.esStrings(this);
			}
			return esstrings;
		}
		#endregion
		
		#region esStrings Class
		/// <summary>
		/// Text view over the entity's properties. Getters turn null into string.Empty (Category
		/// gives null instead), and setters parse text back into the typed properties.
		/// </summary>
		public sealed class esStrings
		{
			esVWCategory entity;
			public esStrings(esVWCategory entity)
			{
				this.entity = entity;
			}

			#region CategoryId
			public System.String CategoryId
			{
				get
				{
					System.Guid? data = entity.CategoryId;
					// Guid.ToString uses the hyphenated format, which the setter's Guid
					// constructor accepts.
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Null or empty text, which the getter returns for null, clears the value; new
					// Guid throws FormatException on malformed text.
					entity.CategoryId = string.IsNullOrEmpty(value) ? default(System.Guid?) : new System.Guid(value);
				}
			}
			#endregion

			#region Type
			public System.String Type
			{
				get
				{
					System.Int16? data = entity.Type;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Null or empty text clears the type. Convert.ToInt16 throws OverflowException
					// outside -32768..32767, so "40000" fails.
					entity.Type = string.IsNullOrEmpty(value) ? default(System.Int16?) : System.Convert.ToInt16(value);
				}
			}
			#endregion

			#region SubType
			public System.String SubType
			{
				get
				{
					System.Int16? data = entity.SubType;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Same parsing and range rules as Type.
					entity.SubType = string.IsNullOrEmpty(value) ? default(System.Int16?) : System.Convert.ToInt16(value);
				}
			}
			#endregion

			#region MainCategoryId
			public System.String MainCategoryId
			{
				get
				{
					System.Guid? data = entity.MainCategoryId;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.MainCategoryId = string.IsNullOrEmpty(value) ? default(System.Guid?) : new System.Guid(value);
				}
			}
			#endregion

			#region MainCategory
			public System.String MainCategory
			{
				get
				{
					System.String data = entity.MainCategory;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Text columns keep an empty string as empty; only null clears them, unlike
					// the numeric setters.
					entity.MainCategory = value == null ? null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region Category
			public System.String Category
			{
				get
				{
					System.String data = entity.Category;
					// Unlike the other getters, a null Category stays null instead of becoming
					// string.Empty.
					return data == null ? null : data.ToString();
				}
				set
				{
					entity.Category = value == null ? null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region Budget
			public System.String Budget
			{
				get
				{
					System.Decimal? data = entity.Budget;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Convert.ToDecimal follows the current culture, so a decimal comma or point
					// is read according to that culture; non-numeric text throws FormatException.
					entity.Budget = string.IsNullOrEmpty(value) ? default(System.Decimal?) : System.Convert.ToDecimal(value);
				}
			}
			#endregion

			#region BudgetPeriode
			public System.String BudgetPeriode
			{
				get
				{
					System.Int32? data = entity.BudgetPeriode;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Convert.ToInt32 throws OverflowException outside the Int32 range and
					// FormatException on non-numeric text.
					entity.BudgetPeriode = string.IsNullOrEmpty(value) ? default(System.Int32?) : System.Convert.ToInt32(value);
				}
			}
			#endregion

			#region BudgetStart
			public System.String BudgetStart
			{
				get
				{
					System.String data = entity.BudgetStart;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.BudgetStart = value == null ? null : System.Convert.ToString(value);
				}
			}
			#endregion

			#region MandatorId
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.MandatorId = string.IsNullOrEmpty(value) ? default(System.Int32?) : System.Convert.ToInt32(value);
				}
			}
			#endregion
		}		
		#endregion

		protected override IMetadata Meta
		{
			get { return VWCategoryMetadata.Meta(); }
		}
		
		#region Query Logic
		
		[IgnoreDataMember]
		private VWCategoryQuery query;
		
		/// <summary>
		/// Created on first access and set up by InitQuery; later accesses return the same query.
		/// </summary>
		public VWCategoryQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWCategoryQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces the cached query, so later Query reads return this one; returns the query's
		/// Load result.
		/// </summary>
		public bool Load(VWCategoryQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		
		
		/// <summary>
		/// Routes loaded data to this entity's OnQueryLoaded. The entity's connection is copied
		/// only when the query has none, so a connection set on the query is kept.
		/// </summary>
		protected void InitQuery(VWCategoryQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		#endregion
		
	}
}
