namespace Sellaza.Welletro.DocumentHandler.Resources {
    
    
    public partial class BankTransactionCodes {
        
        public static string AEE {
            get {
                return ResourceManager.GetString("AEE", resourceCulture);
            }
        }
        
        public static string AEF {
            get {
                return ResourceManager.GetString("AEF", resourceCulture);
            }
        }
        
        public static string AEL {
            get {
                return ResourceManager.GetString("AEL", resourceCulture);
            }
        }
        
        public static string AEM {
            get {
                return ResourceManager.GetString("AEM", resourceCulture);
            }
        }
        
        public static string AEO {
            get {
                return ResourceManager.GetString("AEO", resourceCulture);
            }
        }
        
        public static string AER {
            get {
                return ResourceManager.GetString("AER", resourceCulture);
            }
        }
        
        public static string AES {
            get {
                return ResourceManager.GetString("AES", resourceCulture);
            }
        }
        
        public static string AEW {
            get {
                return ResourceManager.GetString("AEW", resourceCulture);
            }
        }
        
        public static string AEX {
            get {
                return ResourceManager.GetString("AEX", resourceCulture);
            }
        }
        
        public static string AEZ {
            get {
                return ResourceManager.GetString("AEZ", resourceCulture);
            }
        }
        
        public static string AF {
            get {
                return ResourceManager.GetString("AF", resourceCulture);
            }
        }
        
        public static string AF0 {
            get {
                return ResourceManager.GetString("AF0", resourceCulture);
            }
        }
        
        public static string AF1 {
            get {
                return ResourceManager.GetString("AF1", resourceCulture);
            }
        }
        
        public static string AF2 {
            get {
                return ResourceManager.GetString("AF2", resourceCulture);
            }
        }
        
        public static string AF3 {
            get {
                return ResourceManager.GetString("AF3", resourceCulture);
            }
        }
        
        public static string AF4 {
            get {
                return ResourceManager.GetString("AF4", resourceCulture);
            }
        }
        
        public static string AF5 {
            get {
                return ResourceManager.GetString("AF5", resourceCulture);
            }
        }
        
        public static string AF6 {
            get {
                return ResourceManager.GetString("AF6", resourceCulture);
            }
        }
        
        public static string AF7 {
            get {
                return ResourceManager.GetString("AF7", resourceCulture);
            }
        }
        
        public static string AF8 {
            get {
                return ResourceManager.GetString("AF8", resourceCulture);
            }
        }
        
        public static string AF9 {
            get {
                return ResourceManager.GetString("AF9", resourceCulture);
            }
        }
        
        public static string AFA {
            get {
                return ResourceManager.GetString("AFA", resourceCulture);
            }
        }
        
        public static string AFB {
            get {
                return ResourceManager.GetString("AFB", resourceCulture);
            }
        }
        
        public static string AFC {
            get {
                return ResourceManager.GetString("AFC", resourceCulture);
            }
        }
        
        public static string AFD {
            get {
                return ResourceManager.GetString("AFD", resourceCulture);
            }
        }
        
        public static string AFE {
            get {
                return ResourceManager.GetString("AFE", resourceCulture);
            }
        }
        
        public static string AFF {
            get {
                return ResourceManager.GetString("AFF", resourceCulture);
            }
        }
        
        public static string AFG {
            get {
                return ResourceManager.GetString("AFG", resourceCulture);
            }
        }
        
        public static string AFI {
            get {
                return ResourceManager.GetString("AFI", resourceCulture);
            }
        }
        
        public static string AFM {
            get {
                return ResourceManager.GetString("AFM", resourceCulture);
            }
        }
        
        public static string AFN {
            get {
                return ResourceManager.GetString("AFN", resourceCulture);
            }
        }
        
        public static string AFO {
            get {
                return ResourceManager.GetString("AFO", resourceCulture);
            }
        }
        
        public static string AFP {
            get {
                return ResourceManager.GetString("AFP", resourceCulture);
            }
        }
        
        public static string AFQ {
            get {
                return ResourceManager.GetString("AFQ", resourceCulture);
            }
        }
        
        public static string AFR {
            get {
                return ResourceManager.GetString("AFR", resourceCulture);
            }
        }
        
        public static string AFS {
            get {
                return ResourceManager.GetString("AFS", resourceCulture);
            }
        }
        
