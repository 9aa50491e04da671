/*
 * Abstract dynamic-query base for VWAccountTransactionMaxDate. Each property returns a new
 * esQueryItem naming one column and its type. Metadata comes from
 * VWAccountTransactionMaxDateMetadata.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using EntitySpaces.Core;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWAccountTransactionMaxDateQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return VWAccountTransactionMaxDateMetadata.Meta();
			}
		}
		
		public esQueryItem Number
		{
			get
			{
				return new esQueryItem(this, "Number", esSystemType.String);
			}
		}
		
		public esQueryItem PropNumber
		{
			get
			{
				return new esQueryItem(this, "PropNumber", esSystemType.String);
			}
		}
		
		public esQueryItem Bc
		{
			get
			{
				// The Bc property refers to column "BC", matching the name the entity uses for
				// storage.
				return new esQueryItem(this, "BC", esSystemType.String);
			}
		}
		
		public esQueryItem MaxBookingDate
		{
			get
			{
				return new esQueryItem(this, "MaxBookingDate", esSystemType.DateTime);
			}
		}
		
	}
}
