namespace Sellaza.Welletro.DocumentHandler.Resources {
    public partial class BankTransactionCodes {

        public static string NDFX {
            get {
                return ResourceManager.GetString("NDFX", resourceCulture);
            }
        }
        
        public static string NETT {
            get {
                return ResourceManager.GetString("NETT", resourceCulture);
            }
        }
        
        public static string NPCC {
            get {
                return ResourceManager.GetString("NPCC", resourceCulture);
            }
        }
        
        public static string NSET {
            get {
                return ResourceManager.GetString("NSET", resourceCulture);
            }
        }
        
        public static string NSYN {
            get {
                return ResourceManager.GetString("NSYN", resourceCulture);
            }
        }
        
        public static string NTAV {
            get {
                return ResourceManager.GetString("NTAV", resourceCulture);
            }
        }
        
        public static string NTDP {
            get {
                return ResourceManager.GetString("NTDP", resourceCulture);
            }
        }
        
        public static string NTLN {
            get {
                return ResourceManager.GetString("NTLN", resourceCulture);
            }
        }
        
        public static string OBND {
            get {
                return ResourceManager.GetString("OBND", resourceCulture);
            }
        }
        
        public static string OCRD {
            get {
                return ResourceManager.GetString("OCRD", resourceCulture);
            }
        }
        
        public static string ODFT {
            get {
                return ResourceManager.GetString("ODFT", resourceCulture);
            }
        }
        
        public static string ODLT {
            get {
                return ResourceManager.GetString("ODLT", resourceCulture);
            }
        }
        
        public static string OEQT {
            get {
                return ResourceManager.GetString("OEQT", resourceCulture);
            }
        }
        
        public static string OIRT {
            get {
                return ResourceManager.GetString("OIRT", resourceCulture);
            }
        }
        
        public static string OODD {
            get {
                return ResourceManager.GetString("OODD", resourceCulture);
            }
        }
        
        public static string OPBC {
            get {
                return ResourceManager.GetString("OPBC", resourceCulture);
            }
        }
        
        public static string OPCC {
            get {
                return ResourceManager.GetString("OPCC", resourceCulture);
            }
        }
        
        public static string OPCL {
            get {
                return ResourceManager.GetString("OPCL", resourceCulture);
            }
        }
        
        public static string OPCQ_ {
            get {
                return ResourceManager.GetString("OPCQ\u00A0", resourceCulture);
            }
        }
        
        public static string OPTN {
            get {
                return ResourceManager.GetString("OPTN", resourceCulture);
            }
        }
        
        public static string ORCQ {
            get {
                return ResourceManager.GetString("ORCQ", resourceCulture);
            }
        }
        
        public static string OSED {
            get {
                return ResourceManager.GetString("OSED", resourceCulture);
            }
        }
        
        public static string OSWP {
            get {
                return ResourceManager.GetString("OSWP", resourceCulture);
            }
        }
        
        public static string OTCC {
            get {
                return ResourceManager.GetString("OTCC", resourceCulture);
            }
        }
        
        public static string OTCG {
            get {
                return ResourceManager.GetString("OTCG", resourceCulture);
            }
        }
        
        public static string OTCN {
            get {
                return ResourceManager.GetString("OTCN", resourceCulture);
            }
        }
        
        public static string OTHB {
            get {
                return ResourceManager.GetString("OTHB", resourceCulture);
            }
        }
        
        public static string OTHR {
            get {
                return ResourceManager.GetString("OTHR", resourceCulture);
            }
        }
        
        public static string OVCH {
            get {
                return ResourceManager.GetString("OVCH", resourceCulture);
            }
        }
        
        public static string OWNE {
            get {
                return ResourceManager.GetString("OWNE", resourceCulture);
            }
        }
        
        public static string OWNI {
            get {
                return ResourceManager.GetString("OWNI", resourceCulture);
            }
        }
        
        public static string PADD {
            get {
                return ResourceManager.GetString("PADD", resourceCulture);
            }
        }
        
        public static string PAIR {
            get {
                return ResourceManager.GetString("PAIR", resourceCulture);
            }
        }
        
        public static string PCAL {
            get {
                return ResourceManager.GetString("PCAL", resourceCulture);
            }
        }
        
        public static string PLAC {
            get {
                return ResourceManager.GetString("PLAC", resourceCulture);
            }
        }
        
