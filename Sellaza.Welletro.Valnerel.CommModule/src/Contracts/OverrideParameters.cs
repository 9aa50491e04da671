namespace Sellaza.Welletro.Valnerel.CommModule.Contracts
{
    /// <summary>
    /// Per-bank test settings read from the bank's section of isclnt.config.txt; Initialized is
    /// set only when the section has OverwriteParameters=Y.
    /// </summary>
    public class OverrideParameters
    {
        public bool Initialized { get; set; }

        public string Section { get; set; }

        public string Fqdn { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }
    }
}
