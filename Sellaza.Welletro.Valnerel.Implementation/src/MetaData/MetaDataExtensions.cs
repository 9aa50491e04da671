using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;

namespace Sellaza.Welletro.Valnerel.Implementation
{
    /// <summary>
    /// The MetaDataHandler item lookups called on the page, group or item list.
    /// </summary>
    internal static class MetaDataExtensions
    {
        public static T GetItem<T>(this MetaDataPageDTO pg, string name) where T : MetaDataBaseDTO
        {
            return MetaDataHandler.GetItem<T>(pg, name);
        }

        public static T FindItem<T>(this MetaDataPageDTO pg, string name) where T : MetaDataBaseDTO
        {
            return MetaDataHandler.FindItem<T>(pg, name);
        }

        public static T GetItem<T>(this MetaDataGroupDTO grp, string name) where T : MetaDataBaseDTO
        {
            return MetaDataHandler.GetItem<T>(grp, name);
        }

        public static T GetItem<T>(this List<MetaDataBaseDTO> items, string name) where T : MetaDataBaseDTO
        {
            return MetaDataHandler.GetItem<T>(items, name);
        }

        public static string DecodePassword(this MetaDataPasswordDTO md, string currentPass)
        {
            return MetaDataHandler.DecodePassword(md, currentPass);
        }
    }
}