        public static string PMDD_ {
            get {
                return ResourceManager.GetString("PMDD\u00A0", resourceCulture);
            }
        }
        
        public static string PMET {
            get {
                return ResourceManager.GetString("PMET", resourceCulture);
            }
        }
        
        public static string PMNT {
            get {
                return ResourceManager.GetString("PMNT", resourceCulture);
            }
        }
        
        public static string PORT {
            get {
                return ResourceManager.GetString("PORT", resourceCulture);
            }
        }
        
        public static string POSC_ {
            get {
                return ResourceManager.GetString("POSC\u00A0", resourceCulture);
            }
        }
        
        public static string POSD_ {
            get {
                return ResourceManager.GetString("POSD\u00A0", resourceCulture);
            }
        }
        
        public static string POSP {
            get {
                return ResourceManager.GetString("POSP", resourceCulture);
            }
        }
        
        public static string PPAY {
            get {
                return ResourceManager.GetString("PPAY", resourceCulture);
            }
        }
        
        public static string PRCT {
            get {
                return ResourceManager.GetString("PRCT", resourceCulture);
            }
        }
        
        public static string PRDD_ {
            get {
                return ResourceManager.GetString("PRDD\u00A0", resourceCulture);
            }
        }
        
        public static string PRED {
            get {
                return ResourceManager.GetString("PRED", resourceCulture);
            }
        }
        
        public static string PRII {
            get {
                return ResourceManager.GetString("PRII", resourceCulture);
            }
        }
        
        public static string PRIN {
            get {
                return ResourceManager.GetString("PRIN", resourceCulture);
            }
        }
        
        public static string PRIO {
            get {
                return ResourceManager.GetString("PRIO", resourceCulture);
            }
        }
        
        public static string PRUD {
            get {
                return ResourceManager.GetString("PRUD", resourceCulture);
            }
        }
        
        public static string PSTE {
            get {
                return ResourceManager.GetString("PSTE", resourceCulture);
            }
        }
        
        public static string RCCN {
            get {
                return ResourceManager.GetString("RCCN", resourceCulture);
            }
        }
        
        public static string RCDD_ {
            get {
                return ResourceManager.GetString("RCDD\u00A0", resourceCulture);
            }
        }
        
        public static string RCDT {
            get {
                return ResourceManager.GetString("RCDT", resourceCulture);
            }
        }
        
        public static string RCHQ {
            get {
                return ResourceManager.GetString("RCHQ", resourceCulture);
            }
        }
        
        public static string RDDT {
            get {
                return ResourceManager.GetString("RDDT", resourceCulture);
            }
        }
        
        public static string REAA {
            get {
                return ResourceManager.GetString("REAA", resourceCulture);
            }
        }
        
        public static string REDM {
            get {
                return ResourceManager.GetString("REDM", resourceCulture);
            }
        }
        
        public static string REPU {
            get {
                return ResourceManager.GetString("REPU", resourceCulture);
            }
        }
        
        public static string RESI {
            get {
                return ResourceManager.GetString("RESI", resourceCulture);
            }
        }
        
        public static string RHTS {
            get {
                return ResourceManager.GetString("RHTS", resourceCulture);
            }
        }
        
        public static string RIMB {
            get {
                return ResourceManager.GetString("RIMB", resourceCulture);
            }
        }
        
        public static string RNEW {
            get {
                return ResourceManager.GetString("RNEW", resourceCulture);
            }
        }
        
        public static string RPCR {
            get {
                return ResourceManager.GetString("RPCR", resourceCulture);
            }
        }
        
        public static string RPMT {
            get {
                return ResourceManager.GetString("RPMT", resourceCulture);
            }
        }
        
        public static string RRCT {
            get {
                return ResourceManager.GetString("RRCT", resourceCulture);
            }
        }
        
        public static string RRTN {
            get {
                return ResourceManager.GetString("RRTN", resourceCulture);
            }
        }
        
        public static string RVPO {
            get {
                return ResourceManager.GetString("RVPO", resourceCulture);
            }
        }
        
        public static string RWPL {
            get {
                return ResourceManager.GetString("RWPL", resourceCulture);
            }
        }
        
        public static string S01 {
            get {
                return ResourceManager.GetString("S01", resourceCulture);
            }
        }
        
        public static string S02 {
            get {
                return ResourceManager.GetString("S02", resourceCulture);
            }
        }
        
