using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// An e-bill (EBPP) of the current mandator, and the payment it was turned into.
	/// </summary>
	[Serializable]
	[DataContract]
	[XmlType("EbppPayment")]
	[DebuggerDisplay("Data = {Debug}")]
	public partial class EbppPayment : esEbppPayment
	{
		/// <summary>
		/// Outcome of importing one e-bill. Both sets of names are used by the callers.
		/// </summary>
		public enum EbppImportResult
		{
			Successful,
			ImportedAsEvidence,
			AlreadyExists,
			ok = Successful,
			credit = ImportedAsEvidence,
			doublet = AlreadyExists
		}

		public EbppPayment()
		{
		}

		public EbppPayment(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EbppPayment(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

		public override esEntity CreateInstance()
		{
			return new EbppPayment();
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

		#region Static helpers

		/// <summary>
		/// The e-bills of the current mandator, newest due date first; null when there are none.
		/// </summary>
		public static EbppPaymentCollection GetCollection()
		{
			var coll = new EbppPaymentCollection(KindOfDB.UserData);
			coll.Query.Where(coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId);
			coll.Query.OrderBy(coll.Query.DueDate.Descending);
			return coll.Query.Load() ? coll : null;
		}

		/// <summary>
		/// The e-bill with that id, or null.
		/// </summary>
		public static EbppPayment GetEbppPayment(Guid ebppPaymentId)
		{
			var ebpp = new EbppPayment(KindOfDB.UserData);
			return ebpp.LoadByPrimaryKey(ebppPaymentId) ? ebpp : null;
		}

		/// <summary>
		/// The e-bill a payment was made from, or null.
		/// </summary>
		public static EbppPayment GetEbppPaymentByPaymentId(Guid paymentId)
		{
			var ebpp = new EbppPayment(KindOfDB.UserData);
			ebpp.Query.Where(ebpp.Query.PaymentId == paymentId);
			return ebpp.Query.Load() ? ebpp : null;
		}

		/// <summary>
		/// Records the payment made from an e-bill. Nothing happens for an empty id on either side.
		/// </summary>
		public static void LinkToPayment(Guid ebppPaymentId, Guid paymentId)
		{
			if (ebppPaymentId == Guid.Empty || paymentId == Guid.Empty)
				return;

			var ebpp = new EbppPayment(KindOfDB.UserData, DbOpenMode.ReadWrite);
			if (ebpp.LoadByPrimaryKey(ebppPaymentId))
			{
				ebpp.PaymentId = paymentId;
				ebpp.Save();
			}
		}

		/// <summary>
		/// Deletes the e-bills with the given ids. False (with LastErrorMessage set) when the delete fails.
		/// </summary>
		public static bool DeleteCollection(Guid[] ebppPaymentIds)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
				var coll = new EbppPaymentCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
				coll.Query.Where(coll.Query.EbppPaymentId.In(ebppPaymentIds.Cast<object>().ToArray()));
				if (coll.Query.Load())
				{
					coll.MarkAllAsDeleted();
					coll.Save();
				}
				return true;
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}

		#endregion
	}
}