        public static string AFT {
            get {
                return ResourceManager.GetString("AFT", resourceCulture);
            }
        }
        
        public static string AFV {
            get {
                return ResourceManager.GetString("AFV", resourceCulture);
            }
        }
        
        public static string AFW {
            get {
                return ResourceManager.GetString("AFW", resourceCulture);
            }
        }
        
        public static string AFX {
            get {
                return ResourceManager.GetString("AFX", resourceCulture);
            }
        }
        
        public static string AFZ {
            get {
                return ResourceManager.GetString("AFZ", resourceCulture);
            }
        }
        
        public static string AG1 {
            get {
                return ResourceManager.GetString("AG1", resourceCulture);
            }
        }
        
        public static string AG2 {
            get {
                return ResourceManager.GetString("AG2", resourceCulture);
            }
        }
        
        public static string AG3 {
            get {
                return ResourceManager.GetString("AG3", resourceCulture);
            }
        }
        
        public static string AG4 {
            get {
                return ResourceManager.GetString("AG4", resourceCulture);
            }
        }
        
        public static string AG5 {
            get {
                return ResourceManager.GetString("AG5", resourceCulture);
            }
        }
        
        public static string AG6 {
            get {
                return ResourceManager.GetString("AG6", resourceCulture);
            }
        }
        
        public static string AG7 {
            get {
                return ResourceManager.GetString("AG7", resourceCulture);
            }
        }
        
        public static string AGA {
            get {
                return ResourceManager.GetString("AGA", resourceCulture);
            }
        }
        
        public static string AGB {
            get {
                return ResourceManager.GetString("AGB", resourceCulture);
            }
        }
        
        public static string AGD {
            get {
                return ResourceManager.GetString("AGD", resourceCulture);
            }
        }
        
        public static string AGE {
            get {
                return ResourceManager.GetString("AGE", resourceCulture);
            }
        }
        
        public static string AGF {
            get {
                return ResourceManager.GetString("AGF", resourceCulture);
            }
        }
        
        public static string AGG {
            get {
                return ResourceManager.GetString("AGG", resourceCulture);
            }
        }
        
        public static string AGH {
            get {
                return ResourceManager.GetString("AGH", resourceCulture);
            }
        }
        
        public static string AGI {
            get {
                return ResourceManager.GetString("AGI", resourceCulture);
            }
        }
        
        public static string AGJ {
            get {
                return ResourceManager.GetString("AGJ", resourceCulture);
            }
        }
        
        public static string AGK {
            get {
                return ResourceManager.GetString("AGK", resourceCulture);
            }
        }
        
        public static string AGL {
            get {
                return ResourceManager.GetString("AGL", resourceCulture);
            }
        }
        
        public static string AGM {
            get {
                return ResourceManager.GetString("AGM", resourceCulture);
            }
        }
        
        public static string AGN {
            get {
                return ResourceManager.GetString("AGN", resourceCulture);
            }
        }
        
        public static string AGO {
            get {
                return ResourceManager.GetString("AGO", resourceCulture);
            }
        }
        
        public static string AGP {
            get {
                return ResourceManager.GetString("AGP", resourceCulture);
            }
        }
        
        public static string AGQ {
            get {
                return ResourceManager.GetString("AGQ", resourceCulture);
            }
        }
        
        public static string AGR {
            get {
                return ResourceManager.GetString("AGR", resourceCulture);
            }
        }
        
        public static string AGS {
            get {
                return ResourceManager.GetString("AGS", resourceCulture);
            }
        }
        
        public static string AGT {
            get {
                return ResourceManager.GetString("AGT", resourceCulture);
            }
        }
        
        public static string AGZ {
            get {
                return ResourceManager.GetString("AGZ", resourceCulture);
            }
        }
        
        public static string AH9 {
            get {
                return ResourceManager.GetString("AH9", resourceCulture);
            }
        }
        
        public static string AHA {
            get {
                return ResourceManager.GetString("AHA", resourceCulture);
            }
        }
        
        public static string AHB {
            get {
                return ResourceManager.GetString("AHB", resourceCulture);
            }
        }
        
        public static string AHD {
            get {
                return ResourceManager.GetString("AHD", resourceCulture);
            }
        }
        
        public static string AHE {
            get {
                return ResourceManager.GetString("AHE", resourceCulture);
            }
        }
        
