/*
 * Reads category rules from the user-data store by account and labels each rule with its name and
 * the account's formatted number. The three loaders build a collection on a read-only user-data
 * connection, filter by account (and by status 1 for active rules), sort by RouleIndex and return
 * null when Load reports false. Save uses a RetryOperations guard and sends the write through
 * DalDBManager.SaveEntityWithRetry.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalShared;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContract]
	[System.Xml.Serialization.XmlType("VWCategoryRoule")]
	public class VWCategoryRoule : esVWCategoryRoule
	{		
		#region User Defined

        /// <summary>
        /// An empty accountId drops the account filter and returns the rules of every account,
        /// ordered by index and then by account. There is no mandator filter here.
        /// </summary>
        public static VWCategoryRouleCollection GetCollectionByAccount(Guid accountId) 
        {
            VWCategoryRouleCollection coll = new VWCategoryRouleCollection(ZalroRix.Shared.Core.KindOfDB.UserData);
            if(accountId != Guid.Empty) coll.Query.Where(coll.Query.AccountId.Equal(accountId));
            coll.Query.OrderBy(coll.Query.RouleIndex.Ascending, coll.Query.AccountId.Ascending);

            if(coll.Query.Load())
                return coll;

            return null;
        }
        
        /// <summary>
        /// Unlike GetCollectionByAccount, an empty id is filtered on as is, so it matches only rows
        /// whose AccountId equals Guid.Empty.
        /// </summary>
        public static VWCategoryRouleCollection GetRoulesForAccount(Guid accountId) 
        {
            VWCategoryRouleCollection coll = new VWCategoryRouleCollection(ZalroRix.Shared.Core.KindOfDB.UserData); 
            coll.Query.Where(coll.Query.AccountId.Equal(accountId));
            coll.Query.OrderBy(coll.Query.RouleIndex.Ascending);

            if(coll.Query.Load())
                return coll;

            return null;
        }

        public static VWCategoryRouleCollection GetActiveRoulesForAccount(Guid accountId) 
        {
            VWCategoryRouleCollection coll = new VWCategoryRouleCollection(ZalroRix.Shared.Core.KindOfDB.UserData); 
            coll.Query.Where(coll.Query.AccountId.Equal(accountId));
            // Keeps only rules whose RouleStatus equals 1, on top of the account filter.
            coll.Query.Where(coll.Query.RouleStatus.Equal(1));
            coll.Query.OrderBy(coll.Query.RouleIndex.Ascending);

            if(coll.Query.Load())
                return coll;

            return null;
        }      
        #endregion    

        public override string ToString()
        {
            // The label is the rule name followed, in brackets, by Account.DisplayFormat applied
            // to the Number and AccountType columns.
            return String.Format("{0} ({1})", this.RouleName, Account.DisplayFormat(this.Number, this.AccountType));
        }       

		/// <summary>
		/// While this is true, Save goes through the retry helper.
		/// </summary>
		public bool RetryOperations = true;
        
		#region Simple Constructors
       
        public VWCategoryRoule()
        {
        }

        public VWCategoryRoule(ZalroRix.Shared.Core.KindOfDB kindOfDB) 
        {
            // Read-only connection to the given database; the two-argument constructor lets the
            // caller pick the mode.
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.Readonly);
        }

        public VWCategoryRoule(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

		public virtual void AddNew()
        {
        }

        #region UserDefinedTriggers     

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

        public override EntitySpaces.Core.esEntity CreateInstance()
        {
            // Built with the parameterless constructor, so no connection string is set on it.
            return new VWCategoryRoule();
        }

        /// <summary>
        /// Clears RetryOperations while SaveEntityWithRetry runs, so any Save on this entity during
        /// that call goes to base.Save. The finally block restores the flag even when the save
        /// fails.
        /// </summary>
        public override void Save()
        {
            if (this.RetryOperations)
            {
                this.RetryOperations = false;

                try
                {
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

        public static implicit operator VWCategoryRouleProxyStub(VWCategoryRoule entity)
        {
            return new VWCategoryRouleProxyStub(entity);
        }
        #endregion
    }
}
