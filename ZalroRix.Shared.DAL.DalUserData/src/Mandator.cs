/*
 * Data-access logic for mandator rows in the configuration database. Static methods create,
 * update, import, look up, count and delete mandators. New rows always get a number from
 * FirstFreeMandatorNumber and a fresh Guid. Deletion runs a current-mandator check, an optional
 * cloud veto, a lock, a transactional cascade and then removal of the mandator's data directory,
 * in that order. Instance members lazily load child collections on the parent's connection and
 * register them for post-save. After a save, ApplyPostSaveKeys writes the mandator's key into
 * newly added child rows. Save itself goes through a retry helper, guarded by the RetryOperations
 * flag.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
    using System.Runtime.Serialization;
    using System.Xml;
    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Locking;
    using ZalroRix.Shared.Core.LockAreas;
    using ZalroRix.Shared.Core.Log;
    using ZalroRix.Shared.DAL.DalShared;

	/// <summary>
	/// The serialization attributes expose the entity under the XML type name "Mandator", and the
	/// debugger shows the Debug view declared further down. Navigation collections are marked
	/// XmlIgnore, so XML serialization carries only the mandator's own columns.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
    [DataContract()]
    [System.Xml.Serialization.XmlType("Mandator")]
	public class Mandator : esMandator
	{
        /// <summary>
        /// Backing fields for the lazily loaded child collections. Each stays null until its
        /// property getter runs for the first time. Setting the property to null clears the field
        /// and unregisters it from post-save. ApplyPostSaveKeys reads these fields directly, so
        /// collections that were never touched are skipped rather than loaded.
        /// </summary>
        private AccountPerMandatorCollection _AccountPerMandatorCollectionByMandatorId;
        private BeneficiaryCollection _BeneficiaryCollectionByMandatorId;
        private BookingTextCollection _BookingTextCollectionByMandatorId;
        private CategoryRouleCollection _CategoryRouleCollectionByMandatorId;
        private EbppPaymentCollection _EbppPaymentCollectionByMandatorId;
        private EDocNodeCollection _EDocNodeCollectionByMandatorId;
        private EDocPackageCollection _EDocPackageCollectionByMandatorId;
        private FinanceLinksCollection _FinanceLinksCollectionByMandatorId;
        private MainCategoryCollection _MainCategoryCollectionByMandatorId;
        /// <summary>
        /// Holds contracts reached through the MandatorContract link table for the
        /// UpToContractCollection property. This field is not part of ApplyPostSaveKeys.
        /// </summary>
        private ContractCollection _UpToContractCollection;
        /// <summary>
        /// Staging collection for link rows created by AssociateContractCollection and
        /// DissociateContractCollection. It is separate from the field below and is never filled
        /// from the database.
        /// </summary>
        private MandatorContractCollection _MandatorContractCollection;
        /// <summary>
        /// Direct child collection of MandatorContract rows filtered by this mandator's MandatorId,
        /// loaded lazily like the other ByMandatorId collections.
        /// </summary>
        private MandatorContractCollection _MandatorContractCollectionByMandatorId;
        /// <summary>
        /// Holds users reached through the MandatorUser link table for UpToUserCollection. It is
        /// not part of ApplyPostSaveKeys.
        /// </summary>
        private UserCollection _UpToUserCollection;
        /// <summary>
        /// Staging collection for MandatorUser link rows added by AssociateUserCollection and
        /// DissociateUserCollection. It is never loaded from the database.
        /// </summary>
        private MandatorUserCollection _MandatorUserCollection;
        private MandatorUserCollection _MandatorUserCollectionByMandatorId;
        private PainPerMandatorCollection _PainPerMandatorCollectionByMandatorId;
        private PaymentCollection _PaymentCollectionByMandatorId;
        private PaymentListCollection _PaymentListCollectionByMandatorId;
        private SettingsCollection _SettingsCollectionByMandatorId;

        /// <summary>
        /// Overwrites name, description, password, type, database type and connection string of an
        /// existing row, then saves. It returns false when the key is not found or when any step
        /// throws; exceptions are logged under the Configuration log type. The mandator's Number
        /// and Id are left unchanged.
        /// </summary>
        public static bool Update(int nMandatorID, string strName, string strDescription, string strPassword, bool fourEyes, int nDBType,
                                  string strConnection, int nFIBU, int ccmMandator, string ccmPassword)
        {
            try
            {
                // The pessimistic open mode is passed on to DalDBManager together with the
                // configuration database kind. The same pair is used by every write path in this
                // class.
                Mandator mand = new Mandator(KindOfDB.Configuration, DbOpenMode.Pessimistic);
                if (!mand.LoadByPrimaryKey(nMandatorID))
                    return false;

                mand.Name = strName;
                mand.Description = strDescription;
                mand.Password = strPassword;
                // fourEyes maps to 1 (MandatorType.FourEyesPrincipal) and otherwise to 0
                // (Undefined). The nullable cast lets both branches of the conditional share the
                // int? type of Type.
                mand.Type = (fourEyes) ? (int?) Mandator.MandatorType.FourEyesPrincipal : 0;
                mand.DBType = nDBType;
                mand.DBConnectionString = strConnection;

                // Only nFIBU == 1 stores the accounting link. Any other value, including 0 or 2,
                // clears FIBUType, CMPassword and CMMandator to null.
                if (nFIBU == 1)
                {
                    mand.FIBUType = 1;
                    mand.CMPassword = ccmPassword;
                    mand.CMMandator = ccmMandator;
                }
                else
                {
                    mand.FIBUType = null;
                    mand.CMPassword = null;
                    mand.CMMandator = null;
                }

                // Save goes through the retry override below. An exception it still throws ends up
                // in the catch and turns into a false result.
                mand.Save();
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Configuration, ex);
                return false;
            }
        }

        /// <summary>
        /// Reads mandator fields from an XML stream whose root element is "Mandator". The out
        /// values start as 0, empty strings and null, and they keep those values for any element
        /// that is absent. Child elements with other names are ignored. If an element appears
        /// twice, the later one wins.
        /// </summary>
        public static void GetInfoFromXml(System.IO.Stream xmlText, out string name, out string description, out string password, out int? dbType, out int? fibuType, out int id)
        {
            id = 0;
            name = description = password = "";
            dbType = fibuType = null;

            // XmlResolver is set to null before Load so that external entities and DTDs referenced
            // by the stream are not fetched.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlText);

            // SelectSingleNode returns null when the root is not named "Mandator", and the foreach
            // then throws a NullReferenceException. Otherwise it enumerates the root's direct
            // children only.
            foreach (XmlNode node in doc.SelectSingleNode("/Mandator"))
            {
                switch (node.Name)
                {
                    case "MandatorId":
                        // int.Parse throws on empty or non-numeric text. The exception is not
                        // caught here.
                        id = int.Parse(node.InnerText);
                        break;
                    case "Name":
                        name = node.InnerText;
                        break;
                    case "Description":
                        description = node.InnerText;
                        break;
                    case "Password":
                        // The password element is decrypted only when it has text. An empty
                        // element leaves password as "".
                        if (!string.IsNullOrEmpty(node.InnerText))
                            password = Cryptor.DecryptString(node.InnerText);
                        break;
                    case "DBType":
                        // Any text other than exactly "0" becomes 1. For example, "2", "1" and
                        // "abc" all yield dbType 1.
                        dbType = (node.InnerText == "0") ? 0 : 1;
                        break;
                    case "FIBUType":
                        int fibu;
                        // FIBUType stays null both for "0" and for unparseable text. Only a
                        // nonzero integer such as "1" is stored.
                        if (node.InnerText != "0" && int.TryParse(node.InnerText, out fibu))
                            fibuType = fibu;
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a mandator row from already parsed values, such as those from GetInfoFromXml.
        /// The result is the new MandatorId or 0, number receives the assigned mandator number, and
        /// name is updated to the name that was actually stored. Type, connection string and
        /// accounting link fields are not set here.
        /// </summary>
        public static int Add(ref string name, string description, string password, int? dbType, int? fibuType, out int number, out string errorText)
        {
            errorText = string.Empty;

            // The number is chosen once before the save loop, so every retry reuses the same
            // number and only the name changes.
            number = FirstFreeMandatorNumber();

            Mandator mand = new Mandator(KindOfDB.Configuration, DbOpenMode.Pessimistic);
            mand.AddNew();
            mand.Number = number;
            mand.Name = name;
            mand.Description = description;
            mand.Password = password;
            mand.DBType = dbType;
            mand.FIBUType = fibuType;
            // The Guid is what DeleteMandator later passes to
            // MandatorStillBeingUsedByNovaCloudCheck.
            mand.Id = Guid.NewGuid();

            //Eintragen in Mandantentabelle
            int count = 0;
            // Up to 999 attempts are made (count 0 to 998). Any exception from Save counts as a
            // failed attempt and leads to a retry with a numbered name.
            while (count <= 998)
            {
                try
                {
                    mand.Save();
                    // The ref parameter is written back only on success, so the caller sees the
                    // name with any suffix, for example "Firma 2".
                    name = mand.Name;
                    errorText = string.Empty;
                    return mand.MandatorId.Value;
                }
                catch (Exception ex)
                {
                    errorText = ex.Message;
                    count++;
                    // The suffix is always built from the original name and not accumulated. For
                    // "Firma", the failures produce "Firma 1", then "Firma 2", and never "Firma 1
                    // 2".
                    mand.Name = String.Format("{0} {1}", name, count);
                }
            }
            // This is reached after 999 failures. errorText then holds the message of the last
            // exception and number still holds the chosen number.
            return 0;
        }

        /// <summary>
        /// Creates a mandator from a data row with the columns ADRESSE1, BEZEICHNUNG and NUMMER.
        /// The mandator may be linked to an existing accounting mandator through oldMandNumber and
        /// oldPassword. The result is the new MandatorId or 0. mandNumber and mandName report what
        /// was stored.
        /// </summary>
        public static int InsertFromDataRow(System.Data.DataRow row, string password, bool winFibuLinked, int oldMandNumber, string oldPassword, out int mandNumber, out string mandName, out string errorText)
        {
            // 999 is the value mandNumber keeps only if the method fails before
            // FirstFreeMandatorNumber runs. FirstFreeMandatorNumber itself also returns 999 on
            // error.
            mandNumber = 999;
            mandName = string.Empty;
            errorText = string.Empty;

            Mandator mand = new Mandator(KindOfDB.Configuration, DbOpenMode.Pessimistic);
            mand.AddNew();
            mand.Id = Guid.NewGuid();
            // ToString on the column value turns a DBNull into an empty string, so a missing
            // address still produces a name, namely " (PM 16)".
            mand.Name = row["ADRESSE1"].ToString();

            // Every imported mandator gets the " (PM 16)" suffix before any collision suffix. A
            // retry therefore yields names such as "Muster (PM 16) 1".
            mand.Name += " (PM 16)";
            if(mand.Name.StartsWith("Deu"))
                errorText = "2";

            mand.Description = row["BEZEICHNUNG"].ToString();
            mand.Password = password;
            mand.DBType = 0;

            int mandantnummer = 0;
            int.TryParse(row["NUMMER"].ToString(), out mandantnummer);
            // The number comes from the first gap in the existing numbering and not from the
            // parsed NUMMER value.
            mandNumber = FirstFreeMandatorNumber();
            mand.Number = mandNumber;
            
            // When the row is not linked, FIBUType, CMMandator and CMPassword keep whatever values
            // a new entity has by default.
            if (winFibuLinked)
            {
                mand.FIBUType = 1;
                mand.CMMandator = oldMandNumber;
                mand.CMPassword = oldPassword;
            }

            // This is the same 999-attempt rename loop as in Add, with the suffix built from the
            // name that already carries " (PM 16)".
            int count = 0;
            // The base name is captured once, so each suffix replaces the previous one instead of
            // appending to it.
            string name = mand.Name;
            while (count <= 998)
            {
                try
                {
                    mand.Save();
                    mandName = mand.Name;
                    errorText = string.Empty;
                    // On success errorText is reset to empty, which also discards any value set
                    // earlier in this method.
                    return mand.MandatorId.Value;
                }
                catch (System.Exception ex)
                {
                    errorText = ex.Message;
                    count++;
                    mand.Name = string.Format("{0} {1}", name, count);
                }
            }

            // After all attempts have failed, errorText keeps the last exception message and
            // mandName stays empty.
            return 0;
        }

	    /// <summary>
	    /// Mandant in DB eintragen.
	    /// </summary>
	    /// <param name="strName">Name des Mandanten</param>
	    /// <param name="strDescription">Beschreibung des Mandanten</param>
	    /// <param name="strPassword">Passwort des Mandanten</param>
	    /// <param name="fourEyes">4-AugenPrinzip</param>
	    /// <param name="nDBType">Art der Anbindung (0=MSAccess,1=MS-SQL)</param>
	    /// <param name="strConnection">Verbindungszeichenfolge</param>
	    /// <param name="nFIBU">FIBU - Verbindung</param>
	    /// <param name="ccmMandator">CCm-Mandant (falls gelinkt)</param>
	    /// <param name="ccmPassword">CCm-Passwort</param>
	    /// <param name="mandNumber">Resultat: Mandantennummer</param>
        public static int Insert(string strName, string strDescription, string strPassword, bool fourEyes, int nDBType,
                                 string strConnection, int nFIBU, int ccmMandator, string ccmPassword, out int mandNumber)
        {
            // Set first so that the out parameter is defined even when an exception occurs before
            // a number is assigned. On failure the method returns 0 and mandNumber remains 999.
            mandNumber = 999;
            try
            {
                Mandator mand = new Mandator(KindOfDB.Configuration, DbOpenMode.Pessimistic);
                mand.AddNew();

                mand.Name = strName;
                mand.Description = strDescription;
                mand.Password = strPassword;
                mand.Type = (fourEyes) ? (int?) Mandator.MandatorType.FourEyesPrincipal : 0;
                mand.DBType = nDBType;
                mand.DBConnectionString = strConnection;

                // The number is chosen just before the save. FirstFreeMandatorNumber returns 999
                // when its query fails, and that value is then stored.
                mandNumber = FirstFreeMandatorNumber();
                mand.Number = mandNumber;

                // A new Guid identifies the mandator for the cloud registration check used during
                // deletion.
                mand.Id = Guid.NewGuid();

                // The same FIBU rule as in Update applies: only 1 keeps the accounting link, and
                // any other value clears all three related columns.
                if (nFIBU == 1)
                {
                    mand.FIBUType = 1;
                    mand.CMPassword = ccmPassword;
                    mand.CMMandator = ccmMandator;
                }
                else
                {
                    mand.FIBUType = null;
                    mand.CMPassword = null;
                    mand.CMMandator = null;
                }

                // Unlike Add, there is no rename-and-retry loop here. A save failure is logged and
                // gives 0.
                mand.Save();
                return mand.MandatorId.Value;
            }
            catch (Exception ex)
            {
                // The log call records the exception, and the caller sees only the 0 result.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Configuration, ex);
                return 0;
            }
        }

        /// <summary>
        /// Optionaler Callback, wenn ein KMU-Mandant in der Nova-Cloud noch registriert ist.
        /// </summary>
        /// <remarks>
        /// Anwendung: Ein Cloud-Mandant darf in der KMU nur gelöscht werden, wenn er in der Nova-Cloud schon gelöscht wurde.
        /// 
        /// Der Callback gibt True zurück, wenn der Cloud-KMU-Mandant noch in der Nova-Cloud registriert ist!
        /// </remarks>
        public static Func<Guid, bool> MandatorStillBeingUsedByNovaCloudCheck { get; set; }

        /// <summary>
        /// Deletes a mandator completely. It refuses the mandator that is currently selected, asks
        /// the optional cloud check, takes a mandator lock, deletes all dependent rows and the
        /// mandator row in one transaction, and finally removes the mandator's data directory. An
        /// unknown id throws ObjectNotFoundException.
        /// </summary>
        public static void DeleteMandator(long mandatorId)
        {
            var mand = new Mandator(KindOfDB.Configuration, DbOpenMode.Pessimistic);
            if (mand.LoadByPrimaryKey((int)mandatorId))
            {
                // The mandator open in the current user context can never be deleted. The message
                // is formatted with the entity, which uses ToString, for example "Firma (007)".
                if (mand.MandatorId == UserContext.Instance.CurrentMandatorId)
                {
                    throw new LockException(string.Format(Strings.CantDeleteCurrentMandator, mand));
                }

                // The callback is optional. When no callback is assigned, cloud registration is
                // not checked at all and deletion goes ahead.
                if (MandatorStillBeingUsedByNovaCloudCheck != null)
                {
                    // Id.Value throws if the row has no Guid. Rows created by Add, Insert and
                    // InsertFromDataRow always have one.
                    if (MandatorStillBeingUsedByNovaCloudCheck(mand.Id.Value))
                        throw new Exception(string.Format(Strings.CantDeleteCloudMandator, mand));
                }

                // The lock area is keyed by the mandator's name and number, so it matches the area
                // that other users hold while they work in this mandator.
                var lockArea = new MandatorLockArea(mand.Name, mand.Number.GetSafeInt());
                // LockWithRetry is given a one-second TimeSpan. Disposing the returned lock at the
                // end of the using block releases it, also when an exception leaves the block.
                using (Lock lok = UserContext.Instance.LockManager.LockWithRetry(null, new TimeSpan(0, 0, 1), lockArea))
                {
                    // A null lock means the area stayed held, so the mandator is in use and
                    // nothing has been deleted yet.
                    if (lok == null)
                        throw new LockException(string.Format(Strings.ConfigurationMandatorInUse, mand.Name, mand.Number), new Argument("Mandator", mand));

                    // Abhängige Objekte löschen

                    int? mandNr = mand.Number;
                    // The number is read into a local before the row is deleted, so the directory
                    // name does not depend on the deleted entity. Number.Value throws if the
                    // number is null.
                    int oldMandNr = mandNr.Value;

                    // Calls the private overload. When it returns, the transaction has already
                    // completed.
                    DeleteMandator(mand);

                    // Löschen des gesamten Verzeichnisses
                    string dir = String.Format("{0}Mand{1:000}", UserContext.Instance.UserDataPath, oldMandNr);

                    // The directory name is "Mand" plus the number padded to three digits,
                    // appended directly to UserDataPath. For number 7 the result is UserDataPath +
                    // "Mand007", with no separator added.
                    try
                    {
                        if (System.IO.Directory.Exists(dir))
                            System.IO.Directory.Delete(dir, true);
                    }
                    catch (Exception ex)
                    {
                        // A failure here is wrapped with the directory path. The database rows are
                        // already gone at this point, so only the files remain.
                        throw new ObjectsNotDeletableException(dir, ex);
                    }
                }
            }
            else
            {
                // Thrown when LoadByPrimaryKey finds no row. The long id is passed on unchanged
                // for the message.
                throw new ObjectNotFoundException(mandatorId, Strings.ConfigurationString1);
            }
        }

        /// <summary>
        /// Removes the mandator's dependent data and then the mandator row itself. The caller must
        /// already hold the mandator lock.
        /// </summary>
        private static void DeleteMandator(Mandator mand)
        {
            // Every delete below runs inside this scope. Complete is the last statement, so an
            // exception anywhere leaves the scope uncompleted when it is disposed.
            using (esTransactionScope scope = new esTransactionScope())
            {
                // Dependent data is removed before the mandator row, child tables first, so that
                // rows referencing MandatorId are gone before their parent.
                EDocPackage.DeleteAll(mand.MandatorId.Value);

                MainCategory.DeleteAll(mand.MandatorId.Value);
                CostCenter.DeleteAll((int)mand.MandatorId);
                Payment.DeleteAllCascading((int)mand.MandatorId);

                //Konten des Mandanten löschen
                List<Guid> deleteAccounts = new List<Guid>();

                // Every account in the configuration database starts out as a deletion candidate.
                // Accounts are removed from the list only when another mandator's link still
                // refers to them.
                foreach (Account acc in Account.GetCollection(KindOfDB.Configuration))
                {
                    // Vorab-Löschen der Liste. Falls das Konto ausschliesslich von diesem Mandanten referenziert wird, wird es am Schluss gelöscht.
                    deleteAccounts.Add(acc.AccountId.Value);
                }

                // All link rows of all mandators are loaded, because keeping an account depends on
                // links that belong to other mandators.
                var collaccpermand = new AccountPerMandatorCollection(KindOfDB.Configuration, DbOpenMode.Pessimistic);
                collaccpermand.LoadAll();
                var deleteAccoundPerMandator = new List<AccountPerMandator>();
                foreach(var accpermand in collaccpermand)
                {
                    // Link rows without an AccountId are deleted no matter which mandator they
                    // belong to.
                    if (accpermand.AccountId == null)
                    {
                        deleteAccoundPerMandator.Add(accpermand);
                    }
                    else
                    {
                        // This mandator's own links are deleted. A link of any other mandator
                        // instead rescues its account from deletion. For example, with accounts A,
                        // B and C and the links (A, this), (B, this) and (B, other), only B is
                        // kept. A is deleted, and so is C, which has no link at all.
                        if (accpermand.MandatorId.Value == mand.MandatorId.Value)
                        {
                            deleteAccoundPerMandator.Add(accpermand);
                        }
                        else
                        {
                            // List.Remove removes only the first match and does nothing for ids
                            // that are not in the list. Since account ids are unique, one link is
                            // enough to keep an account.
                            deleteAccounts.Remove(accpermand.AccountId.Value);
                        }
                    }
                }

                // Links are collected first and deleted afterwards, so the collection being
                // enumerated is not changed during the loop.
                foreach(var accpermand in deleteAccoundPerMandator)
                {
                    accpermand.MarkAsDeleted();
                    accpermand.Save();
                }

                // DeleteIncludingReferrers is called for each remaining account id, after its link
                // rows are already gone.
                foreach (Guid id in deleteAccounts)
                {
                    Account.DeleteIncludingReferrers(id);
                }

                //Mandant löschen
                mand.MarkAsDeleted();
                // The mandator row is deleted last, after all rows that reference it.
                mand.Save();

                // Marks the transaction as completed. Any exception thrown before this point skips
                // it.
                scope.Complete();
            }
        }

        /// <summary>
        /// Returns the smallest mandator number of 1 or more that is not in use. With no rows the
        /// result is 1, and on any exception it is 999.
        /// </summary>
        public static int FirstFreeMandatorNumber()
        {
            try
            {
                // The candidate starts at 1 and grows as long as the sorted numbers fill each slot
                // in turn.
                int first = 1;

                var mands = new MandatorCollection(KindOfDB.Configuration);
                // Ascending order is what allows the gap search to stop at the first number larger
                // than the candidate.
                mands.Query.OrderBy(mands.Query.Number.Ascending);

                if (mands.Query.Load())
                {
                    foreach (Mandator mand in mands)
                    {
                        // For example, with the numbers 1, 2, 4: 1 and 2 each advance the
                        // candidate, 4 is larger than 3, and the result is 3. Duplicates also
                        // advance it, so 1, 1, 3 gives 4. A null Number throws and leads to 999.
                        if (mand.Number.Value > first)
                            return first;
                        else
                            first++;
                    }

                    // There is no gap, so the number after the last one is used. For example, 1,
                    // 2, 3 gives 4.
                    return first;
                }

                // Load returns false when the table is empty.
                return 1;
            }
            catch (Exception)
            {
                // 999 is the fallback for any failure, including a null Number in the loop.
                return 999;
            }
        }

        /// <summary>
        /// Finds the MandatorId by an exact name match. Returns 0 when no row has that name.
        /// </summary>
        public static int GetIdFromName(string mandName)
        {
            Mandator m = new Mandator(KindOfDB.Configuration);
            m.Query.Where(m.Query.Name.Equal(mandName));
            if (m.Query.Load())
            {
                return m.MandatorId.Value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts mandators whose DBType is 1, the MS-SQL connection kind according to the Insert
        /// documentation.
        /// </summary>
        public static int CountSQLServerMandators()
        {
            Mandator mand = new Mandator(KindOfDB.Configuration);
            // The count is selected under the alias "Anzahl", and GetColumn reads it back by that
            // alias.
            mand.Query.Select(mand.Query.MandatorId.Count().As("Anzahl")).Where(mand.Query.DBType.Equal(1));
            if (mand.Query.Load())
            {
                // Convert.ToInt32 converts the aggregate value, whatever numeric type the provider
                // returns for it.
                return Convert.ToInt32(mand.GetColumn("Anzahl"));
            }
            return 0;
        }

        /// <summary>
        /// Counts all mandator rows with the same aliased COUNT as above and no filter.
        /// AddDefaultMandator uses this count to detect an empty table.
        /// </summary>
        public static int CountMandators()
        {
            Mandator mand = new Mandator(KindOfDB.Configuration);
            mand.Query.Select(mand.Query.MandatorId.Count().As("Anzahl"));
            if (mand.Query.Load())
            {
                return Convert.ToInt32(mand.GetColumn("Anzahl"));
            }
            return 0;
        }

        /// <summary>
        /// Returns the loaded entity, or null when the key does not exist. Exceptions from the load
        /// are not caught.
        /// </summary>
        public static Mandator GetMandator(int mandatorId)
        {
            Mandator mand = new Mandator(KindOfDB.Configuration);
            if (mand.LoadByPrimaryKey(mandatorId))
            {
                return mand;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the mandator number for an id, or 0 when the id does not exist.
        /// </summary>
        public static int GetMandatorNr(int mandatorId)
        {
            Mandator mand = new Mandator(KindOfDB.Configuration);
            if (mand.LoadByPrimaryKey(mandatorId))
            {
                // Number.Value throws if the row exists but has no number.
                return mand.Number.Value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A convenience overload that drops the name.
        /// </summary>
        public static int GetMandatorIdFromCCMandator(int ccmMandator)
        {
            string mandatorName;
            return GetMandatorIdFromCCMandator(ccmMandator, out mandatorName);
        }

        /// <summary>
        /// Finds the mandator linked to the given accounting mandator number and reports its name.
        /// Returns 0 and an empty name when none matches.
        /// </summary>
        public static int GetMandatorIdFromCCMandator(int ccmMandator, out string mandatorName)
        {
            mandatorName = string.Empty;
            MandatorCollection mandants = new MandatorCollection(KindOfDB.Configuration);
            // Rows cleared by RemoveOldCMInfo hold 0, so a lookup for 0 can match them. Rows
            // written by Update or Insert without FIBU hold null and never match.
            mandants.Query.Where(mandants.Query.CMMandator.Equal(ccmMandator));

            if (mandants.Query.Load())
            {
                // If several rows share the accounting mandator number, the first row in the
                // unsorted result is used.
                mandatorName = mandants[0].Name;
                return mandants[0].MandatorId.GetSafeInt();
            }
            else
            {
                return 0;
            }      
        }

        /// <summary>
        /// Creates one mandator when the table is empty and returns its id. It returns 0 when
        /// mandators already exist or when the insert fails.
        /// </summary>
        public static int AddDefaultMandator()
        {
            int newId = 0;

            // The count guard makes repeated calls harmless once any mandator exists.
            if (CountMandators() == 0)
            {
                int fibuType;

                // fibuType is passed to Insert as nFIBU, and only the value 1 stores an accounting
                // link.
                if (UserContext.Instance.IsEnabled(Feature.DatafinConfigure))
                    fibuType = 1;
                else
                    fibuType = 0;
            

                int mandantNr;
                string mandantName = Strings.ConfigurationString4;
                // The name and description come from the Strings resource. The mandator gets no
                // password, no four-eyes type, DBType 0 and no connection string.
                newId = Insert(mandantName, Strings.ConfigurationString5, string.Empty, false, 0, string.Empty, fibuType, 0, string.Empty, out mandantNr);
                if (newId > 0)
                {
                    // The default user is linked only when its id is positive.
                    int defaultUserId = User.GetDefaultUserId();
                    if (defaultUserId > 0)
                    {
                        MandatorUser.SaveMandatorUser(newId, defaultUserId);
                    }

                    // The permission grant depends only on the profile setting. It runs with
                    // whatever id GetDefaultUserId returned, including values of 0 or less.
                    if (GlobalSettings.GetProfileBoolean("CommonApplicationProperties", "GrantUserPermissions", Defaults.DefaultgrantPermissions))
                    {
                        MandatorUserPermission.SetAllPermissions(newId, defaultUserId);
                    }

                    // Records the new mandator's name as the last used mandator.
                    GlobalSettings.WriteProfileString("Options", "LastMandant", mandantName);
                }
            }

            return newId;
        }

        /// <summary>
        /// Checks whether the currently selected mandator has the contract. It loads the link row
        /// by the composite key (current MandatorId, contractId).
        /// </summary>
        public static bool HasContract(int contractId)
        {
            MandatorContract mandantContract = new MandatorContract(KindOfDB.Configuration);
            // The current mandator comes from UserContext, so the result depends on which mandator
            // is selected at call time.
            return mandantContract.LoadByPrimaryKey(UserContext.Instance.CurrentMandatorId, contractId);
        }

        /// <summary>
        /// Stores newPassword unchanged in the Password column. Returns false when the id is
        /// unknown or any step throws, and exceptions are logged.
        /// </summary>
        public static bool SetPassword(int mandatorId, string newPassword)
        {
            try
            {
                Mandator mandator = new Mandator(KindOfDB.Configuration, DbOpenMode.Pessimistic);
                if (mandator.LoadByPrimaryKey(mandatorId))
                {
                    mandator.Password = newPassword;
                    mandator.Save();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Overload that discards the mandator name.
        /// </summary>
        public static string GetPassword(int mandatorId)
        {
            string mandatorName;
            return GetPassword(mandatorId, out mandatorName);
        }

        /// <summary>
        /// Returns the stored Password column as is, together with the mandator name.
        /// </summary>
        public static string GetPassword(int mandatorId, out string mandatorName)
        {
            mandatorName = string.Empty;
            try
            {
                Mandator mandator = new Mandator(KindOfDB.Configuration);
                if (mandator.LoadByPrimaryKey(mandatorId))
                {
                    mandatorName = mandator.Name;
                    return mandator.Password;
                }
                // An unknown id and an exception both give "", which callers cannot tell apart
                // from an empty password.
                return string.Empty;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Detaches the accounting mandator link while keeping FIBUType. Failures are logged and
        /// swallowed.
        /// </summary>
        public static void RemoveOldCMInfo(int mandatorId)
        {
            try
            {
                Mandator mandator = new Mandator(KindOfDB.Configuration, DbOpenMode.Pessimistic);
                if (mandator.LoadByPrimaryKey(mandatorId))
                {
                    // CMMandator is set to 0 and not to null, unlike Update and Insert. This is
                    // why GetMandatorIdFromCCMandator(0) can find such rows.
                    mandator.CMMandator = 0;
                    mandator.CMPassword = null;
                    mandator.Save();
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
            }
        }

        /// <summary>
        /// Loads all mandators without filter or ordering.
        /// </summary>
        public static MandatorCollection GetCollection()
        {
            MandatorCollection mandators = new MandatorCollection(KindOfDB.Configuration);

            mandators.Query.Load();

            return mandators;
        }

		/// <summary>
		/// Loads all mandators, with the query's ordering set to the name in ascending order.
		/// </summary>
		public static MandatorCollection GetAll()
		{
			var coll = new MandatorCollection(KindOfDB.Configuration);
            coll.Query.OrderBy(coll.Query.Name.Ascending);
			coll.LoadAll();
			return coll;
		}


        /// <summary>
        /// Controls whether Save goes through the retry helper. Save sets it to false while the
        /// helper runs and back to true afterwards.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Formats the name with the number padded to three digits, for example "Firma (007)". A
        /// number of 1234 prints in full as "(1234)". Without a number, only the name is returned.
        /// The error messages in DeleteMandator use this form.
        /// </summary>
        public override string ToString()
        {
            // {0:000} pads to at least three digits and does not truncate longer numbers.
            if (Number.HasValue)
                return Name + " (" + string.Format("{0:000}", Number.Value) + ")";
            return Name;
        }

        /// <summary>
        /// Creates an entity without setting a connection. CreateInstance uses this constructor.
        /// </summary>
        public Mandator() : base() { }
        
        /// <summary>
        /// The connection string of the entity's connection is chosen by DalDBManager according to
        /// the database kind.
        /// </summary>
        public Mandator(KindOfDB kindOfDB) : base()
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
        }

        /// <summary>
        /// Same as above, with the open mode also passed to DalDBManager.
        /// </summary>
        public Mandator(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
        {
           DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

		public virtual void AddNew() { }

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

        /// <summary>
        /// Lets the framework create further Mandator instances of this exact type.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new Mandator();
        }

        /// <summary>
        /// Saves through DalDBManager.SaveEntityWithRetry when RetryOperations is true. The flag is
        /// cleared first, so any call back into Save on this instance during the helper goes
        /// straight to base.Save instead of nesting another retry wrapper.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                // Clearing the flag before the call is what prevents recursion through the
                // override.
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // The finally block restores the flag even when the helper throws, so the next
                    // Save uses the retry path again.
                    RetryOperations = true;
                }
            }
            else
            {
                // This is the path taken when the helper calls Save, or when a caller has set
                // RetryOperations to false.
                base.Save();
            }
        }

        /// <summary>
        /// Eine Mandanten anhand der ID laden
        /// </summary>
        /// <param name="mandatorId">Die ID</param>
        /// <returns>Das Objekt oder null bei Fehler</returns>
        public static Mandator Load(int mandatorId, DbOpenMode dbOpenMode = default(DbOpenMode))
        {
            // Cleared first, so LastErrorMessage reflects only this call.
            UserContext.Instance.LastErrorMessage = "";
            var mandator = new Mandator(KindOfDB.Configuration, dbOpenMode);
            try
            {
                // A missing row gives null without touching LastErrorMessage. The default open
                // mode is the enum's zero value.
                return mandator.LoadByPrimaryKey(mandatorId) ? mandator : null;
            }
            catch (Exception ex)
            {
                // On an exception the message is kept for the caller, which receives null just as
                // for a missing row.
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Lets a Mandator be passed or assigned wherever a MandatorProxyStub is expected by
        /// wrapping it in a new stub.
        /// </summary>
        public static implicit operator MandatorProxyStub(Mandator entity)
        {
            return new MandatorProxyStub(entity);
        } 

        #region AccountPerMandatorCollectionByMandatorId

        /// <summary>
        /// Describes how this collection is prefetched: child rows join to Mandator on MandatorId
        /// and are stored under the named property. A new map object is built on each access.
        /// </summary>
        public static esPrefetchMap Prefetch_AccountPerMandatorCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = AccountPerMandatorCollectionByMandatorId_Delegate,
                    PropertyName = "AccountPerMandatorCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Adds one hop to a prefetch join chain. The child query is either the one left by the
        /// previous step (data.You) or a new aliased query. It then inner-joins a new aliased
        /// Mandator query on MandatorId and makes that parent the next step's starting point.
        /// </summary>
        private static void AccountPerMandatorCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            // The as cast yields null if data.You is a query of another type.
            AccountPerMandatorQuery me = data.You != null ? data.You as AccountPerMandatorQuery : new AccountPerMandatorQuery(data.NextAlias());

            // The first query in the chain becomes the root. Later steps only add joins to it.
            if (data.Root == null)
                data.Root = me;

            // The join is always added on data.Root, so the whole chain becomes one query.
            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            // Handing over the parent query lets a further prefetch step join from Mandator
            // onward.
            data.You = parent;
        }

        /// <summary>
        /// The getter creates the collection lazily and loads it on first access.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public AccountPerMandatorCollection AccountPerMandatorCollectionByMandatorId
        {
            get
            {
                // The collection is built only once and is then cached until the property is set
                // to null.
                if (_AccountPerMandatorCollectionByMandatorId == null)
                {
                    _AccountPerMandatorCollectionByMandatorId = new AccountPerMandatorCollection();
                    // The child collection uses this entity's connection name and string, so it
                    // reads and saves against the same database.
                    _AccountPerMandatorCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _AccountPerMandatorCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    // Registering for post-save includes the collection in this entity's save, and
                    // ApplyPostSaveKeys later stamps the key into its new rows.
                    SetPostSave("AccountPerMandatorCollectionByMandatorId", _AccountPerMandatorCollectionByMandatorId);

                    // A mandator without a key, for example one not yet saved, gets an empty
                    // collection with nothing loaded and no foreign key recorded.
                    if (MandatorId.HasValue)
                    {
                        // With lazy loading disabled, the collection stays empty, but the foreign
                        // key is still recorded below.
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _AccountPerMandatorCollectionByMandatorId.Query.Where(_AccountPerMandatorCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _AccountPerMandatorCollectionByMandatorId.Query.Load();
                        }
                        // The foreign key entry gives rows added to this collection the current
                        // MandatorId.
                        _AccountPerMandatorCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _AccountPerMandatorCollectionByMandatorId;
            }
            // Only null is accepted. It drops the cached collection and its post-save
            // registration, so the next get builds and loads it again.
            set
            {
                // Any non-null value throws, so a collection cannot be replaced from outside.
                if (value != null)
                    throw new Exception("'value' Must be null");

                // A null assignment when nothing is cached does nothing.
                if (_AccountPerMandatorCollectionByMandatorId != null)
                {
                    RemovePostSave("AccountPerMandatorCollectionByMandatorId");
                    _AccountPerMandatorCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region BeneficiaryCollectionByMandatorId

        /// <summary>
        /// Prefetch map for Beneficiary rows, joined to Mandator on MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_BeneficiaryCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = BeneficiaryCollectionByMandatorId_Delegate,
                    PropertyName = "BeneficiaryCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Join step for Beneficiary, following the same chain logic as the AccountPerMandator
        /// delegate.
        /// </summary>
        private static void BeneficiaryCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            BeneficiaryQuery me = data.You != null ? data.You as BeneficiaryQuery : new BeneficiaryQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// Beneficiary rows of this mandator, loaded on first access with the parent's connection.
        /// Only null may be assigned, which clears the cache.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BeneficiaryCollection BeneficiaryCollectionByMandatorId
        {
            get
            {
                if (_BeneficiaryCollectionByMandatorId == null)
                {
                    _BeneficiaryCollectionByMandatorId = new BeneficiaryCollection();
                    _BeneficiaryCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _BeneficiaryCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("BeneficiaryCollectionByMandatorId", _BeneficiaryCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _BeneficiaryCollectionByMandatorId.Query.Where(_BeneficiaryCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _BeneficiaryCollectionByMandatorId.Query.Load();
                        }
                        _BeneficiaryCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _BeneficiaryCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_BeneficiaryCollectionByMandatorId != null)
                {
                    RemovePostSave("BeneficiaryCollectionByMandatorId");
                    _BeneficiaryCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region BookingTextCollectionByMandatorId

        /// <summary>
        /// Prefetch map for BookingText rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_BookingTextCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = BookingTextCollectionByMandatorId_Delegate,
                    PropertyName = "BookingTextCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Inner-joins BookingText to a new Mandator alias and passes the Mandator query on as the
        /// next step's child.
        /// </summary>
        private static void BookingTextCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            BookingTextQuery me = data.You != null ? data.You as BookingTextQuery : new BookingTextQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// Lazily loaded BookingText rows of this mandator, registered for post-save.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BookingTextCollection BookingTextCollectionByMandatorId
        {
            get
            {
                if (_BookingTextCollectionByMandatorId == null)
                {
                    _BookingTextCollectionByMandatorId = new BookingTextCollection();
                    _BookingTextCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _BookingTextCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("BookingTextCollectionByMandatorId", _BookingTextCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _BookingTextCollectionByMandatorId.Query.Where(_BookingTextCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _BookingTextCollectionByMandatorId.Query.Load();
                        }
                        _BookingTextCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _BookingTextCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_BookingTextCollectionByMandatorId != null)
                {
                    RemovePostSave("BookingTextCollectionByMandatorId");
                    _BookingTextCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region CategoryRouleCollectionByMandatorId

        /// <summary>
        /// Prefetch map for CategoryRoule rows, joined on MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_CategoryRouleCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = CategoryRouleCollectionByMandatorId_Delegate,
                    PropertyName = "CategoryRouleCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Join step for CategoryRoule, using the same root and alias handling as the other
        /// delegates.
        /// </summary>
        private static void CategoryRouleCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            CategoryRouleQuery me = data.You != null ? data.You as CategoryRouleQuery : new CategoryRouleQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// CategoryRoule rows of this mandator. Nothing is loaded when MandatorId is null or lazy
        /// loading is disabled.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public CategoryRouleCollection CategoryRouleCollectionByMandatorId
        {
            get
            {
                if (_CategoryRouleCollectionByMandatorId == null)
                {
                    _CategoryRouleCollectionByMandatorId = new CategoryRouleCollection();
                    _CategoryRouleCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _CategoryRouleCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("CategoryRouleCollectionByMandatorId", _CategoryRouleCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _CategoryRouleCollectionByMandatorId.Query.Where(_CategoryRouleCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _CategoryRouleCollectionByMandatorId.Query.Load();
                        }
                        _CategoryRouleCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _CategoryRouleCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_CategoryRouleCollectionByMandatorId != null)
                {
                    RemovePostSave("CategoryRouleCollectionByMandatorId");
                    _CategoryRouleCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region EbppPaymentCollectionByMandatorId

        /// <summary>
        /// Prefetch map for EbppPayment rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_EbppPaymentCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = EbppPaymentCollectionByMandatorId_Delegate,
                    PropertyName = "EbppPaymentCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Adds the EbppPayment-to-Mandator join to the prefetch chain.
        /// </summary>
        private static void EbppPaymentCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            EbppPaymentQuery me = data.You != null ? data.You as EbppPaymentQuery : new EbppPaymentQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// EbppPayment rows of this mandator, cached after the first get until null is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public EbppPaymentCollection EbppPaymentCollectionByMandatorId
        {
            get
            {
                if (_EbppPaymentCollectionByMandatorId == null)
                {
                    _EbppPaymentCollectionByMandatorId = new EbppPaymentCollection();
                    _EbppPaymentCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _EbppPaymentCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("EbppPaymentCollectionByMandatorId", _EbppPaymentCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _EbppPaymentCollectionByMandatorId.Query.Where(_EbppPaymentCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _EbppPaymentCollectionByMandatorId.Query.Load();
                        }
                        _EbppPaymentCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _EbppPaymentCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_EbppPaymentCollectionByMandatorId != null)
                {
                    RemovePostSave("EbppPaymentCollectionByMandatorId");
                    _EbppPaymentCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region EDocNodeCollectionByMandatorId

        /// <summary>
        /// Prefetch map for EDocNode rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_EDocNodeCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = EDocNodeCollectionByMandatorId_Delegate,
                    PropertyName = "EDocNodeCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Join step for EDocNode. It creates the child query only when the chain has not supplied
        /// one.
        /// </summary>
        private static void EDocNodeCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            EDocNodeQuery me = data.You != null ? data.You as EDocNodeQuery : new EDocNodeQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// EDocNode rows of this mandator, sharing the parent's connection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public EDocNodeCollection EDocNodeCollectionByMandatorId
        {
            get
            {
                if (_EDocNodeCollectionByMandatorId == null)
                {
                    _EDocNodeCollectionByMandatorId = new EDocNodeCollection();
                    _EDocNodeCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _EDocNodeCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("EDocNodeCollectionByMandatorId", _EDocNodeCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _EDocNodeCollectionByMandatorId.Query.Where(_EDocNodeCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _EDocNodeCollectionByMandatorId.Query.Load();
                        }
                        _EDocNodeCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _EDocNodeCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_EDocNodeCollectionByMandatorId != null)
                {
                    RemovePostSave("EDocNodeCollectionByMandatorId");
                    _EDocNodeCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region EDocPackageCollectionByMandatorId

        /// <summary>
        /// Prefetch map for EDocPackage rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_EDocPackageCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = EDocPackageCollectionByMandatorId_Delegate,
                    PropertyName = "EDocPackageCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Adds the EDocPackage-to-Mandator join and hands the Mandator query on.
        /// </summary>
        private static void EDocPackageCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            EDocPackageQuery me = data.You != null ? data.You as EDocPackageQuery : new EDocPackageQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// EDocPackage rows of this mandator. DeleteMandator removes such rows through
        /// EDocPackage.DeleteAll and not through this collection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public EDocPackageCollection EDocPackageCollectionByMandatorId
        {
            get
            {
                if (_EDocPackageCollectionByMandatorId == null)
                {
                    _EDocPackageCollectionByMandatorId = new EDocPackageCollection();
                    _EDocPackageCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _EDocPackageCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("EDocPackageCollectionByMandatorId", _EDocPackageCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _EDocPackageCollectionByMandatorId.Query.Where(_EDocPackageCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _EDocPackageCollectionByMandatorId.Query.Load();
                        }
                        _EDocPackageCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _EDocPackageCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_EDocPackageCollectionByMandatorId != null)
                {
                    RemovePostSave("EDocPackageCollectionByMandatorId");
                    _EDocPackageCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region FinanceLinksCollectionByMandatorId

        /// <summary>
        /// Prefetch map for FinanceLinks rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_FinanceLinksCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = FinanceLinksCollectionByMandatorId_Delegate,
                    PropertyName = "FinanceLinksCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Join step for FinanceLinks, following the same chain logic as the other delegates.
        /// </summary>
        private static void FinanceLinksCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            FinanceLinksQuery me = data.You != null ? data.You as FinanceLinksQuery : new FinanceLinksQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// FinanceLinks rows of this mandator, loaded lazily and registered for post-save.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public FinanceLinksCollection FinanceLinksCollectionByMandatorId
        {
            get
            {
                if (_FinanceLinksCollectionByMandatorId == null)
                {
                    _FinanceLinksCollectionByMandatorId = new FinanceLinksCollection();
                    _FinanceLinksCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _FinanceLinksCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("FinanceLinksCollectionByMandatorId", _FinanceLinksCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _FinanceLinksCollectionByMandatorId.Query.Where(_FinanceLinksCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _FinanceLinksCollectionByMandatorId.Query.Load();
                        }
                        _FinanceLinksCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _FinanceLinksCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_FinanceLinksCollectionByMandatorId != null)
                {
                    RemovePostSave("FinanceLinksCollectionByMandatorId");
                    _FinanceLinksCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region MainCategoryCollectionByMandatorId

        /// <summary>
        /// Prefetch map for MainCategory rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_MainCategoryCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = MainCategoryCollectionByMandatorId_Delegate,
                    PropertyName = "MainCategoryCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Adds the MainCategory-to-Mandator join to the prefetch chain.
        /// </summary>
        private static void MainCategoryCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            MainCategoryQuery me = data.You != null ? data.You as MainCategoryQuery : new MainCategoryQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// MainCategory rows of this mandator, cached after the first access.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MainCategoryCollection MainCategoryCollectionByMandatorId
        {
            get
            {
                if (_MainCategoryCollectionByMandatorId == null)
                {
                    _MainCategoryCollectionByMandatorId = new MainCategoryCollection();
                    _MainCategoryCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _MainCategoryCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("MainCategoryCollectionByMandatorId", _MainCategoryCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _MainCategoryCollectionByMandatorId.Query.Where(_MainCategoryCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _MainCategoryCollectionByMandatorId.Query.Load();
                        }
                        _MainCategoryCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _MainCategoryCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_MainCategoryCollectionByMandatorId != null)
                {
                    RemovePostSave("MainCategoryCollectionByMandatorId");
                    _MainCategoryCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region UpToContractCollection

        /// <summary>
        /// Contracts linked to this mandator through MandatorContract rows. No foreign key is
        /// recorded here, so new Contract entries are not tied to the mandator. Links are made with
        /// AssociateContractCollection instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ContractCollection UpToContractCollection
        {
            get
            {
                if (_UpToContractCollection == null)
                {
                    _UpToContractCollection = new ContractCollection();
                    _UpToContractCollection.es.Connection.Name = this.es.Connection.Name;
                    _UpToContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("UpToContractCollection", _UpToContractCollection);

                    // Unlike the direct collections, this one is neither queried nor given a
                    // foreign key when lazy loading is off or MandatorId is null.
                    if (!this.es.IsLazyLoadDisabled && MandatorId.HasValue)
                    {
                        // The fixed aliases "m" and "j" name the contract and link tables in the
                        // generated join.
                        ContractQuery contracts = new ContractQuery("m");
                        MandatorContractQuery links = new MandatorContractQuery("j");
                        contracts.Select(contracts);
                        contracts.InnerJoin(links).On(contracts.ContractId == links.ContractId);
                        // Keeps only contracts that have a link row for this mandator. Contracts
                        // linked several times appear once per link row.
                        contracts.Where(links.MandatorId == MandatorId);

                        // Loads the collection from the joined query, selecting only the contract
                        // columns.
                        _UpToContractCollection.Load(contracts);
                    }
                }
                return _UpToContractCollection;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_UpToContractCollection != null)
                {
                    RemovePostSave("UpToContractCollection");
                    _UpToContractCollection = null;
                }
            }
        }

        /// <summary>
        /// Creates the staging link collection on first use with this entity's connection and
        /// registers it for post-save. It never loads existing links.
        /// </summary>
        private void EnsureMandatorContractCollection()
        {
            if (_MandatorContractCollection == null)
            {
                _MandatorContractCollection = new MandatorContractCollection();
                _MandatorContractCollection.es.Connection.Name = this.es.Connection.Name;
                _MandatorContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                SetPostSave("MandatorContractCollection", _MandatorContractCollection);
            }
        }

        /// <summary>
        /// Queues a new link row that ties the contract to this mandator. The row is written when
        /// the mandator is saved.
        /// </summary>
        public void AssociateContractCollection(Contract entity)
        {
            EnsureMandatorContractCollection();

            // If the mandator is still new, MandatorId is null here. ApplyPostSaveKeys fills it in
            // after the mandator's own save.
            MandatorContract link = _MandatorContractCollection.AddNew();
            link.MandatorId = MandatorId;
            link.ContractId = entity.ContractId;
        }

        /// <summary>
        /// Queues the deletion of an existing link without loading it first. A row with the key
        /// values is added, accepted as unchanged, and then marked deleted, so saving removes the
        /// row with the key (MandatorId, ContractId).
        /// </summary>
        public void DissociateContractCollection(Contract entity)
        {
            EnsureMandatorContractCollection();

            MandatorContract link = _MandatorContractCollection.AddNew();
            link.MandatorId = MandatorId;
            link.ContractId = entity.ContractId;
            // AcceptChanges turns the added row into an unmodified one, so the mark below leads to
            // a delete and not to an insert.
            link.AcceptChanges();
            // After this call the row is pending deletion, and ApplyPostSaveKeys no longer changes
            // it because it is not in the added state.
            link.MarkAsDeleted();
        }

        #endregion

        #region MandatorContractCollectionByMandatorId

        /// <summary>
        /// Prefetch map for MandatorContract link rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_MandatorContractCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = MandatorContractCollectionByMandatorId_Delegate,
                    PropertyName = "MandatorContractCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void MandatorContractCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            MandatorContractQuery me = data.You != null ? data.You as MandatorContractQuery : new MandatorContractQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// Link rows of this mandator, loaded directly by MandatorId. They are kept separate from
        /// the staging collection that AssociateContractCollection uses.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MandatorContractCollection MandatorContractCollectionByMandatorId
        {
            get
            {
                if (_MandatorContractCollectionByMandatorId == null)
                {
                    _MandatorContractCollectionByMandatorId = new MandatorContractCollection();
                    _MandatorContractCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _MandatorContractCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("MandatorContractCollectionByMandatorId", _MandatorContractCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _MandatorContractCollectionByMandatorId.Query.Where(_MandatorContractCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _MandatorContractCollectionByMandatorId.Query.Load();
                        }
                        _MandatorContractCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _MandatorContractCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_MandatorContractCollectionByMandatorId != null)
                {
                    RemovePostSave("MandatorContractCollectionByMandatorId");
                    _MandatorContractCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region UpToUserCollection

        /// <summary>
        /// Users linked to this mandator through MandatorUser rows, loaded with an inner join.
        /// Nothing is loaded without a MandatorId or with lazy loading off.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public UserCollection UpToUserCollection
        {
            get
            {
                if (_UpToUserCollection == null)
                {
                    _UpToUserCollection = new UserCollection();
                    _UpToUserCollection.es.Connection.Name = this.es.Connection.Name;
                    _UpToUserCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("UpToUserCollection", _UpToUserCollection);

                    // Both conditions must hold before the join query is built. Otherwise the
                    // collection is returned empty.
                    if (!this.es.IsLazyLoadDisabled && MandatorId.HasValue)
                    {
                        UserQuery users = new UserQuery("m");
                        MandatorUserQuery links = new MandatorUserQuery("j");
                        users.Select(users);
                        users.InnerJoin(links).On(users.UserId == links.UserId);
                        // Filters the join on the link's MandatorId, so only users linked to this
                        // mandator are returned.
                        users.Where(links.MandatorId == MandatorId);

                        _UpToUserCollection.Load(users);
                    }
                }
                return _UpToUserCollection;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_UpToUserCollection != null)
                {
                    RemovePostSave("UpToUserCollection");
                    _UpToUserCollection = null;
                }
            }
        }

        /// <summary>
        /// Creates the staging MandatorUser collection on first use and registers it for post-save.
        /// It is not loaded from the database.
        /// </summary>
        private void EnsureMandatorUserCollection()
        {
            if (_MandatorUserCollection == null)
            {
                _MandatorUserCollection = new MandatorUserCollection();
                _MandatorUserCollection.es.Connection.Name = this.es.Connection.Name;
                _MandatorUserCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                SetPostSave("MandatorUserCollection", _MandatorUserCollection);
            }
        }

        /// <summary>
        /// Queues a link between this mandator and the user, to be inserted when the mandator is
        /// saved.
        /// </summary>
        public void AssociateUserCollection(User entity)
        {
            EnsureMandatorUserCollection();

            MandatorUser link = _MandatorUserCollection.AddNew();
            link.MandatorId = MandatorId;
            link.UserId = entity.UserId;
        }

        /// <summary>
        /// Queues the removal of the mandator-user link with the same add, accept and delete
        /// sequence as DissociateContractCollection.
        /// </summary>
        public void DissociateUserCollection(User entity)
        {
            EnsureMandatorUserCollection();

            MandatorUser link = _MandatorUserCollection.AddNew();
            link.MandatorId = MandatorId;
            link.UserId = entity.UserId;
            // Accepting the changes first makes the key-only row count as existing, so the
            // following MarkAsDeleted produces a delete.
            link.AcceptChanges();
            link.MarkAsDeleted();
        }

        #endregion

        #region MandatorUserCollectionByMandatorId

        /// <summary>
        /// Prefetch map for MandatorUser link rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_MandatorUserCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = MandatorUserCollectionByMandatorId_Delegate,
                    PropertyName = "MandatorUserCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void MandatorUserCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            MandatorUserQuery me = data.You != null ? data.You as MandatorUserQuery : new MandatorUserQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// Link rows of this mandator loaded directly by MandatorId, cached until null is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MandatorUserCollection MandatorUserCollectionByMandatorId
        {
            get
            {
                if (_MandatorUserCollectionByMandatorId == null)
                {
                    _MandatorUserCollectionByMandatorId = new MandatorUserCollection();
                    _MandatorUserCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _MandatorUserCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("MandatorUserCollectionByMandatorId", _MandatorUserCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _MandatorUserCollectionByMandatorId.Query.Where(_MandatorUserCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _MandatorUserCollectionByMandatorId.Query.Load();
                        }
                        _MandatorUserCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _MandatorUserCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_MandatorUserCollectionByMandatorId != null)
                {
                    RemovePostSave("MandatorUserCollectionByMandatorId");
                    _MandatorUserCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region PainPerMandatorCollectionByMandatorId

        /// <summary>
        /// Prefetch map for PainPerMandator rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_PainPerMandatorCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = PainPerMandatorCollectionByMandatorId_Delegate,
                    PropertyName = "PainPerMandatorCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void PainPerMandatorCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            PainPerMandatorQuery me = data.You != null ? data.You as PainPerMandatorQuery : new PainPerMandatorQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// PainPerMandator rows of this mandator, with the same lazy loading and post-save
        /// registration as the other child collections.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PainPerMandatorCollection PainPerMandatorCollectionByMandatorId
        {
            get
            {
                if (_PainPerMandatorCollectionByMandatorId == null)
                {
                    _PainPerMandatorCollectionByMandatorId = new PainPerMandatorCollection();
                    _PainPerMandatorCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _PainPerMandatorCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("PainPerMandatorCollectionByMandatorId", _PainPerMandatorCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _PainPerMandatorCollectionByMandatorId.Query.Where(_PainPerMandatorCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _PainPerMandatorCollectionByMandatorId.Query.Load();
                        }
                        _PainPerMandatorCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _PainPerMandatorCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_PainPerMandatorCollectionByMandatorId != null)
                {
                    RemovePostSave("PainPerMandatorCollectionByMandatorId");
                    _PainPerMandatorCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region PaymentCollectionByMandatorId

        /// <summary>
        /// Prefetch map for Payment rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_PaymentCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = PaymentCollectionByMandatorId_Delegate,
                    PropertyName = "PaymentCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void PaymentCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            PaymentQuery me = data.You != null ? data.You as PaymentQuery : new PaymentQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// Payment rows of this mandator. DeleteMandator removes payments with
        /// Payment.DeleteAllCascading and not through this property.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PaymentCollection PaymentCollectionByMandatorId
        {
            get
            {
                if (_PaymentCollectionByMandatorId == null)
                {
                    _PaymentCollectionByMandatorId = new PaymentCollection();
                    _PaymentCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _PaymentCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("PaymentCollectionByMandatorId", _PaymentCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _PaymentCollectionByMandatorId.Query.Where(_PaymentCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _PaymentCollectionByMandatorId.Query.Load();
                        }
                        _PaymentCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _PaymentCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_PaymentCollectionByMandatorId != null)
                {
                    RemovePostSave("PaymentCollectionByMandatorId");
                    _PaymentCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region PaymentListCollectionByMandatorId

        /// <summary>
        /// Prefetch map for PaymentList rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_PaymentListCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = PaymentListCollectionByMandatorId_Delegate,
                    PropertyName = "PaymentListCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void PaymentListCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            PaymentListQuery me = data.You != null ? data.You as PaymentListQuery : new PaymentListQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// PaymentList rows of this mandator, loaded on first access on the parent's connection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PaymentListCollection PaymentListCollectionByMandatorId
        {
            get
            {
                if (_PaymentListCollectionByMandatorId == null)
                {
                    _PaymentListCollectionByMandatorId = new PaymentListCollection();
                    _PaymentListCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _PaymentListCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("PaymentListCollectionByMandatorId", _PaymentListCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _PaymentListCollectionByMandatorId.Query.Where(_PaymentListCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _PaymentListCollectionByMandatorId.Query.Load();
                        }
                        _PaymentListCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _PaymentListCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_PaymentListCollectionByMandatorId != null)
                {
                    RemovePostSave("PaymentListCollectionByMandatorId");
                    _PaymentListCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        #region SettingsCollectionByMandatorId

        /// <summary>
        /// Prefetch map for Settings rows keyed by MandatorId.
        /// </summary>
        public static esPrefetchMap Prefetch_SettingsCollectionByMandatorId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = SettingsCollectionByMandatorId_Delegate,
                    PropertyName = "SettingsCollectionByMandatorId",
                    MyColumnName = "MandatorId",
                    ParentColumnName = "MandatorId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void SettingsCollectionByMandatorId_Delegate(esPrefetchParameters data)
        {
            MandatorQuery parent = new MandatorQuery(data.NextAlias());
            SettingsQuery me = data.You != null ? data.You as SettingsQuery : new SettingsQuery(data.NextAlias());

            if (data.Root == null)
                data.Root = me;

            data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId);
            data.You = parent;
        }

        /// <summary>
        /// Settings rows of this mandator. Only null may be assigned, which forces a reload on the
        /// next access.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public SettingsCollection SettingsCollectionByMandatorId
        {
            get
            {
                if (_SettingsCollectionByMandatorId == null)
                {
                    _SettingsCollectionByMandatorId = new SettingsCollection();
                    _SettingsCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _SettingsCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("SettingsCollectionByMandatorId", _SettingsCollectionByMandatorId);

                    if (MandatorId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _SettingsCollectionByMandatorId.Query.Where(_SettingsCollectionByMandatorId.Query.MandatorId == MandatorId);
                            _SettingsCollectionByMandatorId.Query.Load();
                        }
                        _SettingsCollectionByMandatorId.fks.Add("MandatorId", MandatorId);
                    }
                }
                return _SettingsCollectionByMandatorId;
            }
            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_SettingsCollectionByMandatorId != null)
                {
                    RemovePostSave("SettingsCollectionByMandatorId");
                    _SettingsCollectionByMandatorId = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Maps a prefetch property name to its collection by calling the matching getter, which
        /// may create and lazily load the collection. The UpTo collections and the staging link
        /// collections have no case here.
        /// </summary>
        protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;

            switch (name)
            {
                case "AccountPerMandatorCollectionByMandatorId":
                    coll = AccountPerMandatorCollectionByMandatorId;
                    break;
                case "BeneficiaryCollectionByMandatorId":
                    coll = BeneficiaryCollectionByMandatorId;
                    break;
                case "BookingTextCollectionByMandatorId":
                    coll = BookingTextCollectionByMandatorId;
                    break;
                case "CategoryRouleCollectionByMandatorId":
                    coll = CategoryRouleCollectionByMandatorId;
                    break;
                case "EbppPaymentCollectionByMandatorId":
                    coll = EbppPaymentCollectionByMandatorId;
                    break;
                case "EDocNodeCollectionByMandatorId":
                    coll = EDocNodeCollectionByMandatorId;
                    break;
                case "EDocPackageCollectionByMandatorId":
                    coll = EDocPackageCollectionByMandatorId;
                    break;
                case "FinanceLinksCollectionByMandatorId":
                    coll = FinanceLinksCollectionByMandatorId;
                    break;
                case "MainCategoryCollectionByMandatorId":
                    coll = MainCategoryCollectionByMandatorId;
                    break;
                case "MandatorContractCollectionByMandatorId":
                    coll = MandatorContractCollectionByMandatorId;
                    break;
                case "MandatorUserCollectionByMandatorId":
                    coll = MandatorUserCollectionByMandatorId;
                    break;
                case "PainPerMandatorCollectionByMandatorId":
                    coll = PainPerMandatorCollectionByMandatorId;
                    break;
                case "PaymentCollectionByMandatorId":
                    coll = PaymentCollectionByMandatorId;
                    break;
                case "PaymentListCollectionByMandatorId":
                    coll = PaymentListCollectionByMandatorId;
                    break;
                case "SettingsCollectionByMandatorId":
                    coll = SettingsCollectionByMandatorId;
                    break;
            }

            // An unknown name falls through the switch and yields null.
            return coll;
        }

        /// <summary>
        /// Lists the 15 direct child collections as property descriptors, each with its collection
        /// type and a sample child entity, for hierarchical binding. The UpTo and staging
        /// collections are not listed.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

            props.Add(new esPropertyDescriptor(this, "AccountPerMandatorCollectionByMandatorId", typeof(AccountPerMandatorCollection), new AccountPerMandator()));
            props.Add(new esPropertyDescriptor(this, "BeneficiaryCollectionByMandatorId", typeof(BeneficiaryCollection), new Beneficiary()));
            props.Add(new esPropertyDescriptor(this, "BookingTextCollectionByMandatorId", typeof(BookingTextCollection), new BookingText()));
            props.Add(new esPropertyDescriptor(this, "CategoryRouleCollectionByMandatorId", typeof(CategoryRouleCollection), new CategoryRoule()));
            props.Add(new esPropertyDescriptor(this, "EbppPaymentCollectionByMandatorId", typeof(EbppPaymentCollection), new EbppPayment()));
            props.Add(new esPropertyDescriptor(this, "EDocNodeCollectionByMandatorId", typeof(EDocNodeCollection), new EDocNode()));
            props.Add(new esPropertyDescriptor(this, "EDocPackageCollectionByMandatorId", typeof(EDocPackageCollection), new EDocPackage()));
            props.Add(new esPropertyDescriptor(this, "FinanceLinksCollectionByMandatorId", typeof(FinanceLinksCollection), new FinanceLinks()));
            props.Add(new esPropertyDescriptor(this, "MainCategoryCollectionByMandatorId", typeof(MainCategoryCollection), new MainCategory()));
            props.Add(new esPropertyDescriptor(this, "MandatorContractCollectionByMandatorId", typeof(MandatorContractCollection), new MandatorContract()));
            props.Add(new esPropertyDescriptor(this, "MandatorUserCollectionByMandatorId", typeof(MandatorUserCollection), new MandatorUser()));
            props.Add(new esPropertyDescriptor(this, "PainPerMandatorCollectionByMandatorId", typeof(PainPerMandatorCollection), new PainPerMandator()));
            props.Add(new esPropertyDescriptor(this, "PaymentCollectionByMandatorId", typeof(PaymentCollection), new Payment()));
            props.Add(new esPropertyDescriptor(this, "PaymentListCollectionByMandatorId", typeof(PaymentListCollection), new PaymentList()));
            props.Add(new esPropertyDescriptor(this, "SettingsCollectionByMandatorId", typeof(SettingsCollection), new Settings()));

            return props;
        }

        /// <summary>
        /// Writes the key value into every row of the collection that is still in the added state.
        /// Loaded, modified and deleted rows keep their values.
        /// </summary>
        private void Apply(esEntityCollectionBase coll, string key, object value)
        {
            foreach (esEntity obj in coll)
            {
                // The IsAdded check keeps existing children unchanged and leaves rows queued by
                // the Dissociate methods alone.
                if (obj.es.IsAdded)
                    obj.SetColumn(key, value, false);
            }
        }

        /// <summary>
        /// After the mandator is saved and has its MandatorId, this pushes that id into new rows of
        /// every child collection that has been created. It reads the backing fields, so
        /// collections that were never accessed are not loaded just to be checked.
        /// </summary>
        protected override void ApplyPostSaveKeys()
        {
            if (_AccountPerMandatorCollectionByMandatorId != null)
                Apply(_AccountPerMandatorCollectionByMandatorId, "MandatorId", MandatorId);
            if (_BeneficiaryCollectionByMandatorId != null)
                Apply(_BeneficiaryCollectionByMandatorId, "MandatorId", MandatorId);
            if (_BookingTextCollectionByMandatorId != null)
                Apply(_BookingTextCollectionByMandatorId, "MandatorId", MandatorId);
            if (_CategoryRouleCollectionByMandatorId != null)
                Apply(_CategoryRouleCollectionByMandatorId, "MandatorId", MandatorId);
            if (_EbppPaymentCollectionByMandatorId != null)
                Apply(_EbppPaymentCollectionByMandatorId, "MandatorId", MandatorId);
            if (_EDocNodeCollectionByMandatorId != null)
                Apply(_EDocNodeCollectionByMandatorId, "MandatorId", MandatorId);
            if (_EDocPackageCollectionByMandatorId != null)
                Apply(_EDocPackageCollectionByMandatorId, "MandatorId", MandatorId);
            if (_FinanceLinksCollectionByMandatorId != null)
                Apply(_FinanceLinksCollectionByMandatorId, "MandatorId", MandatorId);
            if (_MainCategoryCollectionByMandatorId != null)
                Apply(_MainCategoryCollectionByMandatorId, "MandatorId", MandatorId);
            // The staging link collections are included, so links queued on a new mandator receive
            // its id before they are inserted.
            if (_MandatorContractCollection != null)
                Apply(_MandatorContractCollection, "MandatorId", MandatorId);
            if (_MandatorContractCollectionByMandatorId != null)
                Apply(_MandatorContractCollectionByMandatorId, "MandatorId", MandatorId);
            // The same handling applies to queued user links.
            if (_MandatorUserCollection != null)
                Apply(_MandatorUserCollection, "MandatorId", MandatorId);
            if (_MandatorUserCollectionByMandatorId != null)
                Apply(_MandatorUserCollectionByMandatorId, "MandatorId", MandatorId);
            if (_PainPerMandatorCollectionByMandatorId != null)
                Apply(_PainPerMandatorCollectionByMandatorId, "MandatorId", MandatorId);
            if (_PaymentCollectionByMandatorId != null)
                Apply(_PaymentCollectionByMandatorId, "MandatorId", MandatorId);
            if (_PaymentListCollectionByMandatorId != null)
                Apply(_PaymentListCollectionByMandatorId, "MandatorId", MandatorId);
            if (_SettingsCollectionByMandatorId != null)
                Apply(_SettingsCollectionByMandatorId, "MandatorId", MandatorId);
        }

        /// <summary>
        /// Values stored in the Type column: Update and Insert write 1 for the four-eyes rule and 0
        /// otherwise.
        /// </summary>
        public enum MandatorType
        {
            /// <summary>
            /// 0 is what Update and Insert store when fourEyes is false.
            /// </summary>
            Undefined = 0,
            FourEyesPrincipal = 1
        }
	}
}
