/*
 * Base query type for ClientRegistration. It exposes one column reference per table column for
 * building dynamic queries and takes its metadata from the shared ClientRegistrationMetadata
 * instance.
 */
using System; 
using System.Data.SqlClient;
using System.Data.Common;
using EntitySpaces.Interfaces; 
using EntitySpaces.Core; 
using EntitySpaces.DynamicQuery; 
using ZalroRix.Shared.DAL.DalWelletro; 

namespace ZalroRix.Shared.DAL.DalWelletro
{
	[Serializable]
	abstract public class esClientRegistrationQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return ClientRegistrationMetadata.Meta();
			}
		}

		#region QueryItem Properties
		
		/// <summary>
		/// Each access returns a new esQueryItem bound to this query, with the column name from
		/// ClientRegistrationMetadata and the column's system type; the other three properties do
		/// the same.
		/// </summary>
		public esQueryItem Id
		{
			get
			{
				return new esQueryItem(this, ClientRegistrationMetadata.ColumnNames.Id, esSystemType.Int32);
			}
		} 
		
		public esQueryItem MachineName
		{
			get
			{
				return new esQueryItem(this, ClientRegistrationMetadata.ColumnNames.MachineName, esSystemType.String);
			}
		} 
		
		public esQueryItem LastAccess
		{
			get
			{
				return new esQueryItem(this, ClientRegistrationMetadata.ColumnNames.LastAccess, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem LastUser
		{
			get
			{
				return new esQueryItem(this, ClientRegistrationMetadata.ColumnNames.LastUser, esSystemType.String);
			}
		} 
		
		#endregion
	}
}
