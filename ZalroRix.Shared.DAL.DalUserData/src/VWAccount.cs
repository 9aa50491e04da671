/*
 * Reads account rows from the UserData database and exposes each account holder's address through
 * IAccountHolderAddress. GetFilteredCollection builds the account list for one mandator and
 * returns it sorted by number. Some of its filters depend on the keyboard modifier state and on a
 * profile setting. The other members follow the entity pattern: connection-setting constructors,
 * Save routed through DalDBManager's retry wrapper with a re-entry flag, and a conversion to a
 * proxy stub.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;
using StructuredAddress = ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable, XmlType("VWAccount"), DataContract, DebuggerDisplay("Data = {Debug}")]
    public class VWAccount : esVWAccount, StructuredAddress.IAccountHolderAddress
    {

        /// <summary>
        /// Returns null, not an empty collection, when no account passes the filters, so callers
        /// must check for null.
        /// </summary>
        public static VWAccountCollection GetFilteredCollection(int mandatorId)
        {
            VWAccountCollection tmpColl = new VWAccountCollection(KindOfDB.UserData);

            tmpColl.Query.Where(tmpColl.Query.MandatorId.Equal(mandatorId));

            // Rows whose Bc equals "99999" are hidden unless Shift and Control are both held at
            // the moment of the call. Holding only one of them still applies the filter.
            if (!KeyIsPressed(System.Windows.Forms.Keys.Shift) || !KeyIsPressed(System.Windows.Forms.Keys.Control))
                tmpColl.Query.Where(tmpColl.Query.Bc.NotEqual("99999"));

            // Inactive accounts are shown unless the setting says otherwise, because the profile
            // value falls back to true. Only when the setting is false is the list limited to rows
            // with Active equal to 1.
            if (!Settings.GetProfileBool("CCAccounts", "ShowInactive", true))
                tmpColl.Query.Where(tmpColl.Query.Active.Equal(1));

            tmpColl.Query.OrderBy(tmpColl.Query.Number.Ascending);

            if (tmpColl.Query.Load())
                return tmpColl;
            else
                return null;

        }

        /// <summary>
        /// Reads the current modifier state from Windows Forms and checks that every bit of key is
        /// set. The result depends on the keyboard at call time, not on any input event.
        /// </summary>
        private static bool KeyIsPressed(System.Windows.Forms.Keys key)
        {
            return (System.Windows.Forms.Control.ModifierKeys & key) == key;
        }

        /// <summary>
        /// Whether to retry the operations if deadlock occurs.
        /// </summary> 
        public bool RetryOperations = true;


        #region Constructors

        public VWAccount()
        {
        }

        public VWAccount(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

        public VWAccount(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion Constructors
       
        #region AddNew & Save

        /// <summary>
        /// If AutoKeys are implemented, they are set in this method.
        /// </summary>
        public virtual void AddNew()
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        public override esEntity CreateInstance()
        {
            return new VWAccount();
        }
        #region Save()
        /// <summary>
        /// Save method that calls the base class with assigned Retry.  If it fails
        /// for whatever reason, it will retry the save operation. May override for
        /// rules and transactional control.
        /// </summary>
        public override void Save()
        {
            // Uses the same guard as the other entities: clearing the flag makes a Save re-entered
            // from SaveEntityWithRetry call base.Save. The finally block resets the flag even when
            // the save throws.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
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
        #endregion AddNew & Save


        #region Implicit stuff

        /// <summary>
        /// Wraps the account in a new VWAccountProxyStub so it can be passed where the stub type is
        /// expected.
        /// </summary>
        public static implicit operator VWAccountProxyStub(VWAccount entity)
        {
            return new VWAccountProxyStub(entity);
        }
        #endregion Implicit stuff
    }
}
