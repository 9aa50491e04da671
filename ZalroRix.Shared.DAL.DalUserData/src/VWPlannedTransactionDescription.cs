/*
 * Entity for planned transaction description rows, with no lookups of its own. Constructors bind
 * the connection through DalDBManager, read-only unless a DbOpenMode is passed. Save sends the row
 * through DalDBManager.SaveEntityWithRetry when RetryOperations is true. While it is false, Save
 * uses base.Save.
 */
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")] 
	[DataContract]
	[XmlType("VWPlannedTransactionDescription")]
	public partial class VWPlannedTransactionDescription : esVWPlannedTransactionDescription
	{
		/// <summary>
		/// Save sets this to false for the length of SaveEntityWithRetry and back to true
		/// afterwards.
		/// </summary>
		public bool RetryOperations = true;
		public VWPlannedTransactionDescription()
		{
		}

		public VWPlannedTransactionDescription(KindOfDB kindOfDB)
		{
		    // An entity built this way is read-only unless the two-argument constructor is used.
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);		}

		public VWPlannedTransactionDescription(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);		}


		public virtual void AddNew()
		{
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		
		#region Custom Properties
		#endregion
		
        override public esEntity CreateInstance()
        {
            // The copy gets no connection string from this instance.
            return new VWPlannedTransactionDescription();
        }
			
		#region Copy From
		#endregion
		
		#region Operators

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
                    // Reset in finally, so an exception from the retry helper still leaves the
                    // flag true for the next Save.
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
        static public implicit operator VWPlannedTransactionDescriptionProxyStub(VWPlannedTransactionDescription entity)
		{
            return new VWPlannedTransactionDescriptionProxyStub(entity);
		}
		#endregion
	}
	
	
}