        public static string AHF {
            get {
                return ResourceManager.GetString("AHF", resourceCulture);
            }
        }
        
        public static string AHG {
            get {
                return ResourceManager.GetString("AHG", resourceCulture);
            }
        }
        
        public static string AHH {
            get {
                return ResourceManager.GetString("AHH", resourceCulture);
            }
        }
        
        public static string AHI {
            get {
                return ResourceManager.GetString("AHI", resourceCulture);
            }
        }
        
        public static string AHJ {
            get {
                return ResourceManager.GetString("AHJ", resourceCulture);
            }
        }
        
        public static string AHK {
            get {
                return ResourceManager.GetString("AHK", resourceCulture);
            }
        }
        
        public static string AHL {
            get {
                return ResourceManager.GetString("AHL", resourceCulture);
            }
        }
        
        public static string AHP {
            get {
                return ResourceManager.GetString("AHP", resourceCulture);
            }
        }
        
        public static string AHQ {
            get {
                return ResourceManager.GetString("AHQ", resourceCulture);
            }
        }
        
        public static string AHR {
            get {
                return ResourceManager.GetString("AHR", resourceCulture);
            }
        }
        
        public static string AHS {
            get {
                return ResourceManager.GetString("AHS", resourceCulture);
            }
        }
        
        public static string AHT {
            get {
                return ResourceManager.GetString("AHT", resourceCulture);
            }
        }
        
        public static string AHU {
            get {
                return ResourceManager.GetString("AHU", resourceCulture);
            }
        }
        
        public static string AHV {
            get {
                return ResourceManager.GetString("AHV", resourceCulture);
            }
        }
        
        public static string AHW {
            get {
                return ResourceManager.GetString("AHW", resourceCulture);
            }
        }
        
        public static string AHX {
            get {
                return ResourceManager.GetString("AHX", resourceCulture);
            }
        }
        
        public static string AI0 {
            get {
                return ResourceManager.GetString("AI0", resourceCulture);
            }
        }
        
        public static string AI1 {
            get {
                return ResourceManager.GetString("AI1", resourceCulture);
            }
        }
        
        public static string AI2 {
            get {
                return ResourceManager.GetString("AI2", resourceCulture);
            }
        }
        
        public static string AI3 {
            get {
                return ResourceManager.GetString("AI3", resourceCulture);
            }
        }
        
        public static string AI4 {
            get {
                return ResourceManager.GetString("AI4", resourceCulture);
            }
        }
        
        public static string AI5 {
            get {
                return ResourceManager.GetString("AI5", resourceCulture);
            }
        }
        
        public static string AI6 {
            get {
                return ResourceManager.GetString("AI6", resourceCulture);
            }
        }
        
        public static string AI7 {
            get {
                return ResourceManager.GetString("AI7", resourceCulture);
            }
        }
        
        public static string AI8 {
            get {
                return ResourceManager.GetString("AI8", resourceCulture);
            }
        }
        
        public static string AI9 {
            get {
                return ResourceManager.GetString("AI9", resourceCulture);
            }
        }
        
        public static string AIA {
            get {
                return ResourceManager.GetString("AIA", resourceCulture);
            }
        }
        
        public static string AIB {
            get {
                return ResourceManager.GetString("AIB", resourceCulture);
            }
        }
        
        public static string AIC {
            get {
                return ResourceManager.GetString("AIC", resourceCulture);
            }
        }
        
        public static string AID {
            get {
                return ResourceManager.GetString("AID", resourceCulture);
            }
        }
        
        public static string AIE {
            get {
                return ResourceManager.GetString("AIE", resourceCulture);
            }
        }
        
        public static string AIF {
            get {
                return ResourceManager.GetString("AIF", resourceCulture);
            }
        }
        
        public static string AIG {
            get {
                return ResourceManager.GetString("AIG", resourceCulture);
            }
        }
        
        public static string AIH {
            get {
                return ResourceManager.GetString("AIH", resourceCulture);
            }
        }
        
        public static string AIL {
            get {
                return ResourceManager.GetString("AIL", resourceCulture);
            }
        }
        
        public static string AIM {
            get {
                return ResourceManager.GetString("AIM", resourceCulture);
            }
        }
        
        public static string AIN {
            get {
                return ResourceManager.GetString("AIN", resourceCulture);
            }
        }
        
        public static string AIO {
            get {
                return ResourceManager.GetString("AIO", resourceCulture);
            }
        }
        
