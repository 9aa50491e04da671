// Designer class of Strings.resx (the resource class this assembly's code reads; the .resx was not in the tree).
namespace ZalroRix.Shared.DAL.DalUserData {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.Shared.DAL.DalUserData.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Annual {
            get { return ResourceManager.GetString("Annual", resourceCulture); }
        }

        internal static string Bimonthly {
            get { return ResourceManager.GetString("Bimonthly", resourceCulture); }
        }

        internal static string Biweekly {
            get { return ResourceManager.GetString("Biweekly", resourceCulture); }
        }

        internal static string CantDeleteCloudMandator {
            get { return ResourceManager.GetString("CantDeleteCloudMandator", resourceCulture); }
        }

        internal static string CantDeleteCurrentMandator {
            get { return ResourceManager.GetString("CantDeleteCurrentMandator", resourceCulture); }
        }

        internal static string Cat_1_1_1 {
            get { return ResourceManager.GetString("Cat_1_1_1", resourceCulture); }
        }

        internal static string Cat_1_1_2 {
            get { return ResourceManager.GetString("Cat_1_1_2", resourceCulture); }
        }

        internal static string Cat_2_1_1 {
            get { return ResourceManager.GetString("Cat_2_1_1", resourceCulture); }
        }

        internal static string Cat_2_1_2 {
            get { return ResourceManager.GetString("Cat_2_1_2", resourceCulture); }
        }

        internal static string Cat_3_1_1 {
            get { return ResourceManager.GetString("Cat_3_1_1", resourceCulture); }
        }

        internal static string Cat_3_1_2 {
            get { return ResourceManager.GetString("Cat_3_1_2", resourceCulture); }
        }

        internal static string Cat_3_1_3 {
            get { return ResourceManager.GetString("Cat_3_1_3", resourceCulture); }
        }

        internal static string Cat_3_2_1 {
            get { return ResourceManager.GetString("Cat_3_2_1", resourceCulture); }
        }

        internal static string Cat_3_2_2 {
            get { return ResourceManager.GetString("Cat_3_2_2", resourceCulture); }
        }

        internal static string Cat_3_2_3 {
            get { return ResourceManager.GetString("Cat_3_2_3", resourceCulture); }
        }

        internal static string Cat_4_10_1 {
            get { return ResourceManager.GetString("Cat_4_10_1", resourceCulture); }
        }

        internal static string Cat_4_10_2 {
            get { return ResourceManager.GetString("Cat_4_10_2", resourceCulture); }
        }

        internal static string Cat_4_10_3 {
            get { return ResourceManager.GetString("Cat_4_10_3", resourceCulture); }
        }

        internal static string Cat_4_11_1 {
            get { return ResourceManager.GetString("Cat_4_11_1", resourceCulture); }
        }

        internal static string Cat_4_11_2 {
            get { return ResourceManager.GetString("Cat_4_11_2", resourceCulture); }
        }

        internal static string Cat_4_11_3 {
            get { return ResourceManager.GetString("Cat_4_11_3", resourceCulture); }
        }

        internal static string Cat_4_11_4 {
            get { return ResourceManager.GetString("Cat_4_11_4", resourceCulture); }
        }

        internal static string Cat_4_1_1 {
            get { return ResourceManager.GetString("Cat_4_1_1", resourceCulture); }
        }

        internal static string Cat_4_1_2 {
            get { return ResourceManager.GetString("Cat_4_1_2", resourceCulture); }
        }

        internal static string Cat_4_1_3 {
            get { return ResourceManager.GetString("Cat_4_1_3", resourceCulture); }
        }

        internal static string Cat_4_2_1 {
            get { return ResourceManager.GetString("Cat_4_2_1", resourceCulture); }
        }

        internal static string Cat_4_3_1 {
            get { return ResourceManager.GetString("Cat_4_3_1", resourceCulture); }
        }

        internal static string Cat_4_4_1 {
            get { return ResourceManager.GetString("Cat_4_4_1", resourceCulture); }
        }

