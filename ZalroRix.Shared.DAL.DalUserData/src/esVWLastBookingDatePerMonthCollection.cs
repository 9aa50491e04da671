/*
 * Abstract base collection for VWLastBookingDatePerMonth entities, tying the collection to the
 * shared metadata, a lazily created query and DalDBManager's retrying save. Query and
 * GetDynamicQuery share one cached query field. InitQuery binds each query it is given to this
 * collection's load callback and, if the query has none, to the collection's connection.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

using ZalroRix.Shared.DAL.DalUserData;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWLastBookingDatePerMonthCollection : esEntityCollection<VWLastBookingDatePerMonth>
	{
		#region IEsVWLastBookingDatePerMonthCollection Members

		/// <summary>
		/// Cleared only while SaveCollectionWithRetry is running.
		/// </summary>
		public bool RetryOperations = true;

		#endregion
	
		protected override string GetCollectionName()
		{
			return "VWLastBookingDatePerMonthCollection";
		}

		#region Protected properties	

		protected override IMetadata Meta
		{
			get { return VWLastBookingDatePerMonthMetadata.Meta(); }
		}

		#endregion

		#region Query Logic
		[System.ComponentModel.Browsable(false)]
		public VWLastBookingDatePerMonthQuery Query
		{
			get
			{
                if (query == null)
                {
                    query = new VWLastBookingDatePerMonthQuery();
                    this.InitQuery(query);
                }

				return query;
			}
		}

		/// <summary>
		/// The passed query replaces the cached one, so later Query and GetDynamicQuery calls
		/// return it.
		/// </summary>
		public bool Load(VWLastBookingDatePerMonthQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}

		/// <summary>
		/// Same re-entry guard as the entity: the outermost call goes to SaveCollectionWithRetry
		/// with the flag cleared, nested calls go to base.Save, and the finally block restores the
		/// flag.
		/// </summary>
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

		#region Non-Public members
		private VWLastBookingDatePerMonthQuery query = null;

		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{ 
            if (query == null)
            {
                query = new VWLastBookingDatePerMonthQuery();
                this.InitQuery(query);
            }

			return query;
		}

		protected void InitQuery(VWLastBookingDatePerMonthQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
                query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException for a query of any other type.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((VWLastBookingDatePerMonthQuery)query);
		}
		#endregion		
		
		#endregion

		protected esVWLastBookingDatePerMonthCollection()
		{
		}
	}
}
