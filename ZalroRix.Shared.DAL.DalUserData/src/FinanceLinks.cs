/*
 * Reads, creates, saves and deletes finance link rows in the UserData database for the mandator
 * held in UserContext; each row is a name and a URL keyed by a Guid LinkId. The KindOfDB
 * constructors set the connection and stamp the current MandatorId. Save passes the entity once to
 * DalDBManager's retry helper, guarded by RetryOperations. A lazily loaded Mandator reference is
 * kept in step with MandatorId when it is assigned and again in ApplyPreSaveKeys.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System.Data.SqlClient;
	using System.Linq;

	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;

	using System.Diagnostics.CodeAnalysis;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;

	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("FinanceLinks")]
	public class FinanceLinks : esFinanceLinks
	{
		/// <summary>
		/// Returns the current mandator's links. Any exception yields null rather than an empty
		/// collection, so callers must check for null.
		/// </summary>
		public static FinanceLinksCollection LoadAll(DbOpenMode dbOpenMode = default(DbOpenMode))
		{
			try
			{
				var coll = new FinanceLinksCollection(KindOfDB.UserData, dbOpenMode);

				coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
				coll.LoadAll();
				return coll;
			}
			catch { return null; }
		}

		/// <summary>
		/// Builds an unsaved link for the current mandator. The parameterless constructor skips
		/// Initialize, so MandatorId is set explicitly here, and AddNew only supplies the new
		/// LinkId.
		/// </summary>
		public static FinanceLinks GetNewFinanceLink(String name, String url)
		{
			FinanceLinks retFinanceLinks = new FinanceLinks();
			retFinanceLinks.AddNew();
			retFinanceLinks.Bezeichnung = name;
			retFinanceLinks.Url = url;
			retFinanceLinks.MandatorId = UserContext.Instance.CurrentMandatorId;
			return retFinanceLinks;
		}

		/// <summary>
		/// Save clears this flag while the retry helper runs, so a Save that reaches this entity in
		/// that time calls base.Save directly. The finally restores the flag even if saving throws.
		/// </summary>
		public bool RetryOperations = true;

		public FinanceLinks()
		{
		}

		public FinanceLinks(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB);
			Initialize();
		}

		public FinanceLinks(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
			Initialize();
		}

		private void Initialize()
		{
			MandatorId = UserContext.Instance.CurrentMandatorId;
		}

		public virtual void AddNew()
		{
			LinkId = System.Guid.NewGuid();
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			return new FinanceLinks();
		}

		public override void Save()
		{
			if (RetryOperations)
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

		/// <summary>
		/// LastErrorMessage is cleared first. A null result then means either that no row has this
		/// key (the message stays empty) or that a failure occurred (the message is set and the
		/// exception logged).
		/// </summary>
		public static FinanceLinks Load(System.Guid linkId, DbOpenMode dbOpenMode = default(DbOpenMode))
		{
			UserContext.Instance.LastErrorMessage = "";
			var le = new FinanceLinks(KindOfDB.UserData, dbOpenMode);
			try
			{
				if (le.LoadByPrimaryKey(linkId))
					return le;
				return null;
			}
			catch (Exception e)
			{
				UserContext.Instance.LastErrorMessage = e.Message;
				Utilities.LogException(e);
				return null;
			}
		}

		public static bool Delete(Guid linkId)
		{
			UserContext.Instance.LastErrorMessage = "";
			var le = new FinanceLinks(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				// If no row is found, the method returns false and sets LastErrorMessage to
				// Strings.String1. The delete itself goes through the overridden Save and its
				// retry helper.
				if (le.LoadByPrimaryKey(linkId))
				{
					le.MarkAsDeleted();
					le.Save();
					return true;
				}
				UserContext.Instance.LastErrorMessage = Strings.String1;
				return false;
			}
			catch (Exception e)
			{
				UserContext.Instance.LastErrorMessage = e.Message;
				Utilities.LogException(e);
				return false;
			}
		}

		public static void DeleteOptimistic(System.Guid linkId)
		{
			// Deletes by key without reading the row. AcceptChanges makes the key-only entity
			// count as an unchanged stored row, so MarkAsDeleted can flag it. No KindOfDB
			// connection is chosen here.
			var tmpEntity = new FinanceLinks();
			tmpEntity.LinkId = linkId;
			tmpEntity.AcceptChanges();
			tmpEntity.MarkAsDeleted();
			tmpEntity.Save();
		}

		public static void DeleteOptimistic(System.Guid linkId, esSqlAccessType sqlAccessType)
		{
			var tmpEntity = new FinanceLinks();
			tmpEntity.LinkId = linkId;
			tmpEntity.AcceptChanges();
			tmpEntity.MarkAsDeleted();
			tmpEntity.Save(sqlAccessType);
		}

		public static implicit operator FinanceLinksProxyStub(FinanceLinks entity)
		{
			return new FinanceLinksProxyStub(entity);
		}
		#region UpTo*Mandator - Many To One

		/// <summary>
		/// Many to One
		/// </summary>
		[XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			get
			{
				if (es.IsLazyLoadDisabled) return null;

				// Returns null whenever lazy loading is disabled, even if a mandator was assigned.
				// Otherwise the mandator is loaded at most once, through this entity's connection
				// name and string so it comes from the same database. It is then registered for
				// pre-save key copying.
				if (_UpToMandatorByMandatorId == null && MandatorId != null)
				{
					_UpToMandatorByMandatorId = new Mandator();
					_UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
					_UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
					_UpToMandatorByMandatorId.Query.Where(_UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
					_UpToMandatorByMandatorId.Query.Load();
				}
				return _UpToMandatorByMandatorId;
			}

			set
			{
				this.RemovePreSave("UpToMandatorByMandatorId");

				// Assigning null clears both MandatorId and the cached mandator. Any other value
				// copies its MandatorId and registers it again for pre-save.
				if (value == null)
				{
					this.MandatorId = null;
					this._UpToMandatorByMandatorId = null;
				}
				else
				{
					this.MandatorId = value.MandatorId;
					this._UpToMandatorByMandatorId = value;
					this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
				}
			}
		}
		#endregion


		/// <summary>
		/// Before a save, unless this row is deleted, copies the referenced mandator's current key
		/// into MandatorId. A key the mandator receives after assignment therefore still reaches
		/// this row.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
			if (!this.es.IsDeleted && _UpToMandatorByMandatorId != null)
			{
				this.MandatorId = _UpToMandatorByMandatorId.MandatorId;
			}

		}

	}
}