        internal static string Cat_4_5_1 {
            get { return ResourceManager.GetString("Cat_4_5_1", resourceCulture); }
        }

        internal static string Cat_4_5_2 {
            get { return ResourceManager.GetString("Cat_4_5_2", resourceCulture); }
        }

        internal static string Cat_4_6_1 {
            get { return ResourceManager.GetString("Cat_4_6_1", resourceCulture); }
        }

        internal static string Cat_4_6_2 {
            get { return ResourceManager.GetString("Cat_4_6_2", resourceCulture); }
        }

        internal static string Cat_4_6_3 {
            get { return ResourceManager.GetString("Cat_4_6_3", resourceCulture); }
        }

        internal static string Cat_4_6_4 {
            get { return ResourceManager.GetString("Cat_4_6_4", resourceCulture); }
        }

        internal static string Cat_4_7_1 {
            get { return ResourceManager.GetString("Cat_4_7_1", resourceCulture); }
        }

        internal static string Cat_4_7_2 {
            get { return ResourceManager.GetString("Cat_4_7_2", resourceCulture); }
        }

        internal static string Cat_4_8_1 {
            get { return ResourceManager.GetString("Cat_4_8_1", resourceCulture); }
        }

        internal static string Cat_4_8_2 {
            get { return ResourceManager.GetString("Cat_4_8_2", resourceCulture); }
        }

        internal static string Cat_4_9_1 {
            get { return ResourceManager.GetString("Cat_4_9_1", resourceCulture); }
        }

        internal static string ConfigurationMandatorInUse {
            get { return ResourceManager.GetString("ConfigurationMandatorInUse", resourceCulture); }
        }

        internal static string ConfigurationString1 {
            get { return ResourceManager.GetString("ConfigurationString1", resourceCulture); }
        }

        internal static string ConfigurationString2 {
            get { return ResourceManager.GetString("ConfigurationString2", resourceCulture); }
        }

        internal static string ConfigurationString3Valnerel {
            get { return ResourceManager.GetString("ConfigurationString3Valnerel", resourceCulture); }
        }

        internal static string ConfigurationString4 {
            get { return ResourceManager.GetString("ConfigurationString4", resourceCulture); }
        }

        internal static string ConfigurationString5 {
            get { return ResourceManager.GetString("ConfigurationString5", resourceCulture); }
        }

        internal static string ConfigurationString6Valnerel {
            get { return ResourceManager.GetString("ConfigurationString6Valnerel", resourceCulture); }
        }

        internal static string Daily {
            get { return ResourceManager.GetString("Daily", resourceCulture); }
        }

        internal static string DataRowDoesNotExist {
            get { return ResourceManager.GetString("DataRowDoesNotExist", resourceCulture); }
        }

        internal static string DeliveryTyeReconstruction {
            get { return ResourceManager.GetString("DeliveryTyeReconstruction", resourceCulture); }
        }

        internal static string DeliveryTypeProduction {
            get { return ResourceManager.GetString("DeliveryTypeProduction", resourceCulture); }
        }

        internal static string DeliveryTypeTest {
            get { return ResourceManager.GetString("DeliveryTypeTest", resourceCulture); }
        }

        internal static string DocTypeDebitorAuftragsbestaetigung {
            get { return ResourceManager.GetString("DocTypeDebitorAuftragsbestaetigung", resourceCulture); }
        }

        internal static string DocTypeDebitorAusfuehrungsbestaetigung {
            get { return ResourceManager.GetString("DocTypeDebitorAusfuehrungsbestaetigung", resourceCulture); }
        }

        internal static string DocTypeDebitorListeTransaktionen {
            get { return ResourceManager.GetString("DocTypeDebitorListeTransaktionen", resourceCulture); }
        }

        internal static string DocTypeDebitorVerarbeitungsmeldung {
            get { return ResourceManager.GetString("DocTypeDebitorVerarbeitungsmeldung", resourceCulture); }
        }

