/*
 * Carries an uploaded code list file and the settings needed to parse it: type, CSV formatting,
 * header flag, and which column holds the code and each language text. The constructor presets the
 * same delimiter, quote and encoding as the export settings. It sets every language column to -1,
 * while CodeColumn keeps its default of 0.
 */
using Sellaza.Welletro.Common.DataContracts;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class CodeListImportDTO : DataContractBase
    {

        /// <summary>
        /// CSV or SEPA flat file
        /// </summary>
        [DataMember]
        public string ImportType { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public byte[] FileContent { get; set; }

        /// <summary>
        /// IsSEPA and the IsSystemCode field carry no DataMember, so they stay out of the
        /// serialized contract and exist only on the local instance.
        /// </summary>
        public bool? IsSEPA { get; set; }

        public bool IsSystemCode;

        [DataMember]
        public int CodeColumn { get; set; }

        [DataMember]
        public int DeColumn { get; set; }

        [DataMember]
        public int EnColumn { get; set; }

        [DataMember]
        public int FrColumn { get; set; }

        [DataMember]
        public int ItColumn { get; set; }

        [DataMember]
        public bool HasHeaderRecord { get; set; }

        [DataMember]
        public string Delimiter { get; set; }

        [DataMember]
        public char Quote { get; set; }

        [DataMember]
        public string Encoding { get; set; }

        public CodeListImportDTO()
        {

            Delimiter = ";";
            Quote = '"';
            Encoding = "Windows-1252";
            DeColumn = -1;
            EnColumn = -1;
            FrColumn = -1;
            ItColumn = -1;
           
        }

    }
}