        public static string AIP {
            get {
                return ResourceManager.GetString("AIP", resourceCulture);
            }
        }
        
        public static string AIR {
            get {
                return ResourceManager.GetString("AIR", resourceCulture);
            }
        }
        
        public static string AIS {
            get {
                return ResourceManager.GetString("AIS", resourceCulture);
            }
        }
        
        public static string AIT {
            get {
                return ResourceManager.GetString("AIT", resourceCulture);
            }
        }
        
        public static string AIV {
            get {
                return ResourceManager.GetString("AIV", resourceCulture);
            }
        }
        
        public static string AIW {
            get {
                return ResourceManager.GetString("AIW", resourceCulture);
            }
        }
        
        public static string AIZ {
            get {
                return ResourceManager.GetString("AIZ", resourceCulture);
            }
        }
        
        public static string AJ1 {
            get {
                return ResourceManager.GetString("AJ1", resourceCulture);
            }
        }
        
        public static string AJ2 {
            get {
                return ResourceManager.GetString("AJ2", resourceCulture);
            }
        }
        
        public static string AJ3 {
            get {
                return ResourceManager.GetString("AJ3", resourceCulture);
            }
        }
        
        public static string AJ4 {
            get {
                return ResourceManager.GetString("AJ4", resourceCulture);
            }
        }
        
        public static string AJ5 {
            get {
                return ResourceManager.GetString("AJ5", resourceCulture);
            }
        }
        
        public static string AJ6 {
            get {
                return ResourceManager.GetString("AJ6", resourceCulture);
            }
        }
        
        public static string AJ7 {
            get {
                return ResourceManager.GetString("AJ7", resourceCulture);
            }
        }
        
        public static string AJ8 {
            get {
                return ResourceManager.GetString("AJ8", resourceCulture);
            }
        }
        
        public static string AJ9 {
            get {
                return ResourceManager.GetString("AJ9", resourceCulture);
            }
        }
        
        public static string AJA {
            get {
                return ResourceManager.GetString("AJA", resourceCulture);
            }
        }
        
        public static string AJB {
            get {
                return ResourceManager.GetString("AJB", resourceCulture);
            }
        }
        
        public static string AJC {
            get {
                return ResourceManager.GetString("AJC", resourceCulture);
            }
        }
        
        public static string AJD {
            get {
                return ResourceManager.GetString("AJD", resourceCulture);
            }
        }
        
        public static string AJE {
            get {
                return ResourceManager.GetString("AJE", resourceCulture);
            }
        }
        
        public static string AJF {
            get {
                return ResourceManager.GetString("AJF", resourceCulture);
            }
        }
        
        public static string AJG {
            get {
                return ResourceManager.GetString("AJG", resourceCulture);
            }
        }
        
        public static string AJH {
            get {
                return ResourceManager.GetString("AJH", resourceCulture);
            }
        }
        
        public static string AJJ {
            get {
                return ResourceManager.GetString("AJJ", resourceCulture);
            }
        }
        
        public static string AJM {
            get {
                return ResourceManager.GetString("AJM", resourceCulture);
            }
        }
        
        public static string AJN {
            get {
                return ResourceManager.GetString("AJN", resourceCulture);
            }
        }
        
        public static string AJO {
            get {
                return ResourceManager.GetString("AJO", resourceCulture);
            }
        }
        
        public static string AJP {
            get {
                return ResourceManager.GetString("AJP", resourceCulture);
            }
        }
        
        public static string AJQ {
            get {
                return ResourceManager.GetString("AJQ", resourceCulture);
            }
        }
        
        public static string AJR {
            get {
                return ResourceManager.GetString("AJR", resourceCulture);
            }
        }
        
        public static string AJS {
            get {
                return ResourceManager.GetString("AJS", resourceCulture);
            }
        }
        
        public static string AJT {
            get {
                return ResourceManager.GetString("AJT", resourceCulture);
            }
        }
        
        public static string AJU {
            get {
                return ResourceManager.GetString("AJU", resourceCulture);
            }
        }
        
        public static string AJV {
            get {
                return ResourceManager.GetString("AJV", resourceCulture);
            }
        }
        
        public static string AJW {
            get {
                return ResourceManager.GetString("AJW", resourceCulture);
            }
        }
        
