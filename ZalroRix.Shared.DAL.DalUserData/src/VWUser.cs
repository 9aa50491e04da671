/*
 * Entity for the VWUser view. Its constructors can bind it to a chosen database, and its Save
 * routes the outer call through DalDBManager.SaveEntityWithRetry. The public RetryOperations field
 * picks the path: true sends Save to the retry helper, false calls base.Save directly. An implicit
 * cast wraps the entity in a VWUserProxyStub.
 */
using System;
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
	[XmlType("VWUser")]	
	public partial class VWUser : esVWUser
	{
				public bool RetryOperations = true;

		
		public VWUser()
		{
		}
		
		public VWUser(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);

		}
		public VWUser(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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
            return new VWUser();
        }
        #endregion
		
		public override void Save()
		{
			if (RetryOperations)
			{
				try
				{
					// Cleared before delegating so that a nested Save on this entity runs
					// base.Save. The finally restores true even if saving throws, so the next call
					// uses the retry path again.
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
        /// Used by the C# 'implicit' keyword to define a custom cast from a VWUser
		/// object to an ProxyStub object that can be exposed over a Proxy.
        /// </summary>
        public static implicit operator VWUserProxyStub(VWUser entity)
        {
            return new VWUserProxyStub(entity);
        }

		#endregion
	}
}