        internal static string DocTypeDebitormeldung {
            get { return ResourceManager.GetString("DocTypeDebitormeldung", resourceCulture); }
        }

        internal static string DocTypeDebitormeldungCamt054EsEsr {
            get { return ResourceManager.GetString("DocTypeDebitormeldungCamt054EsEsr", resourceCulture); }
        }

        internal static string DocTypeDepotmeldung {
            get { return ResourceManager.GetString("DocTypeDepotmeldung", resourceCulture); }
        }

        internal static string DocTypeKontoauszug {
            get { return ResourceManager.GetString("DocTypeKontoauszug", resourceCulture); }
        }

        internal static string DocTypeKreditorAuftragsbestaetigung {
            get { return ResourceManager.GetString("DocTypeKreditorAuftragsbestaetigung", resourceCulture); }
        }

        internal static string DocTypeKreditorAusfuehrungsbestaetigung {
            get { return ResourceManager.GetString("DocTypeKreditorAusfuehrungsbestaetigung", resourceCulture); }
        }

        internal static string DocTypeKreditorEinzelbestaetigung {
            get { return ResourceManager.GetString("DocTypeKreditorEinzelbestaetigung", resourceCulture); }
        }

        internal static string DocTypeKreditorListeTransaktionen {
            get { return ResourceManager.GetString("DocTypeKreditorListeTransaktionen", resourceCulture); }
        }

        internal static string DocTypeKreditorVerarbeitungsmeldung {
            get { return ResourceManager.GetString("DocTypeKreditorVerarbeitungsmeldung", resourceCulture); }
        }

        internal static string DocTypeKreditorZahlungsbestaetigung {
            get { return ResourceManager.GetString("DocTypeKreditorZahlungsbestaetigung", resourceCulture); }
        }

        internal static string DocTypeKreditormeldung {
            get { return ResourceManager.GetString("DocTypeKreditormeldung", resourceCulture); }
        }

        internal static string DocTypeKreditormeldungCamt054 {
            get { return ResourceManager.GetString("DocTypeKreditormeldungCamt054", resourceCulture); }
        }

        internal static string DocTypeUndefined {
            get { return ResourceManager.GetString("DocTypeUndefined", resourceCulture); }
        }

        internal static string DuplicatedText {
            get { return ResourceManager.GetString("DuplicatedText", resourceCulture); }
        }

        internal static string EsrBrowserCouldNotLoadEsrFile {
            get { return ResourceManager.GetString("EsrBrowserCouldNotLoadEsrFile", resourceCulture); }
        }

        internal static string FormatPdf {
            get { return ResourceManager.GetString("FormatPdf", resourceCulture); }
        }

        internal static string FormatUndefined {
            get { return ResourceManager.GetString("FormatUndefined", resourceCulture); }
        }

        internal static string FormatXml {
            get { return ResourceManager.GetString("FormatXml", resourceCulture); }
        }

        internal static string MCat_1_1 {
            get { return ResourceManager.GetString("MCat_1_1", resourceCulture); }
        }

        internal static string MCat_2_1 {
            get { return ResourceManager.GetString("MCat_2_1", resourceCulture); }
        }

        internal static string MCat_3_1 {
            get { return ResourceManager.GetString("MCat_3_1", resourceCulture); }
        }

        internal static string MCat_3_2 {
            get { return ResourceManager.GetString("MCat_3_2", resourceCulture); }
        }

        internal static string MCat_4_1 {
            get { return ResourceManager.GetString("MCat_4_1", resourceCulture); }
        }

        internal static string MCat_4_10 {
            get { return ResourceManager.GetString("MCat_4_10", resourceCulture); }
        }

        internal static string MCat_4_11 {
            get { return ResourceManager.GetString("MCat_4_11", resourceCulture); }
        }

        internal static string MCat_4_2 {
            get { return ResourceManager.GetString("MCat_4_2", resourceCulture); }
        }

        internal static string MCat_4_3 {
            get { return ResourceManager.GetString("MCat_4_3", resourceCulture); }
        }

