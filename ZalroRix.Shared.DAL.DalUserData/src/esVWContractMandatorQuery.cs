/*
 * Exposes the six VWContractMandator columns as query items for building dynamic queries. Each
 * property getter creates a new esQueryItem bound to this query with the column name and system
 * type, so repeated reads give separate items. The names and types match the column metadata,
 * which Meta supplies from the shared VWContractMandatorMetadata instance.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWContractMandatorQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return VWContractMandatorMetadata.Meta();
			}
		}
		
		#region ContractId
		
		public esQueryItem ContractId
		{
			get
			{
				return new esQueryItem(this, "ContractId", esSystemType.Int32);
			}
		} 
		
		#endregion
		
		#region ContractNo
		
		public esQueryItem ContractNo
		{
			get
			{
				return new esQueryItem(this, "ContractNo", esSystemType.String);
			}
		} 
		
		#endregion
		
		#region ValnerelContractId
		
		public esQueryItem ValnerelContractId
		{
			get
			{
				return new esQueryItem(this, "ValnerelContractId", esSystemType.String);
			}
		} 
		
		#endregion
		
		#region MandatorId
		
		public esQueryItem MandatorId
		{
			get
			{
				return new esQueryItem(this, "MandatorId", esSystemType.Int32);
			}
		} 
		
		#endregion
		
		#region Name
		
		public esQueryItem Name
		{
			get
			{
				return new esQueryItem(this, "Name", esSystemType.String);
			}
		} 
		
		#endregion
		
		#region ContractName
		
		public esQueryItem ContractName
		{
			get
			{
				return new esQueryItem(this, "ContractName", esSystemType.String);
			}
		} 
		
		#endregion
		
	}
}