        public static string AJX {
            get {
                return ResourceManager.GetString("AJX", resourceCulture);
            }
        }
        
        public static string AJY {
            get {
                return ResourceManager.GetString("AJY", resourceCulture);
            }
        }
        
        public static string AK0 {
            get {
                return ResourceManager.GetString("AK0", resourceCulture);
            }
        }
        
        public static string AK1 {
            get {
                return ResourceManager.GetString("AK1", resourceCulture);
            }
        }
        
        public static string AK2 {
            get {
                return ResourceManager.GetString("AK2", resourceCulture);
            }
        }
        
        public static string AK3 {
            get {
                return ResourceManager.GetString("AK3", resourceCulture);
            }
        }
        
        public static string AK4 {
            get {
                return ResourceManager.GetString("AK4", resourceCulture);
            }
        }
        
        public static string AK5 {
            get {
                return ResourceManager.GetString("AK5", resourceCulture);
            }
        }
        
        public static string AK6 {
            get {
                return ResourceManager.GetString("AK6", resourceCulture);
            }
        }
        
        public static string AK7 {
            get {
                return ResourceManager.GetString("AK7", resourceCulture);
            }
        }
        
        public static string AK8 {
            get {
                return ResourceManager.GetString("AK8", resourceCulture);
            }
        }
        
        public static string AK9 {
            get {
                return ResourceManager.GetString("AK9", resourceCulture);
            }
        }
        
        public static string AKA {
            get {
                return ResourceManager.GetString("AKA", resourceCulture);
            }
        }
        
        public static string AKB {
            get {
                return ResourceManager.GetString("AKB", resourceCulture);
            }
        }
        
        public static string AKC {
            get {
                return ResourceManager.GetString("AKC", resourceCulture);
            }
        }
        
        public static string AKD {
            get {
                return ResourceManager.GetString("AKD", resourceCulture);
            }
        }
        
        public static string AKE {
            get {
                return ResourceManager.GetString("AKE", resourceCulture);
            }
        }
        
        public static string AKF {
            get {
                return ResourceManager.GetString("AKF", resourceCulture);
            }
        }
        
        public static string AKG {
            get {
                return ResourceManager.GetString("AKG", resourceCulture);
            }
        }
        
        public static string AKH {
            get {
                return ResourceManager.GetString("AKH", resourceCulture);
            }
        }
        
        public static string AKI {
            get {
                return ResourceManager.GetString("AKI", resourceCulture);
            }
        }
        
        public static string AKJ {
            get {
                return ResourceManager.GetString("AKJ", resourceCulture);
            }
        }
        
        public static string AKK {
            get {
                return ResourceManager.GetString("AKK", resourceCulture);
            }
        }
        
        public static string AKL {
            get {
                return ResourceManager.GetString("AKL", resourceCulture);
            }
        }
        
        public static string AKM {
            get {
                return ResourceManager.GetString("AKM", resourceCulture);
            }
        }
        
        public static string AKN {
            get {
                return ResourceManager.GetString("AKN", resourceCulture);
            }
        }
        
        public static string AKO {
            get {
                return ResourceManager.GetString("AKO", resourceCulture);
            }
        }
        
        public static string AKP {
            get {
                return ResourceManager.GetString("AKP", resourceCulture);
            }
        }
        
        public static string AKQ {
            get {
                return ResourceManager.GetString("AKQ", resourceCulture);
            }
        }
        
        public static string AKR {
            get {
                return ResourceManager.GetString("AKR", resourceCulture);
            }
        }
        
        public static string AKS {
            get {
                return ResourceManager.GetString("AKS", resourceCulture);
            }
        }
        
        public static string AKT {
            get {
                return ResourceManager.GetString("AKT", resourceCulture);
            }
        }
        
        public static string AKU {
            get {
                return ResourceManager.GetString("AKU", resourceCulture);
            }
        }
        
        public static string AKV {
            get {
                return ResourceManager.GetString("AKV", resourceCulture);
            }
        }
        
        public static string AKW {
            get {
                return ResourceManager.GetString("AKW", resourceCulture);
            }
        }
        
        public static string AKX {
            get {
                return ResourceManager.GetString("AKX", resourceCulture);
            }
        }
        
        public static string AKY {
            get {
                return ResourceManager.GetString("AKY", resourceCulture);
            }
        }
        
        public static string AKZ {
            get {
                return ResourceManager.GetString("AKZ", resourceCulture);
            }
        }
        
