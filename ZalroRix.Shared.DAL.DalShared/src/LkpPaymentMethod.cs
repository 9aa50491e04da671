using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// A row of the LkpPaymentMethod lookup table (the concrete class of esLkpPaymentMethod).
	/// </summary>
	[Serializable]
	[XmlType("LkpPaymentMethod"), DataContract()]
	[DebuggerDisplay("Data = {Debug}")]
	public class LkpPaymentMethod : esLkpPaymentMethod
	{
        public LkpPaymentMethod()
		{
		}

        public LkpPaymentMethod(KindOfDB kindOfDB)
		{
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

        public LkpPaymentMethod(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }

		public override esEntity CreateInstance()
		{
			return new LkpPaymentMethod();
		}

        public bool RetryOperations = true;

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
                base.Save();
        }
	}
}
