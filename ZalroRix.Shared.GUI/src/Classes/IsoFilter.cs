/*
 * Keeps an in-memory map from contract id to a flag saying whether the V9 format is chosen for
 * that contract, and mirrors it into the contracts' Iso20022 column. Reset builds the map from the
 * profile settings in section "IxsaTro" and then overlays the values stored on the contracts, so
 * contract data wins for any id found in both. IsPainSelected reads the map, while Set, Clear and
 * Delete change one entry and call SaveSettings, which writes every contract's format back to the
 * database. All state is static and shared by every caller.
 */
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.VistaDBMigration;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// A class for the ISO filter.
    /// </summary>
    public class IsoFilter
    {
        /// <summary>
        /// Not anchored, so it matches any key that contains the prefix followed by three digits,
        /// such as "Iso20022Filter001".
        /// </summary>
        static readonly Regex SettingKeyReg = new Regex("Iso20022Filter\\d{3}", RegexOptions.Compiled);

        /// <summary>
        /// True means V9 and false means plain Iso20022; an id missing from the map becomes Sepa
        /// when saved.
        /// </summary>
        static Dictionary<string, bool> IsoFilterValueByValnerelContractId
            = new Dictionary<string, bool>();

        private static string GetKey(int x)
        {
            // Pads to three digits: 7 gives "Iso20022Filter007", the shape SettingKeyReg matches.
            return $"Iso20022Filter{x:D3}";
        }

        /// <summary>
        /// Setting keys read by the last Reset, kept so SaveSettings can overwrite them.
        /// </summary>
        static List<string> Keys = new List<string>();

        /// <summary>
        /// Initializes the static state of the <see cref="T:ZalroRix.Shared.GUI.Classes.IsoFilter"/> class.
        /// </summary>
        static IsoFilter()
        {
            // Runs on first use of the class, so that first use already reads the settings store
            // and loads all contracts.
            Reset();
        }

        /// <summary>
        /// Reset the filter.
        /// </summary>
        public static void Reset()
        {
            // Both the map and Keys are rebuilt from scratch; unsaved changes from Set, Clear or
            // Delete are discarded.
            IsoFilterValueByValnerelContractId.Clear();

            var settingsValues =
                ZalroRix.Shared.DAL.DalUserData.SettingsCollection.GetProfileStringsBySectionName("IxsaTro");

            Keys.Clear();

            if (settingsValues != null &&
                settingsValues.Count > 0)
            {
                // Numbered keys take priority; the single unnumbered key is read only when no
                // numbered key exists.
                if (settingsValues.Keys.Any(k => SettingKeyReg.IsMatch(k)))
                {
                    foreach (var kvp in settingsValues)
                    {
                        if (SettingKeyReg.IsMatch(kvp.Key))
                        {
                            Keys.Add(kvp.Key);

                            var val = kvp.Value;

                            if (!string.IsNullOrEmpty(val))
                            {
                                // A value with no separator is a bare id and counts as V9.
                                if (!val.Contains("|"))
                                {

                                    IsoFilterValueByValnerelContractId[val] = true;
                                }
                                else
                                {
                                    // "ABC|True" splits into id "ABC" and flag text "True"; only
                                    // the exact text "True" gives true, so "ABC|true" gives false.
                                    var valnerelContractId =
                                        val.Substring(0, val.IndexOf("|"));

                                    var isoFilterValue =
                                        val.Substring(valnerelContractId.Length + 1);

                                    IsoFilterValueByValnerelContractId[valnerelContractId] =
                                        isoFilterValue == bool.TrueString;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-key layout: a comma-separated id list, each id set to true; entries
                    // are stored as split, without trimming.
                    if (settingsValues.TryGetValue("Iso20022Filter", out string val))
                    {
                        Keys.Add("Iso20022Filter");

                        if (val != string.Empty)
                        {
                            foreach (var valnerelContractId in val.Split(new[] { ',' }))
                            {
                                IsoFilterValueByValnerelContractId[valnerelContractId] =
                                    true;
                            }
                        }
                    }
                }
            }

            var contractCollection = new ContractCollection(KindOfDB.Oblero);
            if (contractCollection.LoadAll())
            {
                foreach (var c in contractCollection)
                {
                    // Only contracts already marked with one of the two ISO formats are added, so
                    // Sepa contracts stay absent and IsPainSelected returns its default for them.
                    if (c.Iso20022.HasValue &&
                        (c.Iso20022.Value == (int)IsoStandard.Iso20022 ||
                         c.Iso20022.Value == (int)IsoStandard.Iso20022V9))
                    {
                        var iso20022V9 = c.Iso20022.Value == (int)IsoStandard.Iso20022V9;

                        // Ids are trimmed here and in IsPainSelected so lookups match regardless
                        // of padding.
                        IsoFilterValueByValnerelContractId[c.ValnerelContractId.Trim()] = iso20022V9;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the pain format for the passed element is selected.
        /// </summary>
        /// <param name="element">The element for which to check whether or not it is selected.</param>
        /// <param name="defaultValue">The value to be returned in case no entry is found for the passed element.</param>
        public static bool IsPainSelected(string element, bool defaultValue = false)
        {
            // Null or empty ids return false, not defaultValue.
            if (string.IsNullOrEmpty(element))
                return false;
            element = element.Trim();

            // A stored false is returned as is; defaultValue applies only to ids with no entry.
            if (IsoFilterValueByValnerelContractId.Any() && IsoFilterValueByValnerelContractId.ContainsKey(element))
                return IsoFilterValueByValnerelContractId[element];
            else
                return defaultValue;
        }

        /// <summary>
        /// Sets the iso.
        /// </summary>
        /// <param name="element">Element.</param>
        public static void Set(string element)
        {
            element = element?.Trim();
            // An absent or false entry becomes true and triggers a save; an entry that is already
            // true is left alone.
            if (!IsPainSelected(element))
            {
                IsoFilterValueByValnerelContractId[element] = true;
                SaveSettings();
            }
        }

        /// <summary>
        /// Clears the iso.
        /// </summary>
        /// <param name="element">Element.</param>
        public static void Clear(string element)
        {
            element = element?.Trim();
            // Only a true entry is switched to false; absent ids are not added, so their contract
            // keeps Sepa.
            if (IsPainSelected(element))
            {
                IsoFilterValueByValnerelContractId[element] = false;
                SaveSettings();
            }
        }

        /// <summary>
        /// Remove the value from the dictionary. 
        /// </summary>
        /// <param name="element"></param>
        public static void Delete(string element)
        {
            element = element?.Trim();
            if (!string.IsNullOrEmpty(element)
                && IsoFilterValueByValnerelContractId.ContainsKey(element))
            {
                // Once removed, the contract is set to Sepa by the save that follows.
                IsoFilterValueByValnerelContractId.Remove(element);
                SaveSettings();
            }
        }

        private static void SaveSettings()
        {
            // The count key and every key collected by Reset are overwritten with null before the
            // contracts are updated.
            Settings.WriteProfileString("IxsaTro", $"Iso20022FilterCount", null);

            if (Keys != null && Keys.Any())
            {
                foreach (var k in Keys)
                {
                    ZalroRix.Shared.DAL.DalUserData.Settings.WriteProfileString("IxsaTro", k, null);
                }

            }

            // With an empty map no contract is written.
            if (IsoFilterValueByValnerelContractId.Any())
            {
                var contractCollection = new ContractCollection(KindOfDB.Oblero);
                if (contractCollection.LoadAll())
                {
                    foreach (var c in contractCollection)
                    {
                        // Every loaded contract is rewritten: true gives V9, false gives Iso20022,
                        // and an id missing from the map gives Sepa.
                        if (IsoFilterValueByValnerelContractId.TryGetValue(c.ValnerelContractId.Trim(), out bool iso20022V9))
                        {
                            c.Iso20022 = iso20022V9 ? (int)IsoStandard.Iso20022V9 : (int)IsoStandard.Iso20022;
                        }
                        else
                        {
                            c.Iso20022 = (int)IsoStandard.Sepa;
                        }
                    }

                    contractCollection.Save();
                }
            }
        }
    }
}
