/*
 * Each public method reads the user's language when it is called and picks one of four static
 * dictionaries for the requested enum type. It then passes that dictionary to a private overload
 * with the same name, which does the lookup. The forward lookups for ChangeTypes and
 * MergeOperations give an empty string for a missing key, while the error-code and option lookups
 * give the enum member name. The reverse lookups scan a table's values for an exact match. Every
 * dictionary sits in a static field that a private getter fills on first read, so callers need no
 * setup call, and any call may be the one that builds a table.
 */
using System.Collections.Generic;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.Shared.Core;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    /// <summary>
    /// Maps the sync enums to display text in the current user's language, and maps display text
    /// back to ChangeTypes and MergeOperations. Each table is built on first use and then reused
    /// for the life of the process.
    /// </summary>
    public static class TranslationExtensions
    {
        /// <summary>
        /// Null until ChangeTypesByGerman is first read. After that it holds one dictionary that
        /// every later call in the process shares, since the getter only creates a new one while
        /// this field is null. The other nineteen fields below follow the same pattern, each owned
        /// by the getter of matching language and enum type.
        /// </summary>
        private static Dictionary<ChangeTypes, string> _changeTypesByGerman;
        private static Dictionary<ChangeTypes, string> _changeTypesByFrench;
        private static Dictionary<ChangeTypes, string> _changeTypesByEnglish;
        private static Dictionary<ChangeTypes, string> _changeTypesByItalian;
        /// <summary>
        /// Backing store for the German merge-operation texts. Only MergeOperationsByGerman assigns
        /// it, so its contents depend on that getter having run at least once. Reading the field
        /// directly before then gives null, which is why every lookup goes through the property.
        /// </summary>
        private static Dictionary<MergeOperations, string> _mergeOperationsByGerman;
        private static Dictionary<MergeOperations, string> _mergeOperationsByFrench;
        private static Dictionary<MergeOperations, string> _mergeOperationsByEnglish;
        private static Dictionary<MergeOperations, string> _mergeOperationsByItalian;
        /// <summary>
        /// The sync error tables keep the field prefix _synErrorCodes, while their getters are
        /// named SyncErroCodesBy. A search for one spelling will not find the other, so both must
        /// be updated together when a language is added.
        /// </summary>
        private static Dictionary<SynchronizationServiceErrorCodes, string> _synErrorCodesByGerman;
        private static Dictionary<SynchronizationServiceErrorCodes, string> _synErrorCodesByFrench;
        private static Dictionary<SynchronizationServiceErrorCodes, string> _synErrorCodesByEnglish;
        private static Dictionary<SynchronizationServiceErrorCodes, string> _synErrorCodesByItalian;
        /// <summary>
        /// The registration tables for French and Italian are created empty by their getters. Every
        /// RegistrationErrorCodes lookup under those two languages therefore ends in the enum-name
        /// fallback of the private overload.
        /// </summary>
        private static Dictionary<RegistrationErrorCodes, string> _serviceRegistrationErrorCodesByGerman;
        private static Dictionary<RegistrationErrorCodes, string> _serviceRegistrationErrorCodesByFrench;
        private static Dictionary<RegistrationErrorCodes, string> _serviceRegistrationErrorCodesByItalian;
        private static Dictionary<RegistrationErrorCodes, string> _serviceRegistrationErrorCodesByEnglish;
        /// <summary>
        /// Like the registration tables, only the German and English option tables receive entries.
        /// The French and Italian ones stay empty after creation, so options under those languages
        /// display as member names.
        /// </summary>
        private static Dictionary<SynchronizationOptions, string> _synchronizationOptionsByGerman;
        private static Dictionary<SynchronizationOptions, string> _synchronizationOptionsByFrench;
        private static Dictionary<SynchronizationOptions, string> _synchronizationOptionsByEnglish;
        private static Dictionary<SynchronizationOptions, string> _synchronizationOptionsByItalian;

        #region Change Types
        /// <summary>
        /// Picks the table from UserContext.Instance.Language on every call. Any language value not
        /// listed falls through to German.
        /// </summary>
        public static string GetTranslation(this ChangeTypes changeType)
        {
            // German is the default branch, so a new language constant shows German text until a
            // case is added here.
            switch (UserContext.Instance.Language)
            {
                // The case labels compare against Constants.UserLanguage members, which must be
                // compile-time constants to appear in a switch. For example, with Language equal
                // to English, a value of ChangeTypes.Conflict goes to the English table and comes
                // back as "Conflict".
                case Constants.UserLanguage.French:
                    // The call resolves to the private two-parameter overload and not back to this
                    // method, because extension overloads are chosen by argument count. The getter
                    // ChangeTypesByFrench builds its table here if this is the first French
                    // lookup.
                    return changeType.GetTranslation(ChangeTypesByFrench);
                case Constants.UserLanguage.English:
                    return changeType.GetTranslation(ChangeTypesByEnglish);
                case Constants.UserLanguage.Italian:
                    return changeType.GetTranslation(ChangeTypesByItalian);
                // German and default share one body, so both an explicit German setting and any
                // unmatched value reach the German table. Removing the German label would not
                // change behaviour, but removing default would leave some paths without a return
                // value and fail to compile.
                case Constants.UserLanguage.German:
                default:
                    return changeType.GetTranslation(ChangeTypesByGerman);
            }
        }

        /// <summary>
        /// Turns display text back into a ChangeTypes value, using the table for the language that
        /// is current now. Text produced under one language will not match after the user switches
        /// language, and then Unknow comes back.
        /// </summary>
        public static ChangeTypes ToChangeType(this string translatedChangeType)
        {
            // The language is read again here, not remembered from the forward call. Text such as
            // "Konflikt" produced under German still parses while French or Italian is current,
            // because those ChangeTypes tables hold identical strings. Under English, "Konflikt"
            // matches nothing and Unknow is returned.
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    return translatedChangeType.ToChangeType(ChangeTypesByFrench);
                case Constants.UserLanguage.English:
                    return translatedChangeType.ToChangeType(ChangeTypesByEnglish);
                case Constants.UserLanguage.Italian:
                    return translatedChangeType.ToChangeType(ChangeTypesByItalian);
                case Constants.UserLanguage.German:
                default:
                    return translatedChangeType.ToChangeType(ChangeTypesByGerman);
            }
        }

        /// <summary>
        /// Scans the values one by one, so lookup cost grows with the table size. If two keys share
        /// the same text, the key that enumeration reaches first wins, so display texts must stay
        /// unique within a table for the round trip to work. Null text, or text not in the table,
        /// gives Unknow.
        /// </summary>
        private static ChangeTypes ToChangeType(this string translatedChangeType, 
            Dictionary<ChangeTypes, string> dic)
        {
            // Both checks guard the scan. The getters never return null, but a null
            // translatedChangeType would otherwise only fail to match silently; here it skips the
            // loop and goes straight to the Unknow return below.
            if (dic != null && translatedChangeType != null)
            {
                // Dictionary does not promise an enumeration order in its contract. Because of
                // that, which key wins when two values are equal cannot be relied on, and unique
                // texts per table are the only safe rule.
                foreach (var item in dic)
                {
                    // String == compares ordinally and is case-sensitive, so "konflikt" does not
                    // match "Konflikt", and a trailing space also breaks the match. Under German,
                    // "Lokal gelöscht" matches and DeletedLocalDB is returned on the first hit.
                    if (item.Value == translatedChangeType)
                        return item.Key;
                }
            }

            // Empty text also ends as Unknow, either by matching the Unknow entry or by falling
            // through to here.
            return ChangeTypes.Unknow;
        }

        /// <summary>
        /// A value with no entry comes back as an empty string, not as its enum name. This differs
        /// from the error-code and option lookups, which fall back to ToString().
        /// </summary>
        private static string GetTranslation(this ChangeTypes changeType, Dictionary<ChangeTypes, string> dic)
        {
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for a missing
            // key. A missing key yields an empty string, so a caller cannot tell an absent entry
            // from the Unknow entry, which also maps to an empty string.
            if (dic != null && dic.ContainsKey(changeType))
                return dic[changeType];
            else
                return string.Empty;
        }

        /// <summary>
        /// The getter is the only writer of _changeTypesByGerman. Every reader, including the
        /// default branch of both switches above, comes through here, so the first German or
        /// unmatched-language call pays for building the thirteen entries.
        /// </summary>
        private static Dictionary<ChangeTypes, string> ChangeTypesByGerman
        {
            get
            {
                // After the first pass the field is non-null, so later reads skip the block and
                // return the same instance. Entries added to this block only appear in a process
                // that has not yet read the table.
                if (_changeTypesByGerman == null)
                {
                    // The field is assigned before it is filled. Entries are set through the
                    // indexer, so a key written twice keeps the last value instead of throwing as
                    // Add would.
                    _changeTypesByGerman = new Dictionary<ChangeTypes, string>();
                    // The empty text for Unknow lets the reverse lookup map an empty selection
                    // back to Unknow.
                    _changeTypesByGerman[ChangeTypes.Unknow] = string.Empty;
                    // Worked round trip under German: ChangeTypes.NoChange.GetTranslation()
                    // returns "Keine Änderung", and "Keine Änderung".ToChangeType() scans this
                    // table, finds the value under NoChange and returns it.
                    _changeTypesByGerman[ChangeTypes.NoChange] = "Keine Änderung";
                    _changeTypesByGerman[ChangeTypes.AddedLocalDB] = "Neu in lokaler Datenbank";
                    // The keys that name RemoteDB are shown with text about the web, and the
                    // LocalDB keys with text about the local database. The combined
                    // AddedOrModified keys sit next to the separate Added and Modified keys, each
                    // with its own distinct text, so the reverse scan keeps them apart.
                    _changeTypesByGerman[ChangeTypes.AddedOrModifiedRemoteDB] = "Neu oder geändert in der Web";
                    _changeTypesByGerman[ChangeTypes.AddedOrModifiedLocalDB] = "Neu oder geändert in lokaler Datenbank";
                    _changeTypesByGerman[ChangeTypes.AddedRemoteDB] = "Neu in der Web"; 
                    _changeTypesByGerman[ChangeTypes.Conflict] = "Konflikt";
                    // The two conflict variants name both sides. ConflictDeletedInLocalDB reads as
                    // changed on the web and deleted locally, while ConflictDeletedInRemoteDB is
                    // the mirror case. Their texts differ only in word order, so exact matching
                    // still separates them.
                    _changeTypesByGerman[ChangeTypes.ConflictDeletedInLocalDB] = "Geändert in der Web, lokal gelöscht";
                    _changeTypesByGerman[ChangeTypes.ConflictDeletedInRemoteDB] = "Geändert lokal, in der Web gelöscht";
                    _changeTypesByGerman[ChangeTypes.DeletedLocalDB] = "Lokal gelöscht";
                    _changeTypesByGerman[ChangeTypes.DeletedRemoteDB] = "Gelöscht in der Web";
                    _changeTypesByGerman[ChangeTypes.ModifiedLocalDB] = "Lokal geändert";
                    _changeTypesByGerman[ChangeTypes.ModifiedRemoteDB] = "In der Web geändert";
                }

                // The same dictionary instance is returned on every call. It is private to this
                // class, and no method here writes to it after the getter's block, so its contents
                // stay fixed once built.
                return _changeTypesByGerman;
            }
        }
				/// <summary>
				/// Built the same way as the German table, with the same thirteen keys and
				/// identical texts. Forward and reverse lookups under French therefore give the
				/// same results as under German.
				/// </summary>
				private static Dictionary<ChangeTypes, string> ChangeTypesByFrench
        {
            get
            {
                if (_changeTypesByFrench == null)
                {
                    // Assigning the new dictionary to the field first and filling it afterwards
                    // means a second read during filling would see a partly filled table. Each
                    // getter keeps this order.
                    _changeTypesByFrench = new Dictionary<ChangeTypes, string>();
                    // As in every ChangeTypes table, Unknow maps to the empty string. An empty
                    // selection passed to ToChangeType under French thus finds this entry or falls
                    // through, and either way gives Unknow.
                    _changeTypesByFrench[ChangeTypes.Unknow] = string.Empty;
                    _changeTypesByFrench[ChangeTypes.NoChange] = "Keine Änderung";
                    _changeTypesByFrench[ChangeTypes.AddedLocalDB] = "Neu in lokaler Datenbank";
                    _changeTypesByFrench[ChangeTypes.AddedOrModifiedRemoteDB] = "Neu oder geändert in der Web";
                    _changeTypesByFrench[ChangeTypes.AddedOrModifiedLocalDB] = "Neu oder geändert in lokaler Datenbank";
                    _changeTypesByFrench[ChangeTypes.AddedRemoteDB] = "Neu in der Web"; 
                    _changeTypesByFrench[ChangeTypes.Conflict] = "Konflikt";
                    _changeTypesByFrench[ChangeTypes.ConflictDeletedInLocalDB] = "Geändert in der Web, lokal gelöscht";
                    _changeTypesByFrench[ChangeTypes.ConflictDeletedInRemoteDB] = "Geändert lokal, in der Web gelöscht";
                    _changeTypesByFrench[ChangeTypes.DeletedLocalDB] = "Lokal gelöscht";
                    _changeTypesByFrench[ChangeTypes.DeletedRemoteDB] = "Gelöscht in der Web";
                    _changeTypesByFrench[ChangeTypes.ModifiedLocalDB] = "Lokal geändert";
                    _changeTypesByFrench[ChangeTypes.ModifiedRemoteDB] = "In der Web geändert";
                }

                return _changeTypesByFrench;
            }
        }
				/// <summary>
				/// The only ChangeTypes table whose texts differ from the German ones. Round trips
				/// only work within English: "Conflict" parses to ChangeTypes.Conflict here, but
				/// yields Unknow if the language changes to German before parsing.
				/// </summary>
				private static Dictionary<ChangeTypes, string> ChangeTypesByEnglish
        {
            get
            {
                if (_changeTypesByEnglish == null)
                {
                    _changeTypesByEnglish = new Dictionary<ChangeTypes, string>();
                    _changeTypesByEnglish[ChangeTypes.Unknow] = string.Empty;
                    // English text for NoChange. With English current, "No change".ToChangeType()
                    // returns NoChange, while "No Change" with a capital C returns Unknow because
                    // of the case-sensitive comparison.
                    _changeTypesByEnglish[ChangeTypes.NoChange] = "No change";
                    _changeTypesByEnglish[ChangeTypes.AddedLocalDB] = "Created in the local database";
                    _changeTypesByEnglish[ChangeTypes.AddedOrModifiedRemoteDB] = "Created or modified in the web";
                    _changeTypesByEnglish[ChangeTypes.AddedOrModifiedLocalDB] = "Created or modified in the local database";
                    _changeTypesByEnglish[ChangeTypes.AddedRemoteDB] = "Created in the web";
                    _changeTypesByEnglish[ChangeTypes.Conflict] = "Conflict";
                    // The English conflict texts spell out both sides in full.
                    // ConflictDeletedInLocalDB is changed in the web and deleted in the local
                    // database, and the other key is its reverse, so the pair stays distinct for
                    // the reverse scan.
                    _changeTypesByEnglish[ChangeTypes.ConflictDeletedInLocalDB] = "Changed in the web, deleted in local database";
                    _changeTypesByEnglish[ChangeTypes.ConflictDeletedInRemoteDB] = "Changed in the local database, deleted in the web";
                    _changeTypesByEnglish[ChangeTypes.DeletedLocalDB] = "Deleted in the local database";
                    _changeTypesByEnglish[ChangeTypes.DeletedRemoteDB] = "Deleted in the web";
                    _changeTypesByEnglish[ChangeTypes.ModifiedLocalDB] = "Changed in the local database";
                    // Last entry of the English ChangeTypes table. Any ChangeTypes member not
                    // listed in this block has no entry, so GetTranslation returns an empty string
                    // for it and ToChangeType cannot produce it.
                    _changeTypesByEnglish[ChangeTypes.ModifiedRemoteDB] = "Changed in the web";
                }

                return _changeTypesByEnglish;
            }
        }
				/// <summary>
				/// The Italian table repeats the German keys and texts exactly. Italian users get
				/// the same display strings as German ones, and the same texts round-trip under
				/// Italian.
				/// </summary>
				private static Dictionary<ChangeTypes, string> ChangeTypesByItalian
        {
            get
            {
                if (_changeTypesByItalian == null)
                {
                    _changeTypesByItalian = new Dictionary<ChangeTypes, string>();
                    _changeTypesByItalian[ChangeTypes.Unknow] = string.Empty;
                    _changeTypesByItalian[ChangeTypes.NoChange] = "Keine Änderung";
                    _changeTypesByItalian[ChangeTypes.AddedLocalDB] = "Neu in lokaler Datenbank";
                    _changeTypesByItalian[ChangeTypes.AddedOrModifiedRemoteDB] = "Neu oder geändert in der Web";
                    _changeTypesByItalian[ChangeTypes.AddedOrModifiedLocalDB] = "Neu oder geändert in lokaler Datenbank";
                    _changeTypesByItalian[ChangeTypes.AddedRemoteDB] = "Neu in der Web"; 
                    _changeTypesByItalian[ChangeTypes.Conflict] = "Konflikt";
                    _changeTypesByItalian[ChangeTypes.ConflictDeletedInLocalDB] = "Geändert in der Web, lokal gelöscht";
                    _changeTypesByItalian[ChangeTypes.ConflictDeletedInRemoteDB] = "Geändert lokal, in der Web gelöscht";
                    _changeTypesByItalian[ChangeTypes.DeletedLocalDB] = "Lokal gelöscht";
                    _changeTypesByItalian[ChangeTypes.DeletedRemoteDB] = "Gelöscht in der Web";
                    _changeTypesByItalian[ChangeTypes.ModifiedLocalDB] = "Lokal geändert";
                    _changeTypesByItalian[ChangeTypes.ModifiedRemoteDB] = "In der Web geändert";
                }

                // Returned without copying, so all Italian callers share this instance for the
                // rest of the process, like the other lazily built tables.
                return _changeTypesByItalian;
            }
        }
        #endregion

        #region Merge Operations
        /// <summary>
        /// Selects the merge-operation table by the current language. Unlisted languages use
        /// German.
        /// </summary>
        public static string GetTranslation(this MergeOperations mergeOperation)
        {
            // Same dispatch as for ChangeTypes. For example, with English current,
            // MergeOperations.TakeFromRemoteDB.GetTranslation() returns "Overwrite local data".
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    return mergeOperation.GetTranslation(MergeOperationsByFrench);
                case Constants.UserLanguage.English:
                    return mergeOperation.GetTranslation(MergeOperationsByEnglish);
                case Constants.UserLanguage.Italian:
                    return mergeOperation.GetTranslation(MergeOperationsByItalian);
                case Constants.UserLanguage.German:
                default:
                    return mergeOperation.GetTranslation(MergeOperationsByGerman);
            }
        }

        /// <summary>
        /// Parses the displayed merge choice back to the enum, using the current language's table.
        /// It must run under the same language that produced the text.
        /// </summary>
        public static MergeOperations ToMergeOperation(this string translatedMergeOperation)
        {
            // Reads the language afresh. Since the German, French and Italian merge tables hold
            // identical texts, text from any of those three parses under any of them, but English
            // text only parses while English is current.
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    return translatedMergeOperation.ToMergeOperation(MergeOperationsByFrench);
                case Constants.UserLanguage.English:
                    return translatedMergeOperation.ToMergeOperation(MergeOperationsByEnglish);
                case Constants.UserLanguage.Italian:
                    return translatedMergeOperation.ToMergeOperation(MergeOperationsByItalian);
                case Constants.UserLanguage.German:
                default:
                    return translatedMergeOperation.ToMergeOperation(MergeOperationsByGerman);
            }
        }

        /// <summary>
        /// Works like the ChangeTypes reverse lookup. Null or unmatched text gives Unknown, and
        /// duplicate display texts resolve to whichever key is enumerated first.
        /// </summary>
        private static MergeOperations ToMergeOperation(this string translatedMergeOperation, 
            Dictionary<MergeOperations, string> dic)
        {
            // A null table or null text skips the scan and returns Unknown. The getters never
            // return null, so in practice only a null argument takes this path.
            if (dic != null && translatedMergeOperation != null)
            {
                foreach (var item in dic)
                {
                    // Ordinal, case-sensitive match on the full text. Under German, "Web Daten
                    // überschreiben" returns TakeFromLocalDB; "web Daten überschreiben" does not
                    // match and gives Unknown.
                    if (item.Value == translatedMergeOperation)
                        return item.Key;
                }
            }

            // This enum's default member is spelled Unknown, while ChangeTypes uses Unknow.
            // Callers checking for the fallback must compare against the member of the matching
            // enum.
            return MergeOperations.Unknown;
        }

        /// <summary>
        /// Same empty-string fallback as the ChangeTypes overload. A merge operation without an
        /// entry shows as blank text rather than its name, and a blank string parses back to
        /// Unknown.
        /// </summary>
        private static string GetTranslation(this MergeOperations mergeOperation, Dictionary<MergeOperations, string> dic)
        {
            if (dic != null && dic.ContainsKey(mergeOperation))
                return dic[mergeOperation];
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds the German merge table with six entries on first read. The French and Italian
        /// getters below hold the same keys and texts.
        /// </summary>
        private static Dictionary<MergeOperations, string> MergeOperationsByGerman
        {
            get
            {
                if (_mergeOperationsByGerman == null)
                {
                    _mergeOperationsByGerman = new Dictionary<MergeOperations, string>();
                    // The empty text for Unknown lets the reverse lookup map an empty selection
                    // back to Unknown.
                    _mergeOperationsByGerman[MergeOperations.Unknown] = string.Empty;
                    // Ignore is the only entry that describes neither keeping nor overwriting
                    // data. Its text must stay different from the others for the reverse lookup to
                    // return it.
                    _mergeOperationsByGerman[MergeOperations.Ignore] = "Ignorieren";
                    // The Keep entries name the side whose data stays, while the TakeFrom entries
                    // name the side that gets overwritten. KeepLocalDB and TakeFromRemoteDB
                    // therefore both concern local data but have different texts, so each parses
                    // back to its own key.
                    _mergeOperationsByGerman[MergeOperations.KeepLocalDB] = "Lokale Daten behalten";
                    _mergeOperationsByGerman[MergeOperations.KeepRemoteDB] = "Web Daten behalten";
                    // The TakeFrom keys describe which side gets overwritten. Taking from the
                    // local database overwrites the web data, and taking from the web overwrites
                    // the local data.
                    _mergeOperationsByGerman[MergeOperations.TakeFromLocalDB] = "Web Daten überschreiben";
                    _mergeOperationsByGerman[MergeOperations.TakeFromRemoteDB] = "Lokale Daten überschreiben";
                }

                return _mergeOperationsByGerman;
            }
        }

        /// <summary>
        /// The English merge table is declared before the French one, but declaration order has no
        /// effect. Each getter builds only its own table, and only when the switch selects it.
        /// </summary>
        private static Dictionary<MergeOperations, string> MergeOperationsByEnglish
        {
            get
            {
                if (_mergeOperationsByEnglish == null)
                {
                    _mergeOperationsByEnglish = new Dictionary<MergeOperations, string>();
                    _mergeOperationsByEnglish[MergeOperations.Unknown] = string.Empty;
                    // The reverse lookup needs this string character for character. A list of
                    // choices shown to the user should be filled from GetTranslation, so that the
                    // selected text always parses back to Ignore.
                    _mergeOperationsByEnglish[MergeOperations.Ignore] = "Igore change";
                    _mergeOperationsByEnglish[MergeOperations.KeepLocalDB] = "Do not change local data";
                    _mergeOperationsByEnglish[MergeOperations.KeepRemoteDB] = "Do not change web data";
                    // TakeFromLocalDB means local data is written over the web data, which is why
                    // the text speaks of overwriting the web. TakeFromRemoteDB on the next line is
                    // the reverse direction.
                    _mergeOperationsByEnglish[MergeOperations.TakeFromLocalDB] = "Overwrite web data";
                    _mergeOperationsByEnglish[MergeOperations.TakeFromRemoteDB] = "Overwrite local data";
                }

                return _mergeOperationsByEnglish;
            }
        }

        /// <summary>
        /// The French merge table repeats the German keys and texts. French forward lookups give
        /// German wording, and French reverse lookups accept German wording.
        /// </summary>
        private static Dictionary<MergeOperations, string> MergeOperationsByFrench
        {
            get
            {
                if (_mergeOperationsByFrench == null)
                {
                    _mergeOperationsByFrench = new Dictionary<MergeOperations, string>();
                    _mergeOperationsByFrench[MergeOperations.Unknown] = string.Empty;
                    _mergeOperationsByFrench[MergeOperations.Ignore] = "Ignorieren";
                    _mergeOperationsByFrench[MergeOperations.KeepLocalDB] = "Lokale Daten behalten";
                    _mergeOperationsByFrench[MergeOperations.KeepRemoteDB] = "Web Daten behalten";
                    _mergeOperationsByFrench[MergeOperations.TakeFromLocalDB] = "Web Daten überschreiben";
                    _mergeOperationsByFrench[MergeOperations.TakeFromRemoteDB] = "Lokale Daten überschreiben";
                }

                return _mergeOperationsByFrench;
            }
        }

        /// <summary>
        /// The Italian merge table matches the German one entry for entry, so its behaviour under
        /// both lookups is the same as German.
        /// </summary>
        private static Dictionary<MergeOperations, string> MergeOperationsByItalian 
        {
            get
            {
                if (_mergeOperationsByItalian == null)
                {
                    _mergeOperationsByItalian = new Dictionary<MergeOperations, string>();
                    _mergeOperationsByItalian[MergeOperations.Unknown] = string.Empty;
                    _mergeOperationsByItalian[MergeOperations.Ignore] = "Ignorieren";
                    _mergeOperationsByItalian[MergeOperations.KeepLocalDB] = "Lokale Daten behalten";
                    _mergeOperationsByItalian[MergeOperations.KeepRemoteDB] = "Web Daten behalten";
                    _mergeOperationsByItalian[MergeOperations.TakeFromLocalDB] = "Web Daten überschreiben";
                    _mergeOperationsByItalian[MergeOperations.TakeFromRemoteDB] = "Lokale Daten überschreiben";
                }

                return _mergeOperationsByItalian;
            }
        }
        #endregion

        #region Synchronization Error Codes
        /// <summary>
        /// Selects the sync error table by the current language. Unlisted languages use German.
        /// </summary>
        public static string GetTranslation(this SynchronizationServiceErrorCodes errorCode)
        {
            // Only a forward lookup exists for sync error codes, because no reverse method is
            // defined for them. For example, SynchronizationServiceErrorCodes.Ok under English
            // returns "The synchronization was successful".
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    return errorCode.GetTranslation(SyncErroCodesByFrench);
                case Constants.UserLanguage.English:
                    return errorCode.GetTranslation(SyncErroCodesByEnglish);
                case Constants.UserLanguage.Italian:
                    return errorCode.GetTranslation(SyncErroCodesByItalian);
                case Constants.UserLanguage.German:
                default:
                    return errorCode.GetTranslation(SyncErroCodesByGerman);
            }
        }

        /// <summary>
        /// A code with no entry falls back to its enum name, so the caller always gets a non-empty
        /// message.
        /// </summary>
        private static string GetTranslation(this SynchronizationServiceErrorCodes errorCode, Dictionary<SynchronizationServiceErrorCodes, string> dic)
        {
            // A missing code returns ToString(), which gives the member name. For a value outside
            // the defined members, ToString() gives the number as text, so the result is still
            // non-empty.
            if (dic != null && dic.ContainsKey(errorCode))
                return dic[errorCode];
            else
                return errorCode.ToString();
        }

        /// <summary>
        /// Builds the German sync message table with twenty-five entries, covering Ok, the general
        /// errors, four steps for each of four data kinds, and the provider message.
        /// </summary>
        private static Dictionary<SynchronizationServiceErrorCodes, string> SyncErroCodesByGerman
        {
            get
            {
                if (_synErrorCodesByGerman == null)
                {
                    _synErrorCodesByGerman = new Dictionary<SynchronizationServiceErrorCodes, string>();
                    // Ok has an entry too, so a successful run also gets a sentence rather than
                    // the enum name.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.Ok] = "Die Synchronisation konnte erfolgreicht durchgeführt werden.";
                    // UnknownError is the general failure text, used for any failure the enum does
                    // not describe more closely. Ok and UnknownError are the only two codes that
                    // describe the whole run and not a single step.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.UnknownError] = "Die Synchronisation konnte aufgrund eines Fehlers nicht durchgeführt werden.";
                    // The cleanup step has its own code and message, separate from the per-entity
                    // steps that follow.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.CleanupSyncMetaDataFailed] = "Beim Aufräumen der Meta-Daten ist ein Fehler aufgetreten.";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.DownloadStatisticsFailed] = "Web Änderungsstatistik konnte nicht heruntergeladen werden";
                    // From here each data kind has four codes in the same order: download from the
                    // web, load local changes, save downloaded data, upload local changes. The
                    // message names the failed step, so the caller can show which stage stopped
                    // the run.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.DownloadNovaUsersFailed] = "Web Benutzer konnten nicht heruntergeladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.LoadModifiedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht geladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.SaveDownloadedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht gespeichert werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.UploadModifiedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.DownloadNovaUserPermissionsFailed] = "Web Benutzerberechtigungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.LoadModifiedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht geladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.SaveDownloadedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht gespeichert werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.UploadModifiedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht in die Web hochgeladen werden.";
                    // The account codes follow the same four-step pattern as the user and
                    // permission codes above. Their download message speaks of account changes,
                    // while the later steps speak of changed accounts.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.DownloadAccountsFailed] = "Kontenänderungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.LoadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht geladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.SaveDownloadedAccountsFailed] = "Die geänderten Konten konnten nicht gespeichert werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.UploadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht in die Web hochgeladen werden.";
                    // Account transactions are a separate data kind with their own four codes and
                    // texts, independent of the account entries above them.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.DownloadAccountTransactionsFailed] = "Kontobewegungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.LoadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht geladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.SaveDownloadedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht gespeichert werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.UploadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht in die Web hochgeladen werden.";
                    // Payments form the last of the four data kinds and use the same four-step
                    // order as the other kinds.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.DownloadPaymentsFailed] = "Zahlungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.LoadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht geladen werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.SaveDownloadedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht gespeichert werden";
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.UploadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht in die Web hochgeladen werden.";
                    // The message contains escaped quotes and ends in a command to run. The code
                    // returns it unchanged as a single string with nothing filled in at runtime,
                    // so any change to the install instructions happens here in the text.
                    _synErrorCodesByGerman[SynchronizationServiceErrorCodes.JetProviderNotInstalledError] = "Der \"Microsoft.ACE.OLEDB.12.0\" Provider ist nicht auf dem lokalen Computer installiert. Bitte laden Sie die 32-Bit, englische Version von https://www.microsoft.com/en-us/download/details.aspx?id=13255 herunter und installieren Sie sie mit dem Befehl \"AccessDatabaseEngine.exe /passive\".";
                }

                return _synErrorCodesByGerman;
            }
        }

        /// <summary>
        /// The French sync table repeats the German keys and texts in the same order, so under
        /// French every code gets the German wording.
        /// </summary>
        private static Dictionary<SynchronizationServiceErrorCodes, string> SyncErroCodesByFrench
        {
            get
            {
                if (_synErrorCodesByFrench == null)
                {
                    _synErrorCodesByFrench = new Dictionary<SynchronizationServiceErrorCodes, string>();
                    // As in the German table, Ok has a full sentence here, so even a successful
                    // run gets a message under French.
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.Ok] = "Die Synchronisation konnte erfolgreicht durchgeführt werden.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.UnknownError] = "Die Synchronisation konnte aufgrund eines Fehlers nicht durchgeführt werden.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.CleanupSyncMetaDataFailed] = "Beim Aufräumen der Meta-Daten ist ein Fehler aufgetreten.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.DownloadStatisticsFailed] = "Web Änderungsstatistik konnte nicht heruntergeladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.DownloadNovaUsersFailed] = "Web Benutzer konnten nicht heruntergeladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.LoadModifiedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht geladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.SaveDownloadedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht gespeichert werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.UploadModifiedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.DownloadNovaUserPermissionsFailed] = "Web Benutzerberechtigungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.LoadModifiedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht geladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.SaveDownloadedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht gespeichert werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.UploadModifiedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.DownloadAccountsFailed] = "Kontenänderungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.LoadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht geladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.SaveDownloadedAccountsFailed] = "Die geänderten Konten konnten nicht gespeichert werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.UploadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.DownloadAccountTransactionsFailed] = "Kontobewegungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.LoadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht geladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.SaveDownloadedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht gespeichert werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.UploadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.DownloadPaymentsFailed] = "Zahlungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.LoadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht geladen werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.SaveDownloadedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht gespeichert werden";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.UploadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByFrench[SynchronizationServiceErrorCodes.JetProviderNotInstalledError] = "Der \"Microsoft.ACE.OLEDB.12.0\" Provider ist nicht auf dem lokalen Computer installiert. Bitte laden Sie die 32-Bit, englische Version von https://www.microsoft.com/en-us/download/details.aspx?id=13255 herunter und installieren Sie sie mit dem Befehl \"AccessDatabaseEngine.exe /passive\".";
                }

                return _synErrorCodesByFrench;
            }
        }

        /// <summary>
        /// The Italian sync table also repeats the German keys and texts. A code added to the enum
        /// must be entered in each of the four tables, or it falls back to its member name under
        /// that language.
        /// </summary>
        private static Dictionary<SynchronizationServiceErrorCodes, string> SyncErroCodesByItalian
        {
            get
            {
                if (_synErrorCodesByItalian == null)
                {
                    _synErrorCodesByItalian = new Dictionary<SynchronizationServiceErrorCodes, string>();
                    // The Italian Ok entry is the same sentence as in the German and French
                    // tables.
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.Ok] = "Die Synchronisation konnte erfolgreicht durchgeführt werden.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.UnknownError] = "Die Synchronisation konnte aufgrund eines Fehlers nicht durchgeführt werden.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.CleanupSyncMetaDataFailed] = "Beim Aufräumen der Meta-Daten ist ein Fehler aufgetreten.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.DownloadStatisticsFailed] = "Web Änderungsstatistik konnte nicht heruntergeladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.DownloadNovaUsersFailed] = "Web Benutzer konnten nicht heruntergeladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.LoadModifiedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht geladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.SaveDownloadedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht gespeichert werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.UploadModifiedNovaUsersFailed] = "Die geänderten Web Benutzer konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.DownloadNovaUserPermissionsFailed] = "Web Benutzerberechtigungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.LoadModifiedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht geladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.SaveDownloadedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht gespeichert werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.UploadModifiedNovaUserPermissionsFailed] = "Die geänderten Web Benutzerberechtigungen konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.DownloadAccountsFailed] = "Kontenänderungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.LoadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht geladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.SaveDownloadedAccountsFailed] = "Die geänderten Konten konnten nicht gespeichert werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.UploadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.DownloadAccountTransactionsFailed] = "Kontobewegungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.LoadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht geladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.SaveDownloadedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht gespeichert werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.UploadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.DownloadPaymentsFailed] = "Zahlungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.LoadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht geladen werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.SaveDownloadedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht gespeichert werden";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.UploadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByItalian[SynchronizationServiceErrorCodes.JetProviderNotInstalledError] = "Der \"Microsoft.ACE.OLEDB.12.0\" Provider ist nicht auf dem lokalen Computer installiert. Bitte laden Sie die 32-Bit, englische Version von https://www.microsoft.com/en-us/download/details.aspx?id=13255 herunter und installieren Sie sie mit dem Befehl \"AccessDatabaseEngine.exe /passive\".";
                }

                return _synErrorCodesByItalian;
            }
        }

        /// <summary>
        /// The English sync table has the same twenty-five keys as the other three. Only the
        /// lookups under English reach it.
        /// </summary>
        private static Dictionary<SynchronizationServiceErrorCodes, string> SyncErroCodesByEnglish
        {
            get
            {
                if (_synErrorCodesByEnglish == null)
                {
                    _synErrorCodesByEnglish = new Dictionary<SynchronizationServiceErrorCodes, string>();
                    // The English success text has no final full stop, while the German text has
                    // one. Callers that combine messages should not depend on how a text ends.
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.Ok] = "The synchronization was successful";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.UnknownError] = "The synchronization could not be performed due to an error.";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.CleanupSyncMetaDataFailed] = "An error has occurred while cleanup change tracking meta data.";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.DownloadStatisticsFailed] = "Could not download modification statistics";
                    // The user and permission entries in this table are written in English. Each
                    // still follows the four-step pattern of download, load, save and upload.
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.DownloadNovaUsersFailed] = "Could not download web users";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.LoadModifiedNovaUsersFailed] = "Could not load modified web users";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.SaveDownloadedNovaUsersFailed] = "Could not save donwloaded web users";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.UploadModifiedNovaUsersFailed] = "Could not upload modified web users";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.DownloadNovaUserPermissionsFailed] = "Could not download user permissions";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.LoadModifiedNovaUserPermissionsFailed] = "Could not load modified user permissions";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.SaveDownloadedNovaUserPermissionsFailed] = "Could not save donwloaded web permissions";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.UploadModifiedNovaUserPermissionsFailed] = "Could not upload modified web permissions.";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.DownloadAccountsFailed] = "Kontenänderungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.LoadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht geladen werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.SaveDownloadedAccountsFailed] = "Die geänderten Konten konnten nicht gespeichert werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.UploadModifiedAccountsFailed] = "Die geänderten Konten konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.DownloadAccountTransactionsFailed] = "Kontobewegungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.LoadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht geladen werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.SaveDownloadedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht gespeichert werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.UploadModifiedAccountTransactionsFailed] = "Die geänderten Kontobewegungen konnten nicht in die Web hochgeladen werden.";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.DownloadPaymentsFailed] = "Zahlungen konnten nicht heruntergeladen werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.LoadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht geladen werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.SaveDownloadedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht gespeichert werden";
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.UploadModifiedPaymentsFailed] = "Die geänderten Zahlungen konnten nicht in die Web hochgeladen werden.";
                    // The English version of the provider message carries the same escaped quotes
                    // and install command as the German one and is likewise returned unchanged.
                    _synErrorCodesByEnglish[SynchronizationServiceErrorCodes.JetProviderNotInstalledError] = "The \"Microsoft.ACE.OLEDB.12.0\" Provider is not installed on the local computer. Please download the 32 bit, englische version from https://www.microsoft.com/en-us/download/details.aspx?id=13255 and install it using the following command \"AccessDatabaseEngine.exe /passive\".";
                }

                return _synErrorCodesByEnglish;
            }
        }
        #endregion

        #region Nova Cloud Service
        /// <summary>
        /// Selects the registration message table by the current language. Unlisted languages use
        /// German.
        /// </summary>
        public static string GetTranslation(this RegistrationErrorCodes errorCode)
        {
            // Registration codes are also translated one way only. For example,
            // RegistrationErrorCodes.Ok under English returns "The selected service has been
            // successfully registered.", and under French it returns "Ok" from the fallback.
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    return errorCode.GetTranslation(ServiceRegistrationErrorCodesByFrench);
                case Constants.UserLanguage.English:
                    return errorCode.GetTranslation(ServiceRegistrationErrorCodesByEnglish);
                case Constants.UserLanguage.Italian:
                    return errorCode.GetTranslation(ServiceRegistrationErrorCodesByItalian);
                case Constants.UserLanguage.German:
                default:
                    return errorCode.GetTranslation(ServiceRegistrationErrorCodesByGerman);
            }
        }

        /// <summary>
        /// A code with no entry, including any code when the table for the language is empty, is
        /// shown as its enum name.
        /// </summary>
        private static string GetTranslation(this RegistrationErrorCodes errorCode, 
            Dictionary<RegistrationErrorCodes, string> dic)
        {
            // Both a missing key and an empty table end in ToString(). Under French or Italian
            // every code, including Ok, shows as its member name, such as "PasswordMismatch".
            if (dic != null && dic.ContainsKey(errorCode))
                return dic[errorCode];
            else
                return errorCode.ToString();
        }

        /// <summary>
        /// Builds the German registration table on first read. It is one of only two registration
        /// tables that receive entries.
        /// </summary>
        private static Dictionary<RegistrationErrorCodes, string> ServiceRegistrationErrorCodesByGerman
        {
            get
            {
                if (_serviceRegistrationErrorCodesByGerman == null)
                {
                    _serviceRegistrationErrorCodesByGerman = new Dictionary<RegistrationErrorCodes, string>();
                    // Every key set here is returned as-is. Any code left out falls back to its
                    // enum name.
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.AllYourMandatorsAreRegistered] = "Alle Mandanten, für die Sie Administrator-Berechtigung haben, sind bereits für den ausgewählten Service registriert.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.DeregistrationFailed] = "Die Deregistration konnte wegen eines Fehlers nicht durchgeführt werden.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.EmptyNovaMandatorName] = "Der Name des Nova-Mandats darf nicht leer sein.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.EmptyNovaUserName] = "Der Name des Nova-Benutzers darf nicht leer sein.";
                    // The empty-password text also states the password rules, the same ones named
                    // by PasswordTooSimple below. The validation that enforces them is not done
                    // here.
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.EmptyPassword] = "Das Passwort darf nicht leer sein. Es mind. 6 Zeichen, mind. einen Grossbuchstaben und mind. ein Sonderzeichen enthalten.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.EmptyPayMakerMandatorName] = "Bitte wählen Sie einen Mandaten für die Registrierung aus.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.NoServiceRegistrationFound] = "Für den Benutzer konnte keine Serviceregistrierung gefunden werden. Der Benutzer muss die Administrator-Berechtigung für einen Web-Service haben, damit er ihn deregistrieren kann.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.NovaUserNameMustBeAnEmail] = "Der Name des Nova-Benutzers muss eine E-Mail Adresse sein";
                    // Ok is listed next to the error codes, so the same lookup produces the
                    // success message shown after a registration.
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.Ok] = "Die Registrierung des ausgewählten Web-Service konnte erfolgreich durchgeführt werden.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.PasswordMismatch] = "Das Passwort und die Passwort-Wiederholung müssen gleich sein";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.PasswordTooSimple] = "Ihr Passwort entspricht nicht unseren neuen Sicherheitsregeln. Bitte definieren Sie ein neues Passwort (mind. 6 Zeichen, mind. einen Grossbuchstaben und mind. ein Sonderzeichen).";
                    // This is the first of two assignments to RegistrationFailed in this block.
                    // Because the indexer replaces existing values, this text is overwritten
                    // further down before the getter returns.
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.RegistrationFailed] = "Die Registrierung des ausgewählten Web-Service konnte wegen eines Fehlers nicht durchgeführt werden.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.UnknownError] = "Die Registrierung des ausgewählten Web-Service wird wegen eines unbekannten Fehlers abgebrochen";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.YouAreNotAuthorized] = "Sie haben nicht genügend Berechtigung um Ihr Mandat für einen Web-Service zu registrieren. Dafür brauchen Sie Administrator-Berechtigung für Ihr Mandat.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.CantFindRegistration] = "Keine Registrierung gefunden";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.InvalidPamakerId] = "Die Id der PayMaker-Installation ist ungültig.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.InvalidRegistrationCode] = "Der Code für die Registrierung ist ungültig.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.InvalidRegistrationName] = "Der Name für die Registrierung ist ungültig.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.NoWebShopEmailAddress] = "Sie haben keine E-Mail im WebShop hinterlegt.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.RecoveryCloudRegistrationFailed] = "Die Wiederherstellung der Web-Registrierung konnte aufgrund eines Fehlers nicht durchgeführt werden.";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.RecoveryServiceRegistrationsFailed] = "Die Wiederherstellung der Service-Registrierungen konnte aufgrund eines Fehlers nicht durchgeführt werden.";
                    // Second assignment to RegistrationFailed. The indexer replaces the earlier
                    // text without throwing, so this sentence is the one German callers receive.
                    // Changing the earlier line alone has no effect.
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.RegistrationFailed] = "Die Registerierung konnte aufgrund eines Fehlers nicht durchgeführt werden";
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.RegistrationInfoFailed] = "Die PayMaker-Registrationsinformation konnte nicht abgeholt werden.";
                    // Last German registration entry. Any RegistrationErrorCodes member not set in
                    // this block shows under German as its member name.
                    _serviceRegistrationErrorCodesByGerman[RegistrationErrorCodes.RequestRegistrationCodeFailed] = "Der Registrationscode konnte nicht angefordert werden";
                }

                return _serviceRegistrationErrorCodesByGerman;
            }
        }

        /// <summary>
        /// Creates an empty table and adds nothing. Each later read returns the same empty
        /// instance, so every French registration lookup goes to the enum-name fallback.
        /// </summary>
        private static Dictionary<RegistrationErrorCodes, string> ServiceRegistrationErrorCodesByFrench
        {
            get
            {
                if (_serviceRegistrationErrorCodesByFrench == null)
                {
                    _serviceRegistrationErrorCodesByFrench = new Dictionary<RegistrationErrorCodes, string>();
                }

                return _serviceRegistrationErrorCodesByFrench;
            }
        }

        /// <summary>
        /// Same as the French getter: an empty table is created once and shared, and Italian
        /// registration messages show as member names.
        /// </summary>
        private static Dictionary<RegistrationErrorCodes, string> ServiceRegistrationErrorCodesByItalian
        {
            get
            {
                if (_serviceRegistrationErrorCodesByItalian == null)
                {
                    _serviceRegistrationErrorCodesByItalian = new Dictionary<RegistrationErrorCodes, string>();
                }

                return _serviceRegistrationErrorCodesByItalian;
            }
        }

        /// <summary>
        /// The English registration table has the same keys as the German one, listed in the same
        /// order.
        /// </summary>
        private static Dictionary<RegistrationErrorCodes, string> ServiceRegistrationErrorCodesByEnglish
        {
            get
            {
                if (_serviceRegistrationErrorCodesByEnglish == null)
                {
                    _serviceRegistrationErrorCodesByEnglish = new Dictionary<RegistrationErrorCodes, string>();
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.AllYourMandatorsAreRegistered] = "All clients, for which you have administrator privilege, have already been registered for the selected web service.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.DeregistrationFailed] = "An error has occurred while deregistering the service.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.EmptyNovaMandatorName] = "Please provide a name for the nova mandator.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.EmptyNovaUserName] = "Please provide a user name for the nova user.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.EmptyPassword] = "Please provide a password. It should contain at least 6 characters, at least one capital letter and at least one special character..";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.EmptyPayMakerMandatorName] = "Please select a client for the registration";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.NoServiceRegistrationFound] = "Could not find a service registration for the provided user. In order to deregister, the provided user must have administration permission.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.NovaUserNameMustBeAnEmail] = "The user name must be an email address";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.Ok] = "The selected service has been successfully registered.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.PasswordMismatch] = "Password and repeat password must be the same";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.PasswordTooSimple] = "Your password does not meet our new security rules. Please define a new password (at least 6 characters, at least one capital letter and at least one special character).";
                    // First English assignment to RegistrationFailed. As in the German table, a
                    // later line writes the same key again and replaces this text.
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.RegistrationFailed] = "An error has occurred while registering the selected service.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.UnknownError] = "The registration of the selected service could not be executed because of an unknown error";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.YouAreNotAuthorized] = "You do not have sufficient privilege to register the selected service. An administration privilege is required.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.CantFindRegistration] = "No registration found";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.InvalidPamakerId] = "The Id of this PayMaker installation is invalid.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.InvalidRegistrationCode] = "Invalid registration code.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.InvalidRegistrationName] = "Invalid name of the registration.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.NoWebShopEmailAddress] = "Could not retrieve the E-Mail address associated with this license.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.RecoveryCloudRegistrationFailed] = "An error has occurred while restoring the web registration.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.RecoveryServiceRegistrationsFailed] = "An error has occurred while restoring service registrations.";
                    // The second assignment wins under the indexer, so "An error has occurred
                    // while registering." is what English callers see for RegistrationFailed.
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.RegistrationFailed] = "An error has occurred while registering.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.RegistrationInfoFailed] = "Could not retrieve PayMaker registration information from the web shop.";
                    _serviceRegistrationErrorCodesByEnglish[RegistrationErrorCodes.RequestRegistrationCodeFailed] = "An error has occurred while requesting the registration code.";
                }

                return _serviceRegistrationErrorCodesByEnglish;
            }
        }
        #endregion

        #region Synchronization Options
        /// <summary>
        /// Selects the option description table by the current language. Unlisted languages use
        /// German.
        /// </summary>
        public static string GetTranslation(this SynchronizationOptions synchronizationOption)
        {
            // Same dispatch pattern for sync options. For example, SynchronizationOptions.All
            // under English returns "Synchronize all data".
            switch (UserContext.Instance.Language)
            {
                case Constants.UserLanguage.French:
                    return synchronizationOption.GetTranslation(SynchronizationOptionsByFrench);
                case Constants.UserLanguage.English:
                    return synchronizationOption.GetTranslation(SynchronizationOptionsByEnglish);
                case Constants.UserLanguage.Italian:
                    return synchronizationOption.GetTranslation(SynchronizationOptionsByItalian);
                case Constants.UserLanguage.German:
                default:
                    return synchronizationOption.GetTranslation(SynchronizationOptionsByGerman);
            }
        }

        /// <summary>
        /// An option with no entry is shown as its enum name, so an empty table still yields
        /// readable text.
        /// </summary>
        private static string GetTranslation(this SynchronizationOptions synchronizationOption,
            Dictionary<SynchronizationOptions, string> dic)
        {
            // Missing options fall back to ToString(). Under French or Italian,
            // SynchronizationOptions.ChangesOnly displays as "ChangesOnly" because those tables
            // are empty.
            if (dic != null && dic.ContainsKey(synchronizationOption))
                return dic[synchronizationOption];
            else
                return synchronizationOption.ToString();
        }

        /// <summary>
        /// Creates an empty French option table once. No entries are ever added, so it only serves
        /// to send lookups to the fallback.
        /// </summary>
        private static Dictionary<SynchronizationOptions, string> SynchronizationOptionsByFrench
        {
            get
            {
                if (_synchronizationOptionsByFrench == null)
                {
                    _synchronizationOptionsByFrench = new Dictionary<SynchronizationOptions, string>();
                }

                return _synchronizationOptionsByFrench;
            }
        }

        /// <summary>
        /// The English option table has four entries, the same four keys as the German table.
        /// </summary>
        private static Dictionary<SynchronizationOptions, string> SynchronizationOptionsByEnglish
        {
            get
            {
                if (_synchronizationOptionsByEnglish == null)
                {
                    _synchronizationOptionsByEnglish = new Dictionary<SynchronizationOptions, string>();
                    // ChangesOnly moves only changes in both directions. The two mixed options
                    // that follow move all data on one side and only changes on the other.
                    _synchronizationOptionsByEnglish[SynchronizationOptions.ChangesOnly] = "Download web modifications and upload local modifications";
                    _synchronizationOptionsByEnglish[SynchronizationOptions.RemoteAllDataLocalChangesOnly] = "Download all web data and upload only local modifications";
                    _synchronizationOptionsByEnglish[SynchronizationOptions.RemoteChangesOnlyLocalAllData] = "Download only web modifications and upload all local data";
                    _synchronizationOptionsByEnglish[SynchronizationOptions.All] = "Synchronize all data";
                }

                return _synchronizationOptionsByEnglish;
            }
        }

        /// <summary>
        /// The Italian option table stays empty like the French one. Options under Italian show
        /// their member names.
        /// </summary>
        private static Dictionary<SynchronizationOptions, string> SynchronizationOptionsByItalian
        {
            get
            {
                if (_synchronizationOptionsByItalian == null)
                {
                    _synchronizationOptionsByItalian = new Dictionary<SynchronizationOptions, string>();
                }

                return _synchronizationOptionsByItalian;
            }
        }

        /// <summary>
        /// Declared last, but the default branch of the option switch depends on it for German and
        /// for any unmatched language.
        /// </summary>
        private static Dictionary<SynchronizationOptions, string> SynchronizationOptionsByGerman
        {
            get
            {
                if (_synchronizationOptionsByGerman == null)
                {
                    _synchronizationOptionsByGerman = new Dictionary<SynchronizationOptions, string>();
                    // The four options combine what gets downloaded, all web data or only web
                    // changes, with what gets uploaded, all local data or only local changes.
                    _synchronizationOptionsByGerman[SynchronizationOptions.ChangesOnly] = "Web Änderungen herunterladen und lokale Änderungen hochladen";
                    _synchronizationOptionsByGerman[SynchronizationOptions.RemoteAllDataLocalChangesOnly] = "Alle Web Daten herunterladen und lokale Änderungen hochladen";
                    _synchronizationOptionsByGerman[SynchronizationOptions.RemoteChangesOnlyLocalAllData] = "Web Änderungen herunterladen und alle lokale Daten hochladen";
                    // All transfers all data both ways, which is the widest of the four choices.
                    _synchronizationOptionsByGerman[SynchronizationOptions.All] = "Alle Web Daten herunterladen und alle lokale Daten hochladen";
                }

                // Returns the shared German option table. As with every getter here, the block
                // above runs only while the field is still null.
                return _synchronizationOptionsByGerman;
            }
        }
        #endregion
    }
}
