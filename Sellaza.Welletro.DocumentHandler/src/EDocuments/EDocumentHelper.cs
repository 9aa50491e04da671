/*
 * Returns a new MetaDataList holding a copy of each input item's name, value and type, in input
 * order, and leaves the input list unchanged.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using System;
using System.Xml.Serialization;

namespace Sellaza.Welletro.DocumentHandler.EDocuments
{
    public class EDocumentHelper
    {
        public static MetaDataList MetadataKeyConverter(MetaDataList list)
        {
            MetaDataList outputList = new MetaDataList();
            string newKey;
            foreach (MetaDataList.Metadata md in list.Items)
            {
                newKey = md.Name.ToUpper();
                outputList.Add(md.Name, md.Value, md.Type);
            }
            return outputList;
        }
    }
}
