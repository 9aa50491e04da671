/*
 * Declares the QuickLink data shapes: download responses that each carry file names and contents
 * as strings, request and response pairs for pain001 and DTA uploads, and a holder for an upload
 * id. The classes hold no logic. Property names keep their lower-case underscore form, so a
 * serializer that maps by name uses them as the field names.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink
{
    /// <summary>
    /// Combines the pain001 upload id and two bool flags with the returned pain002 file name and
    /// content; each flag is false unless set.
    /// </summary>
    public class Pain002DownloadResponse
    {
        public string pain001_upload_id { get; set; }

        public bool pain001_in_pruefung { get; set; }

        public string pain002_datei_name { get; set; }

        public string pain002_datei_inhalt { get; set; }

        public bool auftraege_zum_freigeben { get; set; }

    }

    public class Mt940DownloadResponse
    {
        public string mt940_datei_name { get; set; }

        public string mt940_datei_inhalt { get; set; }
    }

    public class EsrDownloadResponse
    {
        public string besr_datei_name { get; set; }

        public string besr_datei_inhalt { get; set; }
    }

    public class Camt053DownloadResponse
    {
        public string camt053_datei_name { get; set; }

        public string camt053_datei_inhalt { get; set; }
    }

    public class Camt054DownloadResponse
    {
        public string camt054_datei_name { get; set; }

        public string camt054_datei_inhalt { get; set; }
    }

    /// <summary>
    /// Carries two name and content pairs, a generic datei_ pair and an mt571_ pair.
    /// </summary>
    public class Mt571DownloadResponse
    {
        public string datei_depotauszug { get; set; }

        public string datei_name { get; set; }

        public string mt571_datei_inhalt { get; set; }

        public string mt571_datei_name { get; set; }
    }

    public class Pain001UploadRequest
    {
        public string sprache { get; set; }

        public string pain001_datei_inhalt { get; set; }

        public string pain001_datei_name { get; set; }
    }

    public class Pain001UploadResponse
    {
        public string pain002_datei_name { get; set; }

        public string pain002_datei_inhalt { get; set; }

        public bool auftraege_zum_freigeben { get; set; }
    }

    public class Pain001UploadId
    {
        public string upload_id { get; set; }
    }

    public class DtaUploadRequest
    {
        public string sprache { get; set; }

        public string dta_datei_name { get; set; }

        public string dta_datei_inhalt { get; set; }
    }

    /// <summary>
    /// Holds three bool flags and no file content; each flag is false unless set.
    /// </summary>
    public class DtaUploadResponse
    {
        public bool auftraege_fehlerhaft { get; set; }

        public bool auftraege_zurueckgewiesen { get; set; }

        public bool auftraege_zum_freigeben { get; set; }
    }
}
