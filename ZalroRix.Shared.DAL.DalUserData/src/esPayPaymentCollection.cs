/*
 * Abstract base for a collection of PayPayment entities that sends Save through
 * DalDBManager.SaveCollectionWithRetry and keeps a query bound to the collection, built the same
 * way as the entity's. RetryOperations works as a re-entry guard. It is false while the retry
 * helper runs, so a Save call made during that time goes straight to base.Save, and the finally
 * block restores it even when the helper throws.
 */
using System;
using System.Data.Common;
using System.ComponentModel;
using System.CodeDom.Compiler;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'PayPayment' table
	/// </summary>
	
	[Serializable]
	abstract public class esPayPaymentCollection : esEntityCollection<PayPayment>
	{		
		/// <summary>
		/// Setting this to false makes Save skip the retry helper and call base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		protected esPayPaymentCollection()
		{
		}

		#region User Mandated Methods
		
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
		
		#endregion	
		
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return PayPaymentMetadata.Meta();
			}
		}

		override protected string GetCollectionName()
		{
			return "PayPaymentCollection";
		}  

		#region Query Logic
		[BrowsableAttribute( false )]
		public PayPaymentQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PayPaymentQuery();
					this.InitQuery(query);
				}

				// Returns the query passed to Load, or one created and wired here when none is
				// set.
				return (PayPaymentQuery)this.query;
			}
		}
		
		public bool Load(PayPaymentQuery query)
		{
			this.query = query;

            this.InitQuery(this.query);

			return this.Query.Load();
		}

		/// <summary>
		/// Called by the base class to get the query, created and wired here when none is set.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null) 
			{
				this.query = new PayPaymentQuery();
				this.InitQuery(query);
			}

			return this.query;
		}		
		
		protected void InitQuery(PayPaymentQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = this.Connection;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException if the base class passes a query of another type.
		/// </summary>
		override protected void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((PayPaymentQuery)query);
		}

		private PayPaymentQuery query;
		#endregion
		
	}
}
