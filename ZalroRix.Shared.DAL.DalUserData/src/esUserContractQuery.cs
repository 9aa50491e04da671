/*
 * Base class for dynamic queries over UserContract. Meta supplies the shared UserContractMetadata
 * singleton. Each column property returns a new esQueryItem bound to this query, carrying the
 * column name and the Int32 type.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    public abstract class esUserContractQuery : esDynamicQuery
    {
        override protected IMetadata Meta
        {
            get { return UserContractMetadata.Meta(); }
        }

        #region Query Item

        public esQueryItem UserId
        {
            get { return new esQueryItem(this, UserContractMetadata.ColumnNames.UserId, esSystemType.Int32); }
        }

        public esQueryItem ContractId
        {
            get { return new esQueryItem(this, UserContractMetadata.ColumnNames.ContractId, esSystemType.Int32); }
        }
        #endregion

    }
}
