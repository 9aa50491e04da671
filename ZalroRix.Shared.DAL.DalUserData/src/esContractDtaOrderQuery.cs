/*
 * Typed query for ContractDtaOrder. Each property returns a new esQueryItem bound to this query
 * that names one column with its EntitySpaces system type, so callers can write conditions such as
 * query.ContractDtaOrderId == id, as the entity's by-key load does.
 */
using System;
using System.Data.Common;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esContractDtaOrderQuery : esDynamicQuery
	{
		#region Definition
			
		protected override IMetadata Meta
		{
			get { return ContractDtaOrderMetadata.Meta(); }
		}
		
		#endregion
		
		#region Query Members

		 /// <summary>
		 /// A fresh item is created on every access, so no state is kept between uses of the
		 /// property.
		 /// </summary>
		 public esQueryItem ContractDtaOrderId
		{
			get 
			{
				return new esQueryItem(this, ContractDtaOrderMetadata.ColumnNames.ContractDtaOrderId, esSystemType.Guid);
			}
		}
			
		public esQueryItem ContractId
		{
			get 
			{
				return new esQueryItem(this, ContractDtaOrderMetadata.ColumnNames.ContractId, esSystemType.Int32);
			}
		}
			
		public esQueryItem Issued
		{
			get 
			{
				return new esQueryItem(this, ContractDtaOrderMetadata.ColumnNames.Issued, esSystemType.DateTime);
			}
		}
			
		public esQueryItem DtaOrderId
		{
			get 
			{
				return new esQueryItem(this, ContractDtaOrderMetadata.ColumnNames.DtaOrderId, esSystemType.String);
			}
		}
		
		#endregion
		
	}
}
