/*
 * Settings for writing a code list to a file: export type, header flag and CSV formatting. The
 * constructor presets a semicolon delimiter, a double-quote character and the Windows-1252
 * encoding name, so callers set only what differs.
 */
using Sellaza.Welletro.Common.DataContracts;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class CodeListExportDTO : DataContractBase
    {

        /// <summary>
        /// CSV or SEPA flat file
        /// </summary>
        [DataMember]
        public string ExportType { get; set; }

        [DataMember]
        public bool HasHeaderRecord { get; set; }

        [DataMember]
        public string Delimiter { get; set; }

        [DataMember]
        public char Quote { get; set; }

        [DataMember]
        public string Encoding { get; set; }

        public CodeListExportDTO()
        {

            Delimiter = ";";
            Quote = '"';
            Encoding = "Windows-1252";

        }

    }
}
