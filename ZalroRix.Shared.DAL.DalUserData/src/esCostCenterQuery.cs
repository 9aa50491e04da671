/*
 * Defines the abstract base query for CostCenter. Each property returns a new esQueryItem that
 * names one column and its system type, for building conditions such as query.CostCenterId == id.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	[System.Serializable]
	abstract public class esCostCenterQuery : EntitySpaces.Interfaces.esDynamicQuery
	{
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return CostCenterMetadata.Meta(); }
		}

		#region QueryItem Properties
		
		/// <summary>
		/// Each access creates a new item typed as Guid.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem CostCenterId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CostCenterId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem Name
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Name", EntitySpaces.DynamicQuery.esSystemType.String); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem MandatorId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "MandatorId", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		
		#endregion
	}
}