        public static string S03 {
            get {
                return ResourceManager.GetString("S03", resourceCulture);
            }
        }
        
        public static string S04 {
            get {
                return ResourceManager.GetString("S04", resourceCulture);
            }
        }
        
        public static string S05 {
            get {
                return ResourceManager.GetString("S05", resourceCulture);
            }
        }
        
        public static string S06 {
            get {
                return ResourceManager.GetString("S06", resourceCulture);
            }
        }
        
        public static string S07 {
            get {
                return ResourceManager.GetString("S07", resourceCulture);
            }
        }
        
        public static string S08 {
            get {
                return ResourceManager.GetString("S08", resourceCulture);
            }
        }
        
        public static string S09 {
            get {
                return ResourceManager.GetString("S09", resourceCulture);
            }
        }
        
        public static string S10 {
            get {
                return ResourceManager.GetString("S10", resourceCulture);
            }
        }
        
        public static string S11 {
            get {
                return ResourceManager.GetString("S11", resourceCulture);
            }
        }
        
        public static string S12 {
            get {
                return ResourceManager.GetString("S12", resourceCulture);
            }
        }
        
        public static string S13 {
            get {
                return ResourceManager.GetString("S13", resourceCulture);
            }
        }
        
        public static string S14 {
            get {
                return ResourceManager.GetString("S14", resourceCulture);
            }
        }
        
        public static string S15 {
            get {
                return ResourceManager.GetString("S15", resourceCulture);
            }
        }
        
        public static string S16 {
            get {
                return ResourceManager.GetString("S16", resourceCulture);
            }
        }
        
        public static string S17 {
            get {
                return ResourceManager.GetString("S17", resourceCulture);
            }
        }
        
        public static string SABG {
            get {
                return ResourceManager.GetString("SABG", resourceCulture);
            }
        }
        
        public static string SALA {
            get {
                return ResourceManager.GetString("SALA", resourceCulture);
            }
        }
        
        public static string SDVA {
            get {
                return ResourceManager.GetString("SDVA", resourceCulture);
            }
        }
        
        public static string SECB {
            get {
                return ResourceManager.GetString("SECB", resourceCulture);
            }
        }
        
        public static string SECL {
            get {
                return ResourceManager.GetString("SECL", resourceCulture);
            }
        }
        
        public static string SECU {
            get {
                return ResourceManager.GetString("SECU", resourceCulture);
            }
        }
        
        public static string SETT {
            get {
                return ResourceManager.GetString("SETT", resourceCulture);
            }
        }
        
        public static string SHPR {
            get {
                return ResourceManager.GetString("SHPR", resourceCulture);
            }
        }
        
        public static string SLBC {
            get {
                return ResourceManager.GetString("SLBC", resourceCulture);
            }
        }
        
        public static string SLCC {
            get {
                return ResourceManager.GetString("SLCC", resourceCulture);
            }
        }
        
        public static string SMCD {
            get {
                return ResourceManager.GetString("SMCD", resourceCulture);
            }
        }
        
        public static string SMRT {
            get {
                return ResourceManager.GetString("SMRT", resourceCulture);
            }
        }
        
        public static string SOSE {
            get {
                return ResourceManager.GetString("SOSE", resourceCulture);
            }
        }
        
        public static string SOSI {
            get {
                return ResourceManager.GetString("SOSI", resourceCulture);
            }
        }
        
        public static string SPOT {
            get {
                return ResourceManager.GetString("SPOT", resourceCulture);
            }
        }
        
        public static string SSPL {
            get {
                return ResourceManager.GetString("SSPL", resourceCulture);
            }
        }
        
        public static string STAC {
            get {
                return ResourceManager.GetString("STAC", resourceCulture);
            }
        }
        
        public static string STAM {
            get {
                return ResourceManager.GetString("STAM", resourceCulture);
            }
        }
        
        public static string STDO {
            get {
                return ResourceManager.GetString("STDO", resourceCulture);
            }
        }
        
        public static string STLM {
            get {
                return ResourceManager.GetString("STLM", resourceCulture);
            }
        }
        
        public static string STLR {
            get {
                return ResourceManager.GetString("STLR", resourceCulture);
            }
        }
        
        public static string SUAA {
            get {
                return ResourceManager.GetString("SUAA", resourceCulture);
            }
        }
        
