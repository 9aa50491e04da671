/*
 * Stores per-mandator profile settings in the USER database as key/value rows grouped by section,
 * using EntitySpaces entities. Writes go through WriteProfileString, which deletes, updates or
 * inserts a row for the current UserContext mandator. The typed writers format values with
 * ToString, and the typed readers parse the text returned by GetProfileString, falling back to a
 * caller-supplied default. Reads can be served from a dictionary built by
 * SettingsCollection.GetProfileStringsBySectionName, which saves one query per key. The
 * section-based helpers skip the database when no mandator is selected (id <= 0). Entity saves
 * pass through a retry wrapper that is controlled by the RetryOperations flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;						
using System.Xml.Serialization;							

using System.Diagnostics;

using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Defaults;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

			
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Entity for one settings row, identified by a Guid SettingsId and scoped by MandatorId,
	/// Section and Key.
	/// </summary>
	[Serializable]
	[DataContract]
	[XmlType("Settings")]
	[DebuggerDisplay("Data = {Debug}")]
	public class Settings : esSettings
	{
        /// <summary>
        /// Section names group related keys. The same key name can be stored under several sections
        /// independently.
        /// </summary>
        public const string sectionIxsaTro = "IxsaTro";
        public const string sectionCCAccounts = "CCAccounts";
        public const string sectionCCHousehold = "CCHousehold";
        public const string sectionCCEDocCenter = "CCEDocCenter";

        public const string keyShowHistory = "ShowHistory";
        public const string keyShowOverdue = "ShowOverdue";
        public const string keyDefaultDueDate = "DefaultDueDate";
        public const string keyShiftDate = "ShiftDate";
        public const string keyDefaultAccount = "DefaultAccount";
        public const string keyDefaultAccountId = "DefaultAccountId";
        public const string keyTodayPlusDays = "TodayPlusDays";
        public const string keyDayOfMonth = "DayOfMonth";
        public const string keyRoundCHFAmount = "RoundCHFAmount";
        public const string keyPrintJournal = "PrintJournal";
        public const string keyArchivwelleTros = "ArchivwelleTros";
        public const string keyAutoTransfer = "AutoTransfer";
        /// <summary>
        /// This key holds a format placeholder, so callers must string.Format it before use;
        /// formatting it with 3 gives "CreateIso20022_3".
        /// </summary>
        public const string keyCreateIso20022 = "CreateIso20022_{0}";
        public const string keyAbsenderID = "AbsenderID";
        public const string keyAuftraggeberID = "AuftraggeberID";
        public const string keyWinFibuNachfuehren = "WinFibuNachfuehren";
        public const string keyWinFibuBuchungsdatum = "WinFibuBuchungsdatum";
        public const string keyWinFibuAnzeigen = "WinFibuAnzeigen";
        public const string keyWinFibuMode = "WinFibuMode";
        public const string keyWinFibuBuchungstext = "WinFibuBuchungstext";
        public const string keyShowPaymentTypeTools = "ShowPaymentTypeTools";
        public const string keyShowWirPaymentTools = "ShowWirPaymentTools";
        public const string keyPaymentFilenameMask = "PaymentFilenameMask";
        public const string keyPaymentFilenameSequence = "PaymentFilenameSequence";
        public const string keyPaymentFilenamePath = "PaymentFilenamePath";
        public const string keyExternPaymentFilenamePath = "ExternPaymentFilenamePath";
        public const string keyShowPlannedTransactions = "ShowPlannedTransactions";
        public const string keyShowIntraDayTransactions = "ShowIntraDayTransactions";
        public const string keyPrintProtocol = "PrintProtocol";
        public const string keyIso20022Option = "Iso20022Option";
        public const string keyIso20022Filter = "Iso20022Filter";
        public const string keyIso20022FilterCount = "Iso20022FilterCount";
        public const string keyPainHintPostFinanceAlreadyShown = "PainHintPostFinanceAlreadyShown";

        public const string keySelectedDownloadAccounts = "SelectedDownloadAccounts";
        public const string keySelectedStatisticType = "SelectedStatisticType";
        public const string keySelectedStatisticOutput = "SelectedStatisticOutput";
        public const string keyStatisticExportName = "StatisticExportName";

        public const string keyShowInactive = "ShowInactive";
        public const string keyStandingOrderDaysInAdvance = "StandingOrderDaysInAdvance";
        public const string keyStandingOrderShiftDate = "StandingOrderShiftDate";
        public const string keyIgnoreStartDateFilter = "IgnoreStartDateFilter";

        /// <summary>Write Profile-String from database.</summary>
        /// <param name="strSection">section.</param>
        /// <param name="strKey">key.</param>
        /// <param name="strValue">value.</param>
        public static void WriteProfileString(string strSection, string strKey, string strValue)
        {
            // With no mandator selected, the write is silently ignored.
            if (UserContext.Instance.CurrentMandatorId <= 0)
                return;

            using (SettingsCollection settingsCollection = new SettingsCollection(KindOfDB.USER, DbOpenMode.ReadWrite))
            {
                // A null key deletes every row of the section for the current mandator.
                if (strKey == null)
                {
                    settingsCollection.Query
                        .Where(settingsCollection.Query.Section.Equal(strSection))
                        .Where(settingsCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

                    // Load returns false when nothing matches, so an absent section causes no
                    // save.
                    if (settingsCollection.Query.Load())
                    {
                        settingsCollection.MarkAllAsDeleted();
                        settingsCollection.Save();
                    }
                }
                else
                {
                    settingsCollection.Query
                        .Where(settingsCollection.Query.Section.Equal(strSection))
                        .Where(settingsCollection.Query.Key.Equal(strKey))
                        .Where(settingsCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

                    // Only the first matching row is updated or deleted. If duplicate rows exist
                    // for the same section, key and mandator, the others are left unchanged.
                    if (settingsCollection.Query.Load())
                    {
                        if (strValue == null)
                            settingsCollection[0].MarkAsDeleted();
                        else
                            settingsCollection[0].Value = strValue;

                        settingsCollection.Save();
                    }
                    else
                    {
                        // With no existing row, a null value means there is nothing to delete, so
                        // nothing is inserted.
                        if (strValue == null)
                            return;

                        // SettingsCollection.AddNew assigns a new Guid key. MandatorId is set
                        // explicitly so the row matches later lookups.
                        Settings obj = settingsCollection.AddNew();
                        obj.Section = strSection;
                        obj.Key = strKey;
                        obj.Value = strValue;
                        obj.MandatorId = UserContext.Instance.CurrentMandatorId;
                        settingsCollection.Save();
                    }
                }
            }
        }

        /// <summary>Write Profile-Bool from database.</summary>
        /// <param name="strSection">section.</param>
        /// <param name="strKey">key.</param>
        /// <param name="bValue">value.</param>
        public static void WriteProfileBool(string strSection, string strKey, bool bValue)
        {
            // bool.ToString gives "True" or "False", which bool.TryParse in GetProfileBool reads
            // back.
            WriteProfileString(strSection, strKey, bValue.ToString());
        }

        /// <summary>Write Profile-Int from database.</summary>
        /// <param name="strSection">section.</param>
        /// <param name="strKey">key.</param>
        /// <param name="nValue">value.</param>
        public static void WriteProfileInt(string strSection, string strKey, int nValue)
        {
            // The decimal text is read back by int.TryParse in GetProfileInt.
            WriteProfileString(strSection, strKey, nValue.ToString());
        }

        /// <summary>Read Profile-String from database.</summary>
        /// <param name="strSection">section.</param>
        /// <param name="strKey">key.</param>
        /// <param name="strDefault">default-value.</param>
        public static string GetProfileString(string strSection, string strKey, string strDefault, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
        {
            // The cache is looked up by key only and ignores strSection, so the dictionary must
            // hold the keys of a single section. A blank key bypasses the cache.
            if (cachedProfileStrings != null && !string.IsNullOrWhiteSpace(strKey))
            {
                string value;
                if (cachedProfileStrings.TryGetValue(strKey, out value))
                    return value;

                // With this flag set, a cache miss returns the default without querying the
                // database. Otherwise the lookup falls through to the database.
                if (returnDefaultIfNotFoundInCachedProfileStrings)
                    return strDefault;
            }

            Settings settings = null;

            // This check comes after the cache lookup, so cached values are returned even when no
            // mandator is selected.
            if (UserContext.Instance.CurrentMandatorId <= 0)
                return strDefault;

            try
            {
                settings = new Settings(KindOfDB.USER);
                settings.Query
                    .Where(settings.Query.Section.Equal(strSection))
                    .Where(settings.Query.Key.Equal(strKey))
                    .Where(settings.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

                // When no row matches, Load returns false and the method returns strDefault.
                if (settings.Query.Load())
                {
                    return settings.Value;
                }
            }
            catch (Exception ex)
            {
                // The connection string is attached to the exception data before logging. The
                // exception is then rethrown to the caller.
                Exceptions.AddData(ex, "ConnectionString", settings.es.Connection != null ? settings.es.Connection.ConnectionString : string.Empty);
                Utilities.LogException(ex);
                throw;
            }

            return strDefault;
        }

        /// <summary>Read Profile-Int from database.</summary>
        /// <param name="strSection">section.</param>
        /// <param name="strKey">key.</param>
        /// <param name="nDefault">default-value.</param>
        public static int GetProfileInt(string strSection, string strKey, int nDefault, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
        {
            try
            {
                // An empty default lets a missing entry be detected as blank. For example, "42"
                // gives 42, while "", "abc" or "4.5" give nDefault. The empty catch also turns
                // database exceptions rethrown by GetProfileString into nDefault.
                string strValue = GetProfileString(strSection, strKey, string.Empty, cachedProfileStrings, returnDefaultIfNotFoundInCachedProfileStrings);
                int value;
                if (!string.IsNullOrWhiteSpace(strValue) && int.TryParse(strValue, out value))
                    return value;
            }
            catch { }
            return nDefault;
        }

        /// <summary>
        /// Works like GetProfileInt but returns a nullable int. Passing null as nDefault lets a
        /// caller tell "not set or unparsable" apart from any stored number.
        /// </summary>
        public static int? GetProfileIntOpt(string strSection, string strKey, int? nDefault, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
        {
            try
            {
                string strValue = GetProfileString(strSection, strKey, string.Empty, cachedProfileStrings, returnDefaultIfNotFoundInCachedProfileStrings);
                int value;
                if (!string.IsNullOrWhiteSpace(strValue) && int.TryParse(strValue, out value))
                    return value;
            }
            catch { }
            return nDefault;
        }

        public static bool HideDuplicates
        {
            get
            {
                // The key is a literal rather than one of the constants above, and every get runs
                // a fresh query.
                return GetProfileBool(Settings.sectionCCAccounts, "HideDuplicates", false);
            }
        }

        /// <summary>Read Profile-Bool from database.</summary>
        /// <param name="strSection">section.</param>
        /// <param name="strKey">key.</param>
        /// <param name="bDefault">default-value.</param>
        public static bool GetProfileBool(string strSection, string strKey, bool bDefault, Dictionary<string, string> cachedProfileStrings = null, bool returnDefaultIfNotFoundInCachedProfileStrings = false)
        {
            try
            {
                string strValue = GetProfileString(strSection, strKey, string.Empty, cachedProfileStrings, returnDefaultIfNotFoundInCachedProfileStrings);
                bool value;
                // bool.TryParse ignores case, so "true" and "FALSE" parse, while "1" or "yes" fall
                // back to bDefault. Exceptions are swallowed as in GetProfileInt.
                if (!string.IsNullOrWhiteSpace(strValue) && bool.TryParse(strValue, out value))
                    return value;
            }
            catch { }
            return bDefault;
        }

        /// <summary>Check database for section and value.</summary>
        /// <param name="strSection">section.</param>
        /// <param name="strValue">value.</param>
        public static bool AnyEntryExists(string strSection, string strValue)
        {
            if (UserContext.Instance.CurrentMandatorId <= 0)
                return false;

            using (SettingsCollection settings = new SettingsCollection(KindOfDB.USER))
            {
                // Matches on Value rather than Key. The result is true if any row of the section
                // for the current mandator stores exactly strValue.
                settings.Query
                    .Where(settings.Query.Section.Equal(strSection) & settings.Query.Value.Equal(strValue))
                    .Where(settings.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

                settings.Load(settings.Query);

                return settings.Count != 0;
            }
        }

        /// <summary>Get the current stored FIBU booking mode from the Settings for DEFAULT Mandator.</summary>
        /// <returns>The booking mode.</returns>
        public static FibuBookingMode GetFibuBookingMode()
        {
            // Reads the IxsaTro/WinFibuMode entry of the current mandator. A missing or unparsable
            // value gives 0, and the number is cast to FibuBookingMode without a range check.
            return (FibuBookingMode)GetProfileInt(Settings.sectionIxsaTro, Settings.keyWinFibuMode, 0);
        }

        /// <summary>Delete by section.</summary>
        /// <param name="strSection">section.</param>
        public static void Delete(string strSection)
        {
            int currentMandatorId = UserContext.Instance.CurrentMandatorId;
            if (currentMandatorId <= 0)
                return;

            using (SettingsCollection settings = new SettingsCollection(KindOfDB.USER, DbOpenMode.ReadWrite))
            {
                settings.Query
                    .Where(settings.Query.Section.Equal(strSection))
                    .Where(settings.Query.MandatorId.Equal(currentMandatorId));

                // The Load result is ignored. With no matching rows, MarkAllAsDeleted and Save act
                // on an empty collection.
                settings.Load(settings.Query);

                settings.MarkAllAsDeleted();
                settings.Save();
            }
        }

		/// <summary>
		/// When true, Save goes through DalDBManager.SaveEntityWithRetry. When false, it calls
		/// base.Save directly.
		/// </summary>
		public bool RetryOperations = true;
		
		/// <summary>
		/// Sets no connection string. It is used by CreateInstance and by the DeleteOptimistic
		/// methods.
		/// </summary>
		public Settings()
		{
		}

		/// <summary>
		/// Opens the given database read-only and stamps the current mandator id on the entity.
		/// </summary>
		public Settings(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
            Initialize();
        }

		public Settings(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        void Initialize()
        {
            // A later LoadByPrimaryKey or Query.Load replaces this value with the stored
            // MandatorId.
            this.MandatorId = Shared.Core.UserContext.Instance.CurrentMandatorId;
        }

        virtual public void AddNew()
        {
			// Only assigns a new Guid key. No other column is reset.
			this.SettingsId = System.Guid.NewGuid();
		}


		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		override public esEntity CreateInstance()
		{
			// Returns an instance with no connection string set through DalDBManager.
			return new Settings();
		}
		
		public override void Save()
		{
			if (this.RetryOperations)
			{
                // The flag is cleared before the wrapper runs, so a Save call reached from inside
                // it goes straight to base.Save and does not re-enter the wrapper.
                this.RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // The finally block restores the flag, so the next Save is wrapped again even
                    // after an exception.
                    this.RetryOperations = true;
                }
            }
			else
			{
				base.Save();
			}
		}	
		
		public static Settings Load(System.Guid settingsId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
            // The message is reset first so a null result can be read: null with an empty message
            // means not found, and null with a message means an exception was logged.
            UserContext.Instance.LastErrorMessage = "";

			Settings entity = new Settings(KindOfDB.USER, dbOpenMode);
			
			try
			{
				if (entity.LoadByPrimaryKey(settingsId))
					return entity;
				else
					return null;
			}
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Returns true only after the row is marked deleted and saved. A missing row sets
		/// LastErrorMessage to Strings.String1, and an exception is logged and reported through
		/// LastErrorMessage.
		/// </summary>
		public static bool Delete(System.Guid settingsId)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			
			Settings entity = new Settings(KindOfDB.USER, DbOpenMode.ReadWrite);
		
			try
			{
				if (entity.LoadByPrimaryKey(settingsId))
				{
					entity.MarkAsDeleted();
					// This goes through the Save override above, so the delete uses the retry
					// wrapper.
					entity.Save();
					return true;
				}
				else
				{
					ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = Strings.String1;
					return false;
				}
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}
		
		public static void DeleteOptimistic(System.Guid settingsId)		
		{
			// Builds an entity holding only the key. AcceptChanges makes it look like an unchanged
			// loaded row, so MarkAsDeleted and Save issue a delete by SettingsId without reading
			// the row first.
			Settings entity = new Settings();
			entity.SettingsId = settingsId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save();
		}

		public static void DeleteOptimistic(System.Guid settingsId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)		
		{
			Settings entity = new Settings();
			entity.SettingsId = settingsId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			// Same as above, but the delete uses the overload that takes the given
			// esSqlAccessType.
			entity.Save(sqlAccessType);
		}

		public static implicit operator SettingsProxyStub(Settings entity)
		{
			return new SettingsProxyStub(entity);
		}
		
		#region Parent Entities
		
		[System.Xml.Serialization.XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			get
			{
				// With lazy loading disabled, the getter returns null even when a parent is
				// already cached.
				if (base.es.IsLazyLoadDisabled == true)
					return null;
				
				// The parent is loaded once and cached. If MandatorId is null, the field stays
				// null and loading is tried again on the next get.
				if(this._UpToMandatorByMandatorId == null)
				{
					if (this.MandatorId.HasValue == true)
					{
						this._UpToMandatorByMandatorId = new Mandator();
						// The parent reuses this entity's connection name and string, so it is
						// read from the same database.
						this._UpToMandatorByMandatorId.es.Connection.Name = base.es.Connection.Name;
						this._UpToMandatorByMandatorId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
						// Registering the parent lets ApplyPreSaveKeys copy its MandatorId onto
						// this row before saving.
						this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
						this._UpToMandatorByMandatorId.Query.Where(this._UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
						this._UpToMandatorByMandatorId.Query.Load();
					}
				}
				return this._UpToMandatorByMandatorId;
			}
			
			set
			{
				// The previous registration is removed first, so only the newly assigned parent,
				// if any, is tracked.
				this.RemovePreSave("UpToMandatorByMandatorId");

				if(value == null)
				{
					// Assigning null also clears the foreign key.
					this.MandatorId = null;
					this._UpToMandatorByMandatorId = null;
				}
				else
				{
					this.MandatorId = value.MandatorId;
					this._UpToMandatorByMandatorId = value;
					this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
				}
				
			}
		}		
		
		#endregion
		
		#region ACCESSORS

		override protected void ApplyPreSaveKeys()
		{
			// Before saving a row that is not being deleted, the registered parent's current
			// MandatorId is copied in. A key changed on the parent after assignment is therefore
			// carried into this row.
			if (!this.es.IsDeleted && this._UpToMandatorByMandatorId != null)
			{
				this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
			}
		}
		
		#endregion
	}
}
