/*
 * Declares the Account columns for EntitySpaces dynamic queries, taking its metadata from
 * AccountMetadata. Each property builds a new esQueryItem that binds this query to one column name
 * and an esSystemType, and callers combine these items into query conditions and selections. The
 * class is abstract, so it is used through a derived query type. The column names used here match
 * those the proxy stub checks, including "BC" for Bc.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.ComponentModel;
    using EntitySpaces.Interfaces;
    using EntitySpaces.Core;
    using EntitySpaces.DynamicQuery;

    /// <summary>
    /// Serializable, so a built query object can be serialized along with its base class state.
    /// </summary>
    [Serializable]
    public abstract class esAccountQuery : esDynamicQuery
    {
        /// <summary>
        /// Returns AccountMetadata.Meta() on every read, so the query always describes its columns
        /// from the same Account metadata.
        /// </summary>
        override protected EntitySpaces.Interfaces.IMetadata Meta
        {
            get { return AccountMetadata.Meta(); }
        }

        #region QueryItem

        /// <summary>
        /// Every read creates a new item, so two reads give two distinct objects tied to the same
        /// query and column. The string is the database column name, and the esSystemType tells the
        /// query what kind of value the column holds, here a Guid.
        /// </summary>
        public EntitySpaces.DynamicQuery.esQueryItem AccountId
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "AccountId", EntitySpaces.DynamicQuery.esSystemType.Guid);
            }
        }

        /// <summary>
        /// String columns all follow the same pattern, naming the column exactly as the entity
        /// property does.
        /// </summary>
        public EntitySpaces.DynamicQuery.esQueryItem Number
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "Number", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem QRIban
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "QRIban", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem PropNumber
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "PropNumber", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        /// <summary>
        /// The column name is "BC", not the property name "Bc", so conditions built from this item
        /// refer to "BC".
        /// </summary>
        public EntitySpaces.DynamicQuery.esQueryItem Bc
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "BC", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        /// <summary>
        /// Typed as Int32, the same type the proxy stub exposes for this column.
        /// </summary>
        public EntitySpaces.DynamicQuery.esQueryItem Type
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "Type", EntitySpaces.DynamicQuery.esSystemType.Int32);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem Description
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "Description", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderAddr1
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr1", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderAddr2
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr2", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderAddr3
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr3", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderAddr4
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddr4", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem Currency
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "Currency", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        /// <summary>
        /// Double, matching the nullable double the proxy stub exposes for Balance.
        /// </summary>
        public EntitySpaces.DynamicQuery.esQueryItem Balance
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "Balance", EntitySpaces.DynamicQuery.esSystemType.Double);
            }
        }

        /// <summary>
        /// DateTime, matching the nullable DateTime the stub carries for LastUpdate.
        /// </summary>
        public EntitySpaces.DynamicQuery.esQueryItem LastUpdate
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "LastUpdate", EntitySpaces.DynamicQuery.esSystemType.DateTime);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem ESRInfo
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "ESRInfo", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem FibuAccountNo
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "FibuAccountNo", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HashValue
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HashValue", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderName
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderName", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderStrtNm
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderStrtNm", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderBldgNb
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderBldgNb", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderPstCd
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderPstCd", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderTwnNm
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderTwnNm", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderAdrLine1
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAdrLine1", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderAdrLine2
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAdrLine2", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        public EntitySpaces.DynamicQuery.esQueryItem HolderCtry
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderCtry", EntitySpaces.DynamicQuery.esSystemType.String);
            }
        }

        /// <summary>
        /// Queried as Int32 even though the entity holds an AddressType enum, just as the proxy
        /// stub casts the enum to int.
        /// </summary>
        public EntitySpaces.DynamicQuery.esQueryItem HolderAddressType
        {
            get
            {
                return new EntitySpaces.DynamicQuery.esQueryItem(this, "HolderAddressType", EntitySpaces.DynamicQuery.esSystemType.Int32);
            }
        }
        #endregion

    }
}