        public static string AL {
            get {
                return ResourceManager.GetString("AL", resourceCulture);
            }
        }
        
        public static string AL0 {
            get {
                return ResourceManager.GetString("AL0", resourceCulture);
            }
        }
        
        public static string AL1 {
            get {
                return ResourceManager.GetString("AL1", resourceCulture);
            }
        }
        
        public static string AL2 {
            get {
                return ResourceManager.GetString("AL2", resourceCulture);
            }
        }
        
        public static string AL3 {
            get {
                return ResourceManager.GetString("AL3", resourceCulture);
            }
        }
        
        public static string AL4 {
            get {
                return ResourceManager.GetString("AL4", resourceCulture);
            }
        }
        
        public static string AL5 {
            get {
                return ResourceManager.GetString("AL5", resourceCulture);
            }
        }
        
        public static string AL6 {
            get {
                return ResourceManager.GetString("AL6", resourceCulture);
            }
        }
        
        public static string AL7 {
            get {
                return ResourceManager.GetString("AL7", resourceCulture);
            }
        }
        
        public static string AL8 {
            get {
                return ResourceManager.GetString("AL8", resourceCulture);
            }
        }
        
        public static string AL9 {
            get {
                return ResourceManager.GetString("AL9", resourceCulture);
            }
        }
        
        public static string ALA {
            get {
                return ResourceManager.GetString("ALA", resourceCulture);
            }
        }
        
        public static string ALB {
            get {
                return ResourceManager.GetString("ALB", resourceCulture);
            }
        }
        
        public static string ALC {
            get {
                return ResourceManager.GetString("ALC", resourceCulture);
            }
        }
        
        public static string ALD {
            get {
                return ResourceManager.GetString("ALD", resourceCulture);
            }
        }
        
        public static string ALE {
            get {
                return ResourceManager.GetString("ALE", resourceCulture);
            }
        }
        
        public static string ALF {
            get {
                return ResourceManager.GetString("ALF", resourceCulture);
            }
        }
        
        public static string ALG {
            get {
                return ResourceManager.GetString("ALG", resourceCulture);
            }
        }
        
        public static string ALI {
            get {
                return ResourceManager.GetString("ALI", resourceCulture);
            }
        }
        
        public static string ALJ {
            get {
                return ResourceManager.GetString("ALJ", resourceCulture);
            }
        }
        
        public static string ALK {
            get {
                return ResourceManager.GetString("ALK", resourceCulture);
            }
        }
        
        public static string ALL {
            get {
                return ResourceManager.GetString("ALL", resourceCulture);
            }
        }
        
        public static string ALN {
            get {
                return ResourceManager.GetString("ALN", resourceCulture);
            }
        }
        
        public static string ALP {
            get {
                return ResourceManager.GetString("ALP", resourceCulture);
            }
        }
        
        public static string ALR {
            get {
                return ResourceManager.GetString("ALR", resourceCulture);
            }
        }
        
        public static string ALS {
            get {
                return ResourceManager.GetString("ALS", resourceCulture);
            }
        }
        
        public static string ALW {
            get {
                return ResourceManager.GetString("ALW", resourceCulture);
            }
        }
        
        public static string ALY {
            get {
                return ResourceManager.GetString("ALY", resourceCulture);
            }
        }
        
        public static string AM0 {
            get {
                return ResourceManager.GetString("AM0", resourceCulture);
            }
        }
        
        public static string AM1 {
            get {
                return ResourceManager.GetString("AM1", resourceCulture);
            }
        }
        
        public static string AM2 {
            get {
                return ResourceManager.GetString("AM2", resourceCulture);
            }
        }
        
        public static string AM3 {
            get {
                return ResourceManager.GetString("AM3", resourceCulture);
            }
        }
        
        public static string AM4 {
            get {
                return ResourceManager.GetString("AM4", resourceCulture);
            }
        }
        
        public static string AM5 {
            get {
                return ResourceManager.GetString("AM5", resourceCulture);
            }
        }
        
        public static string AM6 {
            get {
                return ResourceManager.GetString("AM6", resourceCulture);
            }
        }
        
        public static string AM7 {
            get {
                return ResourceManager.GetString("AM7", resourceCulture);
            }
        }
        
        public static string AM8 {
            get {
                return ResourceManager.GetString("AM8", resourceCulture);
            }
        }
        
