/*
 * Holds one settable record with the nullable Bc and BcNeu, the int fields BcHaupsitz and BcArt, a
 * Raiffeisen flag, and string name, address and Swift fields; nothing here validates or links the
 * values.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Data
{
    public class BcBankenstamm
    {
        public int? Bc { get; set; }
        public string FilialId { get; set; }
        public int? BcNeu { get; set; }
        public string SicNr { get; set; }
        public int BcHaupsitz { get; set; }
        public int BcArt { get; set; }
        public bool IsRaiffeisen { get; set; }
        public string KurzBez { get; set; }
        public string Name { get; set; }
        public string Domizil { get; set; }
        public string PostAdress { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string LandCode { get; set; }
        public string PostKonto { get; set; }
        public string Swift { get; set; }
    }
}