        public static string SUBS {
            get {
                return ResourceManager.GetString("SUBS", resourceCulture);
            }
        }
        
        public static string SWAP {
            get {
                return ResourceManager.GetString("SWAP", resourceCulture);
            }
        }
        
        public static string SWBC {
            get {
                return ResourceManager.GetString("SWBC", resourceCulture);
            }
        }
        
        public static string SWCC {
            get {
                return ResourceManager.GetString("SWCC", resourceCulture);
            }
        }
        
        public static string SWEP {
            get {
                return ResourceManager.GetString("SWEP", resourceCulture);
            }
        }
        
        public static string SWFP {
            get {
                return ResourceManager.GetString("SWFP", resourceCulture);
            }
        }
        
        public static string SWIC {
            get {
                return ResourceManager.GetString("SWIC", resourceCulture);
            }
        }
        
        public static string SWPP {
            get {
                return ResourceManager.GetString("SWPP", resourceCulture);
            }
        }
        
        public static string SWRS {
            get {
                return ResourceManager.GetString("SWRS", resourceCulture);
            }
        }
        
        public static string SWUF {
            get {
                return ResourceManager.GetString("SWUF", resourceCulture);
            }
        }
        
        public static string SYDN {
            get {
                return ResourceManager.GetString("SYDN", resourceCulture);
            }
        }
        
        public static string SYND {
            get {
                return ResourceManager.GetString("SYND", resourceCulture);
            }
        }
        
        public static string TAXE {
            get {
                return ResourceManager.GetString("TAXE", resourceCulture);
            }
        }
        
        public static string TBAC {
            get {
                return ResourceManager.GetString("TBAC", resourceCulture);
            }
        }
        
        public static string TCDP_ {
            get {
                return ResourceManager.GetString("TCDP\u00A0", resourceCulture);
            }
        }
        
        public static string TCWD_ {
            get {
                return ResourceManager.GetString("TCWD\u00A0", resourceCulture);
            }
        }
        
        public static string TEND_ {
            get {
                return ResourceManager.GetString("TEND ", resourceCulture);
            }
        }
        
        public static string TOPG {
            get {
                return ResourceManager.GetString("TOPG", resourceCulture);
            }
        }
        
        public static string TOUT {
            get {
                return ResourceManager.GetString("TOUT", resourceCulture);
            }
        }
        
        public static string TRAD {
            get {
                return ResourceManager.GetString("TRAD", resourceCulture);
            }
        }
        
        public static string TREC {
            get {
                return ResourceManager.GetString("TREC", resourceCulture);
            }
        }
        
        public static string TRFE {
            get {
                return ResourceManager.GetString("TRFE", resourceCulture);
            }
        }
        
        public static string TRIN {
            get {
                return ResourceManager.GetString("TRIN", resourceCulture);
            }
        }
        
        public static string TRPO {
            get {
                return ResourceManager.GetString("TRPO", resourceCulture);
            }
        }
        
        public static string TRVO {
            get {
                return ResourceManager.GetString("TRVO", resourceCulture);
            }
        }
        
        public static string TTLS {
            get {
                return ResourceManager.GetString("TTLS", resourceCulture);
            }
        }
        
        public static string TURN {
            get {
                return ResourceManager.GetString("TURN", resourceCulture);
            }
        }
        
        public static string UDFT {
            get {
                return ResourceManager.GetString("UDFT", resourceCulture);
            }
        }
        
        public static string UNCO {
            get {
                return ResourceManager.GetString("UNCO", resourceCulture);
            }
        }
        
        public static string UPCQ {
            get {
                return ResourceManager.GetString("UPCQ", resourceCulture);
            }
        }
        
        public static string UPCT {
            get {
                return ResourceManager.GetString("UPCT", resourceCulture);
            }
        }
        
        public static string UPDD_ {
            get {
                return ResourceManager.GetString("UPDD\u00A0", resourceCulture);
            }
        }
        
        public static string URCQ {
            get {
                return ResourceManager.GetString("URCQ", resourceCulture);
            }
        }
        
        public static string URDD {
            get {
                return ResourceManager.GetString("URDD", resourceCulture);
            }
        }
        
        public static string VALD {
            get {
                return ResourceManager.GetString("VALD", resourceCulture);
            }
        }
        
