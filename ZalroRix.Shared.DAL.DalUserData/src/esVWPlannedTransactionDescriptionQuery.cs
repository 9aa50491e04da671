/*
 * Lets queries over VWPlannedTransactionDescription name its five columns as typed query items,
 * resolved against the same metadata as the entity. Each property builds a new esQueryItem on
 * every access, bound to this query with the column's name and system type.
 */
#region Using directives

using System;
using System.Data.Common;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esVWPlannedTransactionDescriptionQuery : esDynamicQuery
	{
		protected override IMetadata Meta { get { return VWPlannedTransactionDescriptionMetadata.Meta(); } }
	
		public esQueryItem PlannedTransactionId
		{
			get { return new esQueryItem(this, "PlannedTransactionId", esSystemType.Guid); }
		} 		
	
		public esQueryItem SplitCount
		{
			get { return new esQueryItem(this, "SplitCount", esSystemType.Int32); }
		} 		
	
		public esQueryItem Category
		{
			get { return new esQueryItem(this, "Category", esSystemType.String); }
		} 		
	
		public esQueryItem CostCenter
		{
			get { return new esQueryItem(this, "CostCenter", esSystemType.String); }
		} 		
	
		public esQueryItem Comment
		{
			get { return new esQueryItem(this, "Comment", esSystemType.String); }
		} 		
	
	}
}
