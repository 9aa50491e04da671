/*
 * Declares the query columns for StandingOrder, keeping no state of its own beyond the
 * esDynamicQuery base. Each property getter builds a new esQueryItem that ties this query to one
 * column name from StandingOrderMetadata.ColumnNames and one fixed esSystemType. Meta returns the
 * same StandingOrderMetadata, so the query's mapping and these column names come from one source.
 * Nothing is cached, and every read of a property creates a new item.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
	
	
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esStandingOrderQuery : esDynamicQuery
	{
		/// <summary>
		/// Meta and the column-name constants below both come from StandingOrderMetadata, so a
		/// renamed or retyped column must match there for this query to stay consistent.
		/// </summary>
		override protected IMetadata Meta { get { return StandingOrderMetadata.Meta(); } }
		#region Id
		
		
		/// <summary>
		/// A new esQueryItem is built on every read and bound to this query instance, so reading Id
		/// twice gives two separate item objects for the same column. The Guid tag sets how values
		/// compared against Id are typed.
		/// </summary>
		public esQueryItem Id
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Id, esSystemType.Guid);
			}
		}
		#endregion
		
		#region Active
		
		
		/// <summary>
		/// Tagged Boolean, so conditions on Active take true or false values.
		/// </summary>
		public esQueryItem Active
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Active, esSystemType.Boolean);
			}
		}
		#endregion
		
		#region LastPer
		
		
		/// <summary>
		/// LastPer, NextPer, FirstTime and LastTime are all tagged DateTime, so date comparisons
		/// against them are typed as date and time values, not as text.
		/// </summary>
		public esQueryItem LastPer
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.LastPer, esSystemType.DateTime);
			}
		}
		#endregion
		
		#region NextPer
		
		
		public esQueryItem NextPer
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.NextPer, esSystemType.DateTime);
			}
		}
		#endregion
		
		#region Period
		
		
		/// <summary>
		/// Period is tagged String, not DateTime or a number, so any filter or ordering on it works
		/// on text values.
		/// </summary>
		public esQueryItem Period
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Period, esSystemType.String);
			}
		}
		#endregion
		
		#region Ultimo
		
		
		/// <summary>
		/// Ultimo is also a String column, typed like Period.
		/// </summary>
		public esQueryItem Ultimo
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Ultimo, esSystemType.String);
			}
		}
		#endregion
		
		#region FirstTime
		
		
		public esQueryItem FirstTime
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.FirstTime, esSystemType.DateTime);
			}
		}
		#endregion
		
		#region LastTime
		
		
		public esQueryItem LastTime
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.LastTime, esSystemType.DateTime);
			}
		}
		#endregion
		
		#region AccountId
		
		
		/// <summary>
		/// AccountId carries the same Guid tag as Id, so values compared with it must be Guids.
		/// </summary>
		public esQueryItem AccountId
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.AccountId, esSystemType.Guid);
			}
		}
		#endregion
		
		#region StandingOrderType
		
		
		/// <summary>
		/// StandingOrderType is the only Int16 column here, so values compared against it fall in
		/// the 16-bit range from -32768 to 32767.
		/// </summary>
		public esQueryItem StandingOrderType
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.StandingOrderType, esSystemType.Int16);
			}
		}
		#endregion
		
		#region Amount
		
		
		/// <summary>
		/// Amount is the only column tagged Double, the one floating-point column in this query.
		/// </summary>
		public esQueryItem Amount
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Amount, esSystemType.Double);
			}
		}
		#endregion
		
		#region BenAccount
		
		
		public esQueryItem BenAccount
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAccount, esSystemType.String);
			}
		}
		#endregion
		
		#region BenAddr1
		
		
		/// <summary>
		/// BenAddr1 to BenAddr4 are four separate String columns, each with its own item, and none
		/// is derived from another.
		/// </summary>
		public esQueryItem BenAddr1
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAddr1, esSystemType.String);
			}
		}
		#endregion
		
		#region BenAddr2
		
		
		public esQueryItem BenAddr2
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAddr2, esSystemType.String);
			}
		}
		#endregion
		
		#region BenAddr3
		
		
		public esQueryItem BenAddr3
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAddr3, esSystemType.String);
			}
		}
		#endregion
		
		#region BenAddr4
		
		
		public esQueryItem BenAddr4
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAddr4, esSystemType.String);
			}
		}
		#endregion
		
		#region BankAccount
		
		
		public esQueryItem BankAccount
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAccount, esSystemType.String);
			}
		}
		#endregion
		
		#region BankBIC
		
		
		public esQueryItem BankBIC
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankBIC, esSystemType.String);
			}
		}
		#endregion
		
		#region BankBC
		
		
		/// <summary>
		/// BankBC is tagged Int32 while the other bank columns around it are String, so its
		/// comparison values are whole numbers, not text.
		/// </summary>
		public esQueryItem BankBC
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankBC, esSystemType.Int32);
			}
		}
		#endregion
		
		#region BankAddr1
		
		
		public esQueryItem BankAddr1
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAddr1, esSystemType.String);
			}
		}
		#endregion
		
		#region BankAddr2
		
		
		public esQueryItem BankAddr2
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAddr2, esSystemType.String);
			}
		}
		#endregion
		
		#region BankAddr3
		
		
		public esQueryItem BankAddr3
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAddr3, esSystemType.String);
			}
		}
		#endregion
		
		#region BankAddr4
		
		
		public esQueryItem BankAddr4
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAddr4, esSystemType.String);
			}
		}
		#endregion
		
		#region BankInstruction
		
		
		public esQueryItem BankInstruction
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankInstruction, esSystemType.String);
			}
		}
		#endregion
		
		#region Bookingtext
		
		
		public esQueryItem Bookingtext
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Bookingtext, esSystemType.String);
			}
		}
		#endregion
		
		#region ComReference
		
		
		public esQueryItem ComReference
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.ComReference, esSystemType.String);
			}
		}
		#endregion
		
		#region Message
		
		
		public esQueryItem Message
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Message, esSystemType.String);
			}
		}
		#endregion
		
		#region Abroad
		
		
		public esQueryItem Abroad
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Abroad, esSystemType.Boolean);
			}
		}
		#endregion
		
		#region Currency
		
		
		public esQueryItem Currency
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Currency, esSystemType.String);
			}
		}
		#endregion
		
		#region Country
		
		
		public esQueryItem Country
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Country, esSystemType.String);
			}
		}
		#endregion
		
		#region Flag
		
		
		/// <summary>
		/// Flag is a plain Int32 column, typed the same way as MandatorId below.
		/// </summary>
		public esQueryItem Flag
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.Flag, esSystemType.Int32);
			}
		}
		#endregion
		
		#region MandatorId
		
		
		public esQueryItem MandatorId
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.MandatorId, esSystemType.Int32);
			}
		}
		#endregion
		
		#region BenAddressType
		
		
		/// <summary>
		/// BenAddressType and BankAddressType are both Int32 columns, each with its own item.
		/// </summary>
		public esQueryItem BenAddressType
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAddressType, esSystemType.Int32);
			}
		}
		#endregion
		
		#region BankAddressType
		
		
		public esQueryItem BankAddressType
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAddressType, esSystemType.Int32);
			}
		}
		#endregion
		
		#region BenName
		
		
		/// <summary>
		/// BenName through BenCtry are String columns kept apart from BenAddr1 to BenAddr4; each
		/// maps to its own metadata column name.
		/// </summary>
		public esQueryItem BenName
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenName, esSystemType.String);
			}
		}
		#endregion
		
		#region BenStrtNm
		
		
		public esQueryItem BenStrtNm
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenStrtNm, esSystemType.String);
			}
		}
		#endregion
		
		#region BenBldgNb
		
		
		public esQueryItem BenBldgNb
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenBldgNb, esSystemType.String);
			}
		}
		#endregion
		
		#region BenPstCd
		
		
		public esQueryItem BenPstCd
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenPstCd, esSystemType.String);
			}
		}
		#endregion
		
		#region BenTwnNm
		
		
		public esQueryItem BenTwnNm
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenTwnNm, esSystemType.String);
			}
		}
		#endregion
		
		#region BenAdrLine1
		
		
		public esQueryItem BenAdrLine1
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAdrLine1, esSystemType.String);
			}
		}
		#endregion
		
		#region BenAdrLine2
		
		
		public esQueryItem BenAdrLine2
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenAdrLine2, esSystemType.String);
			}
		}
		#endregion
		
		#region BenCtry
		
		
		public esQueryItem BenCtry
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BenCtry, esSystemType.String);
			}
		}
		#endregion
		
		#region BankName
		
		
		/// <summary>
		/// BankName through BankCtry repeat the same set of String columns as the Ben group, using
		/// their own metadata names.
		/// </summary>
		public esQueryItem BankName
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankName, esSystemType.String);
			}
		}
		#endregion
		
		#region BankStrtNm
		
		
		public esQueryItem BankStrtNm
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankStrtNm, esSystemType.String);
			}
		}
		#endregion
		
		#region BankBldgNb
		
		
		public esQueryItem BankBldgNb
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankBldgNb, esSystemType.String);
			}
		}
		#endregion
		
		#region BankPstCd
		
		
		public esQueryItem BankPstCd
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankPstCd, esSystemType.String);
			}
		}
		#endregion
		
		#region BankTwnNm
		
		
		public esQueryItem BankTwnNm
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankTwnNm, esSystemType.String);
			}
		}
		#endregion
		
		#region BankAdrLine1
		
		
		public esQueryItem BankAdrLine1
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAdrLine1, esSystemType.String);
			}
		}
		#endregion
		
		#region BankAdrLine2
		
		
		public esQueryItem BankAdrLine2
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankAdrLine2, esSystemType.String);
			}
		}
		#endregion
		
		#region BankCtry
		
		
		public esQueryItem BankCtry
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.BankCtry, esSystemType.String);
			}
		}
		#endregion
		
		#region UpdateFibu
		
		
		/// <summary>
		/// UpdateFibu is tagged Boolean, while FibuData is a separate String column.
		/// </summary>
		public esQueryItem UpdateFibu
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.UpdateFibu, esSystemType.Boolean);
			}
		}
		#endregion
		
		#region FibuData
		
		
		public esQueryItem FibuData
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.FibuData, esSystemType.String);
			}
		}
		#endregion
		
		#region QRCode
		
		
		/// <summary>
		/// QRCode is the last column, tagged String like most of the text fields.
		/// </summary>
		public esQueryItem QRCode
		{
			get
			{
				return new esQueryItem(this, StandingOrderMetadata.ColumnNames.QRCode, esSystemType.String);
			}
		}
		#endregion
		
		/// <summary>
		/// Protected and empty: only derived types construct this class, and all setup comes from
		/// the esDynamicQuery base.
		/// </summary>
		protected esStandingOrderQuery()
		{
		}
	}
}