        public static string VCOM {
            get {
                return ResourceManager.GetString("VCOM", resourceCulture);
            }
        }
        
        public static string W04 {
            get {
                return ResourceManager.GetString("W04", resourceCulture);
            }
        }
        
        public static string W05 {
            get {
                return ResourceManager.GetString("W05", resourceCulture);
            }
        }
        
        public static string W06 {
            get {
                return ResourceManager.GetString("W06", resourceCulture);
            }
        }
        
        public static string W07 {
            get {
                return ResourceManager.GetString("W07", resourceCulture);
            }
        }
        
        public static string W08 {
            get {
                return ResourceManager.GetString("W08", resourceCulture);
            }
        }
        
        public static string W09 {
            get {
                return ResourceManager.GetString("W09", resourceCulture);
            }
        }
        
        public static string W10 {
            get {
                return ResourceManager.GetString("W10", resourceCulture);
            }
        }
        
        public static string W11 {
            get {
                return ResourceManager.GetString("W11", resourceCulture);
            }
        }
        
        public static string W13 {
            get {
                return ResourceManager.GetString("W13", resourceCulture);
            }
        }
        
        public static string W14 {
            get {
                return ResourceManager.GetString("W14", resourceCulture);
            }
        }
        
        public static string W15 {
            get {
                return ResourceManager.GetString("W15", resourceCulture);
            }
        }
        
        public static string W16 {
            get {
                return ResourceManager.GetString("W16", resourceCulture);
            }
        }
        
        public static string W17 {
            get {
                return ResourceManager.GetString("W17", resourceCulture);
            }
        }
        
        public static string W18 {
            get {
                return ResourceManager.GetString("W18", resourceCulture);
            }
        }
        
        public static string W19 {
            get {
                return ResourceManager.GetString("W19", resourceCulture);
            }
        }
        
        public static string W20 {
            get {
                return ResourceManager.GetString("W20", resourceCulture);
            }
        }
        
        public static string W21 {
            get {
                return ResourceManager.GetString("W21", resourceCulture);
            }
        }
        
        public static string W22 {
            get {
                return ResourceManager.GetString("W22", resourceCulture);
            }
        }
        
        public static string W23 {
            get {
                return ResourceManager.GetString("W23", resourceCulture);
            }
        }
        
        public static string W24 {
            get {
                return ResourceManager.GetString("W24", resourceCulture);
            }
        }
        
        public static string W25 {
            get {
                return ResourceManager.GetString("W25", resourceCulture);
            }
        }
        
        public static string W26 {
            get {
                return ResourceManager.GetString("W26", resourceCulture);
            }
        }
        
        public static string W27 {
            get {
                return ResourceManager.GetString("W27", resourceCulture);
            }
        }
        
        public static string W28 {
            get {
                return ResourceManager.GetString("W28", resourceCulture);
            }
        }
        
        public static string WITH {
            get {
                return ResourceManager.GetString("WITH", resourceCulture);
            }
        }
        
        public static string X01 {
            get {
                return ResourceManager.GetString("X01", resourceCulture);
            }
        }
        
        public static string X02 {
            get {
                return ResourceManager.GetString("X02", resourceCulture);
            }
        }
        
        public static string X03 {
            get {
                return ResourceManager.GetString("X03", resourceCulture);
            }
        }
        
        public static string X04 {
            get {
                return ResourceManager.GetString("X04", resourceCulture);
            }
        }
        
        public static string X05 {
            get {
                return ResourceManager.GetString("X05", resourceCulture);
            }
        }
        
        public static string X06 {
            get {
                return ResourceManager.GetString("X06", resourceCulture);
            }
        }
        
        public static string X07 {
            get {
                return ResourceManager.GetString("X07", resourceCulture);
            }
        }
        
        public static string X08 {
            get {
                return ResourceManager.GetString("X08", resourceCulture);
            }
        }
        
        public static string X09 {
            get {
                return ResourceManager.GetString("X09", resourceCulture);
            }
        }
        
        public static string X10 {
            get {
                return ResourceManager.GetString("X10", resourceCulture);
            }
        }
        
        public static string X11 {
            get {
                return ResourceManager.GetString("X11", resourceCulture);
            }
        }
        
        public static string X12 {
            get {
                return ResourceManager.GetString("X12", resourceCulture);
            }
        }
        
        public static string X13 {
            get {
                return ResourceManager.GetString("X13", resourceCulture);
            }
        }
        
