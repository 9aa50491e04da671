/*
 * Base dynamic query for MandatorUser rows. Meta returns the shared metadata, and the MandatorId
 * and UserId properties each return a new Int32 query item named with the ColumnNames constants,
 * used to build Where conditions.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esMandatorUserQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return MandatorUserMetadata.Meta();
			}
		}	
		
		public esQueryItem MandatorId
		{
			get
			{
				// Uses the ColumnNames constant, so the query refers to the same column name as
				// the metadata.
				return new esQueryItem(this, MandatorUserMetadata.ColumnNames.MandatorId, esSystemType.Int32);
			}
		} 
		
		public esQueryItem UserId
		{
			get
			{
				return new esQueryItem(this, MandatorUserMetadata.ColumnNames.UserId, esSystemType.Int32);
			}
		} 
		
	}
}
