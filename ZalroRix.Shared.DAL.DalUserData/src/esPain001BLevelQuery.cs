/*
 * Abstract EntitySpaces dynamic query for Pain001BLevel rows. It exposes one query item per
 * column, each with its column name and system type, and it reads metadata from the same
 * Pain001BLevelMetadata as the entity and the collection. Each getter builds a new esQueryItem
 * tied to this query on every access, so expressions such as query.Pain001BLevelId == id in the
 * entity's key load refer to this query's columns.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPain001BLevelQuery : esDynamicQuery
	{
		#region Protected
		protected override IMetadata Meta
		{
			get
			{
				return ZalroRix.Shared.DAL.DalUserData.Pain001BLevelMetadata.Meta();
			}
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// The column names passed here must match the metadata, and the system types match the
		/// entity's nullable property types.
		/// </summary>
		public esQueryItem Pain001BLevelId
		{
		    get { return new esQueryItem(this, "Pain001BLevelId", esSystemType.Guid); }
		}
		
		public esQueryItem Pain001FileId
		{
		    get { return new esQueryItem(this, "Pain001FileId", esSystemType.Guid); }
		}
		
		public esQueryItem PmtInfId
		{
		    get { return new esQueryItem(this, "PmtInfId", esSystemType.String); }
		}
		
		public esQueryItem PmtMtd
		{
		    get { return new esQueryItem(this, "PmtMtd", esSystemType.String); }
		}
		
		public esQueryItem BtchBookg
		{
		    get { return new esQueryItem(this, "BtchBookg", esSystemType.Boolean); }
		}
		
		public esQueryItem InstrPrty
		{
		    get { return new esQueryItem(this, "InstrPrty", esSystemType.String); }
		}
		
		public esQueryItem ReqdExctnDt
		{
		    get { return new esQueryItem(this, "ReqdExctnDt", esSystemType.DateTime); }
		}
		
		public esQueryItem DebitAccount
		{
		    get { return new esQueryItem(this, "DebitAccount", esSystemType.String); }
		}
		
		public esQueryItem DebitBc
		{
		    get { return new esQueryItem(this, "DebitBc", esSystemType.String); }
		}
		#endregion
		
	}
}
