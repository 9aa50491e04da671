/*
 * Wraps a StandingOrder entity so that XmlSerializer can write it and read it back as a flat set
 * of nullable column properties, plus the row state, the modified-column names and the extra
 * columns. On the sending side a stub is built around an existing entity, and each column getter
 * asks IncludeColumn whether to emit its value. IncludeColumn decides from the entity's deleted
 * flag and, when dirtyColumnsOnly is set, from its ModifiedColumns list. On the receiving side the
 * parameterless constructor creates a fresh entity, and XmlSerializer passes each element through
 * the setters, which write straight into that entity. The public entity field and the protected
 * theEntity field must reference the same object, because column values go through Entity while
 * row state and filtering read theEntity.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Serializable wrapper that exposes one StandingOrder for XML transport. Each column getter
    /// returns null when IncludeColumn rejects it, so a null in the XML can mean either an unsent
    /// column or a real null value.
    /// </summary>
    [Serializable]
    [XmlType("StandingOrderProxyStub")]
    public class StandingOrderProxyStub
    {
        // ---------------- Inline EntityProxies -------------------

        [NonSerialized]
        [XmlIgnore]
        [System.CLSCompliant(false)]
        public StandingOrder entity;

        /// <summary>
        /// Points to the same object as entity. Row state and column filtering read this field, not
        /// the Entity property.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        [System.CLSCompliant(false)]
        protected EntitySpaces.Core.esEntity theEntity = null;

        /// <summary>
        /// When true, a column is written only if the entity lists it in ModifiedColumns, which
        /// keeps the XML down to the changed fields.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        protected bool dirtyColumnsOnly = false;

        /// <summary>
        /// The parameterless constructor lets XmlSerializer build an empty wrapper. It then fills
        /// the new entity through the property setters.
        /// </summary>
        public StandingOrderProxyStub()
        {
            // The chained assignment gives entity the new object and theEntity the same reference,
            // so both agree from the start. dirtyColumnsOnly keeps its false default here, so a
            // received stub that is serialized again writes every column of a non-deleted row.
            this.theEntity = this.entity = new StandingOrder();
        }

        /// <summary>
        /// Wraps an existing entity for sending in full mode. Every column is written except on a
        /// deleted row, where IncludeColumn returns false for all of them and only StandingOrderId
        /// carries a value.
        /// </summary>
        public StandingOrderProxyStub(StandingOrder obj)
        {
            // Only the reference is stored, so the setters write into the caller's own object and
            // any later change to obj is seen by the getters.
            this.theEntity = this.entity = obj;
        }
        /// <summary>
        /// Added and Modified rows are sent with only their changed columns when dirtyColumnsOnly
        /// is true. Unchanged rows have no modified columns, so every column getter returns null
        /// for them.
        /// </summary>
        public StandingOrderProxyStub(StandingOrder obj, bool dirtyColumnsOnly)
        {
            // Both fields get the same reference as in the other constructors, so IncludeColumn
            // and the column getters look at one object.
            this.theEntity = this.entity = obj;
            // Nothing in this class assigns the flag again, so the filtering mode chosen here
            // holds for as long as the stub is used.
            this.dirtyColumnsOnly = dirtyColumnsOnly;
        }
        /// <summary>
        /// Conversion to StandingOrder goes through Entity, so a stub with a null entity yields a
        /// fresh empty StandingOrder rather than null.
        /// </summary>
        public static implicit operator StandingOrder(StandingOrderProxyStub entity)
        {
            // Entity is read on the stub itself, so converting a null stub throws
            // NullReferenceException instead of yielding null.
            return (StandingOrder)entity.Entity;
        }

        /// <summary>
        /// Returns the static type without touching either entity field, so it works before any
        /// entity exists.
        /// </summary>
        public Type GetEntityType()
        {
            return typeof(StandingOrder);
        }


        // ---------------- Column Properties -------------------

        public System.Guid? StandingOrderId
        {
            // Unlike every other column, this property's name differs from the entity's column: it
            // reads and writes the entity's Id, and the original value is looked up under the name
            // "Id".
            get
            {
                // A deleted entity's current values are not read here, so the key comes from the
                // original column value. This lets the receiver still identify the deleted row.
                if (this.Entity.es.IsDeleted)
                    return (System.Guid?)this.Entity.GetOriginalColumnValue("Id");
                else
                    return this.Entity.Id;
            }
            // The key has no IncludeColumn check. It is always sent, so the receiver can match the
            // row even when only changed columns are sent.
            set
            {
                // The setter writes whatever key arrives, null included, with no IncludeColumn or
                // row-state check.
                this.Entity.Id = value;
            }
        }


        /// <summary>
        /// This and the following column properties share one pattern. The getter passes the
        /// column's name to IncludeColumn as a literal, and the literal must match the entity's
        /// column name exactly. List.Contains compares strings ordinally, so a difference in case
        /// alone excludes the column.
        /// </summary>
        public System.Boolean? Active
        {
            get
            {
                // Example: with dirtyColumnsOnly true and ModifiedColumns holding only "Amount",
                // this check fails, so Active reads as null while Amount further down returns its
                // stored value.
                if (IncludeColumn("Active"))
                    return this.Entity.Active;
                return null;
            }
            set
            {
                // The setter stores what it receives, null included, and ignores IncludeColumn and
                // dirtyColumnsOnly; filtering applies only on the reading side.
                this.Entity.Active = value;
            }
        }

        public System.DateTime? LastPer
        {
            get
            {
                if (IncludeColumn("LastPer"))
                    return this.Entity.LastPer;
                return null;
            }
            set
            {
                this.Entity.LastPer = value;
            }
        }

        public System.DateTime? NextPer
        {
            get
            {
                if (IncludeColumn("NextPer"))
                    return this.Entity.NextPer;
                return null;
            }
            set
            {
                this.Entity.NextPer = value;
            }
        }

        /// <summary>
        /// For string columns, a filtered-out column and a null value both read as null, while an
        /// empty string passes through as an empty string.
        /// </summary>
        public System.String Period
        {
            get
            {
                if (IncludeColumn("Period"))
                    return this.Entity.Period;
                return null;
            }
            set
            {
                this.Entity.Period = value;
            }
        }
        public System.String Ultimo
        {
            get
            {
                if (IncludeColumn("Ultimo"))
                    return this.Entity.Ultimo;
                return null;
            }
            set
            {
                this.Entity.Ultimo = value;
            }
        }

        public System.DateTime? FirstTime
        {
            get
            {
                if (IncludeColumn("FirstTime"))
                    return this.Entity.FirstTime;
                return null;
            }
            set
            {
                this.Entity.FirstTime = value;
            }
        }

        public System.DateTime? LastTime
        {
            get
            {
                if (IncludeColumn("LastTime"))
                    return this.Entity.LastTime;
                return null;
            }
            set
            {
                this.Entity.LastTime = value;
            }
        }

        /// <summary>
        /// Although it is a Guid like the key, this column is filtered like every other one. On a
        /// deleted row it is therefore sent only in dirty-only mode, and only when it is listed as
        /// modified, and then from the current value rather than the original.
        /// </summary>
        public System.Guid? AccountId
        {
            get
            {
                if (IncludeColumn("AccountId"))
                    return this.Entity.AccountId;
                return null;
            }
            set
            {
                this.Entity.AccountId = value;
            }
        }

        /// <summary>
        /// The short value passes through unconverted in both directions; only the nullable Int16
        /// type limits its range.
        /// </summary>
        public System.Int16? StandingOrderType
        {
            get
            {
                if (IncludeColumn("StandingOrderType"))
                    return this.Entity.StandingOrderType;
                return null;
            }
            set
            {
                this.Entity.StandingOrderType = value;
            }
        }

        /// <summary>
        /// The decimal is copied as it is in both directions, with no rounding or scaling in the
        /// stub.
        /// </summary>
        public System.Decimal? Amount
        {
            get
            {
                if (IncludeColumn("Amount"))
                    return this.Entity.Amount;
                return null;
            }
            set
            {
                this.Entity.Amount = value;
            }
        }

        public System.String BenAccount
        {
            get
            {
                if (IncludeColumn("BenAccount"))
                    return this.Entity.BenAccount;
                return null;
            }
            set
            {
                this.Entity.BenAccount = value;
            }
        }

        public System.String BenAddr1
        {
            get
            {
                if (IncludeColumn("BenAddr1"))
                    return this.Entity.BenAddr1;
                return null;
            }
            set
            {
                this.Entity.BenAddr1 = value;
            }
        }

        public System.String BenAddr2
        {
            get
            {
                if (IncludeColumn("BenAddr2"))
                    return this.Entity.BenAddr2;
                return null;
            }
            set
            {
                this.Entity.BenAddr2 = value;
            }
        }

        public System.String BenAddr3
        {
            get
            {
                if (IncludeColumn("BenAddr3"))
                    return this.Entity.BenAddr3;
                return null;
            }
            set
            {
                this.Entity.BenAddr3 = value;
            }
        }

        public System.String BenAddr4
        {
            get
            {
                if (IncludeColumn("BenAddr4"))
                    return this.Entity.BenAddr4;
                return null;
            }
            set
            {
                this.Entity.BenAddr4 = value;
            }
        }

        public System.String BankAccount
        {
            get
            {
                if (IncludeColumn("BankAccount"))
                    return this.Entity.BankAccount;
                return null;
            }
            set
            {
                this.Entity.BankAccount = value;
            }
        }

        public System.String BankBIC
        {
            get
            {
                if (IncludeColumn("BankBIC"))
                    return this.Entity.BankBIC;
                return null;
            }
            set
            {
                this.Entity.BankBIC = value;
            }
        }

        public System.Int32? BankBC
        {
            get
            {
                if (IncludeColumn("BankBC"))
                    return this.Entity.BankBC;
                return null;
            }
            set
            {
                this.Entity.BankBC = value;
            }
        }

        public System.String BankAddr1
        {
            get
            {
                if (IncludeColumn("BankAddr1"))
                    return this.Entity.BankAddr1;
                return null;
            }
            set
            {
                this.Entity.BankAddr1 = value;
            }
        }

        public System.String BankAddr2
        {
            get
            {
                if (IncludeColumn("BankAddr2"))
                    return this.Entity.BankAddr2;
                return null;
            }
            set
            {
                this.Entity.BankAddr2 = value;
            }
        }

        public System.String BankAddr3
        {
            get
            {
                if (IncludeColumn("BankAddr3"))
                    return this.Entity.BankAddr3;
                return null;
            }
            set
            {
                this.Entity.BankAddr3 = value;
            }
        }

        public System.String BankAddr4
        {
            get
            {
                if (IncludeColumn("BankAddr4"))
                    return this.Entity.BankAddr4;
                return null;
            }
            set
            {
                this.Entity.BankAddr4 = value;
            }
        }

        public System.String BankInstruction
        {
            get
            {
                if (IncludeColumn("BankInstruction"))
                    return this.Entity.BankInstruction;
                return null;
            }
            set
            {
                this.Entity.BankInstruction = value;
            }
        }

        public System.String Bookingtext
        {
            get
            {
                if (IncludeColumn("Bookingtext"))
                    return this.Entity.Bookingtext;
                return null;
            }
            set
            {
                this.Entity.Bookingtext = value;
            }
        }

        public System.String ComReference
        {
            get
            {
                if (IncludeColumn("ComReference"))
                    return this.Entity.ComReference;
                return null;
            }
            set
            {
                this.Entity.ComReference = value;
            }
        }

        public System.String Message
        {
            get
            {
                if (IncludeColumn("Message"))
                    return this.Entity.Message;
                return null;
            }
            set
            {
                this.Entity.Message = value;
            }
        }

        public System.Boolean? Abroad
        {
            get
            {
                if (IncludeColumn("Abroad"))
                    return this.Entity.Abroad;
                return null;
            }
            set
            {
                this.Entity.Abroad = value;
            }
        }

        public System.String Currency
        {
            get
            {
                if (IncludeColumn("Currency"))
                    return this.Entity.Currency;
                return null;
            }
            set
            {
                this.Entity.Currency = value;
            }
        }

        public System.String Country
        {
            get
            {
                if (IncludeColumn("Country"))
                    return this.Entity.Country;
                return null;
            }
            set
            {
                this.Entity.Country = value;
            }
        }

        public System.Int32? Flag
        {
            get
            {
                if (IncludeColumn("Flag"))
                    return this.Entity.Flag;
                return null;
            }
            set
            {
                this.Entity.Flag = value;
            }
        }

        public System.Int32? MandatorId
        {
            get
            {
                if (IncludeColumn("MandatorId"))
                    return this.Entity.MandatorId;
                return null;
            }
            set
            {
                this.Entity.MandatorId = value;
            }
        }

        /// <summary>
        /// The AddressType enum travels as its integer value.
        /// </summary>
        public System.Int32? BenAddressType
        {
            // The cast yields the enum's underlying number, so the XML carries that number rather
            // than the member name.
            get
            {
                if (IncludeColumn("BenAddressType"))
                    return (int)this.Entity.BenAddressType;
                return null;
            }
            // Any non-null integer is accepted, because a C# cast to an enum does not check that a
            // named member exists; a number with no matching member is stored as that raw value.
            set
            {
                // A null value, sent when the column is left out, keeps the entity's address type.
                if (value.HasValue)
                    this.Entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
            }
        }

        /// <summary>
        /// Works like BenAddressType for the bank side: an integer in the XML, the enum type on the
        /// entity, and null leaving the stored value as it is.
        /// </summary>
        public System.Int32? BankAddressType
        {
            get
            {
                if (IncludeColumn("BankAddressType"))
                    return (int)this.Entity.BankAddressType;
                return null;
            }
            set
            {
                if (value.HasValue)
                    this.Entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
            }
        }

        public System.String BenName
        {
            get
            {
                if (IncludeColumn("BenName"))
                    return this.Entity.BenName;
                return null;
            }
            set
            {
                this.Entity.BenName = value;
            }
        }

        public System.String BenStrtNm
        {
            get
            {
                if (IncludeColumn("BenStrtNm"))
                    return this.Entity.BenStrtNm;
                return null;
            }
            set
            {
                this.Entity.BenStrtNm = value;
            }
        }

        public System.String BenBldgNb
        {
            get
            {
                if (IncludeColumn("BenBldgNb"))
                    return this.Entity.BenBldgNb;
                return null;
            }
            set
            {
                this.Entity.BenBldgNb = value;
            }
        }

        public System.String BenPstCd
        {
            get
            {
                if (IncludeColumn("BenPstCd"))
                    return this.Entity.BenPstCd;
                return null;
            }
            set
            {
                this.Entity.BenPstCd = value;
            }
        }

        public System.String BenTwnNm
        {
            get
            {
                if (IncludeColumn("BenTwnNm"))
                    return this.Entity.BenTwnNm;
                return null;
            }
            set
            {
                this.Entity.BenTwnNm = value;
            }
        }

        public System.String BenAdrLine1
        {
            get
            {
                if (IncludeColumn("BenAdrLine1"))
                    return this.Entity.BenAdrLine1;
                return null;
            }
            set
            {
                this.Entity.BenAdrLine1 = value;
            }
        }

        public System.String BenAdrLine2
        {
            get
            {
                if (IncludeColumn("BenAdrLine2"))
                    return this.Entity.BenAdrLine2;
                return null;
            }
            set
            {
                this.Entity.BenAdrLine2 = value;
            }
        }

        public System.String BenCtry
        {
            get
            {
                if (IncludeColumn("BenCtry"))
                    return this.Entity.BenCtry;
                return null;
            }
            set
            {
                this.Entity.BenCtry = value;
            }
        }

        public System.String BankName
        {
            get
            {
                if (IncludeColumn("BankName"))
                    return this.Entity.BankName;
                return null;
            }
            set
            {
                this.Entity.BankName = value;
            }
        }

        public System.String BankStrtNm
        {
            get
            {
                if (IncludeColumn("BankStrtNm"))
                    return this.Entity.BankStrtNm;
                return null;
            }
            set
            {
                this.Entity.BankStrtNm = value;
            }
        }

        public System.String BankBldgNb
        {
            get
            {
                if (IncludeColumn("BankBldgNb"))
                    return this.Entity.BankBldgNb;
                return null;
            }
            set
            {
                this.Entity.BankBldgNb = value;
            }
        }

        public System.String BankPstCd
        {
            get
            {
                if (IncludeColumn("BankPstCd"))
                    return this.Entity.BankPstCd;
                return null;
            }
            set
            {
                this.Entity.BankPstCd = value;
            }
        }

        public System.String BankTwnNm
        {
            get
            {
                if (IncludeColumn("BankTwnNm"))
                    return this.Entity.BankTwnNm;
                return null;
            }
            set
            {
                this.Entity.BankTwnNm = value;
            }
        }

        public System.String BankAdrLine1
        {
            get
            {
                if (IncludeColumn("BankAdrLine1"))
                    return this.Entity.BankAdrLine1;
                return null;
            }
            set
            {
                this.Entity.BankAdrLine1 = value;
            }
        }

        public System.String BankAdrLine2
        {
            get
            {
                if (IncludeColumn("BankAdrLine2"))
                    return this.Entity.BankAdrLine2;
                return null;
            }
            set
            {
                this.Entity.BankAdrLine2 = value;
            }
        }

        public System.String BankCtry
        {
            get
            {
                if (IncludeColumn("BankCtry"))
                    return this.Entity.BankCtry;
                return null;
            }
            set
            {
                this.Entity.BankCtry = value;
            }
        }

        public System.Boolean? UpdateFibu
        {
            get
            {
                if (IncludeColumn("UpdateFibu"))
                    return this.Entity.UpdateFibu;
                return null;
            }
            set
            {
                this.Entity.UpdateFibu = value;
            }
        }

        public System.String FibuData
        {
            get
            {
                if (IncludeColumn("FibuData"))
                    return this.Entity.FibuData;
                return null;
            }
            set
            {
                this.Entity.FibuData = value;
            }
        }

        public System.String QRCode
        {
            get
            {
                if (IncludeColumn("QRCode"))
                    return this.Entity.QRCode;
                return null;
            }
            set
            {
                this.Entity.QRCode = value;
            }
        }


        /// <summary>
        /// This is serialized as the row state name, for example "Modified". Setting it on receipt
        /// re-applies that state to the entity.
        /// </summary>
        public string esRowState
        {
            get
            {
                // Reads through TheRowState, which uses theEntity, so the state reported belongs
                // to the object the stub wraps or was last given through Entity.
                return TheRowState;
            }
            set
            {
                // Case matters in the switch behind this setter, so a value such as "modified" in
                // lower case matches no branch and leaves the entity as it was.
                TheRowState = value;
            }
        }

        /// <summary>
        /// The setter appends to the entity's existing list instead of replacing it.
        /// </summary>
        public List<string> ModifiedColumns
        {
            get
            {
                // IncludeColumn checks es.ModifiedColumns on theEntity, which is the same object,
                // so in dirty-only mode these names decide which columns are written.
                return this.Entity.es.ModifiedColumns;
            }
            set
            {
                // Because the values are appended, setting ["Amount"] twice lists "Amount" twice.
                // A null argument makes AddRange throw ArgumentNullException.
                this.Entity.es.ModifiedColumns.AddRange(value);
            }
        }

        /// <summary>
        /// A Dictionary cannot be serialized by XmlSerializer, so this property is ignored. The
        /// extra columns travel through _x_ExtraColumns instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, object> esExtraColumns
        {
            get
            {
                return Entity.GetExtraColumns();
            }
            set
            {
                // Hands the whole dictionary to SetExtraColumns, the same call that the
                // _x_ExtraColumns setter ends with.
                Entity.SetExtraColumns(value);
            }
        }

        /// <summary>
        /// The extra columns are flattened into a DictionaryEntry array because XmlSerializer can
        /// handle arrays but not dictionaries.
        /// </summary>
        [System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
        [System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get
            {
                Dictionary<string, object> cols = Entity.GetExtraColumns();
                // The array is sized to the dictionary's count up front, and n walks it in
                // enumeration order. With two extra columns, say A then B, n takes the values 0
                // and 1 and the returned array has length 2.
                DictionaryEntry[] arr = new DictionaryEntry[cols.Count];

                int n = 0;
                DictionaryEntry d;
                foreach (KeyValuePair<string, object> col in cols)
                {
                    // DictionaryEntry is a struct, so each instance is filled in and then copied
                    // into its slot of the array.
                    d = new DictionaryEntry();
                    d.Key = col.Key;
                    d.Value = col.Value;
                    arr[n] = d;
                    n++;
                }
                return arr;
            }
            set
            {
                // Each value is stored as it was read. A duplicate key makes Add throw
                // ArgumentException.
                Dictionary<string, object> cols = new Dictionary<string, object>();
                for (int n = 0; n < value.Length; n++)
                {
                    // The key is cast to string, so a key that arrives as another type throws
                    // InvalidCastException, and a null key makes Add throw ArgumentNullException.
                    cols.Add((string)(value[n].Key), (value[n].Value));
                }
                // The dictionary is built completely before this call, so a bad entry throws
                // before SetExtraColumns runs and the entity's previous extra columns stay in
                // place.
                Entity.SetExtraColumns(cols);
            }
        }

        [XmlIgnore]
        public StandingOrder Entity
        {
            get
            {
                // Lazily creates an entity so that the getters never dereference null. theEntity
                // is kept pointing at the same object.
                if (this.entity == null)
                    this.theEntity = this.entity = new StandingOrder();
                return this.entity;
            }
            // Both fields are replaced, so row state and column filtering use the new entity.
            set
            {						 
                this.theEntity = this.entity = value;		
            }
        }


        // ---------------- Implementation -------------------
        protected string TheRowState
        {
            get
            {
                // Returns the enum member's name, for example "Deleted", which is the same
                // spelling the setter's switch expects to receive.
                return this.theEntity.es.RowState.ToString();
            }
            // Every branch first calls AcceptChanges so that the state is set explicitly from a
            // clean base. Deleted must mark an unchanged row as deleted. Any other string leaves
            // the entity untouched.
            set
            {
                // The order of XML elements matters here. If esRowState is read before the column
                // setters, those setters may change the state again afterwards.
                switch (value)
                {
                    // Unchanged only resets the entity and assigns no RowState afterwards, so the
                    // entity is left in whatever state AcceptChanges produces.
                    case "Unchanged": this.theEntity.AcceptChanges(); break;
                    // Added is assigned directly after the reset and does not depend on any column
                    // having been changed.
                    case "Added": this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added; break;
                    case "Modified":
                        // The list is copied before AcceptChanges and appended again afterwards.
                        // Example: if ModifiedColumns holds "Amount" and "Period" when "Modified"
                        // arrives, both are copied here, the entity is reset and marked Modified,
                        // and both names are added back, so IncludeColumn still finds them.
                        List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
                        this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
                        this.theEntity.es.ModifiedColumns.AddRange(modified);
                        break;
                    // MarkAsDeleted is called on an entity that AcceptChanges has just reset, and
                    // from then on the StandingOrderId getter reads the key from the original
                    // column value.
                    case "Deleted": this.theEntity.AcceptChanges(); this.theEntity.MarkAsDeleted(); break;
                }
            }
        }

        /// <summary>
        /// When dirtyColumnsOnly is true, a column is included only if it has been modified.
        /// Otherwise every column is included except on a deleted row, where only the key is sent.
        /// </summary>
        protected bool IncludeColumn(string columnName)
        {
            // Starts as false, so any case that matches neither branch below leaves the column
            // out.
            bool include = false;

            if (this.dirtyColumnsOnly)
            {
                // The null check makes dirty-only mode treat a missing list as having no modified
                // columns, so every filtered getter returns null and only the key is written.
                if (this.theEntity.es.ModifiedColumns != null &&
                    this.theEntity.es.ModifiedColumns.Contains(columnName))
                {
                    // In dirty-only mode the deleted flag is not checked, so a deleted row's
                    // listed columns are still written.
                    include = true;
                }
            }
            else if (!this.theEntity.es.IsDeleted)
            {
                // Reached only when dirtyColumnsOnly is false and the row is not deleted. Example:
                // for an Unchanged or Added row in full mode, every column passes and the getters
                // return the entity's current values.
                include = true;
            }

            return include;
        }
    }
}
