/*
 * Carries Account entities through XML serialization along with their row state, modified column
 * names and extra columns. AccountProxyStub exposes each column as a property. Its getters pass
 * through IncludeColumn, which can leave a column out as null, and its setters write straight into
 * the wrapped entity. On the receiving side, setting esRowState replays the sender's row state
 * onto the rebuilt entity through TheRowState. AccountCollectionProxyStub chooses which entities
 * of a collection to wrap based on row state, adds the deleted ones, and rebuilds a cached
 * AccountCollection from its stubs on request.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using EntitySpaces.Interfaces;
    using EntitySpaces.Core;
    using EntitySpaces.DynamicQuery;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    [Serializable]
    [XmlType(TypeName = "AccountProxyStub")]
    public class AccountProxyStub
    {
        #region Constructors

        /// <summary>
        /// XmlSerializer needs a parameterless constructor, and the fresh Account it creates gives
        /// the property setters a target while the XML is read.
        /// </summary>
        public AccountProxyStub()
        {
            this.theEntity = this.entity = new Account();
        }

        public AccountProxyStub(Account obj)
        {
            this.theEntity = this.entity = obj;
        }

        /// <summary>
        /// With dirtyColumnsOnly true, only columns named in the entity's ModifiedColumns are read
        /// out, and every other column getter returns null.
        /// </summary>
        public AccountProxyStub(Account obj, bool dirtyColumnsOnly)
        {
            this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
        }

        #endregion

        #region Static Implicit Cast Overloads

        /// <summary>
        /// Goes through Entity, so a stub whose entity field is null yields a new empty Account
        /// rather than null, while a null stub throws NullReferenceException.
        /// </summary>
        public static implicit operator Account(AccountProxyStub entity)
        {
            return entity.Entity;
        }

        #endregion

        #region PublicMethods

        public Type GetEntityType()
        {
            return typeof(Account);
        }

        #endregion

        #region Intrinsic

        /// <summary>
        /// The key skips IncludeColumn, so it is sent even in dirty-columns mode and for deleted
        /// rows, where it reads the column's original value through GetOriginalColumnValue.
        /// </summary>
        public System.Guid? AccountId
        {
            get
            {
                if (this.Entity.es.IsDeleted)
                    return (System.Guid?)this.Entity.GetOriginalColumnValue("AccountId");

                return this.Entity.AccountId;
            }

            set { this.Entity.AccountId = value; }
        }
        
        /// <summary>
        /// Each column getter returns null when IncludeColumn leaves the column out, so a receiver
        /// cannot tell an excluded column from a real null. For example, with dirty columns on and
        /// ModifiedColumns = ["Number"], Number returns the entity's value and QRIban returns null.
        /// </summary>
        public System.String Number
        {
            get
            {
                if (this.IncludeColumn("Number"))
                    return this.Entity.Number;

                return null;
            }

            set { this.Entity.Number = value; }
        }
        
        public System.String QRIban
        {
            get
            {
                if (this.IncludeColumn("QRIban"))
                    return this.Entity.QRIban;

                return null;
            }

            set { this.Entity.QRIban = value; }
        }
        
        public System.String PropNumber
        {
            get
            {
                if (this.IncludeColumn("PropNumber"))
                    return this.Entity.PropNumber;

                return null;
            }

            set { this.Entity.PropNumber = value; }
        }
        
        /// <summary>
        /// The column name checked here is "BC", not the property name, so in dirty-columns mode
        /// ModifiedColumns must hold "BC" for this value to be sent.
        /// </summary>
        public System.String Bc
        {
            get
            {
                if (this.IncludeColumn("BC"))
                    return this.Entity.Bc;

                return null;
            }

            set { this.Entity.Bc = value; }
        }
        
        public System.Int32? Type
        {
            get
            {
                if (this.IncludeColumn("Type"))
                    return this.Entity.Type;

                return null;
            }

            set { this.Entity.Type = value; }
        }
        
        public System.String Description
        {
            get
            {
                if (this.IncludeColumn("Description"))
                    return this.Entity.Description;

                return null;
            }

            set { this.Entity.Description = value; }
        }
        
        public System.String HolderAddr1
        {
            get
            {
                if (this.IncludeColumn("HolderAddr1"))
                    return this.Entity.HolderAddr1;

                return null;
            }

            set { this.Entity.HolderAddr1 = value; }
        }
        
        public System.String HolderAddr2
        {
            get
            {
                if (this.IncludeColumn("HolderAddr2"))
                    return this.Entity.HolderAddr2;

                return null;
            }

            set { this.Entity.HolderAddr2 = value; }
        }
        
        public System.String HolderAddr3
        {
            get
            {
                if (this.IncludeColumn("HolderAddr3"))
                    return this.Entity.HolderAddr3;

                return null;
            }

            set { this.Entity.HolderAddr3 = value; }
        }
        
        public System.String HolderAddr4
        {
            get
            {
                if (this.IncludeColumn("HolderAddr4"))
                    return this.Entity.HolderAddr4;

                return null;
            }

            set { this.Entity.HolderAddr4 = value; }
        }
        
        public System.String Currency
        {
            get
            {
                if (this.IncludeColumn("Currency"))
                    return this.Entity.Currency;

                return null;
            }

            set { this.Entity.Currency = value; }
        }
        
        public System.Double? Balance
        {
            get
            {
                if (this.IncludeColumn("Balance"))
                    return this.Entity.Balance;

                return null;
            }

            set { this.Entity.Balance = value; }
        }
        
        public System.DateTime? LastUpdate
        {
            get
            {
                if (this.IncludeColumn("LastUpdate"))
                    return this.Entity.LastUpdate;

                return null;
            }

            set { this.Entity.LastUpdate = value; }
        }
        
        public System.String ESRInfo
        {
            get
            {
                if (this.IncludeColumn("ESRInfo"))
                    return this.Entity.ESRInfo;

                return null;
            }

            set { this.Entity.ESRInfo = value; }
        }
        
        public System.String FibuAccountNo
        {
            get
            {
                if (this.IncludeColumn("FibuAccountNo"))
                    return this.Entity.FibuAccountNo;

                return null;
            }

            set { this.Entity.FibuAccountNo = value; }
        }
        
        public System.String HashValue
        {
            get
            {
                if (this.IncludeColumn("HashValue"))
                    return this.Entity.HashValue;

                return null;
            }

            set { this.Entity.HashValue = value; }
        }
        
        public System.String HolderName
        {
            get
            {
                if (this.IncludeColumn("HolderName"))
                    return this.Entity.HolderName;

                return null;
            }

            set { this.Entity.HolderName = value; }
        }
        
        public System.String HolderStrtNm
        {
            get
            {
                if (this.IncludeColumn("HolderStrtNm"))
                    return this.Entity.HolderStrtNm;

                return null;
            }

            set { this.Entity.HolderStrtNm = value; }
        }
        
        public System.String HolderBldgNb
        {
            get
            {
                if (this.IncludeColumn("HolderBldgNb"))
                    return this.Entity.HolderBldgNb;

                return null;
            }

            set { this.Entity.HolderBldgNb = value; }
        }
        
        public System.String HolderPstCd
        {
            get
            {
                if (this.IncludeColumn("HolderPstCd"))
                    return this.Entity.HolderPstCd;

                return null;
            }

            set { this.Entity.HolderPstCd = value; }
        }
        
        public System.String HolderTwnNm
        {
            get
            {
                if (this.IncludeColumn("HolderTwnNm"))
                    return this.Entity.HolderTwnNm;

                return null;
            }

            set { this.Entity.HolderTwnNm = value; }
        }
        
        public System.String HolderAdrLine1
        {
            get
            {
                if (this.IncludeColumn("HolderAdrLine1"))
                    return this.Entity.HolderAdrLine1;

                return null;
            }

            set { this.Entity.HolderAdrLine1 = value; }
        }
        
        public System.String HolderAdrLine2
        {
            get
            {
                if (this.IncludeColumn("HolderAdrLine2"))
                    return this.Entity.HolderAdrLine2;

                return null;
            }

            set { this.Entity.HolderAdrLine2 = value; }
        }
        
        public System.String HolderCtry
        {
            get
            {
                if (this.IncludeColumn("HolderCtry"))
                    return this.Entity.HolderCtry;

                return null;
            }

            set { this.Entity.HolderCtry = value; }
        }
        
        public System.Int32? HolderAddressType
        {
            // The entity holds an AddressType enum, which is cast to its int value so the stub
            // carries a plain number.
            get
            {
                if (this.IncludeColumn("HolderAddressType"))
                    return (int?)this.Entity.HolderAddressType;

                return null;
            }

            // A null value, sent when the column is left out, keeps the entity's address type.
            set { if (value.HasValue) this.Entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value; }
        }

        #endregion

        #region IProxyStubTrackingProperties

        /// <summary>
        /// Required to explicitly track modifications over Xml web services.
        /// </summary>
        public string esRowState
        {
            // The setter runs TheRowState at once and changes the entity's state. The getter gives
            // the enum name, which matches the setter's cases so the state round-trips.
            set { this.TheRowState = value; }
            get { return this.TheRowState; }
        }

        public List<string> ModifiedColumns
        {
            // AddRange appends to the entity's live list rather than replacing it, so names
            // already there stay, and a name sent twice is listed twice.
            set { this.Entity.es.ModifiedColumns.AddRange(value); }
            get { return this.Entity.es.ModifiedColumns; }
        }

        [XmlIgnore]
        public Dictionary<string, object> esExtraColumns
        {
            get { return this.Entity.GetExtraColumns(); }
            set { this.Entity.SetExtraColumns(value); }
        }

        /// <summary>
        /// XmlSerializer doesn't handle IDictionary well. This
        /// property converts IDictionary to an array of DictionaryEntry.
        /// </summary>
        [XmlArray("_x_ExtraColumns")]
        [XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                // Flattens the extra columns in dictionary enumeration order, so an empty
                // dictionary gives an empty array.
                Dictionary<string, object> dict = this.Entity.GetExtraColumns();
                DictionaryEntry[] entries = new DictionaryEntry[dict.Count];

                int ctr = 0;
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    DictionaryEntry entry = new DictionaryEntry();
                    entry.Key = kvp.Key;
                    entry.Value = kvp.Value;
                    entries[ctr] = entry;
                    ctr++;
                }

                return entries;
            }

            set
            {
                // A fresh dictionary is built, so SetExtraColumns replaces the entity's extra
                // columns as a whole instead of merging with them.
                Dictionary<string, object> dict = new Dictionary<string, object>();

                // Each value is stored as it was read. A duplicate key throws ArgumentException from
                // Dictionary.Add.
                for (int i = 0; i < value.Length; i++)
                {
                    dict.Add((string)value[i].Key, value[i].Value);
                }

                this.Entity.SetExtraColumns(dict);
            }
        }
        #endregion

        /// <summary>
        /// Both entity and theEntity point at the same object, and every assignment in this class
        /// sets both. Writing to this public field directly leaves theEntity on the old object, so
        /// TheRowState and IncludeColumn would act on that object.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        [CLSCompliant(false)]
        public Account entity;

        /// <summary>
        /// Not serialized, so a deserialized stub always has false here, and IncludeColumn falls
        /// back to the deleted-row check.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        protected bool dirtyColumnsOnly = false;

        /// <summary>
        /// The same object as entity, typed as esEntity, and used by the row-state and
        /// column-filter logic.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        [CLSCompliant(false)]
        protected esEntity theEntity = null;

        [XmlIgnore]
        public Account Entity
        {
            get
            {
                // Creates an entity on demand, so Entity never returns null even after the public
                // field was set to null.
                if (this.entity == null)
                    this.theEntity = this.entity = new Account();

                return this.entity;
            }
            set
            {
                // Both fields are replaced, so row state and column filtering use the new entity.
                this.theEntity = this.entity = value;
            }
        }

        protected string TheRowState
        {
            set
            {
                // Each known state first calls AcceptChanges and then sets the wanted state. The
                // final state therefore comes from the string and not from the column setters that
                // ran before it. Any other string leaves the entity unchanged.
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
                            this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
                            break;
                        }
                    case "Modified":
                        {
                            // The names are copied before AcceptChanges and added back after it,
                            // so columns marked by earlier setters stay listed on the modified
                            // entity.
                            List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
                            this.theEntity.AcceptChanges();
                            this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
                            this.theEntity.es.ModifiedColumns.AddRange(modified);
                            break;
                        }
                    case "Deleted":
                        {
                            // After MarkAsDeleted the entity reports IsDeleted, so AccountId falls
                            // back to its original value and, outside dirty-columns mode, every
                            // other column reads as null.
                            this.theEntity.AcceptChanges();
                            this.theEntity.MarkAsDeleted();
                            break;
                        }
                    default:
                        break;
                }
            }
            get { return this.theEntity.es.RowState.ToString(); }
        }

        /// <summary>
        /// In dirty-columns mode, a column is included only if ModifiedColumns is non-null and
        /// contains the exact, case-sensitive name, even for a deleted row. Otherwise every column
        /// is included unless the row is deleted.
        /// </summary>
        protected bool IncludeColumn(string columnName)
        {
            bool include = false;

            if (this.dirtyColumnsOnly)
            {
                if (this.theEntity.es.ModifiedColumns != null)
                {
                    if (this.theEntity.es.ModifiedColumns.Contains(columnName))
                        include = true;
                }
            }
            else if (!this.theEntity.es.IsDeleted)
            {
                include = true;
            }

            return include;
        }
    }

    [Serializable]
    [XmlType(TypeName = "AccountCollectionProxyStub")]
    public class AccountCollectionProxyStub
    {
        protected AccountCollectionProxyStub()
        {
        }

        public AccountCollectionProxyStub(esEntityCollection<Account> coll)
            : this(coll, false, false)
        {
        }

        public AccountCollectionProxyStub(esEntityCollection<Account> coll, bool dirtyRowsOnly)
            : this(coll, dirtyRowsOnly, false)
        {
        }
        
        /// <summary>
        /// Goes through GetCollection, so repeated casts return the same cached collection.
        /// </summary>
        public static implicit operator AccountCollection(AccountCollectionProxyStub proxyStubCollection)
        {
            return proxyStubCollection.GetCollection();
        }

        public Type GetEntityType()
        {
            return typeof(Account);
        }
        
        /// <summary>
        /// Unchanged rows are wrapped only when dirtyRowsOnly is false, and Added and Modified rows
        /// are always wrapped. Rows in other states are skipped in this loop, and deleted ones are
        /// added from DeletedEntities afterwards. For example, 3 unchanged, 1 modified and 1
        /// deleted with dirtyRowsOnly true give 2 stubs.
        /// </summary>
        public AccountCollectionProxyStub(esEntityCollection<Account> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
        {
            foreach (Account entity in coll)
            {
                switch (entity.RowState)
                {
                    case esDataRowState.Unchanged:
                        {
                            if (!dirtyRowsOnly)
                            {
                                this.Collection.Add(new AccountProxyStub(entity, dirtyColumnsOnly)); 
                            }

                            break;
                        }
                    case esDataRowState.Added:
                    case esDataRowState.Modified:
                        this.Collection.Add(new AccountProxyStub(entity, dirtyColumnsOnly));
                        break;
                }
            }
            
            if (coll.es.DeletedEntities != null)
            {
                foreach (Account entity in coll.es.DeletedEntities)
                {
                    this.Collection.Add(new AccountProxyStub(entity, dirtyColumnsOnly));
                }
            }
        }

        public AccountCollection GetCollection()
        {

            // The collection is built only once, so stubs added to Collection after the first call
            // are not in the returned collection.
            if (this._coll == null)
            {
                this._coll = new AccountCollection();
                
                foreach (AccountProxyStub p in this.Collection)
                {
                    this._coll.AttachEntity(p.Entity); 
                }
            }

            return this._coll;
        }

        /// <summary>
        /// This list is what gets serialized. The constructor fills it on the sending side, and
        /// XmlSerializer fills it on the receiving side.
        /// </summary>
        public List<AccountProxyStub> Collection = new List<AccountProxyStub>();
        
        /// <summary>
        /// Not serialized, so a deserialized stub rebuilds the collection on its first
        /// GetCollection call.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private AccountCollection _coll;
    }
}
