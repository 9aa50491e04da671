/*
 * Wraps EsrStatement entities in stubs that can be written and read by XML serialization and then
 * turned back into entities. EsrStatementProxyStub forwards each column property to its entity and
 * uses IncludeColumn to blank out columns. It carries the row state as text through esRowState so
 * the receiving side can restore Unchanged, Added, Modified or Deleted tracking. Extra columns
 * travel as a DictionaryEntry array. EsrStatementCollectionProxyStub picks entities from a
 * collection by row state and wraps each one. GetCollection later attaches the stubs' entities to
 * one EsrStatementCollection, which it builds on first use and reuses afterwards.
 */
using System;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region EsrStatementProxyStub

	[Serializable]
	[XmlType(TypeName="EsrStatementProxyStub")]
	public class EsrStatementProxyStub 
	{
		/// <summary>
		/// Every constructor and the Entity setter assign this field and theEntity together.
		/// Row-state and column checks read theEntity, so the two must point at the same object.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public EsrStatement entity;

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// When true, IncludeColumn lets through only the columns listed in ModifiedColumns. Only
		/// the two-argument constructor sets it, and it is excluded from serialization, so a stub
		/// read back from XML has it false.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		/// <summary>
		/// Gives the property setters a fresh EsrStatement to write into when a stub is built
		/// without an entity, as during XML deserialization.
		/// </summary>
		public EsrStatementProxyStub()
		{
			this.theEntity = this.entity = new EsrStatement();
		}
		
		public EsrStatementProxyStub(EsrStatement obj)
		{
			this.theEntity = this.entity = obj;
		}

		public EsrStatementProxyStub(EsrStatement obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}		

		/// <summary>
		/// Lets a stub be passed wherever an EsrStatement is expected. A null stub throws
		/// NullReferenceException here, because Entity is read on it.
		/// </summary>
		public static implicit operator EsrStatement(EsrStatementProxyStub entity)
		{
			return entity.Entity;
		}
	
		public Type GetEntityType()
		{
			return typeof(EsrStatement);
		}
		
		///<summary>
		/// Maps to EsrStatement.EsrStatementId.
		/// </summary>
		public System.Guid? EsrStatementId
		{
			get
			{
				// For a deleted entity the key comes from its original column value. Unlike the
				// other properties, this getter skips IncludeColumn, so a deleted row still
				// carries its key even though every other getter returns null for it when
				// dirtyColumnsOnly is false.
				if (this.Entity.es.IsDeleted)
				{
					return (System.Guid?)this.Entity.GetOriginalColumnValue("EsrStatementId");
				}
				else
				{
					return this.Entity.EsrStatementId;
				}
			}
			set { this.Entity.EsrStatementId = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.AccountId.
		/// </summary>
		public System.Guid? AccountId
		{
			get
			{
				// Every column getter from here on returns null when IncludeColumn rejects the
				// column. The setters always write through to the entity, whatever the filter
				// says.
				if(this.IncludeColumn("AccountId"))
					return this.Entity.AccountId;
				else
					return null;				
			}
			
			set { this.Entity.AccountId = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.EsrFileId.
		/// </summary>
		public System.Guid? EsrFileId
		{
			get
			{
				if(this.IncludeColumn("EsrFileId"))
					return this.Entity.EsrFileId;
				else
					return null;				
			}
			
			set { this.Entity.EsrFileId = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.Type.
		/// </summary>
		public System.String Type
		{
			get
			{
				if(this.IncludeColumn("Type"))
					return this.Entity.Type;
				else
					return null;				
			}
			
			set { this.Entity.Type = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.Description.
		/// </summary>
		public System.String Description
		{
			get
			{
				if(this.IncludeColumn("Description"))
					return this.Entity.Description;
				else
					return null;				
			}
			
			set { this.Entity.Description = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.CustomerNo.
		/// </summary>
		public System.String CustomerNo
		{
			get
			{
				if(this.IncludeColumn("CustomerNo"))
					return this.Entity.CustomerNo;
				else
					return null;				
			}
			
			set { this.Entity.CustomerNo = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.ReferenceNo.
		/// </summary>
		public System.String ReferenceNo
		{
			get
			{
				if(this.IncludeColumn("ReferenceNo"))
					return this.Entity.ReferenceNo;
				else
					return null;				
			}
			
			set { this.Entity.ReferenceNo = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.BesrId.
		/// </summary>
		public System.String BesrId
		{
			get
			{
				if(this.IncludeColumn("BesrId"))
					return this.Entity.BesrId;
				else
					return null;				
			}
			
			set { this.Entity.BesrId = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.Currency.
		/// </summary>
		public System.String Currency
		{
			get
			{
				if(this.IncludeColumn("Currency"))
					return this.Entity.Currency;
				else
					return null;				
			}
			
			set { this.Entity.Currency = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.Amount.
		/// </summary>
		public System.Decimal? Amount
		{
			get
			{
				if(this.IncludeColumn("Amount"))
					return this.Entity.Amount;
				else
					return null;				
			}
			
			set { this.Entity.Amount = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.TransactionId.
		/// </summary>
		public System.String TransactionId
		{
			get
			{
				if(this.IncludeColumn("TransactionId"))
					return this.Entity.TransactionId;
				else
					return null;				
			}
			
			set { this.Entity.TransactionId = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.DatwelleTro.
		/// </summary>
		public System.DateTime? DatwelleTro
		{
			get
			{
				if(this.IncludeColumn("DatwelleTro"))
					return this.Entity.DatwelleTro;
				else
					return null;				
			}
			
			set { this.Entity.DatwelleTro = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.DateProcessing.
		/// </summary>
		public System.DateTime? DateProcessing
		{
			get
			{
				if(this.IncludeColumn("DateProcessing"))
					return this.Entity.DateProcessing;
				else
					return null;				
			}
			
			set { this.Entity.DateProcessing = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.DateCrediting.
		/// </summary>
		public System.DateTime? DateCrediting
		{
			get
			{
				if(this.IncludeColumn("DateCrediting"))
					return this.Entity.DateCrediting;
				else
					return null;				
			}
			
			set { this.Entity.DateCrediting = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.MicrofilmNo.
		/// </summary>
		public System.String MicrofilmNo
		{
			get
			{
				if(this.IncludeColumn("MicrofilmNo"))
					return this.Entity.MicrofilmNo;
				else
					return null;				
			}
			
			set { this.Entity.MicrofilmNo = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.RejectCode.
		/// </summary>
		public System.Int32? RejectCode
		{
			get
			{
				if(this.IncludeColumn("RejectCode"))
					return this.Entity.RejectCode;
				else
					return null;				
			}
			
			set { this.Entity.RejectCode = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.CurrencyFees.
		/// </summary>
		public System.String CurrencyFees
		{
			get
			{
				if(this.IncludeColumn("CurrencyFees"))
					return this.Entity.CurrencyFees;
				else
					return null;				
			}
			
			set { this.Entity.CurrencyFees = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.FeesAmount.
		/// </summary>
		public System.Decimal? FeesAmount
		{
			get
			{
				if(this.IncludeColumn("FeesAmount"))
					return this.Entity.FeesAmount;
				else
					return null;				
			}
			
			set { this.Entity.FeesAmount = value; }
		} 
		
		///<summary>
		/// Maps to EsrStatement.OrigianlData.
		/// </summary>
		public System.Byte[] OrigianlData
		{
			get
			{
				if(this.IncludeColumn("OrigianlData"))
					return this.Entity.OrigianlData;
				else
					return null;				
			}
			
			set { this.Entity.OrigianlData = value; }
		} 
		
		/// <summary>
		/// Text form of the row state, such as "Modified". Setting it runs TheRowState, which calls
		/// AcceptChanges first, so column values assigned earlier stay on the entity but count as
		/// unchanged unless the state is Modified.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		
		[XmlIgnore]
		private System.Collections.Generic.List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		[XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get 
			{
				return this.Entity.GetExtraColumns();
			}
			set 
			{
				this.Entity.SetExtraColumns(value);
			}
		}
		 
		/// <summary>
		/// This is the XML form of the extra columns, under the element name _x_ExtraColumns.
		/// esExtraColumns is marked XmlIgnore, so extra columns travel only through this array.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{
				System.Collections.Generic.Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				// The array is sized from dict.Count and filled in the dictionary's enumeration
				// order. For example, two extra columns give a two-element array.
				System.Collections.DictionaryEntry[] arr = new System.Collections.DictionaryEntry[dict.Count];
				int i = 0;
				System.Collections.DictionaryEntry de;
				
				foreach (System.Collections.Generic.KeyValuePair<string, object> pair in dict)
				{
					de = new System.Collections.DictionaryEntry();
					de.Key = pair.Key;
					de.Value = pair.Value;
					arr[i] = de;
					i++;
				}
				return arr;
			}
			set 
			{
				
				// Each key is cast to string, so an entry with a non-string key throws
				// InvalidCastException. The finished dictionary is handed to SetExtraColumns.
				System.Collections.Generic.Dictionary<string, object> dict = new System.Collections.Generic.Dictionary<string, object>();
				
				for (int i = 0; i < value.Length; i++)
				{
					// Every value is stored as it was read. A repeated key throws in
					// Dictionary.Add.
					dict.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(dict);
			}
		}
		
		[XmlIgnore]
		public EsrStatement Entity
		{
			get 
			{
				// Replaces a null entity field with a fresh EsrStatement and resets theEntity to
				// match, so callers never get null back.
				if(this.entity == null)
					theEntity = this.entity = new EsrStatement();
					
				return this.entity; 
			}
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set{ this.theEntity = this.entity = value; }
		}		

		/// <summary>
		/// The getter returns the enum name of the entity's row state. In the setter, each case
		/// first calls AcceptChanges to clear earlier tracking and then sets the requested state.
		/// Any other text, including null, matches no case and leaves the entity as it is.
		/// </summary>
		protected string TheRowState
		{
			get 
			{
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{ 
				switch (value)
				{
					case "Unchanged": 
						{
							this.theEntity.AcceptChanges();
						}
						break;
						
					case "Added": 
						{
							this.theEntity.AcceptChanges();
							this.theEntity.es.RowState = esDataRowState.Added;
						}
						break;
						
					case "Modified": 
						{
							// The modified column names are copied before AcceptChanges and added
							// back afterwards. Without the copy, the list of changed columns would
							// not survive the reset.
							System.Collections.Generic.List<string> modified = new System.Collections.Generic.List<string>(this.theEntity.es.ModifiedColumns);
							this.theEntity.AcceptChanges();
							this.theEntity.es.RowState = esDataRowState.Modified;
							this.theEntity.es.ModifiedColumns.AddRange(modified);
						}
						break;
						
					case "Deleted": 
						{
							// AcceptChanges runs before MarkAsDeleted so the values already on the
							// entity become its original values. GetOriginalColumnValue in the
							// EsrStatementId getter reads the key from those values.
							this.theEntity.AcceptChanges();
							this.theEntity.MarkAsDeleted();
						}
						break;
				}	
			}
		}
		
		/// <summary>
		/// In dirtyColumnsOnly mode, a column passes only if ModifiedColumns lists it, whether or
		/// not the entity is deleted. Otherwise every column passes unless the entity is deleted.
		/// For example, with dirtyColumnsOnly set and ModifiedColumns holding only "Amount", Amount
		/// returns its value while Currency returns null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			
			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						includeColumn = true;
					}
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted) includeColumn = true;
			}
						
			return includeColumn;
		}
	}
	
	#endregion
	
	#region EsrStatementCollectionProxyStub

	[Serializable]
	[XmlType(TypeName="EsrStatementCollectionProxyStub")]
	public class EsrStatementCollectionProxyStub 
	{
		[NonSerialized]
		[XmlIgnore]
		private EsrStatementCollection _coll;
		
		/// <summary>
		/// This list is what gets serialized. GetCollection reads it to rebuild the entity
		/// collection.
		/// </summary>
		public System.Collections.Generic.List<EsrStatementProxyStub> Collection = new System.Collections.Generic.List<EsrStatementProxyStub>();

		protected EsrStatementCollectionProxyStub(){}
		
		///<summary>
		/// Converts an EntitySpaces EntityCollection instance to a EsrStatementCollectionProxyStub instance.
		/// </summary>
		///<param name="coll">The EntitySpaces EntityCollection instance to convert.</param>
		public EsrStatementCollectionProxyStub(esEntityCollection<EsrStatement> coll) : this(coll, false, false) {}

		///<summary>
		/// Converts an EntitySpaces EntityCollection instance to a EsrStatementCollectionProxyStub instance.
		/// </summary>
		///<param name="coll">The EntitySpaces EntityCollection instance to convert.</param>
		public EsrStatementCollectionProxyStub(esEntityCollection<EsrStatement> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) {}
		
		public static implicit operator EsrStatementCollection(EsrStatementCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
	
		public Type GetEntityType()
		{
			return typeof(EsrStatement);
		}
		
		///<summary>
		/// Converts an EntitySpaces EntityCollection instance to a EsrStatementCollectionProxyStub instance.
		/// </summary>
		///<param name="coll">The EntitySpaces EntityCollection instance to convert.</param>
		public EsrStatementCollectionProxyStub(esEntityCollection<EsrStatement> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Unchanged rows are skipped when dirtyRowsOnly is set, while Added and Modified rows
			// are always wrapped. A row in any other state matches no case and is skipped in this
			// loop.
			foreach (EsrStatement entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new EsrStatementProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					
					case esDataRowState.Added:
						this.Collection.Add(new EsrStatementProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case esDataRowState.Modified:
						this.Collection.Add(new EsrStatementProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			// Entities in DeletedEntities are added whatever dirtyRowsOnly says, so a
			// dirty-rows-only stub still carries its deletions.
			if(coll.es.DeletedEntities != null)
			{
				foreach (EsrStatement entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new EsrStatementProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		///<summary>
		/// Returns a EsrStatementCollection from the current EsrStatementCollectionProxyStub.
		/// </summary>
		public EsrStatementCollection GetCollection()
		{
			// The collection is built on the first call and cached. Stubs added to Collection
			// after that call are not attached to the cached collection.
			if(this._coll == null)
			{
				this._coll = new EsrStatementCollection();
				
				foreach (EsrStatementProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			
			return this._coll;
		}
	}

	#endregion
}
