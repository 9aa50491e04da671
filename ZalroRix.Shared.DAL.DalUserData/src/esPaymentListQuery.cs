/*
 * Abstract base for dynamic queries over PaymentList, giving a typed query item for each column
 * and the table's metadata.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPaymentListQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get{ return PaymentListMetadata.Meta(); }
		}
		
		public esQueryItem PaymentListId
		{
			// Each access creates a new item bound to this query, carrying the column name and its
			// type for building where and select clauses.
			get { return new esQueryItem(this, "PaymentListId", esSystemType.Guid); }
		}	

		public esQueryItem Name
		{
			get { return new esQueryItem(this, "Name", esSystemType.String); }
		}	

		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		}	

		public esQueryItem DtaAbsId
		{
			get { return new esQueryItem(this, "DtaAbsId", esSystemType.String); }
		}	

		public esQueryItem DtaAufId
		{
			get { return new esQueryItem(this, "DtaAufId", esSystemType.String); }
		}	

		public esQueryItem Flag
		{
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
		}	

		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		}			
		
		/// <summary>
		/// Protected, so only subclasses create query instances.
		/// </summary>
		protected esPaymentListQuery()
		{
		}
	}
}
