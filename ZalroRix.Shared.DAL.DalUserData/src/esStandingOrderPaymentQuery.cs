/*
 * Abstract query base that gives typed Guid column items for the StandingOrderPayment table on top
 * of the shared metadata. Each property returns a new esQueryItem on every access, for use in
 * conditions such as query.StandingOrderId == id.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esStandingOrderPaymentQuery : esDynamicQuery
	{
		#region Protected Metadata
		protected override IMetadata Meta
		{
			get 
			{
				return StandingOrderPaymentMetadata.Meta();
			}
		}
		#endregion

		#region StringLiterals
		public EntitySpaces.DynamicQuery.esQueryItem StandingOrderId
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "StandingOrderId", esSystemType.Guid);
			}
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem PaymentId
		{
			get
			{
				return new EntitySpaces.DynamicQuery.esQueryItem(this, "PaymentId", esSystemType.Guid);
			}
		} 
		
		#endregion
		

	}
}