        internal static string MCat_4_4 {
            get { return ResourceManager.GetString("MCat_4_4", resourceCulture); }
        }

        internal static string MCat_4_5 {
            get { return ResourceManager.GetString("MCat_4_5", resourceCulture); }
        }

        internal static string MCat_4_6 {
            get { return ResourceManager.GetString("MCat_4_6", resourceCulture); }
        }

        internal static string MCat_4_7 {
            get { return ResourceManager.GetString("MCat_4_7", resourceCulture); }
        }

        internal static string MCat_4_8 {
            get { return ResourceManager.GetString("MCat_4_8", resourceCulture); }
        }

        internal static string MCat_4_9 {
            get { return ResourceManager.GetString("MCat_4_9", resourceCulture); }
        }

        internal static string Monthly {
            get { return ResourceManager.GetString("Monthly", resourceCulture); }
        }

        internal static string PaymentType_SwissQR {
            get { return ResourceManager.GetString("PaymentType_SwissQR", resourceCulture); }
        }

        internal static string Quarterly {
            get { return ResourceManager.GetString("Quarterly", resourceCulture); }
        }

        internal static string Semiannual {
            get { return ResourceManager.GetString("Semiannual", resourceCulture); }
        }

        internal static string String1 {
            get { return ResourceManager.GetString("String1", resourceCulture); }
        }

        internal static string String10 {
            get { return ResourceManager.GetString("String10", resourceCulture); }
        }

        internal static string String14 {
            get { return ResourceManager.GetString("String14", resourceCulture); }
        }

        internal static string String15 {
            get { return ResourceManager.GetString("String15", resourceCulture); }
        }

        internal static string String16 {
            get { return ResourceManager.GetString("String16", resourceCulture); }
        }

        internal static string String17 {
            get { return ResourceManager.GetString("String17", resourceCulture); }
        }

        internal static string String18 {
            get { return ResourceManager.GetString("String18", resourceCulture); }
        }

        internal static string String19 {
            get { return ResourceManager.GetString("String19", resourceCulture); }
        }

        internal static string String2 {
            get { return ResourceManager.GetString("String2", resourceCulture); }
        }

        internal static string String24 {
            get { return ResourceManager.GetString("String24", resourceCulture); }
        }

        internal static string String25 {
            get { return ResourceManager.GetString("String25", resourceCulture); }
        }

        internal static string String26 {
            get { return ResourceManager.GetString("String26", resourceCulture); }
        }

        internal static string String27 {
            get { return ResourceManager.GetString("String27", resourceCulture); }
        }

        internal static string String28 {
            get { return ResourceManager.GetString("String28", resourceCulture); }
        }

        internal static string String29 {
            get { return ResourceManager.GetString("String29", resourceCulture); }
        }

        internal static string String30 {
            get { return ResourceManager.GetString("String30", resourceCulture); }
        }

        internal static string String32 {
            get { return ResourceManager.GetString("String32", resourceCulture); }
        }

        internal static string String33 {
            get { return ResourceManager.GetString("String33", resourceCulture); }
        }

        internal static string String37 {
            get { return ResourceManager.GetString("String37", resourceCulture); }
        }

        internal static string String3Valnerel {
            get { return ResourceManager.GetString("String3Valnerel", resourceCulture); }
        }

        internal static string String5 {
            get { return ResourceManager.GetString("String5", resourceCulture); }
        }

        internal static string String6 {
            get { return ResourceManager.GetString("String6", resourceCulture); }
        }

        internal static string String6Valnerel {
            get { return ResourceManager.GetString("String6Valnerel", resourceCulture); }
        }

        internal static string String7 {
            get { return ResourceManager.GetString("String7", resourceCulture); }
        }

        internal static string String8 {
            get { return ResourceManager.GetString("String8", resourceCulture); }
        }

        internal static string String9 {
            get { return ResourceManager.GetString("String9", resourceCulture); }
        }

        internal static string Weekly {
            get { return ResourceManager.GetString("Weekly", resourceCulture); }
        }
    }
}
