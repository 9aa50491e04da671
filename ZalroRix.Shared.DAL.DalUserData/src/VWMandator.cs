/*
 * Entity class for VWMandator rows on top of esVWMandator. The KindOfDB constructors give
 * DalDBManager the connection to configure. Save is sent through DalDBManager.SaveEntityWithRetry
 * while the public RetryOperations flag is true, and the flag stays false for the length of that
 * call.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
    [DataContractAttribute]
    [XmlType("VWMandator")]
	public class VWMandator : esVWMandator
	{
        /// <summary>
        /// Setting this to false makes Save call base.Save directly.
        /// </summary>
        public bool RetryOperations = true;

		public VWMandator()
			: base()
		{
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWMandator(Core.KindOfDB kindOfDB)
			: base()
		{
            // Default open mode is ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
        /// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWMandator(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public virtual void AddNew()
		{
			
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			// Created with the parameterless constructor, so DalDBManager sets no connection
			// string on it.
			return new VWMandator();
		}

		public override void Save()
		{
			if (RetryOperations)
			{
				// Cleared first, so a Save on this entity reached from inside SaveEntityWithRetry
				// goes to base.Save instead of the helper.
				RetryOperations = false;
				try
				{
                    Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					// Restored in finally, so even after an exception the next Save uses the
					// helper path.
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#region Static Quick Access Methods
		#endregion
	
		#region Quick Access Methods
		#endregion

		#region Private Fields
		#endregion
	
		#region String Properties
		#endregion
	
		#region Public Methods
		#endregion
		
		#region Query Logic
		#region implicit operator
		public static implicit operator VWMandatorProxyStub(VWMandator entity)
        {
			return new VWMandatorProxyStub(entity);
        }
		#endregion
		#endregion
	}

}
