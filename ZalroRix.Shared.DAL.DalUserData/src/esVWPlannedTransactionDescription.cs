/*
 * Base entity for the VWPlannedTransactionDescription row, exposing five typed column properties
 * over the EntitySpaces column storage. Typed setters raise a property change only when the base
 * setter returns true. SetProperty lets callers assign columns by name from raw objects and sends
 * strings through the esStrings view, which parses text into the typed properties and formats them
 * back. Query and Load bind a VWPlannedTransactionDescriptionQuery to this entity.
 */
using System;
using System.Data.Common;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using System.Collections;
using System.Runtime.Serialization;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	public abstract class esVWPlannedTransactionDescription : esEntity
	{
		public esVWPlannedTransactionDescription()
		{

		}
	
		[DataMember(EmitDefaultValue=false)]		
		public virtual System.Nullable<System.Guid> PlannedTransactionId
		{
			get
			{
				return base.GetSystemGuid("PlannedTransactionId");
			}
			
			set
			{
				if(base.SetSystemGuid("PlannedTransactionId", value))
					this.OnPropertyChanged("PlannedTransactionId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]		
		public virtual System.Nullable<System.Int32> SplitCount
		{
			get
			{
				return base.GetSystemInt32("SplitCount");
			}
			
			set
			{
				if(base.SetSystemInt32("SplitCount", value))
					this.OnPropertyChanged("SplitCount");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]		
		public virtual System.String Category
		{
			get
			{
				return base.GetSystemString("Category");
			}
			
			set
			{
				if(base.SetSystemString("Category", value))
					this.OnPropertyChanged("Category");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]		
		public virtual System.String CostCenter
		{
			get
			{
				return base.GetSystemString("CostCenter");
			}
			
			set
			{
				if(base.SetSystemString("CostCenter", value))
					this.OnPropertyChanged("CostCenter");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]		
		public virtual System.String Comment
		{
			get
			{
				return base.GetSystemString("Comment");
			}
			
			set
			{
				if(base.SetSystemString("Comment", value))
					this.OnPropertyChanged("Comment");
			}
		}

		#region IDictionary Overrides

		/// <summary>
		/// Assigns each key through SetProperty in the dictionary's enumeration order, so an
		/// unknown key throws after earlier keys have already been set. A key that is not a string
		/// makes the foreach cast throw.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach(string propertyName in values.Keys) 
				this.SetProperty(propertyName, values[propertyName]);
		}

		/// <summary>
		/// Mapped property names take one of two routes. Null or string values go through str() and
		/// are parsed: for example, "42" for SplitCount becomes 42, and "" or null becomes null.
		/// Other values are assigned only to the Guid and Int32 columns. Names that are not
		/// properties but exist as columns are stored with SetColumn, and any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				if (value == null || value is System.String) 
				{
					switch (name)
					{
						case "PlannedTransactionId": this.str().PlannedTransactionId = (string)value; break;
						case "SplitCount": this.str().SplitCount = (string)value; break;
						case "Category": this.str().Category = (string)value; break;
						case "CostCenter": this.str().CostCenter = (string)value; break;
						case "Comment": this.str().Comment = (string)value; break;
						default: break;
					}
				} 
				else 
				{
					// The three string columns have no case here, so a non-string value for them
					// is ignored.
					switch (name)
					{
						case "PlannedTransactionId": 
							if (value == null || value is System.Guid)
								this.PlannedTransactionId = (System.Nullable<System.Guid>)value;
							this.OnPropertyChanged("PlannedTransactionId");
							break;
						case "SplitCount": 
							if (value == null || value is System.Int32)
								this.SplitCount = (System.Nullable<System.Int32>)value;
							this.OnPropertyChanged("SplitCount");
							break;
						default:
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
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		

	
		#region String Properties
		
		/// <summary>
		/// The view is created on first use and cached; its field is not serialized, so a
		/// deserialized entity builds a new one.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}

		[NonSerialized]
		private esStrings esstrings = null;

			/// <summary>
			/// Text view of the entity's columns: getters return an empty string for null, and
			/// setters treat null or empty text as null.
			/// </summary>
			public sealed class esStrings
			{
				public esStrings(esVWPlannedTransactionDescription entity)
				{
					this.entity = entity;
				}
				
			public System.String PlannedTransactionId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.PlannedTransactionId;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				// Text that is not a valid Guid makes the Guid constructor throw FormatException.
				set
				{
					if(value == null || value.Length == 0) 
						entity.PlannedTransactionId = null;
					else
						entity.PlannedTransactionId = new System.Guid(value);
				}
			}
				
			public System.String SplitCount
			{
				get
				{
					System.Nullable<System.Int32> data = entity.SplitCount;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				// Convert.ToInt32 throws FormatException on non-numeric text and OverflowException
				// beyond the Int32 range, for example on "3000000000".
				set
				{
					if(value == null || value.Length == 0) 
						entity.SplitCount = null;
					else
						entity.SplitCount = System.Convert.ToInt32(value);
				}
			}
				
			public System.String Category
			{
				get
				{
					System.String data = entity.Category;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Category = null;
					else
						entity.Category = System.Convert.ToString(value);
				}
			}
				
			public System.String CostCenter
			{
				get
				{
					System.String data = entity.CostCenter;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.CostCenter = null;
					else
						entity.CostCenter = System.Convert.ToString(value);
				}
			}
				
			public System.String Comment
			{
				get
				{
					System.String data = entity.Comment;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Comment = null;
					else
						entity.Comment = System.Convert.ToString(value);
				}
			}
			

			private esVWPlannedTransactionDescription entity;
		}
		#endregion
		
		protected override IMetadata Meta
		{
			get { return VWPlannedTransactionDescriptionMetadata.Meta(); }
		}
		
		[IgnoreDataMember]
		private VWPlannedTransactionDescriptionQuery query;	
		
		public VWPlannedTransactionDescriptionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWPlannedTransactionDescriptionQuery();
					this.InitQuery(query);
				}					
				return this.query;
			}
		}
		
		/// <summary>
		/// The given query replaces the cached one and is bound before loading; the method returns
		/// the query's Load result.
		/// </summary>
		public bool Load(VWPlannedTransactionDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		} 
		
		/// <summary>
		/// Points the query's load callback at this entity and gives the query the entity's
		/// connection unless the query already has one.
		/// </summary>
		protected void InitQuery(VWPlannedTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
	}
}
