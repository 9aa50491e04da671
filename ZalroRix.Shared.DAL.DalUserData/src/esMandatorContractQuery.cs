/*
 * Base dynamic query for MandatorContract rows. Meta supplies the shared column metadata, and each
 * key property returns a new query item naming its column, for use in conditions such as
 * MandatorId == 3.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esMandatorContractQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return MandatorContractMetadata.Meta();
			}
		}	
		
		public esQueryItem MandatorId
		{
			get
			{
				// A new item is made on every read, so the item is tied to this query instance.
				return new esQueryItem(this, "MandatorId", esSystemType.Int32);
			}
		} 
		
		public esQueryItem ContractId
		{
			get
			{
				return new esQueryItem(this, "ContractId", esSystemType.Int32);
			}
		} 
		
	}
}