        public static string X14 {
            get {
                return ResourceManager.GetString("X14", resourceCulture);
            }
        }
        
        public static string X15 {
            get {
                return ResourceManager.GetString("X15", resourceCulture);
            }
        }
        
        public static string X16 {
            get {
                return ResourceManager.GetString("X16", resourceCulture);
            }
        }
        
        public static string X17 {
            get {
                return ResourceManager.GetString("X17", resourceCulture);
            }
        }
        
        public static string X18 {
            get {
                return ResourceManager.GetString("X18", resourceCulture);
            }
        }
        
        public static string X19 {
            get {
                return ResourceManager.GetString("X19", resourceCulture);
            }
        }
        
        public static string X20 {
            get {
                return ResourceManager.GetString("X20", resourceCulture);
            }
        }
        
        public static string X21 {
            get {
                return ResourceManager.GetString("X21", resourceCulture);
            }
        }
        
        public static string X22 {
            get {
                return ResourceManager.GetString("X22", resourceCulture);
            }
        }
        
        public static string X23 {
            get {
                return ResourceManager.GetString("X23", resourceCulture);
            }
        }
        
        public static string X24 {
            get {
                return ResourceManager.GetString("X24", resourceCulture);
            }
        }
        
        public static string X25 {
            get {
                return ResourceManager.GetString("X25", resourceCulture);
            }
        }
        
        public static string X26 {
            get {
                return ResourceManager.GetString("X26", resourceCulture);
            }
        }
        
        public static string X27 {
            get {
                return ResourceManager.GetString("X27", resourceCulture);
            }
        }
        
        public static string X28 {
            get {
                return ResourceManager.GetString("X28", resourceCulture);
            }
        }
        
        public static string X29 {
            get {
                return ResourceManager.GetString("X29", resourceCulture);
            }
        }
        
        public static string X30 {
            get {
                return ResourceManager.GetString("X30", resourceCulture);
            }
        }
        
        public static string X31 {
            get {
                return ResourceManager.GetString("X31", resourceCulture);
            }
        }
        
        public static string X32 {
            get {
                return ResourceManager.GetString("X32", resourceCulture);
            }
        }
        
        public static string X33 {
            get {
                return ResourceManager.GetString("X33", resourceCulture);
            }
        }
        
        public static string X34 {
            get {
                return ResourceManager.GetString("X34", resourceCulture);
            }
        }
        
        public static string X35 {
            get {
                return ResourceManager.GetString("X35", resourceCulture);
            }
        }
        
        public static string XBCP {
            get {
                return ResourceManager.GetString("XBCP", resourceCulture);
            }
        }
        
        public static string XBCQ {
            get {
                return ResourceManager.GetString("XBCQ", resourceCulture);
            }
        }
        
        public static string XBCT {
            get {
                return ResourceManager.GetString("XBCT", resourceCulture);
            }
        }
        
        public static string XBCW {
            get {
                return ResourceManager.GetString("XBCW", resourceCulture);
            }
        }
        
        public static string XBDD {
            get {
                return ResourceManager.GetString("XBDD", resourceCulture);
            }
        }
        
        public static string XBRD {
            get {
                return ResourceManager.GetString("XBRD", resourceCulture);
            }
        }
        
        public static string XBSA {
            get {
                return ResourceManager.GetString("XBSA", resourceCulture);
            }
        }
        
        public static string XBST {
            get {
                return ResourceManager.GetString("XBST", resourceCulture);
            }
        }
        
        public static string XCHC {
            get {
                return ResourceManager.GetString("XCHC", resourceCulture);
            }
        }
        
        public static string XCHG {
            get {
                return ResourceManager.GetString("XCHG", resourceCulture);
            }
        }
        
        public static string XCHN {
            get {
                return ResourceManager.GetString("XCHN", resourceCulture);
            }
        }
        
        public static string XICT {
            get {
                return ResourceManager.GetString("XICT", resourceCulture);
            }
        }
        
        public static string XPCQ {
            get {
                return ResourceManager.GetString("XPCQ", resourceCulture);
            }
        }
        
        public static string XRCQ {
            get {
                return ResourceManager.GetString("XRCQ", resourceCulture);
            }
        }
        
        public static string XTND {
            get {
                return ResourceManager.GetString("XTND", resourceCulture);
            }
        }
        
