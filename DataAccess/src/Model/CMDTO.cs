/*
 * Payload posted by SendBasciCMDetails: license and installation ids plus a club list, each entry
 * a Mandants pairing cm_mandate_id with title.
 */
using System.Collections.Generic;

namespace DataAccess.Model
{
    public class CMDTO
    {
        public string license_id { get; set; }

        public string installation_id { get; set; }

        public List<Mandants> club { get; set; }
    }
    public class Mandants
    {
        public string cm_mandate_id { get; set; }
        public string title { get; set; }
    }
}