        public static string AM9 {
            get {
                return ResourceManager.GetString("AM9", resourceCulture);
            }
        }
        
        public static string AMA {
            get {
                return ResourceManager.GetString("AMA", resourceCulture);
            }
        }
        
        public static string AMB {
            get {
                return ResourceManager.GetString("AMB", resourceCulture);
            }
        }
        
        public static string AMC {
            get {
                return ResourceManager.GetString("AMC", resourceCulture);
            }
        }
        
        public static string AMD {
            get {
                return ResourceManager.GetString("AMD", resourceCulture);
            }
        }
        
        public static string AME {
            get {
                return ResourceManager.GetString("AME", resourceCulture);
            }
        }
        
        public static string AMF {
            get {
                return ResourceManager.GetString("AMF", resourceCulture);
            }
        }
        
        public static string AMG {
            get {
                return ResourceManager.GetString("AMG", resourceCulture);
            }
        }
        
        public static string AMH {
            get {
                return ResourceManager.GetString("AMH", resourceCulture);
            }
        }
        
        public static string AMJ {
            get {
                return ResourceManager.GetString("AMJ", resourceCulture);
            }
        }
        
        public static string AMK {
            get {
                return ResourceManager.GetString("AMK", resourceCulture);
            }
        }
        
        public static string AML {
            get {
                return ResourceManager.GetString("AML", resourceCulture);
            }
        }
        
        public static string AMM {
            get {
                return ResourceManager.GetString("AMM", resourceCulture);
            }
        }
        
        public static string AMN {
            get {
                return ResourceManager.GetString("AMN", resourceCulture);
            }
        }
        
        public static string AMP {
            get {
                return ResourceManager.GetString("AMP", resourceCulture);
            }
        }
        
        public static string AMQ {
            get {
                return ResourceManager.GetString("AMQ", resourceCulture);
            }
        }
        
        public static string AMR {
            get {
                return ResourceManager.GetString("AMR", resourceCulture);
            }
        }
        
        public static string AMS {
            get {
                return ResourceManager.GetString("AMS", resourceCulture);
            }
        }
        
        public static string AMT {
            get {
                return ResourceManager.GetString("AMT", resourceCulture);
            }
        }
        
        public static string AMU {
            get {
                return ResourceManager.GetString("AMU", resourceCulture);
            }
        }
        
        public static string AMV {
            get {
                return ResourceManager.GetString("AMV", resourceCulture);
            }
        }
        
        public static string AMW {
            get {
                return ResourceManager.GetString("AMW", resourceCulture);
            }
        }
        
        public static string AMX {
            get {
                return ResourceManager.GetString("AMX", resourceCulture);
            }
        }
        
        public static string AMY {
            get {
                return ResourceManager.GetString("AMY", resourceCulture);
            }
        }
        
        public static string AMZ {
            get {
                return ResourceManager.GetString("AMZ", resourceCulture);
            }
        }
        
        public static string AN5 {
            get {
                return ResourceManager.GetString("AN5", resourceCulture);
            }
        }
        
        public static string AN6 {
            get {
                return ResourceManager.GetString("AN6", resourceCulture);
            }
        }
        
        public static string AN7 {
            get {
                return ResourceManager.GetString("AN7", resourceCulture);
            }
        }
        
        public static string AN8 {
            get {
                return ResourceManager.GetString("AN8", resourceCulture);
            }
        }
        
        public static string AN9 {
            get {
                return ResourceManager.GetString("AN9", resourceCulture);
            }
        }
        
        public static string ANA {
            get {
                return ResourceManager.GetString("ANA", resourceCulture);
            }
        }
        
        public static string ANC {
            get {
                return ResourceManager.GetString("ANC", resourceCulture);
            }
        }
        
        public static string ANL {
            get {
                return ResourceManager.GetString("ANL", resourceCulture);
            }
        }
        
        public static string ANM {
            get {
                return ResourceManager.GetString("ANM", resourceCulture);
            }
        }
        
        public static string ANP {
            get {
                return ResourceManager.GetString("ANP", resourceCulture);
            }
        }
        
        public static string ANS {
            get {
                return ResourceManager.GetString("ANS", resourceCulture);
            }
        }
        
        public static string ANT {
            get {
                return ResourceManager.GetString("ANT", resourceCulture);
            }
        }
        
