/*
 * Holds the set of document groups a user wants shown. It builds that set either from the
 * EDocFilter profile section or from a list the caller supplies. IsFilterActive reports whether
 * any of the five groups is left out, and GetDatabaseFilter turns the selected groups into the
 * string codes used to filter in the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    public class FilterDocumentGroup
    {
        public enum DocumentGroupType
        {
            AlleAnderenDokumente = 0,
            Kontoauszug = 1,
            Kreditormeldung = 2,
            Debitormeldung = 3,
            Depotmeldung = 4
        }

        public const string SectionKey = "EDocFilter";

        /// <summary>
        /// The readonly modifier only stops the field from being reassigned. The list itself can
        /// still change, and the second constructor stores the caller's own list, so later changes
        /// the caller makes show up here.
        /// </summary>
        public readonly List<DocumentGroupType> ListDocumentGroupTypeToShow;

        public FilterDocumentGroup()
        {
            ListDocumentGroupTypeToShow = new List<DocumentGroupType>();

            // The section is read once and passed to every lookup below. A group is added whenever
            // its GetProfileBool call returns true. Groups are added with AlleAnderenDokumente
            // last, so the list order differs from the enum order.
            Dictionary<string, string> dictValues = SettingsCollection.GetProfileStringsBySectionName(SectionKey);
            if (Settings.GetProfileBool(SectionKey, DocumentGroupType.Kontoauszug.ToString(), true, dictValues, true))
            {
                ListDocumentGroupTypeToShow.Add(DocumentGroupType.Kontoauszug);
            }

            if (Settings.GetProfileBool(SectionKey, DocumentGroupType.Kreditormeldung.ToString(), true, dictValues, true))
            {
                ListDocumentGroupTypeToShow.Add(DocumentGroupType.Kreditormeldung);
            }

            if (Settings.GetProfileBool(SectionKey, DocumentGroupType.Debitormeldung.ToString(), true, dictValues, true))
            {
                ListDocumentGroupTypeToShow.Add(DocumentGroupType.Debitormeldung);
            }

            if (Settings.GetProfileBool(SectionKey, DocumentGroupType.Depotmeldung.ToString(), true, dictValues, true))
            {
                ListDocumentGroupTypeToShow.Add(DocumentGroupType.Depotmeldung);
            }

            if (Settings.GetProfileBool(SectionKey, DocumentGroupType.AlleAnderenDokumente.ToString(), true, dictValues, true))
            {
                ListDocumentGroupTypeToShow.Add(DocumentGroupType.AlleAnderenDokumente);
            }
        }

        public FilterDocumentGroup(List<DocumentGroupType> listDocumentGroupTypeToShow)
        {
            ListDocumentGroupTypeToShow = listDocumentGroupTypeToShow;
        }

        public bool IsFilterActive()
        {
            bool filterIsActive = false;
            // True when the list is not null and lacks at least one of the five groups. A null
            // list counts as inactive, while an empty list counts as active. Only presence
            // matters, so duplicates change nothing.
            if (ListDocumentGroupTypeToShow != null && (!ListDocumentGroupTypeToShow.Contains(DocumentGroupType.Kontoauszug) ||
                                                        !ListDocumentGroupTypeToShow.Contains(DocumentGroupType.Kreditormeldung) ||
                                                        !ListDocumentGroupTypeToShow.Contains(DocumentGroupType.Debitormeldung) ||
                                                        !ListDocumentGroupTypeToShow.Contains(DocumentGroupType.Depotmeldung) ||
                                                        !ListDocumentGroupTypeToShow.Contains(DocumentGroupType.AlleAnderenDokumente)))
            {
                filterIsActive = true;
            }
            return filterIsActive;
        }

        /// <summary>
        /// Returns null, not an empty list, for a null or empty selection. Each group adds its own
        /// fixed codes: Kreditormeldung adds eight, Debitormeldung six, and every other group one.
        /// The codes follow the list order; for example, Kontoauszug then Depotmeldung gives "1"
        /// and then "4". A group listed twice adds its codes twice.
        /// </summary>
        public List<string> GetDatabaseFilter()
        {
            List<string> list = null;
            if (ListDocumentGroupTypeToShow != null && ListDocumentGroupTypeToShow.Count > 0)
            {
                list = new List<string>();
                foreach (DocumentGroupType item in ListDocumentGroupTypeToShow)
                {
                    switch (item)
                    {
                        case DocumentGroupType.AlleAnderenDokumente:
                            list.Add("0");
                            break;
                        case DocumentGroupType.Kontoauszug:
                            list.Add("1");
                            break;
                        case DocumentGroupType.Kreditormeldung:
                            list.Add("2");
                            list.Add("5");
                            list.Add("101");
                            list.Add("102");
                            list.Add("103");
                            list.Add("104");
                            list.Add("105");
                            list.Add("106");
                            break;
                        case DocumentGroupType.Debitormeldung:
                            list.Add("3");
                            list.Add("6");
                            list.Add("107");
                            list.Add("108");
                            list.Add("109");
                            list.Add("110");
                            break;
                        case DocumentGroupType.Depotmeldung:
                            list.Add("4");
                            break;
                    }
                }
            }
            return list;
        }
    }
}