        public static string Y01 {
            get {
                return ResourceManager.GetString("Y01", resourceCulture);
            }
        }
        
        public static string Y02 {
            get {
                return ResourceManager.GetString("Y02", resourceCulture);
            }
        }
        
        public static string Y03 {
            get {
                return ResourceManager.GetString("Y03", resourceCulture);
            }
        }
        
        public static string Y04 {
            get {
                return ResourceManager.GetString("Y04", resourceCulture);
            }
        }
        
        public static string Y05 {
            get {
                return ResourceManager.GetString("Y05", resourceCulture);
            }
        }
        
        public static string Y06 {
            get {
                return ResourceManager.GetString("Y06", resourceCulture);
            }
        }
        
        public static string Y08 {
            get {
                return ResourceManager.GetString("Y08", resourceCulture);
            }
        }
        
        public static string Y09 {
            get {
                return ResourceManager.GetString("Y09", resourceCulture);
            }
        }
        
        public static string Y10 {
            get {
                return ResourceManager.GetString("Y10", resourceCulture);
            }
        }
        
        public static string Y11 {
            get {
                return ResourceManager.GetString("Y11", resourceCulture);
            }
        }
        
        public static string Y12 {
            get {
                return ResourceManager.GetString("Y12", resourceCulture);
            }
        }
        
        public static string Y13 {
            get {
                return ResourceManager.GetString("Y13", resourceCulture);
            }
        }
        
        public static string Y14 {
            get {
                return ResourceManager.GetString("Y14", resourceCulture);
            }
        }
        
        public static string Y15 {
            get {
                return ResourceManager.GetString("Y15", resourceCulture);
            }
        }
        
        public static string Y16 {
            get {
                return ResourceManager.GetString("Y16", resourceCulture);
            }
        }
        
        public static string Y17 {
            get {
                return ResourceManager.GetString("Y17", resourceCulture);
            }
        }
        
        public static string Y18 {
            get {
                return ResourceManager.GetString("Y18", resourceCulture);
            }
        }
        
        public static string Y19 {
            get {
                return ResourceManager.GetString("Y19", resourceCulture);
            }
        }
        
        public static string Y20 {
            get {
                return ResourceManager.GetString("Y20", resourceCulture);
            }
        }
        
        public static string Y21 {
            get {
                return ResourceManager.GetString("Y21", resourceCulture);
            }
        }
        
        public static string Y22 {
            get {
                return ResourceManager.GetString("Y22", resourceCulture);
            }
        }
        
        public static string Y23 {
            get {
                return ResourceManager.GetString("Y23", resourceCulture);
            }
        }
        
        public static string Y24 {
            get {
                return ResourceManager.GetString("Y24", resourceCulture);
            }
        }
        
        public static string Y25 {
            get {
                return ResourceManager.GetString("Y25", resourceCulture);
            }
        }
        
        public static string Y26 {
            get {
                return ResourceManager.GetString("Y26", resourceCulture);
            }
        }
        
        public static string Y27 {
            get {
                return ResourceManager.GetString("Y27", resourceCulture);
            }
        }
        
        public static string Y28 {
            get {
                return ResourceManager.GetString("Y28", resourceCulture);
            }
        }
        
        public static string Y29 {
            get {
                return ResourceManager.GetString("Y29", resourceCulture);
            }
        }
        
        public static string Y30 {
            get {
                return ResourceManager.GetString("Y30", resourceCulture);
            }
        }
        
        public static string Y31 {
            get {
                return ResourceManager.GetString("Y31", resourceCulture);
            }
        }
        
        public static string Y32 {
            get {
                return ResourceManager.GetString("Y32", resourceCulture);
            }
        }
        
        public static string Y33 {
            get {
                return ResourceManager.GetString("Y33", resourceCulture);
            }
        }
        
        public static string Y34 {
            get {
                return ResourceManager.GetString("Y34", resourceCulture);
            }
        }
        
        public static string Y35 {
            get {
                return ResourceManager.GetString("Y35", resourceCulture);
            }
        }
        
        public static string Y36 {
            get {
                return ResourceManager.GetString("Y36", resourceCulture);
            }
        }
        
        public static string Y37 {
            get {
                return ResourceManager.GetString("Y37", resourceCulture);
            }
        }
        