        public static string ANU {
            get {
                return ResourceManager.GetString("ANU", resourceCulture);
            }
        }
        
        public static string AOB {
            get {
                return ResourceManager.GetString("AOB", resourceCulture);
            }
        }
        
        public static string AOC {
            get {
                return ResourceManager.GetString("AOC", resourceCulture);
            }
        }
        
        public static string AOE {
            get {
                return ResourceManager.GetString("AOE", resourceCulture);
            }
        }
        
        public static string AOL {
            get {
                return ResourceManager.GetString("AOL", resourceCulture);
            }
        }
        
        public static string AOS {
            get {
                return ResourceManager.GetString("AOS", resourceCulture);
            }
        }
        
        public static string AP {
            get {
                return ResourceManager.GetString("AP", resourceCulture);
            }
        }
        
        public static string AP1 {
            get {
                return ResourceManager.GetString("AP1", resourceCulture);
            }
        }
        
        public static string AP2 {
            get {
                return ResourceManager.GetString("AP2", resourceCulture);
            }
        }
        
        public static string AP3 {
            get {
                return ResourceManager.GetString("AP3", resourceCulture);
            }
        }
        
        public static string AP4 {
            get {
                return ResourceManager.GetString("AP4", resourceCulture);
            }
        }
        
        public static string AP5 {
            get {
                return ResourceManager.GetString("AP5", resourceCulture);
            }
        }
        
        public static string AP6 {
            get {
                return ResourceManager.GetString("AP6", resourceCulture);
            }
        }
        
        public static string AP7 {
            get {
                return ResourceManager.GetString("AP7", resourceCulture);
            }
        }
        
        public static string AP8 {
            get {
                return ResourceManager.GetString("AP8", resourceCulture);
            }
        }
        
        public static string AP9 {
            get {
                return ResourceManager.GetString("AP9", resourceCulture);
            }
        }
        
        public static string APA {
            get {
                return ResourceManager.GetString("APA", resourceCulture);
            }
        }
        
        public static string APAC {
            get {
                return ResourceManager.GetString("APAC", resourceCulture);
            }
        }
        
        public static string APB {
            get {
                return ResourceManager.GetString("APB", resourceCulture);
            }
        }
        
        public static string APC {
            get {
                return ResourceManager.GetString("APC", resourceCulture);
            }
        }
        
        public static string APD {
            get {
                return ResourceManager.GetString("APD", resourceCulture);
            }
        }
        
        public static string APE {
            get {
                return ResourceManager.GetString("APE", resourceCulture);
            }
        }
        
        public static string APF {
            get {
                return ResourceManager.GetString("APF", resourceCulture);
            }
        }
        
        public static string APG {
            get {
                return ResourceManager.GetString("APG", resourceCulture);
            }
        }
        
        public static string APH {
            get {
                return ResourceManager.GetString("APH", resourceCulture);
            }
        }
        
        public static string API {
            get {
                return ResourceManager.GetString("API", resourceCulture);
            }
        }
        
        public static string APJ {
            get {
                return ResourceManager.GetString("APJ", resourceCulture);
            }
        }
        
        public static string APK {
            get {
                return ResourceManager.GetString("APK", resourceCulture);
            }
        }
        
        public static string APL {
            get {
                return ResourceManager.GetString("APL", resourceCulture);
            }
        }
        
        public static string APM {
            get {
                return ResourceManager.GetString("APM", resourceCulture);
            }
        }
        
        public static string APN {
            get {
                return ResourceManager.GetString("APN", resourceCulture);
            }
        }
        
        public static string APO {
            get {
                return ResourceManager.GetString("APO", resourceCulture);
            }
        }
        
        public static string APP {
            get {
                return ResourceManager.GetString("APP", resourceCulture);
            }
        }
        
        public static string APR {
            get {
                return ResourceManager.GetString("APR", resourceCulture);
            }
        }
        
        public static string APS {
            get {
                return ResourceManager.GetString("APS", resourceCulture);
            }
        }
        
        public static string APT {
            get {
                return ResourceManager.GetString("APT", resourceCulture);
            }
        }
        
        public static string APU {
            get {
                return ResourceManager.GetString("APU", resourceCulture);
            }
        }
        
        public static string AQD {
            get {
                return ResourceManager.GetString("AQD", resourceCulture);
            }
        }
    }
}
