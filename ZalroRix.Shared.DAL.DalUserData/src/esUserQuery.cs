/*
 * Base query class for the User table. Each property returns a new esQueryItem bound to this
 * query, carrying a UserMetadata column name and its EntitySpaces type, for use in Where, Select
 * and similar clauses.
 */
using System;
using System.Data.Common;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esUserQuery : esDynamicQuery
	{
		/// <summary>
		/// Links the query to the shared UserMetadata instance, which holds the column list and
		/// provider maps.
		/// </summary>
		protected override IMetadata Meta { get { return UserMetadata.Meta(); } }

		#region QueryItem Properties
		
		/// <summary>
		/// A new item is created on each read, so each use of UserId in an expression is a separate
		/// object naming the same column.
		/// </summary>
		public esQueryItem UserId

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.UserId, esSystemType.Int32); }
		}

		public esQueryItem Name

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.Name, esSystemType.String); }
		}

		public esQueryItem PasswordHash

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.PasswordHash, esSystemType.String); }
		}

		public esQueryItem Description

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.Description, esSystemType.String); }
		}

		public esQueryItem Type

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.Type, esSystemType.Int32); }
		}

		public esQueryItem ResetPassword

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.ResetPassword, esSystemType.String); }
		}

		public esQueryItem OTPWSecret

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.OTPWSecret, esSystemType.String); }
		}

		public esQueryItem OTPWInitialPassword

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.OTPWInitialPassword, esSystemType.String); }
		}

		public esQueryItem OTPWOptions

		{
			get { return new esQueryItem(this, UserMetadata.ColumnNames.OTPWOptions, esSystemType.Int32); }
		}
		
		#endregion
	}
}
