/*
 * Supplies the column handles used to build dynamic queries against the Contract table. Each
 * property returns a new esQueryItem bound to this query, carrying the column name and its system
 * type. Meta hands the framework the shared ContractMetadata instance, so the query uses the same
 * column and provider maps as the rest of the data layer.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esContractQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return ContractMetadata.Meta(); }
		}
		
		/// <summary>
		/// The name strings match the ContractMetadata.ColumnNames values. A new item is created on
		/// each access, so two reads give two separate objects.
		/// </summary>
		public esQueryItem ContractId
		{
			get { return new esQueryItem(this, "ContractId", esSystemType.Int32); }
		}
		
		public esQueryItem Iso20022
		{
			get { return new esQueryItem(this, "Iso20022", esSystemType.Int32); }
		}
		
		public esQueryItem ContractNo
		{
			get { return new esQueryItem(this, "ContractNo", esSystemType.String); }
		}
		
		public esQueryItem BankTechnicalName
		{
			get { return new esQueryItem(this, "BankTechnicalName", esSystemType.String); }
		}
		
		public esQueryItem BankConnectionTypeName
		{
			get { return new esQueryItem(this, "BankConnectionTypeName", esSystemType.String); }
		}
		
		public esQueryItem Password
		{
			get { return new esQueryItem(this, "Password", esSystemType.String); }
		}
		
		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		}
		
		public esQueryItem LoginInfo
		{
			get { return new esQueryItem(this, "LoginInfo", esSystemType.String); }
		}
		
		public esQueryItem ConfigInfo
		{
			get { return new esQueryItem(this, "ConfigInfo", esSystemType.String); }
		}
		
		public esQueryItem ConnectionInfo
		{
			get { return new esQueryItem(this, "ConnectionInfo", esSystemType.String); }
		}
		
		public esQueryItem ValnerelContractId
		{
			get { return new esQueryItem(this, "ValnerelContractId", esSystemType.String); }
		}
		
		public esQueryItem ValnerelClearingNo
		{
			get { return new esQueryItem(this, "ValnerelClearingNo", esSystemType.String); }
		}
		
		public esQueryItem ContractName
		{
			get { return new esQueryItem(this, "ContractName", esSystemType.String); }
		}
		
	}
}
