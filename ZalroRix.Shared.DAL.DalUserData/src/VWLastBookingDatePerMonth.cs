/*
 * Entity for the VWLastBookingDatePerMonth source, built on its EntitySpaces base class.
 * Constructors that take a KindOfDB point the entity's connection at that database through
 * DalDBManager, in read-write mode unless a mode is given. Save goes through the manager's retry
 * helper, guarded by a flag, and an implicit conversion wraps the entity in its proxy stub for
 * serialization.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContract]
	[System.Xml.Serialization.XmlType("VWLastBookingDatePerMonth")]
	public class VWLastBookingDatePerMonth : esVWLastBookingDatePerMonth
	{
		/// <summary>
		/// Sets no connection string, so the connection stays as the base class configures it.
		/// </summary>
		public VWLastBookingDatePerMonth() 
		{
		}
	
		public VWLastBookingDatePerMonth(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);

		}
	
		public VWLastBookingDatePerMonth(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);

		}
		
        /// <summary>
        /// Public and true by default. Setting it to false makes Save call base.Save directly,
        /// without the retry helper.
        /// </summary>
        public bool RetryOperations = true;

		#region Persistence Usage

        public virtual void AddNew()
        {
        }

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

		public override esEntity CreateInstance()
		{
			// The new instance comes from the parameterless constructor, so no KindOfDB connection
			// string is applied to it.
			return new VWLastBookingDatePerMonth();
		}

        public override void Save()
        {
            if (this.RetryOperations)
            {
                // The flag is cleared before the helper runs, so any Save made meanwhile goes
                // straight to base.Save. The finally block restores the flag even when the helper
                // throws.
                this.RetryOperations = false;
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    this.RetryOperations = true;
                }
            }
            else
                base.Save();
        }

		#endregion

		#region Implicit type conversions

		/// <summary>
		/// Converts a <see cref="T:ZalroRix.Shared.DAL.DalUserData.VWLastBookingDatePerMonth"/>
		/// object to a <see cref="T:ZalroRix.Shared.DAL.DalUserData.VWLastBookingDatePerMonthProxyStub" /> instance
		/// ensuring custom serialization.
		/// </summary>

        public static implicit operator ZalroRix.Shared.DAL.DalUserData.VWLastBookingDatePerMonthProxyStub(ZalroRix.Shared.DAL.DalUserData.VWLastBookingDatePerMonth entity)
        {
            return new VWLastBookingDatePerMonthProxyStub(entity);
        }
		#endregion
    }
}
