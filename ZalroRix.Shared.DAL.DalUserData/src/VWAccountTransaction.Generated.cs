/*
 * Provides EntitySpaces data access for one transaction view through four classes: an abstract
 * collection base, an abstract query base, a proxy stub for a single entity and a proxy stub for a
 * collection. The collection creates its query on first use and wires it. The query gets the
 * collection's load callback, and it gets the collection's connection only if it has no connection
 * of its own. The entity stub exposes each column through IncludeColumn, which returns null for
 * columns left out, and it carries row state as a string. The collection stub chooses which
 * entities to wrap by their row state. It rebuilds a collection from its stubs once and then
 * caches that collection.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
	

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Abstract collection base. The query field is shared by Query, Load and GetDynamicQuery, and
	/// whichever of them runs first creates it. All three therefore work on one query object until
	/// Load replaces it.
	/// </summary>
	[Serializable]
	abstract public class esVWAccountTransactionCollection : esEntityCollection<VWAccountTransaction>
	{
		protected override string GetCollectionName()
		{
			// This fixed string is what the framework receives as this collection type's name.
			return "VWAccountTransactionCollection";
		}

		#region Query Logic
		/// <summary>
		/// Wires a query to this collection so that OnQueryLoaded receives its loaded data.
		/// </summary>
		protected void InitQuery(VWAccountTransactionQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			// The connection is copied only when the query has none, so a connection that the
			// caller set beforehand is kept.
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		protected override void HookupQuery(esDynamicQuery query)
		{
			// This cast throws InvalidCastException if it is given a query of any other type.
			this.InitQuery((VWAccountTransactionQuery)query);
		}
	
		/// <summary>
		/// Browsable(false) hides this property from designer property grids.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public VWAccountTransactionQuery Query
		{
			get
			{
				// Created and wired on first access only. Later reads return the same instance, so
				// conditions added through successive reads build up on one query.
				if(this.query == null)
				{
					this.query = new VWAccountTransactionQuery();
					this.InitQuery(this.query);
				}
	
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces any earlier query with the caller's query and wires it. It then loads through
		/// the Query getter, which returns this same object because the field is now set, and it
		/// returns that Load result.
		/// </summary>
		public bool Load(VWAccountTransactionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion
		#region esDynamicQuery Members

		/// <summary>
		/// Uses the same lazy creation as Query, so framework code and caller code see one query
		/// object.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWAccountTransactionQuery();
				this.InitQuery(this.query);
			}
				
			return this.query; 
		}
		
		#endregion
		
		private VWAccountTransactionQuery query;

		/// <summary>
		/// Public switch for Save. True routes the save through
		/// DalDBManager.SaveCollectionWithRetry, and false calls the base save directly.
		/// </summary>
		public bool RetryOperations = true;
		
		override protected IMetadata Meta { get { return VWAccountTransactionMetadata.Meta(); } } 

		override public void Save()
		{
			if (RetryOperations)
			{
				// The flag is cleared before the helper runs. If the helper calls Save on this
				// collection, that call goes straight to base.Save instead of entering the retry
				// branch again.
				RetryOperations = false;
				
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					// The finally block restores true even when the helper throws, so the next
					// Save again takes the retry branch.
					RetryOperations = true;
				}
			}
			else
			{
				// This branch is reached only while the flag is false, either because a caller
				// cleared it or because a Save is nested inside the helper.
				base.Save();
			}
		}
	}



	/// <summary>
	/// Abstract query base. Each column property builds a new esQueryItem from this query, the
	/// column name as a string and an esSystemType.
	/// </summary>
	[Serializable]
	abstract public class esVWAccountTransactionQuery : esDynamicQuery
	{
		/// <summary>
		/// Reads its metadata from the same VWAccountTransactionMetadata.Meta() source as the
		/// collection.
		/// </summary>
		override protected IMetadata Meta { get { return VWAccountTransactionMetadata.Meta(); } } 		
		
		#region Columns
		
		public esQueryItem AccountTransactionId
		{
			// Every read builds a new item, so two reads give different objects that refer to the
			// same column.
			get { return new esQueryItem(this, "AccountTransactionId", esSystemType.Guid); }
		} 
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		} 
		
		public esQueryItem ValutaDate
		{
			get { return new esQueryItem(this, "ValutaDate", esSystemType.DateTime); }
		} 
		
		public esQueryItem BookingDate
		{
			get { return new esQueryItem(this, "BookingDate", esSystemType.DateTime); }
		} 
		
		public esQueryItem BookingText1
		{
			get { return new esQueryItem(this, "BookingText1", esSystemType.String); }
		} 
		
		public esQueryItem BookingText2
		{
			get { return new esQueryItem(this, "BookingText2", esSystemType.String); }
		} 
		
		public esQueryItem BookingText3
		{
			get { return new esQueryItem(this, "BookingText3", esSystemType.String); }
		} 
		
		public esQueryItem BookingText4
		{
			get { return new esQueryItem(this, "BookingText4", esSystemType.String); }
		} 
		
		public esQueryItem BookingText5
		{
			get { return new esQueryItem(this, "BookingText5", esSystemType.String); }
		} 
		
		public esQueryItem BookingText6
		{
			get { return new esQueryItem(this, "BookingText6", esSystemType.String); }
		} 
		
		public esQueryItem BookingText7
		{
			get { return new esQueryItem(this, "BookingText7", esSystemType.String); }
		} 
		
		public esQueryItem BookingText8
		{
			get { return new esQueryItem(this, "BookingText8", esSystemType.String); }
		} 
		
		public esQueryItem Amount
		{
			// Amount is typed as esSystemType.Double on the query side.
			get { return new esQueryItem(this, "Amount", esSystemType.Double); }
		} 
		
		public esQueryItem OpeningBalance
		{
			get { return new esQueryItem(this, "OpeningBalance", esSystemType.Double); }
		} 
		
		public esQueryItem OpeningBalanceType
		{
			get { return new esQueryItem(this, "OpeningBalanceType", esSystemType.Int32); }
		} 
		
		public esQueryItem OpeningBalanceSource
		{
			get { return new esQueryItem(this, "OpeningBalanceSource", esSystemType.Int32); }
		} 
		
		public esQueryItem ClosingBalance
		{
			get { return new esQueryItem(this, "ClosingBalance", esSystemType.Double); }
		} 
		
		public esQueryItem ClosingBalanceType
		{
			get { return new esQueryItem(this, "ClosingBalanceType", esSystemType.Int32); }
		} 
		
		public esQueryItem ClosingBalanceSource
		{
			get { return new esQueryItem(this, "ClosingBalanceSource", esSystemType.Int32); }
		} 
		
		public esQueryItem TxIdBank
		{
			get { return new esQueryItem(this, "TxIdBank", esSystemType.String); }
		} 
		
		public esQueryItem TxIdIntraDay
		{
			get { return new esQueryItem(this, "TxIdIntraDay", esSystemType.Int32); }
		} 
		
		public esQueryItem BookingFlag
		{
			get { return new esQueryItem(this, "BookingFlag", esSystemType.Int32); }
		} 
		
		public esQueryItem LastTxPerDay
		{
			get { return new esQueryItem(this, "LastTxPerDay", esSystemType.Boolean); }
		} 
		
		public esQueryItem Details
		{
			get { return new esQueryItem(this, "Details", esSystemType.Guid); }
		} 
		
		public esQueryItem AccountTransactionImageId
		{
			get { return new esQueryItem(this, "AccountTransactionImageId", esSystemType.Guid); }
		} 
		
		public esQueryItem SplitCount
		{
			get { return new esQueryItem(this, "SplitCount", esSystemType.Int32); }
		} 
		
		public esQueryItem Category
		{
			get { return new esQueryItem(this, "Category", esSystemType.String); }
		} 
		
		public esQueryItem CostCenter
		{
			get { return new esQueryItem(this, "CostCenter", esSystemType.String); }
		} 
		
		public esQueryItem Comment
		{
			get { return new esQueryItem(this, "Comment", esSystemType.String); }
		} 
		
		public esQueryItem StatementNumber
		{
			get { return new esQueryItem(this, "StatementNumber", esSystemType.String); }
		} 
		
		public esQueryItem CMFibuName
		{
			get { return new esQueryItem(this, "CMFibuName", esSystemType.String); }
		} 
		
		public esQueryItem CMPeriodeId
		{
			get { return new esQueryItem(this, "CMPeriodeId", esSystemType.Int32); }
		} 
		
		public esQueryItem CMBookingId
		{
			get { return new esQueryItem(this, "CMBookingId", esSystemType.Int32); }
		} 

		#endregion
	}


	/// <summary>
	/// Wraps one entity for XML serialization. Each assignment sets theEntity and entity together,
	/// so the row-state logic and the typed column properties act on the same object.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName="VWAccountTransactionProxyStub")]
	public class VWAccountTransactionProxyStub
	{
#region Proxy
		/// <summary>
		/// When true, getters return only the columns listed in the entity's ModifiedColumns. The
		/// field is excluded from serialization, so a stub built by deserialization has it false.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// Carries the row state as the name of the enum value.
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
					// Every case first calls AcceptChanges to make the entity unchanged and then
					// applies the target state. Any other string matches no case and leaves the
					// state as it was.
					case "Unchanged" :
						this.theEntity.AcceptChanges();
						break;
					case "Added" :
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Added;
						break;
					case "Modified" :
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						break;
					case "Deleted" :
						this.theEntity.AcceptChanges();
						// Deletion goes through MarkAsDeleted rather than a direct assignment to
						// RowState.
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}

		/// <summary>
		/// Private. The setter appends to the entity's existing list rather than replacing it, so
		/// names already in the list remain.
		/// </summary>
		private List<string> ModifiedColumns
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

		/// <summary>
		/// Example: with dirtyColumnsOnly true and ModifiedColumns holding "Amount", "Amount" is
		/// included and the Comment getter returns null. With dirtyColumnsOnly false, every column
		/// is included unless the entity is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				// A null ModifiedColumns list counts as no modified columns, so every column is
				// left out.
				if (this.theEntity.es.ModifiedColumns != null &&
					this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				// In full mode a deleted entity exposes no column values and carries only its row
				// state.
				if (this.theEntity.es.IsDeleted == false)
				{
					include = true;
				}
			}
			
			return include;
		}

		/// <summary>
		/// Refers to the same object as entity, typed as esEntity to reach es, AcceptChanges and
		/// MarkAsDeleted.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;

		public VWAccountTransactionProxyStub()
		{
			// Starts with a fresh empty entity.
			this.theEntity = this.entity = new VWAccountTransaction();
		}

		public VWAccountTransactionProxyStub(VWAccountTransaction obj)
		{
			// Wraps the given entity. The stub reads and writes that object and does not copy it.
			this.theEntity = this.entity = obj;
		}
		
		public VWAccountTransactionProxyStub(VWAccountTransaction obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			// Only this constructor can set dirtyColumnsOnly to true.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Converts the proxy stub to the given entity type.
		/// </summary>
		/// <param name="entity">The proxy stub passed from the client.</param>
		public static implicit operator VWAccountTransaction(VWAccountTransactionProxyStub entity)
		{
			// A null stub throws NullReferenceException here. If the stub has no entity, the
			// Entity getter creates an empty one.
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(VWAccountTransaction);
		}

		/// <summary>
		/// Maps to VWAccountTransaction.AccountTransactionId
		/// </summary>
		public System.Guid? AccountTransactionId
		{
			get
			{
				// Returns null both when the column is left out and when its value is null, so a
				// reader of the stub cannot tell the two cases apart.
				if (IncludeColumn("AccountTransactionId"))
				{
					return Entity.AccountTransactionId;
				}
				return null;
			}
			
			set
			{
				// Setters ignore dirtyColumnsOnly and always write to the entity, through the
				// Entity getter, which creates an entity if none is set.
				Entity.AccountTransactionId = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.AccountId
		/// </summary>
		public System.Guid? AccountId
		{
			get
			{
				if (IncludeColumn("AccountId"))
				{
					return Entity.AccountId;
				}
				return null;
			}
			
			set
			{
				Entity.AccountId = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.ValutaDate
		/// </summary>
		public System.DateTime? ValutaDate
		{
			get
			{
				if (IncludeColumn("ValutaDate"))
				{
					return Entity.ValutaDate;
				}
				return null;
			}
			
			set
			{
				Entity.ValutaDate = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingDate
		/// </summary>
		public System.DateTime? BookingDate
		{
			get
			{
				if (IncludeColumn("BookingDate"))
				{
					return Entity.BookingDate;
				}
				return null;
			}
			
			set
			{
				Entity.BookingDate = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText1
		/// </summary>
		public System.String BookingText1
		{
			get
			{
				if (IncludeColumn("BookingText1"))
				{
					return Entity.BookingText1;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText1 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText2
		/// </summary>
		public System.String BookingText2
		{
			get
			{
				if (IncludeColumn("BookingText2"))
				{
					return Entity.BookingText2;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText2 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText3
		/// </summary>
		public System.String BookingText3
		{
			get
			{
				if (IncludeColumn("BookingText3"))
				{
					return Entity.BookingText3;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText3 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText4
		/// </summary>
		public System.String BookingText4
		{
			get
			{
				if (IncludeColumn("BookingText4"))
				{
					return Entity.BookingText4;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText4 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText5
		/// </summary>
		public System.String BookingText5
		{
			get
			{
				if (IncludeColumn("BookingText5"))
				{
					return Entity.BookingText5;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText5 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText6
		/// </summary>
		public System.String BookingText6
		{
			get
			{
				if (IncludeColumn("BookingText6"))
				{
					return Entity.BookingText6;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText6 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText7
		/// </summary>
		public System.String BookingText7
		{
			get
			{
				if (IncludeColumn("BookingText7"))
				{
					return Entity.BookingText7;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText7 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingText8
		/// </summary>
		public System.String BookingText8
		{
			get
			{
				if (IncludeColumn("BookingText8"))
				{
					return Entity.BookingText8;
				}
				return null;
			}
			
			set
			{
				Entity.BookingText8 = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.Amount
		/// </summary>
		public System.Decimal? Amount
		{
			get
			{
				if (IncludeColumn("Amount"))
				{
					// This property is typed System.Decimal? and returns the entity's Amount value
					// as it is.
					return Entity.Amount;
				}
				return null;
			}
			
			set
			{
				Entity.Amount = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.OpeningBalance
		/// </summary>
		public System.Decimal? OpeningBalance
		{
			get
			{
				if (IncludeColumn("OpeningBalance"))
				{
					return Entity.OpeningBalance;
				}
				return null;
			}
			
			set
			{
				Entity.OpeningBalance = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.OpeningBalanceType
		/// </summary>
		public System.Int32? OpeningBalanceType
		{
			get
			{
				if (IncludeColumn("OpeningBalanceType"))
				{
					return Entity.OpeningBalanceType;
				}
				return null;
			}
			
			set
			{
				Entity.OpeningBalanceType = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.OpeningBalanceSource
		/// </summary>
		public System.Int32? OpeningBalanceSource
		{
			get
			{
				if (IncludeColumn("OpeningBalanceSource"))
				{
					return Entity.OpeningBalanceSource;
				}
				return null;
			}
			
			set
			{
				Entity.OpeningBalanceSource = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.ClosingBalance
		/// </summary>
		public System.Decimal? ClosingBalance
		{
			get
			{
				if (IncludeColumn("ClosingBalance"))
				{
					return Entity.ClosingBalance;
				}
				return null;
			}
			
			set
			{
				Entity.ClosingBalance = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.ClosingBalanceType
		/// </summary>
		public System.Int32? ClosingBalanceType
		{
			get
			{
				if (IncludeColumn("ClosingBalanceType"))
				{
					return Entity.ClosingBalanceType;
				}
				return null;
			}
			
			set
			{
				Entity.ClosingBalanceType = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.ClosingBalanceSource
		/// </summary>
		public System.Int32? ClosingBalanceSource
		{
			get
			{
				if (IncludeColumn("ClosingBalanceSource"))
				{
					return Entity.ClosingBalanceSource;
				}
				return null;
			}
			
			set
			{
				Entity.ClosingBalanceSource = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.TxIdBank
		/// </summary>
		public System.String TxIdBank
		{
			get
			{
				if (IncludeColumn("TxIdBank"))
				{
					return Entity.TxIdBank;
				}
				return null;
			}
			
			set
			{
				Entity.TxIdBank = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.TxIdIntraDay
		/// </summary>
		public System.Int32? TxIdIntraDay
		{
			get
			{
				if (IncludeColumn("TxIdIntraDay"))
				{
					return Entity.TxIdIntraDay;
				}
				return null;
			}
			
			set
			{
				Entity.TxIdIntraDay = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.BookingFlag
		/// </summary>
		public System.Int32? BookingFlag
		{
			get
			{
				if (IncludeColumn("BookingFlag"))
				{
					return Entity.BookingFlag;
				}
				return null;
			}
			
			set
			{
				Entity.BookingFlag = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.LastTxPerDay
		/// </summary>
		public System.Boolean? LastTxPerDay
		{
			get
			{
				if (IncludeColumn("LastTxPerDay"))
				{
					return Entity.LastTxPerDay;
				}
				return null;
			}
			
			set
			{
				Entity.LastTxPerDay = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.Details
		/// </summary>
		public System.Guid? Details
		{
			get
			{
				if (IncludeColumn("Details"))
				{
					// Like every other getter here, this value is returned only when IncludeColumn
					// allows it.
					return Entity.Details;
				}
				return null;
			}
			
			set
			{
				Entity.Details = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.AccountTransactionImageId
		/// </summary>
		public System.Guid? AccountTransactionImageId
		{
			get
			{
				if (IncludeColumn("AccountTransactionImageId"))
				{
					return Entity.AccountTransactionImageId;
				}
				return null;
			}
			
			set
			{
				Entity.AccountTransactionImageId = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.SplitCount
		/// </summary>
		public System.Int32? SplitCount
		{
			get
			{
				if (IncludeColumn("SplitCount"))
				{
					return Entity.SplitCount;
				}
				return null;
			}
			
			set
			{
				Entity.SplitCount = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.Category
		/// </summary>
		public System.String Category
		{
			get
			{
				if (IncludeColumn("Category"))
				{
					return Entity.Category;
				}
				return null;
			}
			
			set
			{
				Entity.Category = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.CostCenter
		/// </summary>
		public System.String CostCenter
		{
			get
			{
				if (IncludeColumn("CostCenter"))
				{
					return Entity.CostCenter;
				}
				return null;
			}
			
			set
			{
				Entity.CostCenter = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.Comment
		/// </summary>
		public System.String Comment
		{
			get
			{
				if (IncludeColumn("Comment"))
				{
					return Entity.Comment;
				}
				return null;
			}
			
			set
			{
				Entity.Comment = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.StatementNumber
		/// </summary>
		public System.String StatementNumber
		{
			get
			{
				if (IncludeColumn("StatementNumber"))
				{
					return Entity.StatementNumber;
				}
				return null;
			}
			
			set
			{
				Entity.StatementNumber = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.CMFibuName
		/// </summary>
		public System.String CMFibuName
		{
			get
			{
				if (IncludeColumn("CMFibuName"))
				{
					return Entity.CMFibuName;
				}
				return null;
			}
			
			set
			{
				Entity.CMFibuName = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.CMPeriodeId
		/// </summary>
		public System.Int32? CMPeriodeId
		{
			get
			{
				if (IncludeColumn("CMPeriodeId"))
				{
					return Entity.CMPeriodeId;
				}
				return null;
			}
			
			set
			{
				Entity.CMPeriodeId = value;
			}
		}

		/// <summary>
		/// Maps to VWAccountTransaction.CMBookingId
		/// </summary>
		public System.Int32? CMBookingId
		{
			get
			{
				if (IncludeColumn("CMBookingId"))
				{
					// This is the last column getter, and it follows the same rule as the others.
					return Entity.CMBookingId;
				}
				return null;
			}
			
			set
			{
				Entity.CMBookingId = value;
			}
		}

		/// <summary>
		/// Public form of the row state used by serialization. The setter runs AcceptChanges first,
		/// so column changes made before it are accepted and the entity ends in exactly the named
		/// state.
		/// </summary>
		public string esRowState
		{
			get
			{
				return this.TheRowState;
			}
			set
			{
				this.TheRowState = value;
			}
		}

		/// <summary>
		/// Excluded from XML because XmlSerializer cannot serialize a Dictionary. The XML form goes
		/// through _x_ExtraColumns instead.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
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
		/// XML form of the extra columns as an array of DictionaryEntry.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{
				var extraCols = this.Entity.GetExtraColumns();
				// The array is sized by Count, so the loop fills every slot. For example, two
				// extra columns give an array of length 2.
				var de = new System.Collections.DictionaryEntry[extraCols.Count];
				
				int i = 0;
				foreach (var exCol in extraCols)
				{
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
					d.Key = exCol.Key;
					d.Value = exCol.Value;
				
					de[i] = d;
					i++;
				}         
				
				return de;          
			}
			
			set
			{
				var extraCols = new System.Collections.Generic.Dictionary<string,object>();
				// A null array throws NullReferenceException here, and a key that is not a string
				// throws InvalidCastException in the cast below.
				for (int i = 0; i < value.Length; i++)
				{
					// Each extra-column value is stored as it was read; a repeated key makes
					// Dictionary.Add throw ArgumentException.
					extraCols.Add((string)value[i].Key, value[i].Value);
				}
				
				// The rebuilt set replaces the entity's extra columns rather than being merged
				// into them.
				this.Entity.SetExtraColumns(extraCols);
			}
		}
		
		/// <summary>
		/// Used internally by the entity's proxy (XML Serialization)
		/// and is not intended for direct use in you application.
		/// Used only as the Entity for LoadFromXml().
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public VWAccountTransaction Entity
		{
			get
			{
				// Creates an entity when none is set and keeps both fields pointing at it.
				if(this.entity == null)
					this.theEntity = this.entity = new VWAccountTransaction();

				return this.entity;
			}
			
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		
		/// <summary>
		/// Typed reference behind Entity. It is excluded from serialization, so column data travels
		/// only through the properties.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public VWAccountTransaction entity = null;
#endregion
	}

	/// <summary>
	/// Holds a list of entity stubs for XML. It is built from a collection by filtering on row
	/// state and turned back into a collection by GetCollection.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName="VWAccountTransactionCollectionProxyStub")]
	public class VWAccountTransactionCollectionProxyStub
	{
#region Proxy
		protected VWAccountTransactionCollectionProxyStub()
		{
			// Replaces the list that the field initializer already created with another empty
			// list.
			Collection = new List<VWAccountTransactionProxyStub>();
		}

		/// <summary>
		/// Includes every row and every column.
		/// </summary>
		public VWAccountTransactionCollectionProxyStub(esEntityCollection<VWAccountTransaction> coll)
			: this(coll, false, false)
		{
		} 

		/// <summary>
		/// Skips unchanged entities when dirtyRowsOnly is true, and still sends all columns of the
		/// rows it keeps.
		/// </summary>
		public VWAccountTransactionCollectionProxyStub(esEntityCollection<VWAccountTransaction> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// Converts the proxy stub collection to the given collection type.
		/// </summary>
		/// <param name="proxyStubCollection">The proxy stub passed from the client.</param>
		public static implicit operator VWAccountTransactionCollection(VWAccountTransactionCollectionProxyStub proxyStubCollection)
		{
			// Returns the collection cached by GetCollection, so repeated conversions give the
			// same instance.
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(VWAccountTransaction);
		}

		/// <summary>
		/// Example: one Unchanged, one Added and one Modified entity, plus one in DeletedEntities,
		/// give 4 stubs with dirtyRowsOnly false and 3 with it true. Entities in any other row
		/// state are skipped by the switch.
		/// </summary>
		public VWAccountTransactionCollectionProxyStub(esEntityCollection<VWAccountTransaction> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// The Collection field initializer has already run before this body, so Add has a list
			// to work on.
			foreach (VWAccountTransaction entity in coll)
			{
				
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							Collection.Add(new VWAccountTransactionProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					case esDataRowState.Added:
					case esDataRowState.Modified:
						Collection.Add(new VWAccountTransactionProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWAccountTransaction entity in coll.es.DeletedEntities)
				{
					// Deleted entities are added whatever dirtyRowsOnly is, and they come after
					// the other entities.
					Collection.Add(new VWAccountTransactionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		public VWAccountTransactionCollection GetCollection()
		{
			// Built only on the first call. Stubs added to Collection after that call do not
			// appear in the cached collection.
			if(_coll == null)
			{
				_coll = new VWAccountTransactionCollection();
				
				foreach(VWAccountTransactionProxyStub pStub in Collection)
				{
					// For a stub that has no entity, pStub.Entity creates an empty one before it
					// is attached.
					_coll.AttachEntity(pStub.Entity);
				}
			}
			
			return _coll;
		}
		
		/// <summary>
		/// The cache is not serialized, so a deserialized stub rebuilds its collection on the first
		/// call.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWAccountTransactionCollection _coll;

		/// <summary>
		/// Public list serialized as the stub array. Entities from the enumeration come first and
		/// deleted ones follow.
		/// </summary>
		public List<VWAccountTransactionProxyStub> Collection = new List<VWAccountTransactionProxyStub>();
#endregion
	}
}
