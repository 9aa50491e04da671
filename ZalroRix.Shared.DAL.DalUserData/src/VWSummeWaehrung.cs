/*
 * Entity for the VWSummeWaehrung view, with a static helper that loads every row sorted by
 * SumSaldo from the largest down. Save sends the outer call through
 * DalDBManager.SaveEntityWithRetry, and the RetryOperations flag routes any nested call. The
 * KindOfDB constructors select the connection.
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
	[XmlType("VWSummeWaehrung")]	
	public partial class VWSummeWaehrung : esVWSummeWaehrung
	{
				/// <summary>
				/// Returns true only when LoadAll succeeds and rows came back. It returns false on
				/// an empty result, a failed load or an exception. Once the collection is built,
				/// dataTable stays assigned, so after an exception the caller may still get a
				/// non-null, unloaded collection.
				/// </summary>
				public static bool GetSummenProWaehrung(out VWSummeWaehrungCollection dataTable)
		{
			dataTable = null;
			// Cleared first so that text left by an earlier call is not read as this call's
			// failure.
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				// Unterschiede müssen nach Währung aufgelöst werden.
				dataTable = new VWSummeWaehrungCollection(KindOfDB.UserData);
				
				dataTable.Query.OrderBy("SumSaldo", esOrderByDirection.Descending);
				
				if (dataTable.LoadAll())
				{
					return dataTable.HasData;
				}
				
				return false;
			}
			catch (Exception exc)
			{
				// Joins Strings.String2 and the exception message with a blank line. For example,
				// the message "timeout" gives String2 + "\n\n" + "timeout".
				UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, exc.Message);
				return false;
			}
		}        public bool RetryOperations = true;

		
		public VWSummeWaehrung()
		{
		}
		
		public VWSummeWaehrung(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);

		}
		public VWSummeWaehrung(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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
            return new VWSummeWaehrung();
        }
        #endregion
		
		public override void Save()
		{
			if (RetryOperations)
			{
				try
				{
					// Set to false before delegating, so any call back into Save on this entity
					// takes the base.Save branch. The finally resets it to true even if the save
					// throws.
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
        /// Used by the C# 'implicit' keyword to define a custom cast from a VWSummeWaehrung
		/// object to an ProxyStub object that can be exposed over a Proxy.
        /// </summary>
        public static implicit operator VWSummeWaehrungProxyStub(VWSummeWaehrung entity)
        {
            return new VWSummeWaehrungProxyStub(entity);
        }

		#endregion
	}
}
