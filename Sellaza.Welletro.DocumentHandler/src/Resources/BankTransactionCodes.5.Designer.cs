namespace Sellaza.Welletro.DocumentHandler.Resources {
    public partial class BankTransactionCodes {

        public static string AQG {
            get {
                return ResourceManager.GetString("AQG", resourceCulture);
            }
        }
        
        public static string AQH {
            get {
                return ResourceManager.GetString("AQH", resourceCulture);
            }
        }
        
        public static string AQI {
            get {
                return ResourceManager.GetString("AQI", resourceCulture);
            }
        }
        
        public static string AQJ {
            get {
                return ResourceManager.GetString("AQJ", resourceCulture);
            }
        }
        
        public static string AQK {
            get {
                return ResourceManager.GetString("AQK", resourceCulture);
            }
        }
        
        public static string AQL {
            get {
                return ResourceManager.GetString("AQL", resourceCulture);
            }
        }
        
        public static string AQM {
            get {
                return ResourceManager.GetString("AQM", resourceCulture);
            }
        }
        
        public static string AQN {
            get {
                return ResourceManager.GetString("AQN", resourceCulture);
            }
        }
        
        public static string AQP {
            get {
                return ResourceManager.GetString("AQP", resourceCulture);
            }
        }
        
        public static string AQR {
            get {
                return ResourceManager.GetString("AQR", resourceCulture);
            }
        }
        
        public static string AQS {
            get {
                return ResourceManager.GetString("AQS", resourceCulture);
            }
        }
        
        public static string AR1 {
            get {
                return ResourceManager.GetString("AR1", resourceCulture);
            }
        }
        
        public static string AR2 {
            get {
                return ResourceManager.GetString("AR2", resourceCulture);
            }
        }
        
        public static string AR3 {
            get {
                return ResourceManager.GetString("AR3", resourceCulture);
            }
        }
        
        public static string AR4 {
            get {
                return ResourceManager.GetString("AR4", resourceCulture);
            }
        }
        
        public static string AR5 {
            get {
                return ResourceManager.GetString("AR5", resourceCulture);
            }
        }
        
        public static string AR6 {
            get {
                return ResourceManager.GetString("AR6", resourceCulture);
            }
        }
        
        public static string AR7 {
            get {
                return ResourceManager.GetString("AR7", resourceCulture);
            }
        }
        
        public static string AR8 {
            get {
                return ResourceManager.GetString("AR8", resourceCulture);
            }
        }
        
        public static string AR9 {
            get {
                return ResourceManager.GetString("AR9", resourceCulture);
            }
        }
        
        public static string ARA {
            get {
                return ResourceManager.GetString("ARA", resourceCulture);
            }
        }
        
        public static string ARB {
            get {
                return ResourceManager.GetString("ARB", resourceCulture);
            }
        }
        
        public static string ARC {
            get {
                return ResourceManager.GetString("ARC", resourceCulture);
            }
        }
        
        public static string ARD {
            get {
                return ResourceManager.GetString("ARD", resourceCulture);
            }
        }
        
        public static string ARE {
            get {
                return ResourceManager.GetString("ARE", resourceCulture);
            }
        }
        
        public static string ARET {
            get {
                return ResourceManager.GetString("ARET", resourceCulture);
            }
        }
        
        public static string AREV {
            get {
                return ResourceManager.GetString("AREV", resourceCulture);
            }
        }
        
        public static string ARF {
            get {
                return ResourceManager.GetString("ARF", resourceCulture);
            }
        }
        
        public static string ARG {
            get {
                return ResourceManager.GetString("ARG", resourceCulture);
            }
        }
        
        public static string ARI {
            get {
                return ResourceManager.GetString("ARI", resourceCulture);
            }
        }
        
        public static string ARL {
            get {
                return ResourceManager.GetString("ARL", resourceCulture);
            }
        }
        
        public static string ARM {
            get {
                return ResourceManager.GetString("ARM", resourceCulture);
            }
        }
        
        public static string ARN {
            get {
                return ResourceManager.GetString("ARN", resourceCulture);
            }
        }
        
        public static string ARO {
            get {
                return ResourceManager.GetString("ARO", resourceCulture);
            }
        }
        
        public static string ARP {
            get {
                return ResourceManager.GetString("ARP", resourceCulture);
            }
        }
        
        public static string ARPD {
            get {
                return ResourceManager.GetString("ARPD", resourceCulture);
            }
        }
        
        public static string ARR {
            get {
                return ResourceManager.GetString("ARR", resourceCulture);
            }
        }
        
        public static string ARS {
            get {
                return ResourceManager.GetString("ARS", resourceCulture);
            }
        }
        
        public static string ART {
            get {
                return ResourceManager.GetString("ART", resourceCulture);
            }
        }
        
        public static string ARU {
            get {
                return ResourceManager.GetString("ARU", resourceCulture);
            }
        }
        
        public static string ARV {
            get {
                return ResourceManager.GetString("ARV", resourceCulture);
            }
        }
        
        public static string AS {
            get {
                return ResourceManager.GetString("AS", resourceCulture);
            }
        }
        
        public static string ASA {
            get {
                return ResourceManager.GetString("ASA", resourceCulture);
            }
        }
        
        public static string ASB {
            get {
                return ResourceManager.GetString("ASB", resourceCulture);
            }
        }
        
        public static string ASC {
            get {
                return ResourceManager.GetString("ASC", resourceCulture);
            }
        }
        
        public static string ASD {
            get {
                return ResourceManager.GetString("ASD", resourceCulture);
            }
        }
        
        public static string ASE {
            get {
                return ResourceManager.GetString("ASE", resourceCulture);
            }
        }
        
        public static string ASET {
            get {
                return ResourceManager.GetString("ASET", resourceCulture);
            }
        }
        
        public static string ASF {
            get {
                return ResourceManager.GetString("ASF", resourceCulture);
            }
        }
        
        public static string ASG {
            get {
                return ResourceManager.GetString("ASG", resourceCulture);
            }
        }
        
        public static string ASI {
            get {
                return ResourceManager.GetString("ASI", resourceCulture);
            }
        }
        
        public static string ASK {
            get {
                return ResourceManager.GetString("ASK", resourceCulture);
            }
        }
        
        public static string ASL {
            get {
                return ResourceManager.GetString("ASL", resourceCulture);
            }
        }
        
        public static string ASM {
            get {
                return ResourceManager.GetString("ASM", resourceCulture);
            }
        }
        
        public static string ASN {
            get {
                return ResourceManager.GetString("ASN", resourceCulture);
            }
        }
        
        public static string ASO {
            get {
                return ResourceManager.GetString("ASO", resourceCulture);
            }
        }
        
        public static string ASP {
            get {
                return ResourceManager.GetString("ASP", resourceCulture);
            }
        }
        
        public static string ASQ {
            get {
                return ResourceManager.GetString("ASQ", resourceCulture);
            }
        }
        
        public static string ASR {
            get {
                return ResourceManager.GetString("ASR", resourceCulture);
            }
        }
        
        public static string ASS {
            get {
                return ResourceManager.GetString("ASS", resourceCulture);
            }
        }
        
        public static string AST {
            get {
                return ResourceManager.GetString("AST", resourceCulture);
            }
        }
        
        public static string ASU {
            get {
                return ResourceManager.GetString("ASU", resourceCulture);
            }
        }
        
        public static string ASV {
            get {
                return ResourceManager.GetString("ASV", resourceCulture);
            }
        }
        
        public static string ASW {
            get {
                return ResourceManager.GetString("ASW", resourceCulture);
            }
        }
        
        public static string ASX {
            get {
                return ResourceManager.GetString("ASX", resourceCulture);
            }
        }
        
        public static string ASY {
            get {
                return ResourceManager.GetString("ASY", resourceCulture);
            }
        }
        
        public static string ASZ {
            get {
                return ResourceManager.GetString("ASZ", resourceCulture);
            }
        }
        
        public static string ATC {
            get {
                return ResourceManager.GetString("ATC", resourceCulture);
            }
        }
        
        public static string ATD {
            get {
                return ResourceManager.GetString("ATD", resourceCulture);
            }
        }
        
        public static string ATF {
            get {
                return ResourceManager.GetString("ATF", resourceCulture);
            }
        }
        
        public static string ATL {
            get {
                return ResourceManager.GetString("ATL", resourceCulture);
            }
        }
        
        public static string ATN {
            get {
                return ResourceManager.GetString("ATN", resourceCulture);
            }
        }
        
        public static string ATR {
            get {
                return ResourceManager.GetString("ATR", resourceCulture);
            }
        }
        
        public static string ATW {
            get {
                return ResourceManager.GetString("ATW", resourceCulture);
            }
        }
        
        public static string ATXN {
            get {
                return ResourceManager.GetString("ATXN", resourceCulture);
            }
        }
        
        public static string AUA {
            get {
                return ResourceManager.GetString("AUA", resourceCulture);
            }
        }
        
        public static string AUC {
            get {
                return ResourceManager.GetString("AUC", resourceCulture);
            }
        }
        
        public static string AUE {
            get {
                return ResourceManager.GetString("AUE", resourceCulture);
            }
        }
        
        public static string AUI {
            get {
                return ResourceManager.GetString("AUI", resourceCulture);
            }
        }
        
        public static string AUM {
            get {
                return ResourceManager.GetString("AUM", resourceCulture);
            }
        }
        
        public static string AUQ {
            get {
                return ResourceManager.GetString("AUQ", resourceCulture);
            }
        }
        
        public static string AUR {
            get {
                return ResourceManager.GetString("AUR", resourceCulture);
            }
        }
        
        public static string AUS {
            get {
                return ResourceManager.GetString("AUS", resourceCulture);
            }
        }
        
        public static string AUT {
            get {
                return ResourceManager.GetString("AUT", resourceCulture);
            }
        }
        
        public static string AUTT {
            get {
                return ResourceManager.GetString("AUTT", resourceCulture);
            }
        }
        
        public static string AUU {
            get {
                return ResourceManager.GetString("AUU", resourceCulture);
            }
        }
        
        public static string AUV {
            get {
                return ResourceManager.GetString("AUV", resourceCulture);
            }
        }
        
        public static string AUW {
            get {
                return ResourceManager.GetString("AUW", resourceCulture);
            }
        }
        
        public static string AUX {
            get {
                return ResourceManager.GetString("AUX", resourceCulture);
            }
        }
        
        public static string AUY {
            get {
                return ResourceManager.GetString("AUY", resourceCulture);
            }
        }
        
        public static string AUZ {
            get {
                return ResourceManager.GetString("AUZ", resourceCulture);
            }
        }
        
        public static string AV1 {
            get {
                return ResourceManager.GetString("AV1", resourceCulture);
            }
        }
        
        public static string AV2 {
            get {
                return ResourceManager.GetString("AV2", resourceCulture);
            }
        }
        
        public static string AV3 {
            get {
                return ResourceManager.GetString("AV3", resourceCulture);
            }
        }
        
        public static string AV4 {
            get {
                return ResourceManager.GetString("AV4", resourceCulture);
            }
        }
        
        public static string AV5 {
            get {
                return ResourceManager.GetString("AV5", resourceCulture);
            }
        }
        
        public static string AV6 {
            get {
                return ResourceManager.GetString("AV6", resourceCulture);
            }
        }
        
        public static string AV7 {
            get {
                return ResourceManager.GetString("AV7", resourceCulture);
            }
        }
        
        public static string AV8 {
            get {
                return ResourceManager.GetString("AV8", resourceCulture);
            }
        }
        
        public static string AVD {
            get {
                return ResourceManager.GetString("AVD", resourceCulture);
            }
        }
        
        public static string AVF {
            get {
                return ResourceManager.GetString("AVF", resourceCulture);
            }
        }
        
        public static string AVG {
            get {
                return ResourceManager.GetString("AVG", resourceCulture);
            }
        }
        
        public static string AVH {
            get {
                return ResourceManager.GetString("AVH", resourceCulture);
            }
        }
        
        public static string AVI {
            get {
                return ResourceManager.GetString("AVI", resourceCulture);
            }
        }
        
        public static string AVJ {
            get {
                return ResourceManager.GetString("AVJ", resourceCulture);
            }
        }
        
        public static string AVK {
            get {
                return ResourceManager.GetString("AVK", resourceCulture);
            }
        }
        
        public static string AVL {
            get {
                return ResourceManager.GetString("AVL", resourceCulture);
            }
        }
        
        public static string AVM {
            get {
                return ResourceManager.GetString("AVM", resourceCulture);
            }
        }
        
        public static string AVN {
            get {
                return ResourceManager.GetString("AVN", resourceCulture);
            }
        }
        
        public static string AVP {
            get {
                return ResourceManager.GetString("AVP", resourceCulture);
            }
        }
        
        public static string AVR {
            get {
                return ResourceManager.GetString("AVR", resourceCulture);
            }
        }
        
        public static string AVS {
            get {
                return ResourceManager.GetString("AVS", resourceCulture);
            }
        }
        
        public static string AVT {
            get {
                return ResourceManager.GetString("AVT", resourceCulture);
            }
        }
        
        public static string AVV {
            get {
                return ResourceManager.GetString("AVV", resourceCulture);
            }
        }
        
        public static string AW {
            get {
                return ResourceManager.GetString("AW", resourceCulture);
            }
        }
        
        public static string AW_ {
            get {
                return ResourceManager.GetString("AW*", resourceCulture);
            }
        }
        
        public static string AW1 {
            get {
                return ResourceManager.GetString("AW1", resourceCulture);
            }
        }
        
        public static string AW2 {
            get {
                return ResourceManager.GetString("AW2", resourceCulture);
            }
        }
        
        public static string AW3 {
            get {
                return ResourceManager.GetString("AW3", resourceCulture);
            }
        }
        
        public static string AW4 {
            get {
                return ResourceManager.GetString("AW4", resourceCulture);
            }
        }
        
        public static string AW5 {
            get {
                return ResourceManager.GetString("AW5", resourceCulture);
            }
        }
        
        public static string AW6 {
            get {
                return ResourceManager.GetString("AW6", resourceCulture);
            }
        }
        
        public static string AW7 {
            get {
                return ResourceManager.GetString("AW7", resourceCulture);
            }
        }
        
        public static string AW8 {
            get {
                return ResourceManager.GetString("AW8", resourceCulture);
            }
        }
        
        public static string AWE {
            get {
                return ResourceManager.GetString("AWE", resourceCulture);
            }
        }
        
        public static string AWF {
            get {
                return ResourceManager.GetString("AWF", resourceCulture);
            }
        }
        
        public static string AWG {
            get {
                return ResourceManager.GetString("AWG", resourceCulture);
            }
        }
        
        public static string AWH {
            get {
                return ResourceManager.GetString("AWH", resourceCulture);
            }
        }
        
        public static string AWJ {
            get {
                return ResourceManager.GetString("AWJ", resourceCulture);
            }
        }
        
        public static string AWK {
            get {
                return ResourceManager.GetString("AWK", resourceCulture);
            }
        }
        
        public static string AWL {
            get {
                return ResourceManager.GetString("AWL", resourceCulture);
            }
        }
        
        public static string AWR {
            get {
                return ResourceManager.GetString("AWR", resourceCulture);
            }
        }
        
        public static string AWS {
            get {
                return ResourceManager.GetString("AWS", resourceCulture);
            }
        }
        
        public static string AWT {
            get {
                return ResourceManager.GetString("AWT", resourceCulture);
            }
        }
        
        public static string AWX {
            get {
                return ResourceManager.GetString("AWX", resourceCulture);
            }
        }
        
        public static string AX {
            get {
                return ResourceManager.GetString("AX", resourceCulture);
            }
        }
        
        public static string AX_ {
            get {
                return ResourceManager.GetString("AX#", resourceCulture);
            }
        }
        
        public static string AX0 {
            get {
                return ResourceManager.GetString("AX0", resourceCulture);
            }
        }
        
        public static string AX1 {
            get {
                return ResourceManager.GetString("AX1", resourceCulture);
            }
        }
        
        public static string AX2 {
            get {
                return ResourceManager.GetString("AX2", resourceCulture);
            }
        }
        
        public static string AX3 {
            get {
                return ResourceManager.GetString("AX3", resourceCulture);
            }
        }
        
        public static string AX4 {
            get {
                return ResourceManager.GetString("AX4", resourceCulture);
            }
        }
        
        public static string AX5 {
            get {
                return ResourceManager.GetString("AX5", resourceCulture);
            }
        }
        
        public static string AX6 {
            get {
                return ResourceManager.GetString("AX6", resourceCulture);
            }
        }
        
        public static string AX7 {
            get {
                return ResourceManager.GetString("AX7", resourceCulture);
            }
        }
        
        public static string AX8 {
            get {
                return ResourceManager.GetString("AX8", resourceCulture);
            }
        }
        
        public static string AX9 {
            get {
                return ResourceManager.GetString("AX9", resourceCulture);
            }
        }
        
        public static string AXA {
            get {
                return ResourceManager.GetString("AXA", resourceCulture);
            }
        }
        
        public static string AXB {
            get {
                return ResourceManager.GetString("AXB", resourceCulture);
            }
        }
        
        public static string AXC {
            get {
                return ResourceManager.GetString("AXC", resourceCulture);
            }
        }
        
        public static string AXD {
            get {
                return ResourceManager.GetString("AXD", resourceCulture);
            }
        }
        
        public static string AXE {
            get {
                return ResourceManager.GetString("AXE", resourceCulture);
            }
        }
        
        public static string AXF {
            get {
                return ResourceManager.GetString("AXF", resourceCulture);
            }
        }
        
        public static string AXG {
            get {
                return ResourceManager.GetString("AXG", resourceCulture);
            }
        }
        
        public static string AXH {
            get {
                return ResourceManager.GetString("AXH", resourceCulture);
            }
        }
        
        public static string AXI {
            get {
                return ResourceManager.GetString("AXI", resourceCulture);
            }
        }
        
        public static string AXJ {
            get {
                return ResourceManager.GetString("AXJ", resourceCulture);
            }
        }
        
        public static string AXK {
            get {
                return ResourceManager.GetString("AXK", resourceCulture);
            }
        }
        
        public static string AXL {
            get {
                return ResourceManager.GetString("AXL", resourceCulture);
            }
        }
        
        public static string AXM {
            get {
                return ResourceManager.GetString("AXM", resourceCulture);
            }
        }
        
        public static string AXN {
            get {
                return ResourceManager.GetString("AXN", resourceCulture);
            }
        }
        
        public static string AXO {
            get {
                return ResourceManager.GetString("AXO", resourceCulture);
            }
        }
        
        public static string AXP {
            get {
                return ResourceManager.GetString("AXP", resourceCulture);
            }
        }
        
        public static string AXQ {
            get {
                return ResourceManager.GetString("AXQ", resourceCulture);
            }
        }
        
        public static string AXR {
            get {
                return ResourceManager.GetString("AXR", resourceCulture);
            }
        }
        
        public static string AXS {
            get {
                return ResourceManager.GetString("AXS", resourceCulture);
            }
        }
        
        public static string AXT {
            get {
                return ResourceManager.GetString("AXT", resourceCulture);
            }
        }
        
        public static string AXU {
            get {
                return ResourceManager.GetString("AXU", resourceCulture);
            }
        }
        
        public static string AXV {
            get {
                return ResourceManager.GetString("AXV", resourceCulture);
            }
        }
        
        public static string AXW {
            get {
                return ResourceManager.GetString("AXW", resourceCulture);
            }
        }
        
        public static string AXX {
            get {
                return ResourceManager.GetString("AXX", resourceCulture);
            }
        }
        
        public static string AXY {
            get {
                return ResourceManager.GetString("AXY", resourceCulture);
            }
        }
        
        public static string AXZ {
            get {
                return ResourceManager.GetString("AXZ", resourceCulture);
            }
        }
        
        public static string AY0 {
            get {
                return ResourceManager.GetString("AY0", resourceCulture);
            }
        }
        
        public static string AY1 {
            get {
                return ResourceManager.GetString("AY1", resourceCulture);
            }
        }
        
        public static string AY2 {
            get {
                return ResourceManager.GetString("AY2", resourceCulture);
            }
        }
        
        public static string AY3 {
            get {
                return ResourceManager.GetString("AY3", resourceCulture);
            }
        }
        
        public static string AY4 {
            get {
                return ResourceManager.GetString("AY4", resourceCulture);
            }
        }
        
        public static string AY5 {
            get {
                return ResourceManager.GetString("AY5", resourceCulture);
            }
        }
        
        public static string AY6 {
            get {
                return ResourceManager.GetString("AY6", resourceCulture);
            }
        }
        
        public static string AY7 {
            get {
                return ResourceManager.GetString("AY7", resourceCulture);
            }
        }
        
        public static string AYA {
            get {
                return ResourceManager.GetString("AYA", resourceCulture);
            }
        }
        
        public static string AYB {
            get {
                return ResourceManager.GetString("AYB", resourceCulture);
            }
        }
        
        public static string AYC {
            get {
                return ResourceManager.GetString("AYC", resourceCulture);
            }
        }
        
        public static string AYD {
            get {
                return ResourceManager.GetString("AYD", resourceCulture);
            }
        }
        
        public static string AYE {
            get {
                return ResourceManager.GetString("AYE", resourceCulture);
            }
        }
        
        public static string AYF {
            get {
                return ResourceManager.GetString("AYF", resourceCulture);
            }
        }
        
        public static string AYG {
            get {
                return ResourceManager.GetString("AYG", resourceCulture);
            }
        }
        
        public static string AYH {
            get {
                return ResourceManager.GetString("AYH", resourceCulture);
            }
        }
        
        public static string AYI {
            get {
                return ResourceManager.GetString("AYI", resourceCulture);
            }
        }
        
        public static string AYJ {
            get {
                return ResourceManager.GetString("AYJ", resourceCulture);
            }
        }
        
        public static string AYK {
            get {
                return ResourceManager.GetString("AYK", resourceCulture);
            }
        }
        
        public static string AYL {
            get {
                return ResourceManager.GetString("AYL", resourceCulture);
            }
        }
        
        public static string AYM {
            get {
                return ResourceManager.GetString("AYM", resourceCulture);
            }
        }
        
        public static string AYN {
            get {
                return ResourceManager.GetString("AYN", resourceCulture);
            }
        }
        
        public static string AYO {
            get {
                return ResourceManager.GetString("AYO", resourceCulture);
            }
        }
        
        public static string AYP {
            get {
                return ResourceManager.GetString("AYP", resourceCulture);
            }
        }
        
        public static string AYQ {
            get {
                return ResourceManager.GetString("AYQ", resourceCulture);
            }
        }
        
        public static string AYR {
            get {
                return ResourceManager.GetString("AYR", resourceCulture);
            }
        }
        
        public static string AYS {
            get {
                return ResourceManager.GetString("AYS", resourceCulture);
            }
        }
        
        public static string AYT {
            get {
                return ResourceManager.GetString("AYT", resourceCulture);
            }
        }
        
        public static string AYU {
            get {
                return ResourceManager.GetString("AYU", resourceCulture);
            }
        }
        
        public static string AYV {
            get {
                return ResourceManager.GetString("AYV", resourceCulture);
            }
        }
        
        public static string AYW {
            get {
                return ResourceManager.GetString("AYW", resourceCulture);
            }
        }
        
        public static string AYX {
            get {
                return ResourceManager.GetString("AYX", resourceCulture);
            }
        }
        
        public static string AZ0 {
            get {
                return ResourceManager.GetString("AZ0", resourceCulture);
            }
        }
        
        public static string AZ1 {
            get {
                return ResourceManager.GetString("AZ1", resourceCulture);
            }
        }
        
        public static string AZ2 {
            get {
                return ResourceManager.GetString("AZ2", resourceCulture);
            }
        }
        
        public static string AZ3 {
            get {
                return ResourceManager.GetString("AZ3", resourceCulture);
            }
        }
        
        public static string AZ4 {
            get {
                return ResourceManager.GetString("AZ4", resourceCulture);
            }
        }
        
        public static string AZ5 {
            get {
                return ResourceManager.GetString("AZ5", resourceCulture);
            }
        }
        
        public static string AZ6 {
            get {
                return ResourceManager.GetString("AZ6", resourceCulture);
            }
        }
        
        public static string AZ8 {
            get {
                return ResourceManager.GetString("AZ8", resourceCulture);
            }
        }
        
        public static string AZ9 {
            get {
                return ResourceManager.GetString("AZ9", resourceCulture);
            }
        }
        
        public static string AZA {
            get {
                return ResourceManager.GetString("AZA", resourceCulture);
            }
        }
        
        public static string AZB {
            get {
                return ResourceManager.GetString("AZB", resourceCulture);
            }
        }
        
        public static string AZC {
            get {
                return ResourceManager.GetString("AZC", resourceCulture);
            }
        }
        
        public static string AZD {
            get {
                return ResourceManager.GetString("AZD", resourceCulture);
            }
        }
        
        public static string AZE {
            get {
                return ResourceManager.GetString("AZE", resourceCulture);
            }
        }
        
        public static string AZF {
            get {
                return ResourceManager.GetString("AZF", resourceCulture);
            }
        }
        
        public static string AZG {
            get {
                return ResourceManager.GetString("AZG", resourceCulture);
            }
        }
        
        public static string AZH {
            get {
                return ResourceManager.GetString("AZH", resourceCulture);
            }
        }
        
        public static string AZI {
            get {
                return ResourceManager.GetString("AZI", resourceCulture);
            }
        }
        
        public static string AZJ {
            get {
                return ResourceManager.GetString("AZJ", resourceCulture);
            }
        }
        
        public static string AZK {
            get {
                return ResourceManager.GetString("AZK", resourceCulture);
            }
        }
        
        public static string AZL {
            get {
                return ResourceManager.GetString("AZL", resourceCulture);
            }
        }
        
        public static string AZM {
            get {
                return ResourceManager.GetString("AZM", resourceCulture);
            }
        }
        
        public static string AZN {
            get {
                return ResourceManager.GetString("AZN", resourceCulture);
            }
        }
        
        public static string AZO {
            get {
                return ResourceManager.GetString("AZO", resourceCulture);
            }
        }
        
        public static string AZP {
            get {
                return ResourceManager.GetString("AZP", resourceCulture);
            }
        }
        
        public static string AZQ {
            get {
                return ResourceManager.GetString("AZQ", resourceCulture);
            }
        }
        
        public static string AZR {
            get {
                return ResourceManager.GetString("AZR", resourceCulture);
            }
        }
        
        public static string AZS {
            get {
                return ResourceManager.GetString("AZS", resourceCulture);
            }
        }
        
        public static string AZT {
            get {
                return ResourceManager.GetString("AZT", resourceCulture);
            }
        }
        
        public static string AZU {
            get {
                return ResourceManager.GetString("AZU", resourceCulture);
            }
        }
        
        public static string AZV {
            get {
                return ResourceManager.GetString("AZV", resourceCulture);
            }
        }
        
        public static string AZW {
            get {
                return ResourceManager.GetString("AZW", resourceCulture);
            }
        }
        
        public static string AZX {
            get {
                return ResourceManager.GetString("AZX", resourceCulture);
            }
        }
        
        public static string AZY {
            get {
                return ResourceManager.GetString("AZY", resourceCulture);
            }
        }
        
        public static string AZZ {
            get {
                return ResourceManager.GetString("AZZ", resourceCulture);
            }
        }
        
        public static string B01 {
            get {
                return ResourceManager.GetString("B01", resourceCulture);
            }
        }
        
        public static string B02 {
            get {
                return ResourceManager.GetString("B02", resourceCulture);
            }
        }
        
        public static string B03 {
            get {
                return ResourceManager.GetString("B03", resourceCulture);
            }
        }
        
        public static string B04 {
            get {
                return ResourceManager.GetString("B04", resourceCulture);
            }
        }
        
        public static string B05 {
            get {
                return ResourceManager.GetString("B05", resourceCulture);
            }
        }
        
        public static string B06 {
            get {
                return ResourceManager.GetString("B06", resourceCulture);
            }
        }
        
        public static string B07 {
            get {
                return ResourceManager.GetString("B07", resourceCulture);
            }
        }
        
        public static string B08 {
            get {
                return ResourceManager.GetString("B08", resourceCulture);
            }
        }
        
        public static string B09 {
            get {
                return ResourceManager.GetString("B09", resourceCulture);
            }
        }
        
        public static string B10 {
            get {
                return ResourceManager.GetString("B10", resourceCulture);
            }
        }
        
        public static string B11 {
            get {
                return ResourceManager.GetString("B11", resourceCulture);
            }
        }
        
        public static string B12 {
            get {
                return ResourceManager.GetString("B12", resourceCulture);
            }
        }
        
        public static string B13 {
            get {
                return ResourceManager.GetString("B13", resourceCulture);
            }
        }
        
        public static string B14 {
            get {
                return ResourceManager.GetString("B14", resourceCulture);
            }
        }
        
        public static string B15 {
            get {
                return ResourceManager.GetString("B15", resourceCulture);
            }
        }
        
        public static string B16 {
            get {
                return ResourceManager.GetString("B16", resourceCulture);
            }
        }
        
        public static string B17 {
            get {
                return ResourceManager.GetString("B17", resourceCulture);
            }
        }
        
        public static string B18 {
            get {
                return ResourceManager.GetString("B18", resourceCulture);
            }
        }
        
        public static string B19 {
            get {
                return ResourceManager.GetString("B19", resourceCulture);
            }
        }
        
        public static string B20 {
            get {
                return ResourceManager.GetString("B20", resourceCulture);
            }
        }
        
        public static string B21 {
            get {
                return ResourceManager.GetString("B21", resourceCulture);
            }
        }
        
        public static string B22 {
            get {
                return ResourceManager.GetString("B22", resourceCulture);
            }
        }
        
        public static string B23 {
            get {
                return ResourceManager.GetString("B23", resourceCulture);
            }
        }
        
        public static string B24 {
            get {
                return ResourceManager.GetString("B24", resourceCulture);
            }
        }
        
        public static string B25 {
            get {
                return ResourceManager.GetString("B25", resourceCulture);
            }
        }
        
        public static string B26 {
            get {
                return ResourceManager.GetString("B26", resourceCulture);
            }
        }
        
        public static string B27 {
            get {
                return ResourceManager.GetString("B27", resourceCulture);
            }
        }
        
        public static string B28 {
            get {
                return ResourceManager.GetString("B28", resourceCulture);
            }
        }
        
        public static string B29 {
            get {
                return ResourceManager.GetString("B29", resourceCulture);
            }
        }
        
        public static string B30 {
            get {
                return ResourceManager.GetString("B30", resourceCulture);
            }
        }
        
        public static string B31 {
            get {
                return ResourceManager.GetString("B31", resourceCulture);
            }
        }
        
        public static string B32 {
            get {
                return ResourceManager.GetString("B32", resourceCulture);
            }
        }
        
        public static string B33 {
            get {
                return ResourceManager.GetString("B33", resourceCulture);
            }
        }
        
        public static string B34 {
            get {
                return ResourceManager.GetString("B34", resourceCulture);
            }
        }
        
        public static string B35 {
            get {
                return ResourceManager.GetString("B35", resourceCulture);
            }
        }
        
        public static string B36 {
            get {
                return ResourceManager.GetString("B36", resourceCulture);
            }
        }
        
        public static string B37 {
            get {
                return ResourceManager.GetString("B37", resourceCulture);
            }
        }
        
        public static string B38 {
            get {
                return ResourceManager.GetString("B38", resourceCulture);
            }
        }
        
        public static string B39 {
            get {
                return ResourceManager.GetString("B39", resourceCulture);
            }
        }
        
        public static string B40 {
            get {
                return ResourceManager.GetString("B40", resourceCulture);
            }
        }
        
        public static string B41 {
            get {
                return ResourceManager.GetString("B41", resourceCulture);
            }
        }
        
        public static string B42 {
            get {
                return ResourceManager.GetString("B42", resourceCulture);
            }
        }
        
        public static string B43 {
            get {
                return ResourceManager.GetString("B43", resourceCulture);
            }
        }
        
        public static string B44 {
            get {
                return ResourceManager.GetString("B44", resourceCulture);
            }
        }
        
        public static string B45 {
            get {
                return ResourceManager.GetString("B45", resourceCulture);
            }
        }
        
        public static string B46 {
            get {
                return ResourceManager.GetString("B46", resourceCulture);
            }
        }
        
        public static string B47 {
            get {
                return ResourceManager.GetString("B47", resourceCulture);
            }
        }
        
        public static string B48 {
            get {
                return ResourceManager.GetString("B48", resourceCulture);
            }
        }
        
        public static string B49 {
            get {
                return ResourceManager.GetString("B49", resourceCulture);
            }
        }
        
        public static string B50 {
            get {
                return ResourceManager.GetString("B50", resourceCulture);
            }
        }
        
        public static string B51 {
            get {
                return ResourceManager.GetString("B51", resourceCulture);
            }
        }
        
        public static string B52 {
            get {
                return ResourceManager.GetString("B52", resourceCulture);
            }
        }
        
        public static string B53 {
            get {
                return ResourceManager.GetString("B53", resourceCulture);
            }
        }
        
        public static string B54 {
            get {
                return ResourceManager.GetString("B54", resourceCulture);
            }
        }
        
        public static string B55 {
            get {
                return ResourceManager.GetString("B55", resourceCulture);
            }
        }
        
        public static string B56 {
            get {
                return ResourceManager.GetString("B56", resourceCulture);
            }
        }
        
        public static string B57 {
            get {
                return ResourceManager.GetString("B57", resourceCulture);
            }
        }
    }
}
