namespace ZalroRix.Shared.Core {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Images {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZalroRix.Shared.Core.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static System.Drawing.Bitmap AktiveDA {
            get {
                object obj = ResourceManager.GetObject("AktiveDA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon App058_16 {
            get {
                object obj = ResourceManager.GetObject("App058_16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon App058_24 {
            get {
                object obj = ResourceManager.GetObject("App058_24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap appl_view {
            get {
                object obj = ResourceManager.GetObject("appl_view", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ausgaben_vergleich {
            get {
                object obj = ResourceManager.GetObject("ausgaben_vergleich", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ausgaben1 {
            get {
                object obj = ResourceManager.GetObject("ausgaben1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ausgaben2 {
            get {
                object obj = ResourceManager.GetObject("ausgaben2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap back_red {
            get {
                object obj = ResourceManager.GetObject("back_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap background_blue {
            get {
                object obj = ResourceManager.GetObject("background_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap background_green {
            get {
                object obj = ResourceManager.GetObject("background_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap balance {
            get {
                object obj = ResourceManager.GetObject("balance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap banken {
            get {
                object obj = ResourceManager.GetObject("banken", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap banken_32x32 {
            get {
                object obj = ResourceManager.GetObject("banken_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap banken_48x48 {
            get {
                object obj = ResourceManager.GetObject("banken_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bc {
            get {
                object obj = ResourceManager.GetObject("bc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BGI {
            get {
                object obj = ResourceManager.GetObject("BGI", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BGI_32x32 {
            get {
                object obj = ResourceManager.GetObject("BGI_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Blanc16 {
            get {
                object obj = ResourceManager.GetObject("Blanc16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bookingtext {
            get {
                object obj = ResourceManager.GetObject("bookingtext", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bookingtext32 {
            get {
                object obj = ResourceManager.GetObject("bookingtext32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletblue {
            get {
                object obj = ResourceManager.GetObject("bulletblue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletblue2 {
            get {
                object obj = ResourceManager.GetObject("bulletblue2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletbrown {
            get {
                object obj = ResourceManager.GetObject("bulletbrown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletbrown2 {
            get {
                object obj = ResourceManager.GetObject("bulletbrown2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletgrey {
            get {
                object obj = ResourceManager.GetObject("bulletgrey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletgrey2 {
            get {
                object obj = ResourceManager.GetObject("bulletgrey2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletred {
            get {
                object obj = ResourceManager.GetObject("bulletred", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletred2 {
            get {
                object obj = ResourceManager.GetObject("bulletred2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletyellow {
            get {
                object obj = ResourceManager.GetObject("bulletyellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap bulletyellow2 {
            get {
                object obj = ResourceManager.GetObject("bulletyellow2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ButtonPlanning24x24 {
            get {
                object obj = ResourceManager.GetObject("ButtonPlanning24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap categories {
            get {
                object obj = ResourceManager.GetObject("categories", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cert003_16x16 {
            get {
                object obj = ResourceManager.GetObject("Cert003_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap check_green {
            get {
                object obj = ResourceManager.GetObject("check_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap check_green2 {
            get {
                object obj = ResourceManager.GetObject("check_green2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap check_grey {
            get {
                object obj = ResourceManager.GetObject("check_grey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap chfes {
            get {
                object obj = ResourceManager.GetObject("chfes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap chfesr {
            get {
                object obj = ResourceManager.GetObject("chfesr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap coins {
            get {
                object obj = ResourceManager.GetObject("coins", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap config1 {
            get {
                object obj = ResourceManager.GetObject("config1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap contract {
            get {
                object obj = ResourceManager.GetObject("contract", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap contract32 {
            get {
                object obj = ResourceManager.GetObject("contract32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap costcenters {
            get {
                object obj = ResourceManager.GetObject("costcenters", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MelbetraDocumentIcon {
            get {
                object obj = ResourceManager.GetObject("MelbetraDocumentIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cut {
            get {
                object obj = ResourceManager.GetObject("Cut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap disc {
            get {
                object obj = ResourceManager.GetObject("disc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Display032 {
            get {
                object obj = ResourceManager.GetObject("Display032", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon docu {
            get {
                object obj = ResourceManager.GetObject("docu", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon docu_checked {
            get {
                object obj = ResourceManager.GetObject("docu_checked", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon dollar {
            get {
                object obj = ResourceManager.GetObject("dollar", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon download {
            get {
                object obj = ResourceManager.GetObject("download", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon download1 {
            get {
                object obj = ResourceManager.GetObject("download1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap druckvorschau {
            get {
                object obj = ResourceManager.GetObject("druckvorschau", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap earth {
            get {
                object obj = ResourceManager.GetObject("earth", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap earth_32x32 {
            get {
                object obj = ResourceManager.GetObject("earth_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon earth1 {
            get {
                object obj = ResourceManager.GetObject("earth1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebanking_vertraege {
            get {
                object obj = ResourceManager.GetObject("ebanking_vertraege", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_icon_e {
            get {
                object obj = ResourceManager.GetObject("ebill_icon_e", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_icon_f {
            get {
                object obj = ResourceManager.GetObject("ebill_icon_f", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_icon_g {
            get {
                object obj = ResourceManager.GetObject("ebill_icon_g", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_icon_i {
            get {
                object obj = ResourceManager.GetObject("ebill_icon_i", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_logo_e {
            get {
                object obj = ResourceManager.GetObject("ebill_logo_e", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_logo_f {
            get {
                object obj = ResourceManager.GetObject("ebill_logo_f", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_logo_g {
            get {
                object obj = ResourceManager.GetObject("ebill_logo_g", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ebill_logo_i {
            get {
                object obj = ResourceManager.GetObject("ebill_logo_i", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap edokument_center_16_16 {
            get {
                object obj = ResourceManager.GetObject("edokument_center_16_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap edokument_center_24x24 {
            get {
                object obj = ResourceManager.GetObject("edokument_center_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap einnahmen_vergleich {
            get {
                object obj = ResourceManager.GetObject("einnahmen_vergleich", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap einnahmen1 {
            get {
                object obj = ResourceManager.GetObject("einnahmen1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap einnahmen2 {
            get {
                object obj = ResourceManager.GetObject("einnahmen2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap esr_16x16 {
            get {
                object obj = ResourceManager.GetObject("esr_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap esr_24x24 {
            get {
                object obj = ResourceManager.GetObject("esr_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap eures {
            get {
                object obj = ResourceManager.GetObject("eures", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap euresr {
            get {
                object obj = ResourceManager.GetObject("euresr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon euro {
            get {
                object obj = ResourceManager.GetObject("euro", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap export {
            get {
                object obj = ResourceManager.GetObject("export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon export1 {
            get {
                object obj = ResourceManager.GetObject("export1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap familienmitglieder {
            get {
                object obj = ResourceManager.GetObject("familienmitglieder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap favorites {
            get {
                object obj = ResourceManager.GetObject("favorites", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon favorites1 {
            get {
                object obj = ResourceManager.GetObject("favorites1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap filter {
            get {
                object obj = ResourceManager.GetObject("filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap filter48 {
            get {
                object obj = ResourceManager.GetObject("filter48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Finance24x24 {
            get {
                object obj = ResourceManager.GetObject("Finance24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap fininst {
            get {
                object obj = ResourceManager.GetObject("fininst", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon fininst1 {
            get {
                object obj = ResourceManager.GetObject("fininst1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Folder_close {
            get {
                object obj = ResourceManager.GetObject("Folder_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Folder_close_green {
            get {
                object obj = ResourceManager.GetObject("Folder_close_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap folder_open {
            get {
                object obj = ResourceManager.GetObject("folder_open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Folder_open_greem {
            get {
                object obj = ResourceManager.GetObject("Folder_open_greem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap folder_upload {
            get {
                object obj = ResourceManager.GetObject("folder_upload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap fw3 {
            get {
                object obj = ResourceManager.GetObject("fw3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap GIP {
            get {
                object obj = ResourceManager.GetObject("GIP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap GIP_32x32 {
            get {
                object obj = ResourceManager.GetObject("GIP_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap haushaltsplanung_24x24 {
            get {
                object obj = ResourceManager.GetObject("haushaltsplanung_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap house {
            get {
                object obj = ResourceManager.GetObject("house", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Icon_QR_Code_16x16 {
            get {
                object obj = ResourceManager.GetObject("Icon_QR_Code_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Icon_QR_Code_32x32 {
            get {
                object obj = ResourceManager.GetObject("Icon_QR_Code_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap idi_orange {
            get {
                object obj = ResourceManager.GetObject("idi_orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap idi_orange_32x32 {
            get {
                object obj = ResourceManager.GetObject("idi_orange_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap idi_red {
            get {
                object obj = ResourceManager.GetObject("idi_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap idi_red_32x32 {
            get {
                object obj = ResourceManager.GetObject("idi_red_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Image1 {
            get {
                object obj = ResourceManager.GetObject("Image1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap InaktiveDA {
            get {
                object obj = ResourceManager.GetObject("InaktiveDA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap info {
            get {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon info1 {
            get {
                object obj = ResourceManager.GetObject("info1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kategorie {
            get {
                object obj = ResourceManager.GetObject("kategorie", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kategorie_48x48 {
            get {
                object obj = ResourceManager.GetObject("kategorie_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kategorien_zuweisen {
            get {
                object obj = ResourceManager.GetObject("kategorien_zuweisen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap konfiguration_16x16 {
            get {
                object obj = ResourceManager.GetObject("konfiguration_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap konfiguration_24x24 {
            get {
                object obj = ResourceManager.GetObject("konfiguration_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap konten_24x24 {
            get {
                object obj = ResourceManager.GetObject("konten_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap konten16 {
            get {
                object obj = ResourceManager.GetObject("konten16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon leer {
            get {
                object obj = ResourceManager.GetObject("leer", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap liq_background {
            get {
                object obj = ResourceManager.GetObject("liq_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap lupe {
            get {
                object obj = ResourceManager.GetObject("lupe", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mand16 {
            get {
                object obj = ResourceManager.GetObject("mand16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mand32 {
            get {
                object obj = ResourceManager.GetObject("mand32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mandant {
            get {
                object obj = ResourceManager.GetObject("mandant", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap minus_monat {
            get {
                object obj = ResourceManager.GetObject("minus_monat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap money {
            get {
                object obj = ResourceManager.GetObject("money", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MoveFolderHS {
            get {
                object obj = ResourceManager.GetObject("MoveFolderHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MoveToFolderHS {
            get {
                object obj = ResourceManager.GetObject("MoveToFolderHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap NewFolderHS {
            get {
                object obj = ResourceManager.GetObject("NewFolderHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap NodeDA {
            get {
                object obj = ResourceManager.GetObject("NodeDA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap nok12 {
            get {
                object obj = ResourceManager.GetObject("nok12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap nok16 {
            get {
                object obj = ResourceManager.GetObject("nok16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap NoPainPayment {
            get {
                object obj = ResourceManager.GetObject("NoPainPayment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ok {
            get {
                object obj = ResourceManager.GetObject("ok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ok12 {
            get {
                object obj = ResourceManager.GetObject("ok12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ok16 {
            get {
                object obj = ResourceManager.GetObject("ok16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap okay_icon {
            get {
                object obj = ResourceManager.GetObject("okay_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap online {
            get {
                object obj = ResourceManager.GetObject("online", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap online_24x24 {
            get {
                object obj = ResourceManager.GetObject("online_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_add {
            get {
                object obj = ResourceManager.GetObject("page_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_copy {
            get {
                object obj = ResourceManager.GetObject("page_copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_del {
            get {
                object obj = ResourceManager.GetObject("page_del", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_edit {
            get {
                object obj = ResourceManager.GetObject("page_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_white_database {
            get {
                object obj = ResourceManager.GetObject("page_white_database", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_white_edit {
            get {
                object obj = ResourceManager.GetObject("page_white_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_white_get {
            get {
                object obj = ResourceManager.GetObject("page_white_get", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap page_white_put {
            get {
                object obj = ResourceManager.GetObject("page_white_put", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusAccepted {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusAccepted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusAcceptedTechnical {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusAcceptedTechnical", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusClosed {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusClosed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusExecuted {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusExecuted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusPending {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusPending", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusRejected {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusRejected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusTransmitted {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusTransmitted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusUndefined {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusUndefined", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Pain002StatusUnknown {
            get {
                object obj = ResourceManager.GetObject("Pain002StatusUnknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap passwort_aendern {
            get {
                object obj = ResourceManager.GetObject("passwort_aendern", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PasteHS {
            get {
                object obj = ResourceManager.GetObject("PasteHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeBC16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeBC16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeBC32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeBC32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeBGI16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeBGI16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeBGI32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeBGI32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeES132 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeES132", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeES16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeES16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeESR16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeESR16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeESR32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeESR32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeFW16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeFW16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeFW32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeFW32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeFWSEPA16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeFWSEPA16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeFWSEPA32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeFWSEPA32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeGIP16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeGIP16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeGIP32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeGIP32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeIPI16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeIPI16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeIPI32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeIPI32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeIU16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeIU16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeIU32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeIU32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypePCA16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypePCA16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypePCA32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypePCA32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypePGI16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypePGI16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypePGI32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypePGI32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeUTrag16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeUTrag16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeUTrag32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeUTrag32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeWIRDIR16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeWIRDIR16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeWIRDIR32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeWIRDIR32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeWIRESR16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeWIRESR16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeWIRESR32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeWIRESR32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeZA16 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeZA16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PaymentTypeZA32 {
            get {
                object obj = ResourceManager.GetObject("PaymentTypeZA32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap paynet {
            get {
                object obj = ResourceManager.GetObject("paynet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap paynet_gs {
            get {
                object obj = ResourceManager.GetObject("paynet_gs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap paynet_logo {
            get {
                object obj = ResourceManager.GetObject("paynet_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap paynet1 {
            get {
                object obj = ResourceManager.GetObject("paynet1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap paypen {
            get {
                object obj = ResourceManager.GetObject("paypen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap paypen_16x16 {
            get {
                object obj = ResourceManager.GetObject("paypen_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PCA {
            get {
                object obj = ResourceManager.GetObject("PCA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PCA_32x32 {
            get {
                object obj = ResourceManager.GetObject("PCA_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap pendenteZahlung {
            get {
                object obj = ResourceManager.GetObject("pendenteZahlung", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PGI_32x32 {
            get {
                object obj = ResourceManager.GetObject("PGI_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap pin0 {
            get {
                object obj = ResourceManager.GetObject("pin0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap pin1 {
            get {
                object obj = ResourceManager.GetObject("pin1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap plannedTrx48 {
            get {
                object obj = ResourceManager.GetObject("plannedTrx48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap planning {
            get {
                object obj = ResourceManager.GetObject("planning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap plus_monat {
            get {
                object obj = ResourceManager.GetObject("plus_monat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap post16 {
            get {
                object obj = ResourceManager.GetObject("post16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap printer {
            get {
                object obj = ResourceManager.GetObject("printer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon printer1 {
            get {
                object obj = ResourceManager.GetObject("printer1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PrintList {
            get {
                object obj = ResourceManager.GetObject("PrintList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PrintSlips {
            get {
                object obj = ResourceManager.GetObject("PrintSlips", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon PrintSlips1 {
            get {
                object obj = ResourceManager.GetObject("PrintSlips1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reader {
            get {
                object obj = ResourceManager.GetObject("Reader", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap refresh16 {
            get {
                object obj = ResourceManager.GetObject("refresh16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap reset {
            get {
                object obj = ResourceManager.GetObject("reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap rights32 {
            get {
                object obj = ResourceManager.GetObject("rights32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap saldoverlauf {
            get {
                object obj = ResourceManager.GetObject("saldoverlauf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap save16 {
            get {
                object obj = ResourceManager.GetObject("save16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap schweiz {
            get {
                object obj = ResourceManager.GetObject("schweiz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap schweiz_32x32 {
            get {
                object obj = ResourceManager.GetObject("schweiz_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon schweiz1 {
            get {
                object obj = ResourceManager.GetObject("schweiz1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap scissors {
            get {
                object obj = ResourceManager.GetObject("scissors", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap search16 {
            get {
                object obj = ResourceManager.GetObject("search16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap search24 {
            get {
                object obj = ResourceManager.GetObject("search24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap search32 {
            get {
                object obj = ResourceManager.GetObject("search32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap sepa {
            get {
                object obj = ResourceManager.GetObject("sepa", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap sepa_nok {
            get {
                object obj = ResourceManager.GetObject("sepa_nok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap sepa_ok {
            get {
                object obj = ResourceManager.GetObject("sepa_ok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon sepa2 {
            get {
                object obj = ResourceManager.GetObject("sepa2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon sepa2grey {
            get {
                object obj = ResourceManager.GetObject("sepa2grey", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap settings {
            get {
                object obj = ResourceManager.GetObject("settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Sign007 {
            get {
                object obj = ResourceManager.GetObject("Sign007", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Sign011 {
            get {
                object obj = ResourceManager.GetObject("Sign011", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Sign026 {
            get {
                object obj = ResourceManager.GetObject("Sign026", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Sign027 {
            get {
                object obj = ResourceManager.GetObject("Sign027", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap toggleState {
            get {
                object obj = ResourceManager.GetObject("toggleState", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon Tray077 {
            get {
                object obj = ResourceManager.GetObject("Tray077", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user {
            get {
                object obj = ResourceManager.GetObject("user", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_32 {
            get {
                object obj = ResourceManager.GetObject("user_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_large {
            get {
                object obj = ResourceManager.GetObject("user_large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap verzeichnis_list {
            get {
                object obj = ResourceManager.GetObject("verzeichnis_list", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visum_cc {
            get {
                object obj = ResourceManager.GetObject("visum_cc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visum_gc {
            get {
                object obj = ResourceManager.GetObject("visum_gc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visum_gg {
            get {
                object obj = ResourceManager.GetObject("visum_gg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visum_oc {
            get {
                object obj = ResourceManager.GetObject("visum_oc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visum_oo {
            get {
                object obj = ResourceManager.GetObject("visum_oo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visumLarge {
            get {
                object obj = ResourceManager.GetObject("visumLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_dolar {
            get {
                object obj = ResourceManager.GetObject("waehrung_dolar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_dolar_32x32 {
            get {
                object obj = ResourceManager.GetObject("waehrung_dolar_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_euro {
            get {
                object obj = ResourceManager.GetObject("waehrung_euro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_euro_32x32 {
            get {
                object obj = ResourceManager.GetObject("waehrung_euro_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_fw {
            get {
                object obj = ResourceManager.GetObject("waehrung_fw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_fw_32x32 {
            get {
                object obj = ResourceManager.GetObject("waehrung_fw_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_schweiz {
            get {
                object obj = ResourceManager.GetObject("waehrung_schweiz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrung_schweiz_32x32 {
            get {
                object obj = ResourceManager.GetObject("waehrung_schweiz_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrungen {
            get {
                object obj = ResourceManager.GetObject("waehrungen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap waehrungen_32x32 {
            get {
                object obj = ResourceManager.GetObject("waehrungen_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap warning {
            get {
                object obj = ResourceManager.GetObject("warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap weitere_instr_step0 {
            get {
                object obj = ResourceManager.GetObject("weitere_instr_step0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap weitere_instr_step1 {
            get {
                object obj = ResourceManager.GetObject("weitere_instr_step1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon WinFaktura16 {
            get {
                object obj = ResourceManager.GetObject("WinFaktura16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon WinFaktura24 {
            get {
                object obj = ResourceManager.GetObject("WinFaktura24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WinFibu {
            get {
                object obj = ResourceManager.GetObject("WinFibu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon WinFibu1 {
            get {
                object obj = ResourceManager.GetObject("WinFibu1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WinFibu16 {
            get {
                object obj = ResourceManager.GetObject("WinFibu16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon WinFibu161 {
            get {
                object obj = ResourceManager.GetObject("WinFibu161", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Icon WinFibu24 {
            get {
                object obj = ResourceManager.GetObject("WinFibu24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WinFibu32 {
            get {
                object obj = ResourceManager.GetObject("WinFibu32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wir {
            get {
                object obj = ResourceManager.GetObject("wir", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon wir32 {
            get {
                object obj = ResourceManager.GetObject("wir32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wird {
            get {
                object obj = ResourceManager.GetObject("wird", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WirEsr {
            get {
                object obj = ResourceManager.GetObject("WirEsr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wirlogo {
            get {
                object obj = ResourceManager.GetObject("wirlogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wizard {
            get {
                object obj = ResourceManager.GetObject("wizard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon xfer {
            get {
                object obj = ResourceManager.GetObject("xfer", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ZA {
            get {
                object obj = ResourceManager.GetObject("ZA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ZA32 {
            get {
                object obj = ResourceManager.GetObject("ZA32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zahlungen_16x16 {
            get {
                object obj = ResourceManager.GetObject("zahlungen_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zahlungen_24x24 {
            get {
                object obj = ResourceManager.GetObject("zahlungen_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zahlungen_bereitstellen {
            get {
                object obj = ResourceManager.GetObject("zahlungen_bereitstellen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zahlungsliste_16x16 {
            get {
                object obj = ResourceManager.GetObject("zahlungsliste_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zahlungsliste_32x32 {
            get {
                object obj = ResourceManager.GetObject("zahlungsliste_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zugriffsrechte {
            get {
                object obj = ResourceManager.GetObject("zugriffsrechte", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
