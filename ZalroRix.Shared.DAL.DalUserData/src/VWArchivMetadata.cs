/*
 * Describes the VWArchiv view to EntitySpaces through one shared instance. That instance holds the
 * 82 column descriptions built in the constructor and per-provider type maps stored under the
 * names "SQLITE" and "esDefault". On type initialization, the two static field initializers run in
 * declaration order. Each creates the shared delegate dictionary and the singleton if they are
 * still null, registers its map builder under its name, and calls it once so its provider map is
 * cached before first use. GetProviderMetadata then finds a builder by name and returns the cached
 * map, while ColumnNames and PropertyNames supply the string keys used everywhere.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections.Generic;

	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;


	/// <summary>
	/// VWArchiv View
	/// </summary>
	[Serializable]
	public class VWArchivMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The single instance shared by every caller; Meta() returns it. It starts null and is
		/// created by whichever registration method runs first during type initialization, and the
		/// second one reuses it.
		/// </summary>
		private static VWArchivMetadata meta;
		/// <summary>
		/// Maps a provider map name ("SQLITE" or "esDefault") to the instance method that builds
		/// and caches that provider's metadata. GetProviderMetadata reads it, so it must be filled
		/// before any lookup, which the static initializers guarantee.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		#region Protected Constructor
		/// <summary>
		/// Protected, so outside code cannot create instances; the registration methods create the
		/// one shared instance. Column ordinals run 0 to 81 in the order added, so a new column
		/// needs the next ordinal, plus matching ColumnNames and PropertyNames constants and a type
		/// map entry in both provider builders.
		/// </summary>
		protected VWArchivMetadata()
		{
			// m_columns is inherited from esMetadata; the Columns property exposes this
			// collection.
			m_columns = new esColumnMetadataCollection();
			// One variable is reused for every column: each block creates a fresh descriptor, sets
			// its extra attributes and adds it before the next block overwrites the reference.
			esColumnMetadata c;

			// Arguments are the database column name, the zero-based ordinal, the CLR type and the
			// EntitySpaces system type. This column does not get IsNullable = true; the only
			// others left that way are PaymentType, DueDate, Amount, Abroad, Currency, MandatorId
			// and the three AddressType columns.
			c = new esColumnMetadata(ColumnNames.PaymentId, 0, typeof(System.Guid), esSystemType.Guid);
			// PropertyName links the database column to the entity property name; for most columns
			// the two strings are equal, but see Bc below.
			c.PropertyName = PropertyNames.PaymentId;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.CategoryId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.CategoryId;
			// Marked nullable, so an entity can hold no value here, unlike PaymentId above.
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.AccountId, 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.AccountId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Number, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Number;
			// String lengths are character counts, so Number accepts at most 35 characters.
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			// ColumnNames.Bc is "BC" while PropertyNames.Bc is "Bc", so the database column and
			// the entity property differ in case for this column.
			c = new esColumnMetadata(ColumnNames.Bc, 4, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Bc;
			c.CharacterMaxLength = 5;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Description, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Description;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderAddr1, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderAddr1;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderAddr2, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderAddr2;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderAddr3, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderAddr3;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderAddr4, 9, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderAddr4;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			// Int16 columns get precision 5, the digit count of Int16.MaxValue (32767); Int32
			// columns below use 10, the digit count of 2147483647.
			c = new esColumnMetadata(ColumnNames.PaymentType, 10, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = PropertyNames.PaymentType;
			c.NumericPrecision = 5;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.DueDate, 11, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.DueDate;
			m_columns.Add(c);

			// Archived is a nullable DateTime, while DueDate just above is not marked nullable.
			c = new esColumnMetadata(ColumnNames.Archived, 12, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.Archived;
			c.IsNullable = true;
			m_columns.Add(c);

			// Precision 16 with scale 2 leaves 14 digits before the decimal point and 2 after, for
			// example 12345678901234.56.
			c = new esColumnMetadata(ColumnNames.Amount, 13, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = PropertyNames.Amount;
			c.NumericPrecision = 16;
			c.NumericScale = 2;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAccount, 14, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenAccount;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr1, 15, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr1;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr2, 16, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr2;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr3, 17, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr3;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddr4, 18, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenAddr4;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAccount, 19, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankAccount;
			c.CharacterMaxLength = 30;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankBIC, 20, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankBIC;
			c.CharacterMaxLength = 12;
			c.IsNullable = true;
			m_columns.Add(c);

			// BankBC is an Int32 column despite the string-typed bank fields around it; the SQLite
			// builder maps it as integer and the default builder as int.
			c = new esColumnMetadata(ColumnNames.BankBC, 21, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.BankBC;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr1, 22, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr1;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr2, 23, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr2;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr3, 24, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr3;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddr4, 25, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankAddr4;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankInstruction, 26, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankInstruction;
			c.CharacterMaxLength = 120;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Bookingtext, 27, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Bookingtext;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.ComReference, 28, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ComReference;
			c.CharacterMaxLength = 27;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Message, 29, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Message;
			c.CharacterMaxLength = 120;
			c.IsNullable = true;
			m_columns.Add(c);

			// Abroad is a Boolean not marked nullable; PdfAvailable and XmlAvailable further down
			// are nullable Booleans.
			c = new esColumnMetadata(ColumnNames.Abroad, 30, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = PropertyNames.Abroad;
			m_columns.Add(c);

			// Currency allows exactly up to 3 characters and is one of the few string columns not
			// marked nullable.
			c = new esColumnMetadata(ColumnNames.Currency, 31, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Currency;
			c.CharacterMaxLength = 3;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Country, 32, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Country;
			c.CharacterMaxLength = 4;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Flag, 33, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.Flag;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.CategoryName, 34, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.CategoryName;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.CMFibuName, 35, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.CMFibuName;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.CMPeriodeId, 36, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.CMPeriodeId;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.CMBookingId, 37, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.CMBookingId;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.VisumUser1, 38, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.VisumUser1;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.VisumUser2, 39, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.VisumUser2;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			// EbppPaymentId is typed Guid here, but the SQLite map stores it as nvarchar text,
			// like the other Guid columns.
			c = new esColumnMetadata(ColumnNames.EbppPaymentId, 40, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = PropertyNames.EbppPaymentId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.DocType, 41, typeof(System.Int16), esSystemType.Int16);
			c.PropertyName = PropertyNames.DocType;
			c.NumericPrecision = 5;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.InDate, 42, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = PropertyNames.InDate;
			c.IsNullable = true;
			m_columns.Add(c);

			// This limit is 1073741823, which is 2^30 − 1 characters, by far the largest string
			// length in this view.
			c = new esColumnMetadata(ColumnNames.DetailLink1, 43, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.DetailLink1;
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.PdfAvailable, 44, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = PropertyNames.PdfAvailable;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.XmlAvailable, 45, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = PropertyNames.XmlAvailable;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.ListName, 46, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.ListName;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.DtaAbsId, 47, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.DtaAbsId;
			c.CharacterMaxLength = 5;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.DtaAufId, 48, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.DtaAufId;
			c.CharacterMaxLength = 5;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.SELLAZAStatusFlag, 49, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.SELLAZAStatusFlag;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);

			// MandatorId is an Int32 not marked nullable, unlike the other Int32 identifier
			// columns such as CMPeriodeId and CMBookingId.
			c = new esColumnMetadata(ColumnNames.MandatorId, 50, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderName, 51, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderName;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderStrtNm, 52, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderStrtNm;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderBldgNb, 53, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderBldgNb;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderPstCd, 54, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderPstCd;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderTwnNm, 55, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderTwnNm;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderAdrLine1, 56, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderAdrLine1;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.HolderAdrLine2, 57, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderAdrLine2;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			// Country code columns for holder, beneficiary and bank allow at most 2 characters,
			// while the older Country column above allows 4.
			c = new esColumnMetadata(ColumnNames.HolderCtry, 58, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.HolderCtry;
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			// Each of the three address type columns (holder, beneficiary, bank) is an Int32 not
			// marked nullable, while every other column in its address group is a nullable string.
			c = new esColumnMetadata(ColumnNames.HolderAddressType, 59, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.HolderAddressType;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenName, 60, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenName;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenStrtNm, 61, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenStrtNm;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenBldgNb, 62, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenBldgNb;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenPstCd, 63, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenPstCd;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenTwnNm, 64, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenTwnNm;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAdrLine1, 65, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenAdrLine1;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAdrLine2, 66, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenAdrLine2;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenCtry, 67, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BenCtry;
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BenAddressType, 68, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.BenAddressType;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankName, 69, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankName;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankStrtNm, 70, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankStrtNm;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankBldgNb, 71, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankBldgNb;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankPstCd, 72, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankPstCd;
			c.CharacterMaxLength = 16;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankTwnNm, 73, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankTwnNm;
			c.CharacterMaxLength = 35;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAdrLine1, 74, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankAdrLine1;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAdrLine2, 75, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankAdrLine2;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankCtry, 76, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.BankCtry;
			c.CharacterMaxLength = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.BankAddressType, 77, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.BankAddressType;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Beneficiary, 78, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Beneficiary;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Bank, 79, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Bank;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(ColumnNames.Holder, 80, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.Holder;
			c.CharacterMaxLength = 70;
			c.IsNullable = true;
			m_columns.Add(c);

			// QRCode is the last column at ordinal 81; its limit of 2048 characters is the second
			// largest string length here.
			c = new esColumnMetadata(ColumnNames.QRCode, 81, typeof(System.String), esSystemType.String);
			c.PropertyName = PropertyNames.QRCode;
			c.CharacterMaxLength = 2048;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		#endregion

		#region protected RegisterDelegate
		/// <summary>
		/// Runs once from the static initializer of _SQLITE, which precedes _esDefault in
		/// declaration order, so it normally creates the shared dictionary and singleton. The
		/// returned 0 only gives the static field something to store.
		/// </summary>
		static int RegisterDelegateSQLITE()
		{
			// Both registration methods lock the same Type object, so the null checks and creation
			// of the shared statics below happen under one monitor.
			lock (typeof(VWArchivMetadata))
			{
				// Created only when null, so the later esDefault registration adds to the same
				// dictionary instead of replacing it and losing the SQLITE entry.
				if (VWArchivMetadata.mapDelegates == null)
				{
					VWArchivMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				// Same guard for the singleton: both delegates must bind to one instance so they
				// cache into the same m_providerMetadataMaps.
				if (VWArchivMetadata.meta == null)
				{
					VWArchivMetadata.meta = new VWArchivMetadata();
				}

				// Here meta is the static singleton, so the delegate is bound to its instance
				// method SQLITE.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws ArgumentException if "SQLITE" is already a key, so this
				// registration must run only once per type initialization.
				mapDelegates.Add("SQLITE", mapMethod);
				// Calls the builder once at load time so the SQLite provider map is built and
				// cached now; the returned metadata is discarded here.
				mapMethod("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// Registers metadata for SQLite when the type is initialized.
		/// </summary>
		static private int _SQLITE = VWArchivMetadata.RegisterDelegateSQLITE();
				
		/// <summary>
		/// Builds the SQLite provider map on the first call and returns the cached one on later
		/// calls. It is only reached through the delegate registered under "SQLITE".
		/// </summary>
		esProviderSpecificMetadata SQLITE(string mapName)
		{
			// The cache check uses mapName, but the store and return below use the literal
			// "SQLITE". This matches because the delegate is only ever invoked with "SQLITE".
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{				
				// This local meta shadows the static singleton field of the same name, so
				// everything set below goes to the new provider map, not to the shared instance.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Each type map pairs a database type name with the CLR type used for the column
				// in this provider. Here the three Guid columns are stored as nvarchar text, read
				// as System.String.
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
				// The SQLite map widens the Int16 columns PaymentType and DocType to integer /
				// System.Int32, whereas the constructor declares them as Int16.
				meta.AddTypeMap("PaymentType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("Archived", new esTypeMap("datetime", "System.DateTime"));
				// Amount uses the SQLite type name numeric here, where the default map uses
				// decimal; both read as System.Decimal.
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBIC", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBC", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankInstruction", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bookingtext", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Message", new esTypeMap("nvarchar", "System.String"));
				// Boolean columns use the type name boolean here, where the default map uses bit.
				meta.AddTypeMap("Abroad", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CMBookingId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("VisumUser1", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("VisumUser2", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("EbppPaymentId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DocType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("InDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DetailLink1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PdfAvailable", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("XmlAvailable", new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap("ListName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SELLAZAStatusFlag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));
				// The three AddressType entries are grouped here rather than in column ordinal
				// order. Entries are keyed by column name, so their order in this list does not
				// line up with ordinals.
				meta.AddTypeMap("HolderAddressType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BenAddressType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BankAddressType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BenName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Beneficiary", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bank", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Holder", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			
				// Source and Destination name the same object, so reads and writes in this
				// provider both address VWArchiv.
				meta.Source = "VWArchiv";
				meta.Destination = "VWArchiv";
				
				// Names of stored procedures for insert, update, delete, load-all and load-by-key,
				// set the same way in both provider maps.
				meta.spInsert = "proc_VWArchivInsert";			
				meta.spUpdate = "proc_VWArchivUpdate";		
				meta.spDelete = "proc_VWArchivDelete";
				meta.spLoadAll = "proc_VWArchivLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWArchivLoadByPrimaryKey";	
				
				// Stored in the inherited per-instance cache, so later calls skip the whole build
				// above.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			// Returns the cached map whether it was just built or already present.
			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		#endregion
		
		/// <summary>
		/// Returns the singleton created during type initialization. Static initializers run before
		/// any static member is used, so the registration methods have already run by the time this
		/// returns.
		/// </summary>
		static public VWArchivMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Returns the identifier stored in the inherited m_dataID field; this class never sets it
		/// itself.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}
		
		/// <summary>
		/// Always true: callers are told this metadata holds more than one provider map, selected
		/// by name through GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}

		
		/// <summary>
		/// Exposes the column collection built once in the constructor; every consumer of the
		/// singleton sees the same 82 entries.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
				
		/// <summary>
		/// Resolves provider metadata by map name through the delegates registered at type
		/// initialization. For example, "esDefault" invokes esDefault("esDefault"), which returns
		/// the map cached when that delegate was registered.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for any name that was never
			// registered, such as a misspelled provider name.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		
		#region protected RegisterDelegate
		/// <summary>
		/// Second registration, run from the _esDefault initializer after the SQLite one. It takes
		/// the same lock and null-guarded creation, so it finds the dictionary and singleton
		/// already present and only adds its own entry.
		/// </summary>
		static int RegisterDelegateesDefault()
		{
			lock (typeof(VWArchivMetadata))
			{
				if (VWArchivMetadata.mapDelegates == null)
				{
					VWArchivMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				if (VWArchivMetadata.meta == null)
				{
					VWArchivMetadata.meta = new VWArchivMetadata();
				}

				// Binds to the esDefault instance method on the shared singleton, the same object
				// the SQLITE delegate uses.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Would throw ArgumentException if "esDefault" were already a key; it is
				// registered only once, during type initialization.
				mapDelegates.Add("esDefault", mapMethod);
				// Builds and caches the default provider map immediately; the returned value is
				// not kept.
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Registers metadata for esDefault when the type is initialized.
		/// </summary>
		static private int _esDefault = VWArchivMetadata.RegisterDelegateesDefault();
				
		/// <summary>
		/// Builds and caches the default provider map. It has the same shape as SQLITE but with
		/// different database type names, cached under "esDefault".
		/// </summary>
		esProviderSpecificMetadata esDefault(string mapName)
		{
			// Cache check on mapName; the store and return use the literal "esDefault", which
			// matches because only that name is passed in.
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{				
				// The local meta again shadows the static singleton field.
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Guid columns keep their Guid type in this map as uniqueidentifier / System.Guid,
				// unlike the nvarchar text used in the SQLite map.
				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Number", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bc", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddr4", new esTypeMap("nvarchar", "System.String"));
				// PaymentType and DocType stay Int16 here (smallint), matching the constructor,
				// while the SQLite map widens them to Int32.
				meta.AddTypeMap("PaymentType", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("Archived", new esTypeMap("datetime", "System.DateTime"));
				// Amount maps to decimal here; the constructor's precision 16 and scale 2 describe
				// its digits.
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("BenAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAccount", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBIC", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBC", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BankAddr1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAddr4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankInstruction", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bookingtext", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ComReference", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Message", new esTypeMap("nvarchar", "System.String"));
				// Boolean columns map to bit in this provider.
				meta.AddTypeMap("Abroad", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMFibuName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CMPeriodeId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CMBookingId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("VisumUser1", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("VisumUser2", new esTypeMap("int", "System.Int32"));
				// EbppPaymentId keeps its Guid type here, consistent with PaymentId, CategoryId
				// and AccountId.
				meta.AddTypeMap("EbppPaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("DocType", new esTypeMap("smallint", "System.Int16"));
				meta.AddTypeMap("InDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DetailLink1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PdfAvailable", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("XmlAvailable", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("ListName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAbsId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DtaAufId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SELLAZAStatusFlag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("HolderName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("HolderAddressType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BenAddressType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BankAddressType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BenName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BenCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankStrtNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankBldgNb", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankPstCd", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankTwnNm", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankAdrLine2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BankCtry", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Beneficiary", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Bank", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Holder", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QRCode", new esTypeMap("nvarchar", "System.String"));			
				// Same source and destination object name as in the SQLite map.
				meta.Source = "VWArchiv";
				meta.Destination = "VWArchiv";
				
				// Same stored procedure names as in the SQLite map; only the type maps differ
				// between the two providers.
				meta.spInsert = "proc_VWArchivInsert";			
				meta.spUpdate = "proc_VWArchivUpdate";		
				meta.spDelete = "proc_VWArchivDelete";
				meta.spLoadAll = "proc_VWArchivLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWArchivLoadByPrimaryKey";	
				
				// Cached under "esDefault", alongside the "SQLITE" entry in the same instance's
				// map cache.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			// Returns the cached default provider map.
			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
	    #region VWArchivMetadata Properties
		
		/// <summary>
		/// Database column names used as the first argument of each esColumnMetadata in the
		/// constructor. Changing a value here changes which column the framework addresses.
		/// </summary>
		public class ColumnNames
		{
			public const string PaymentId = "PaymentId";
			public const string CategoryId = "CategoryId";
			public const string AccountId = "AccountId";
			public const string Number = "Number";
			/// <summary>
			/// The only constant whose value differs from its counterpart in PropertyNames: "BC"
			/// here versus "Bc" there.
			/// </summary>
			public const string Bc = "BC";
			public const string Description = "Description";
			public const string HolderAddr1 = "HolderAddr1";
			public const string HolderAddr2 = "HolderAddr2";
			public const string HolderAddr3 = "HolderAddr3";
			public const string HolderAddr4 = "HolderAddr4";
			public const string PaymentType = "PaymentType";
			public const string DueDate = "DueDate";
			public const string Archived = "Archived";
			public const string Amount = "Amount";
			public const string BenAccount = "BenAccount";
			public const string BenAddr1 = "BenAddr1";
			public const string BenAddr2 = "BenAddr2";
			public const string BenAddr3 = "BenAddr3";
			public const string BenAddr4 = "BenAddr4";
			public const string BankAccount = "BankAccount";
			public const string BankBIC = "BankBIC";
			public const string BankBC = "BankBC";
			public const string BankAddr1 = "BankAddr1";
			public const string BankAddr2 = "BankAddr2";
			public const string BankAddr3 = "BankAddr3";
			public const string BankAddr4 = "BankAddr4";
			public const string BankInstruction = "BankInstruction";
			public const string Bookingtext = "Bookingtext";
			public const string ComReference = "ComReference";
			public const string Message = "Message";
			public const string Abroad = "Abroad";
			public const string Currency = "Currency";
			public const string Country = "Country";
			public const string Flag = "Flag";
			public const string CategoryName = "CategoryName";
			public const string CMFibuName = "CMFibuName";
			public const string CMPeriodeId = "CMPeriodeId";
			public const string CMBookingId = "CMBookingId";
			public const string VisumUser1 = "VisumUser1";
			public const string VisumUser2 = "VisumUser2";
			public const string EbppPaymentId = "EbppPaymentId";
			public const string DocType = "DocType";
			public const string InDate = "InDate";
			public const string DetailLink1 = "DetailLink1";
			public const string PdfAvailable = "PdfAvailable";
			public const string XmlAvailable = "XmlAvailable";
			public const string ListName = "ListName";
			public const string DtaAbsId = "DtaAbsId";
			public const string DtaAufId = "DtaAufId";
			public const string SELLAZAStatusFlag = "SELLAZAStatusFlag";
			public const string MandatorId = "MandatorId";
			public const string HolderName = "HolderName";
			public const string HolderStrtNm = "HolderStrtNm";
			public const string HolderBldgNb = "HolderBldgNb";
			public const string HolderPstCd = "HolderPstCd";
			public const string HolderTwnNm = "HolderTwnNm";
			public const string HolderAdrLine1 = "HolderAdrLine1";
			public const string HolderAdrLine2 = "HolderAdrLine2";
			public const string HolderCtry = "HolderCtry";
			public const string HolderAddressType = "HolderAddressType";
			public const string BenName = "BenName";
			public const string BenStrtNm = "BenStrtNm";
			public const string BenBldgNb = "BenBldgNb";
			public const string BenPstCd = "BenPstCd";
			public const string BenTwnNm = "BenTwnNm";
			public const string BenAdrLine1 = "BenAdrLine1";
			public const string BenAdrLine2 = "BenAdrLine2";
			public const string BenCtry = "BenCtry";
			public const string BenAddressType = "BenAddressType";
			public const string BankName = "BankName";
			public const string BankStrtNm = "BankStrtNm";
			public const string BankBldgNb = "BankBldgNb";
			public const string BankPstCd = "BankPstCd";
			public const string BankTwnNm = "BankTwnNm";
			public const string BankAdrLine1 = "BankAdrLine1";
			public const string BankAdrLine2 = "BankAdrLine2";
			public const string BankCtry = "BankCtry";
			public const string BankAddressType = "BankAddressType";
			public const string Beneficiary = "Beneficiary";
			public const string Bank = "Bank";
			public const string Holder = "Holder";
			public const string QRCode = "QRCode";
		}
		#endregion
	
		#region PropertyNames
		/// <summary>
		/// Entity property names assigned to each column's PropertyName in the constructor. Each
		/// constant here has a same-named constant in ColumnNames.
		/// </summary>
		public class PropertyNames
		{
			public const string PaymentId = "PaymentId";
			public const string CategoryId = "CategoryId";
			public const string AccountId = "AccountId";
			public const string Number = "Number";
			/// <summary>
			/// Differs in case from ColumnNames.Bc ("BC"). Code that matches columns by property
			/// name must use "Bc", and code that matches by database column name must use "BC".
			/// </summary>
			public const string Bc = "Bc";
			public const string Description = "Description";
			public const string HolderAddr1 = "HolderAddr1";
			public const string HolderAddr2 = "HolderAddr2";
			public const string HolderAddr3 = "HolderAddr3";
			public const string HolderAddr4 = "HolderAddr4";
			public const string PaymentType = "PaymentType";
			public const string DueDate = "DueDate";
			public const string Archived = "Archived";
			public const string Amount = "Amount";
			public const string BenAccount = "BenAccount";
			public const string BenAddr1 = "BenAddr1";
			public const string BenAddr2 = "BenAddr2";
			public const string BenAddr3 = "BenAddr3";
			public const string BenAddr4 = "BenAddr4";
			public const string BankAccount = "BankAccount";
			public const string BankBIC = "BankBIC";
			public const string BankBC = "BankBC";
			public const string BankAddr1 = "BankAddr1";
			public const string BankAddr2 = "BankAddr2";
			public const string BankAddr3 = "BankAddr3";
			public const string BankAddr4 = "BankAddr4";
			public const string BankInstruction = "BankInstruction";
			public const string Bookingtext = "Bookingtext";
			public const string ComReference = "ComReference";
			public const string Message = "Message";
			public const string Abroad = "Abroad";
			public const string Currency = "Currency";
			public const string Country = "Country";
			public const string Flag = "Flag";
			public const string CategoryName = "CategoryName";
			public const string CMFibuName = "CMFibuName";
			public const string CMPeriodeId = "CMPeriodeId";
			public const string CMBookingId = "CMBookingId";
			public const string VisumUser1 = "VisumUser1";
			public const string VisumUser2 = "VisumUser2";
			public const string EbppPaymentId = "EbppPaymentId";
			public const string DocType = "DocType";
			public const string InDate = "InDate";
			public const string DetailLink1 = "DetailLink1";
			public const string PdfAvailable = "PdfAvailable";
			public const string XmlAvailable = "XmlAvailable";
			public const string ListName = "ListName";
			public const string DtaAbsId = "DtaAbsId";
			public const string DtaAufId = "DtaAufId";
			public const string SELLAZAStatusFlag = "SELLAZAStatusFlag";
			public const string MandatorId = "MandatorId";
			public const string HolderName = "HolderName";
			public const string HolderStrtNm = "HolderStrtNm";
			public const string HolderBldgNb = "HolderBldgNb";
			public const string HolderPstCd = "HolderPstCd";
			public const string HolderTwnNm = "HolderTwnNm";
			public const string HolderAdrLine1 = "HolderAdrLine1";
			public const string HolderAdrLine2 = "HolderAdrLine2";
			public const string HolderCtry = "HolderCtry";
			public const string HolderAddressType = "HolderAddressType";
			public const string BenName = "BenName";
			public const string BenStrtNm = "BenStrtNm";
			public const string BenBldgNb = "BenBldgNb";
			public const string BenPstCd = "BenPstCd";
			public const string BenTwnNm = "BenTwnNm";
			public const string BenAdrLine1 = "BenAdrLine1";
			public const string BenAdrLine2 = "BenAdrLine2";
			public const string BenCtry = "BenCtry";
			public const string BenAddressType = "BenAddressType";
			public const string BankName = "BankName";
			public const string BankStrtNm = "BankStrtNm";
			public const string BankBldgNb = "BankBldgNb";
			public const string BankPstCd = "BankPstCd";
			public const string BankTwnNm = "BankTwnNm";
			public const string BankAdrLine1 = "BankAdrLine1";
			public const string BankAdrLine2 = "BankAdrLine2";
			public const string BankCtry = "BankCtry";
			public const string BankAddressType = "BankAddressType";
			public const string Beneficiary = "Beneficiary";
			public const string Bank = "Bank";
			public const string Holder = "Holder";
			public const string QRCode = "QRCode";
		}		
		#endregion
	}
}
