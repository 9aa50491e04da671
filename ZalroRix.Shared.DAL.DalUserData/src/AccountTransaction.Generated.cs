/*
 * Defines the collection and query base classes for the account transaction table, along with two
 * proxy stubs that carry its rows through custom serialization. The collection creates its query
 * lazily and keeps it in one field that Query, Load and GetDynamicQuery all share. InitQuery wires
 * each query to the collection's load callback and connection before it runs. Save goes through
 * the DalShared retry helper, and clears RetryOperations for the duration of that call. The entity
 * stub filters column values through IncludeColumn and replays a row state given as text onto its
 * entity. The collection stub picks entities by row state and can rebuild a collection from its
 * stubs.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
    #region AccountTransactionCollection

	[Serializable]
	abstract public class esAccountTransactionCollection : esEntityCollection<AccountTransaction>
	{
		/// <summary>
		/// Cached query shared by Query, Load and GetDynamicQuery; it stays null until one of them
		/// first needs it.
		/// </summary>
		private AccountTransactionQuery query;

		protected override IMetadata Meta { get { return AccountTransactionMetadata.Meta(); } }

		protected override string GetCollectionName()
		{
			return "AccountTransactionCollection";
		}

		#region Query Logic

        /// <summary>
        /// Creates and initializes the query on first access and returns that same instance
        /// afterwards, so conditions added through separate accesses build up on one query.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public AccountTransactionQuery Query
        {
            get
            {
                if (query == null)
                {
                    query = new AccountTransactionQuery();
                    this.InitQuery(query);
                }

                return query;
            }
        }

		/// <summary>
		/// Replaces the cached query with the caller's query and wires it to this collection before
		/// loading, so the Query getter then returns the caller's instance; the result is whatever
		/// that query's Load returns.
		/// </summary>
		public bool Load(AccountTransactionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);

			return this.Query.Load();
		}

		/// <summary>
		/// While RetryOperations is true, the flag is cleared for the duration of the helper call,
		/// so any Save on this collection made during that call goes straight to base.Save; finally
		/// restores the flag even when the helper throws.
		/// </summary>
		public override void Save()
		{
			if(this.RetryOperations)
			{
				this.RetryOperations = false;

				try
				{
					DalShared.DalDBManager.SaveCollectionWithRetry(this);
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
		/// Uses the same lazy creation and the same field as the Query getter, so whichever runs
		/// first creates the instance that the other then returns.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new AccountTransactionQuery();
				this.InitQuery(query);
			}
			return query;
		}
		
		/// <summary>
		/// The load delegate routes loaded results back through OnQueryLoaded; the collection's
		/// connection is copied only when the query has none, so a query that already has a
		/// connection keeps it.
		/// </summary>
		protected void InitQuery(AccountTransactionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = this.Connection;
			}
		}
		
		/// <summary>
		/// The cast throws InvalidCastException for any query that is not an
		/// AccountTransactionQuery.
		/// </summary>
		override protected void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((AccountTransactionQuery)query);
		}
		#endregion
			
		/// <summary>
		/// Public switch read by Save; it starts true, which selects the retry path.
		/// </summary>
		public bool RetryOperations = true;
	}

	#endregion
	
	#region AccountTransactionQuery

	/// <summary>
	/// Each column property builds a new esQueryItem from this query, the metadata column name and
	/// a system type, so every access returns a fresh item tied to this query.
	/// </summary>
	[Serializable]
	abstract public class esAccountTransactionQuery : esDynamicQuery
	{
		protected override IMetadata Meta{ get { return AccountTransactionMetadata.Meta(); } }
		
		public esQueryItem AccountTransactionId
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.AccountTransactionId, esSystemType.Guid); }
		} 
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.AccountId, esSystemType.Guid); }
		} 
		
		public esQueryItem ValutaDate
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.ValutaDate, esSystemType.DateTime); }
		} 
		
		public esQueryItem BookingDate
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingDate, esSystemType.DateTime); }
		} 
		
		public esQueryItem BookingText1
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText1, esSystemType.String); }
		} 
		
		public esQueryItem BookingText2
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText2, esSystemType.String); }
		} 
		
		public esQueryItem BookingText3
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText3, esSystemType.String); }
		} 
		
		public esQueryItem BookingText4
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText4, esSystemType.String); }
		} 
		
		public esQueryItem BookingText5
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText5, esSystemType.String); }
		} 
		
		public esQueryItem BookingText6
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText6, esSystemType.String); }
		} 
		
		public esQueryItem BookingText7
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText7, esSystemType.String); }
		} 
		
		public esQueryItem BookingText8
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingText8, esSystemType.String); }
		} 
		
		/// <summary>
		/// The amount and balance columns are typed Decimal, and the balance type and source
		/// columns are typed Int32.
		/// </summary>
		public esQueryItem Amount
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.Amount, esSystemType.Decimal); }
		} 
		
		public esQueryItem OpeningBalance
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.OpeningBalance, esSystemType.Decimal); }
		} 
		
		public esQueryItem OpeningBalanceType
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.OpeningBalanceType, esSystemType.Int32); }
		} 
		
		public esQueryItem OpeningBalanceSource
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.OpeningBalanceSource, esSystemType.Int32); }
		} 
		
		public esQueryItem ClosingBalance
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.ClosingBalance, esSystemType.Decimal); }
		} 
		
		public esQueryItem ClosingBalanceType
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.ClosingBalanceType, esSystemType.Int32); }
		} 
		
		public esQueryItem ClosingBalanceSource
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.ClosingBalanceSource, esSystemType.Int32); }
		} 
		
		public esQueryItem TxIdBank
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.TxIdBank, esSystemType.String); }
		} 
		
		public esQueryItem TxIdIntraDay
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.TxIdIntraDay, esSystemType.Int32); }
		} 
		
		public esQueryItem BookingFlag
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.BookingFlag, esSystemType.Int32); }
		} 
		
		public esQueryItem Hash
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.Hash, esSystemType.String); }
		} 
		
		public esQueryItem StatementDate
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.StatementDate, esSystemType.DateTime); }
		} 
		
		public esQueryItem StatementNumber
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.StatementNumber, esSystemType.String); }
		} 
		
		public esQueryItem LastTxPerDay
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.LastTxPerDay, esSystemType.Boolean); }
		} 
		
		public esQueryItem CMFibuName
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.CMFibuName, esSystemType.String); }
		} 
		
		public esQueryItem CMPeriodeId
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.CMPeriodeId, esSystemType.Int32); }
		} 
		
		public esQueryItem CMBookingId
		{
			get { return new esQueryItem(this, AccountTransactionMetadata.ColumnNames.CMBookingId, esSystemType.Int32); }
		} 
	
	}

	#endregion
	
	#region AccountTransactionProxyStub

	/// <summary>
	/// The intended use of this proxy is strictly for custom serialization needs only.
	/// For common operations such as Load(), Save(), Add(), Remove(), LoadFromSql() and
	/// LoadFromBusinessRule() please use the AccountTransaction object in stead.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "AccountTransactionProxyStub")]
	public class AccountTransactionProxyStub
	{
		#region Default Constructor

		/// <summary>
		/// The entity and theEntity fields point to one new empty entity, so a stub created without
		/// arguments still has an object to receive setter values.
		/// </summary>
		public AccountTransactionProxyStub()
		{
			this.theEntity = this.entity = new AccountTransaction();
		}

		#endregion

		#region Constructor with type parameters

		public AccountTransactionProxyStub(AccountTransaction obj)
		{
			this.theEntity = this.entity = obj;
		}

		#endregion

		#region Constructor with types and specified dirty columns

		/// <summary>
		/// With dirtyColumnsOnly set, the column getters return values only for columns listed in
		/// the entity's ModifiedColumns.
		/// </summary>
		public AccountTransactionProxyStub(AccountTransaction obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		#endregion

		#region Implicit conversion to AccountTransaction

		/// <summary>
		/// Goes through the Entity property, so a stub whose entity is null converts to a new empty
		/// entity; a null stub throws NullReferenceException.
		/// </summary>
		public static implicit operator AccountTransaction(AccountTransactionProxyStub entity)
		{
			return entity.Entity;
		}

		#endregion

		#region Entity Type accessor
		public System.Type GetEntityType()
		{
			return typeof(AccountTransaction);
		}

		#endregion

		#region Last used constructor behavior - to setup dirty only columns

		/// <summary>
		/// Helper property - if set to true then only columns (fields) that have been modified
		/// are included when being transported across the web and then deserialized using XML.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		#endregion

		#region Non Serialized Entity Property

		/// <summary>
		/// The entity field and theEntity are assigned together in every constructor and in the
		/// Entity setter; theEntity is the esEntity view that row state handling and IncludeColumn
		/// read.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public AccountTransaction entity;

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		#endregion

		#region Property exposed for XML Serialization

		/// <summary>
		/// The key skips IncludeColumn, so it is emitted even with dirtyColumnsOnly set; for a
		/// deleted entity it reads the original column value so the deleted row still carries its
		/// id.
		/// </summary>
		public Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				if(this.Entity.es.IsDeleted)
				{
					return (System.Guid?)this.Entity.GetOriginalColumnValue(AccountTransactionMetadata.ColumnNames.AccountTransactionId);
				}
				else
				{
					return this.Entity.AccountTransactionId;
				}
			}
			set
			{
				this.Entity.AccountTransactionId = value;
			}
		}

		public Nullable<System.Guid> AccountId
		{
			get
			{
				// A column that IncludeColumn rejects reads as null instead of the entity's value,
				// while the setter always writes to the entity; the other column properties below
				// follow the same pattern.
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.AccountId))
					return this.Entity.AccountId;
				else
					return default(Nullable<System.Guid>);
			}
			set
			{
				this.Entity.AccountId = value;
			}
		}

		public Nullable<System.DateTime> ValutaDate
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.ValutaDate))
					return this.Entity.ValutaDate;
				else
					return default(Nullable<System.DateTime>);
			}
			set
			{
				this.Entity.ValutaDate = value;
			}
		}

		public Nullable<System.DateTime> BookingDate
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingDate))
					return this.Entity.BookingDate;
				else
					return default(Nullable<System.DateTime>);
			}
			set
			{
				this.Entity.BookingDate = value;
			}
		}

		/// <summary>
		/// String columns that are excluded read as null.
		/// </summary>
		public System.String BookingText1
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText1))
					return this.Entity.BookingText1;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText1 = value;
			}
		}

		public System.String BookingText2
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText2))
					return this.Entity.BookingText2;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText2 = value;
			}
		}

		public System.String BookingText3
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText3))
					return this.Entity.BookingText3;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText3 = value;
			}
		}

		public System.String BookingText4
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText4))
					return this.Entity.BookingText4;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText4 = value;
			}
		}

		public System.String BookingText5
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText5))
					return this.Entity.BookingText5;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText5 = value;
			}
		}

		public System.String BookingText6
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText6))
					return this.Entity.BookingText6;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText6 = value;
			}
		}

		public System.String BookingText7
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText7))
					return this.Entity.BookingText7;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText7 = value;
			}
		}

		public System.String BookingText8
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingText8))
					return this.Entity.BookingText8;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText8 = value;
			}
		}

		public Nullable<decimal> Amount
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.Amount))
					return this.Entity.Amount;
				else
					return default(Nullable<decimal>);
			}
			set
			{
				this.Entity.Amount = value;
			}
		}

		public Nullable<decimal> OpeningBalance
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.OpeningBalance))
					return this.Entity.OpeningBalance;
				else
					return default(Nullable<decimal>);
			}
			set
			{
				this.Entity.OpeningBalance = value;
			}
		}

		public Nullable<System.Int32> OpeningBalanceType
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.OpeningBalanceType))
					return this.Entity.OpeningBalanceType;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.OpeningBalanceType = value;
			}
		}

		public Nullable<System.Int32> OpeningBalanceSource
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.OpeningBalanceSource))
					return this.Entity.OpeningBalanceSource;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.OpeningBalanceSource = value;
			}
		}

		public Nullable<decimal> ClosingBalance
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.ClosingBalance))
					return this.Entity.ClosingBalance;
				else
					return default(Nullable<decimal>);
			}
			set
			{
				this.Entity.ClosingBalance = value;
			}
		}

		public Nullable<System.Int32> ClosingBalanceType
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.ClosingBalanceType))
					return this.Entity.ClosingBalanceType;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.ClosingBalanceType = value;
			}
		}

		public Nullable<System.Int32> ClosingBalanceSource
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.ClosingBalanceSource))
					return this.Entity.ClosingBalanceSource;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.ClosingBalanceSource = value;
			}
		}

		public System.String TxIdBank
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.TxIdBank))
					return this.Entity.TxIdBank;
				else
					return null;
			}
			set
			{
				this.Entity.TxIdBank = value;
			}
		}

		public Nullable<System.Int32> TxIdIntraDay
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.TxIdIntraDay))
					return this.Entity.TxIdIntraDay;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.TxIdIntraDay = value;
			}
		}

		public Nullable<System.Int32> BookingFlag
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.BookingFlag))
					return this.Entity.BookingFlag;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.BookingFlag = value;
			}
		}

		public System.String Hash
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.Hash))
					return this.Entity.Hash;
				else
					return null;
			}
			set
			{
				this.Entity.Hash = value;
			}
		}

		public Nullable<System.DateTime> StatementDate
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.StatementDate))
					return this.Entity.StatementDate;
				else
					return default(Nullable<System.DateTime>);
			}
			set
			{
				this.Entity.StatementDate = value;
			}
		}

		public System.String StatementNumber
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.StatementNumber))
					return this.Entity.StatementNumber;
				else
					return null;
			}
			set
			{
				this.Entity.StatementNumber = value;
			}
		}

		public Nullable<System.Boolean> LastTxPerDay
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.LastTxPerDay))
					return this.Entity.LastTxPerDay;
				else
					return default(Nullable<System.Boolean>);
			}
			set
			{
				this.Entity.LastTxPerDay = value;
			}
		}

		public System.String CMFibuName
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.CMFibuName))
					return this.Entity.CMFibuName;
				else
					return null;
			}
			set
			{
				this.Entity.CMFibuName = value;
			}
		}

		public Nullable<System.Int32> CMPeriodeId
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.CMPeriodeId))
					return this.Entity.CMPeriodeId;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.CMPeriodeId = value;
			}
		}

		public Nullable<System.Int32> CMBookingId
		{
			get
			{
				if (IncludeColumn(AccountTransactionMetadata.ColumnNames.CMBookingId))
					return this.Entity.CMBookingId;
				else
					return default(Nullable<System.Int32>);
			}
			set
			{
				this.Entity.CMBookingId = value;
			}
		}

		/// <summary>
		/// Exposes the row state as text so it can be serialized; assigning it replays that state
		/// onto the entity through TheRowState.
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
		/// The setter appends the incoming names to the entity's existing list rather than
		/// replacing it, so names already present stay.
		/// </summary>
		public List<string> ModifiedColumns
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

		#endregion

		#region XML Serialization to transport extra columns not in the metadata collection

		/// <summary>
		/// Ignored by the XML serializer because a Dictionary cannot be serialized with it;
		/// _x_ExtraColumns carries the same data in array form.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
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

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Flattens the extra columns into an array sized to their count, one entry per
				// pair in the dictionary's enumeration order; two extra columns give an array of
				// length 2, and none give an empty array.
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();  
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[extraColumns.Count];

				int i = 0;
				foreach (KeyValuePair<string, object> ec in extraColumns)
				{
					System.Collections.DictionaryEntry d = new System.Collections.DictionaryEntry();
					d.Key = ec.Key;
					d.Value = ec.Value;
					array[i] = d;
					i += 1;
				}

				return array;
			}

			set
			{
				// Rebuilds the dictionary from the array and casts each key to string; a repeated
				// key makes Add throw ArgumentException.
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				for (int i = 0; i < value.Length; i++)
				{
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		#endregion

		#region Entity Property

		/// <summary>
		/// Creates an empty entity if the field is null, so reading a column property never fails
		/// on a missing entity.
		/// </summary>
		[XmlIgnore]
		public AccountTransaction Entity
		{
			get
			{
				if (this.entity == null)
				{
					this.theEntity = this.entity = new AccountTransaction();
				}

				return this.entity;
			}

			set
			{
				this.theEntity = this.entity = value;
			}
		}

		#endregion

		#region TheRowState

		protected string TheRowState
		{
			get
			{
				// Produces the name of the esDataRowState value, for example "Modified", which is
				// the same text the setter accepts.
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case first calls AcceptChanges and then sets the requested state; text that
				// matches no case leaves the entity untouched.
				switch (value)
				{
					case "Unchanged":
						{
							this.theEntity.AcceptChanges();
							break;
						}
					case "Added":
						{
							this.theEntity.AcceptChanges();
							// After AcceptChanges, the state is forced back to Added so the entity
							// is again treated as new.
							this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
							break;
						}
					case "Modified":
						{
							// The modified column names are copied before AcceptChanges so they
							// can be added back once the state is set to Modified.
							List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
							this.theEntity.AcceptChanges();
							this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
							this.theEntity.es.ModifiedColumns.AddRange(modified);
							break;
						}
					case "Deleted":
						{
							// Accepts pending changes first, then marks the entity deleted.
							this.theEntity.AcceptChanges();
							this.theEntity.MarkAsDeleted();
							break;
						}
				} 
			}
		}

		#endregion

		#region IncludeColumn

		/// <summary>
		/// With dirtyColumnsOnly, a column is included only if it appears in ModifiedColumns, and a
		/// null list excludes all columns; otherwise every column is included unless the entity is
		/// deleted. Example: with dirtyColumnsOnly set and ModifiedColumns holding ["Amount"],
		/// Amount is returned and BookingDate reads null; for a deleted entity without
		/// dirtyColumnsOnly, every column except the key reads null.
		/// </summary>
		protected bool IncludeColumn(String columnName)
		{
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
				}
			}
			else if (!this.theEntity.es.IsDeleted)
			{
				include = true;
			}

			return include;
		}

		#endregion
	}

	#endregion

	#region AccountTransactionCollectionProxyStub
   
	/// <summary>
	/// The intended use of this proxy is strictly for custom serialization needs only.
	/// For common operations such as Load(), Save(), Add(), Remove(), LoadFromSql() and
	/// LoadFromBusinessRule() please use the AccountTransactionCollection object in stead.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "AccountTransactionCollectionProxyStub")]
	public class AccountTransactionCollectionProxyStub
	{
		#region Constructors

		/// <summary>
		/// Leaves Collection empty, ready to be filled by deserialization.
		/// </summary>
		protected AccountTransactionCollectionProxyStub()
		{ }

		/// <summary>
		/// Both flags false: every non-deleted row is included, along with all of its columns.
		/// </summary>
		public AccountTransactionCollectionProxyStub(esEntityCollection<AccountTransaction> coll) : this(coll, false, false) { }

		public AccountTransactionCollectionProxyStub(esEntityCollection<AccountTransaction> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }

		/// <summary>
		/// Conversion uses GetCollection, so repeated conversions of one stub return the same
		/// cached collection.
		/// </summary>
		public static implicit operator AccountTransactionCollection(AccountTransactionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		#endregion	
		
		#region Entity Type accessor
		public System.Type GetEntityType()
		{
			return typeof(AccountTransaction);
		}

		#endregion
		#region Nested Collection

		/// <summary>
		/// The list of entity stubs that makes up the serialized content of this proxy.
		/// </summary>
		public List<AccountTransactionProxyStub> Collection = new List<AccountTransactionProxyStub>();

		#endregion
   
		/// <summary>
		/// Unchanged rows are kept only when dirtyRowsOnly is false, Added and Modified rows are
		/// always kept, and rows in any other state are skipped; deleted entities are then appended
		/// regardless of the flags. Example: three unchanged, one modified and one deleted row with
		/// dirtyRowsOnly true give two stubs.
		/// </summary>
		public AccountTransactionCollectionProxyStub(esEntityCollection<AccountTransaction> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (AccountTransaction entity in coll)
			{
				switch(entity.RowState)
				{
					case esDataRowState.Unchanged:
					{
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new AccountTransactionProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					}
					case esDataRowState.Added:
					case esDataRowState.Modified:
					{
						this.Collection.Add(new AccountTransactionProxyStub(entity, dirtyColumnsOnly));
						break;
					}
				}
			}

			// The deleted entities come from the collection's separate DeletedEntities list rather
			// than its main enumeration, and that list is checked for null before use.
			if (coll.es.DeletedEntities != null)
			{
				foreach (AccountTransaction entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new AccountTransactionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Cache for GetCollection; it is neither binary nor XML serialized.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		AccountTransactionCollection _coll;

		/// <summary>
		/// Builds the collection once by attaching each stub's entity in list order; stubs added to
		/// Collection after the first call do not appear in the cached result.
		/// </summary>
		public AccountTransactionCollection GetCollection()
		{
			if(_coll == null)
			{
				_coll = new AccountTransactionCollection();
				foreach (AccountTransactionProxyStub stub in this.Collection)
				{
					_coll.AttachEntity(stub.Entity);
				}
			}

			return _coll;
		}
	}
	#endregion
 }