        public static string Y38 {
            get {
                return ResourceManager.GetString("Y38", resourceCulture);
            }
        }
        
        public static string Y39 {
            get {
                return ResourceManager.GetString("Y39", resourceCulture);
            }
        }
        
        public static string Y40 {
            get {
                return ResourceManager.GetString("Y40", resourceCulture);
            }
        }
        
        public static string Y41 {
            get {
                return ResourceManager.GetString("Y41", resourceCulture);
            }
        }
        
        public static string Y42 {
            get {
                return ResourceManager.GetString("Y42", resourceCulture);
            }
        }
        
        public static string Y43 {
            get {
                return ResourceManager.GetString("Y43", resourceCulture);
            }
        }
        
        public static string Y44 {
            get {
                return ResourceManager.GetString("Y44", resourceCulture);
            }
        }
        
        public static string Y45 {
            get {
                return ResourceManager.GetString("Y45", resourceCulture);
            }
        }
        
        public static string Y46 {
            get {
                return ResourceManager.GetString("Y46", resourceCulture);
            }
        }
        
        public static string Y47 {
            get {
                return ResourceManager.GetString("Y47", resourceCulture);
            }
        }
        
        public static string Y48 {
            get {
                return ResourceManager.GetString("Y48", resourceCulture);
            }
        }
        
        public static string Y49 {
            get {
                return ResourceManager.GetString("Y49", resourceCulture);
            }
        }
        
        public static string Y50 {
            get {
                return ResourceManager.GetString("Y50", resourceCulture);
            }
        }
        
        public static string Y51 {
            get {
                return ResourceManager.GetString("Y51", resourceCulture);
            }
        }
        
        public static string Y52 {
            get {
                return ResourceManager.GetString("Y52", resourceCulture);
            }
        }
        
        public static string Y53 {
            get {
                return ResourceManager.GetString("Y53", resourceCulture);
            }
        }
        
        public static string Y54 {
            get {
                return ResourceManager.GetString("Y54", resourceCulture);
            }
        }
        
        public static string Y55 {
            get {
                return ResourceManager.GetString("Y55", resourceCulture);
            }
        }
        
        public static string Y56 {
            get {
                return ResourceManager.GetString("Y56", resourceCulture);
            }
        }
        
        public static string Y57 {
            get {
                return ResourceManager.GetString("Y57", resourceCulture);
            }
        }
        
        public static string Y58 {
            get {
                return ResourceManager.GetString("Y58", resourceCulture);
            }
        }
        
        public static string Y59 {
            get {
                return ResourceManager.GetString("Y59", resourceCulture);
            }
        }
        
        public static string Y60 {
            get {
                return ResourceManager.GetString("Y60", resourceCulture);
            }
        }
        
        public static string Y61 {
            get {
                return ResourceManager.GetString("Y61", resourceCulture);
            }
        }
        
        public static string Y62 {
            get {
                return ResourceManager.GetString("Y62", resourceCulture);
            }
        }
        
        public static string Y63 {
            get {
                return ResourceManager.GetString("Y63", resourceCulture);
            }
        }
        
        public static string Y64 {
            get {
                return ResourceManager.GetString("Y64", resourceCulture);
            }
        }
        
        public static string Y65 {
            get {
                return ResourceManager.GetString("Y65", resourceCulture);
            }
        }
        
        public static string Y66 {
            get {
                return ResourceManager.GetString("Y66", resourceCulture);
            }
        }
        
        public static string Y67 {
            get {
                return ResourceManager.GetString("Y67", resourceCulture);
            }
        }
        
        public static string Y68 {
            get {
                return ResourceManager.GetString("Y68", resourceCulture);
            }
        }
        
        public static string Y69 {
            get {
                return ResourceManager.GetString("Y69", resourceCulture);
            }
        }
        
        public static string Y70 {
            get {
                return ResourceManager.GetString("Y70", resourceCulture);
            }
        }
        
        public static string Y71 {
            get {
                return ResourceManager.GetString("Y71", resourceCulture);
            }
        }
        
        public static string Y72 {
            get {
                return ResourceManager.GetString("Y72", resourceCulture);
            }
        }
        
        public static string Y73 {
            get {
                return ResourceManager.GetString("Y73", resourceCulture);
            }
        }
        
        public static string Y74 {
            get {
                return ResourceManager.GetString("Y74", resourceCulture);
            }
        }
    }
}
