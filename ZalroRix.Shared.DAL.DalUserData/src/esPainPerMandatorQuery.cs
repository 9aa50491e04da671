/*
 * Abstract dynamic query over the PainPerMandator table, using the same shared metadata as the
 * entity. Each column property returns an esQueryItem bound to this query with the column's name
 * and type. These items build conditions, such as the key comparison in LoadByPrimaryKeyDynamic.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	public abstract class esPainPerMandatorQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return PainPerMandatorMetadata.Meta();
			}
		}
	
        /// <summary>
        /// A new item is made on every access, and each one refers back to this query instance.
        /// </summary>
        public esQueryItem PainPerMandatorId
        {
			get { return new esQueryItem(this, PainPerMandatorMetadata.ColumnNames.PainPerMandatorId, esSystemType.Guid); }
        }

        public esQueryItem MsgId
        {
			get { return new esQueryItem(this, PainPerMandatorMetadata.ColumnNames.MsgId, esSystemType.String); }
        }

        public esQueryItem MandatorId
        {
			get { return new esQueryItem(this, PainPerMandatorMetadata.ColumnNames.MandatorId, esSystemType.Int32); }
        }

        public esQueryItem LastDueDate
        {
			get { return new esQueryItem(this, PainPerMandatorMetadata.ColumnNames.LastDueDate, esSystemType.DateTime); }
        }
	}
}
