/*
 * Entity for the VWUserMandator view, with static lookups that query it on the UserData database.
 * Two helpers return the whole view as a DataTable sorted by Mandator or by Name. Two return
 * collections filtered by user name or by user id, and one builds a collection filtered by
 * mandator id without loading it. Save goes through DalDBManager.SaveEntityWithRetry unless
 * RetryOperations is false.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("VWUserMandator")]	
	public partial class VWUserMandator : esVWUserMandator
	{
				/// <summary>
				/// The display text is the Mandator value alone, not the user name.
				/// </summary>
				public override string ToString()
		{
			return this.Mandator;
		}
				public static DataTable GetMandatorUserTable()
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				VWUserMandatorQuery query = new VWUserMandatorQuery(KindOfDB.UserData);
				query.OrderBy(query.Mandator.Ascending);
				return query.LoadDataTable();
			}
			catch
			{
				// Any exception yields null and no error text is recorded, so null is the only
				// sign of failure.
				return null;
			}
		}

		public static DataTable GetUserMandatorTable()
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				VWUserMandatorQuery query = new VWUserMandatorQuery(KindOfDB.UserData);
				// Same query as GetMandatorUserTable but sorted by Name, so rows for one user come
				// together.
				query.OrderBy(query.Name.Ascending);
				return query.LoadDataTable();
			}
			catch
			{
				return null;
			}
		}

		public static VWUserMandatorCollection GetMandatorsForUsername(string userName)
		{
			// Mandanten des Benutzers einlesen.
			VWUserMandatorCollection coll = new VWUserMandatorCollection(KindOfDB.UserData);
			coll.Query.Where(coll.Query.Name.Equal(userName));

			// Returns the collection only when Load reports success, otherwise null, so callers
			// must check for null before iterating. Exceptions are not caught here.
			if (coll.Query.Load())
			{
				return coll;
			}
			return null;
		}

		public static VWUserMandatorCollection GetMandatorsForUserId(int userId)
		{
			// Mandanten des Benutzers einlesen.
			VWUserMandatorCollection coll = new VWUserMandatorCollection(KindOfDB.UserData);
			coll.Query.Where(coll.Query.UserId.Equal(userId));
            coll.Query.OrderBy(coll.Query.Mandator.Ascending);

			if (coll.Query.Load())
			{
				return coll;
			}
			return null;
		}

		public static VWUserMandatorCollection GetMandatorById(int mandatorId)
		{
			VWUserMandatorCollection coll = new VWUserMandatorCollection(KindOfDB.UserData);
			coll.Query.Where(coll.Query.MandatorId.Equal(mandatorId));
			// Only the filter is set and no load runs, so the returned collection holds no rows
			// until the caller loads it.
			return coll;
		}        public bool RetryOperations = true;

		
		public VWUserMandator()
		{
		}
		
		public VWUserMandator(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);

		}
		public VWUserMandator(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public virtual void AddNew()
		{
		}

		#region Debug Property
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get 
			{
				return base.Debug;
			}
		}
		#endregion

        #region CreateInstance
        public override esEntity CreateInstance()
        {
            return new VWUserMandator();
        }
        #endregion
		
		public override void Save()
		{
			if (RetryOperations)
			{
				try
				{
					this.RetryOperations = false;
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#region Implicit Casts
    
        /// <summary>
        /// Used by the C# 'implicit' keyword to define a custom cast from a VWUserMandator
		/// object to an ProxyStub object that can be exposed over a Proxy.
        /// </summary>
        public static implicit operator VWUserMandatorProxyStub(VWUserMandator entity)
        {
            return new VWUserMandatorProxyStub(entity);
        }

		#endregion
	}
}
