namespace Sellaza.Welletro.DocumentHandler.Resources {
    public partial class BankTransactionCodes {
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y75 {
            get {
                return ResourceManager.GetString("Y75", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y76 {
            get {
                return ResourceManager.GetString("Y76", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y77 {
            get {
                return ResourceManager.GetString("Y77", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y78 {
            get {
                return ResourceManager.GetString("Y78", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y79 {
            get {
                return ResourceManager.GetString("Y79", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y80 {
            get {
                return ResourceManager.GetString("Y80", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y81 {
            get {
                return ResourceManager.GetString("Y81", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y82 {
            get {
                return ResourceManager.GetString("Y82", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y83 {
            get {
                return ResourceManager.GetString("Y83", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y84 {
            get {
                return ResourceManager.GetString("Y84", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y85 {
            get {
                return ResourceManager.GetString("Y85", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y86 {
            get {
                return ResourceManager.GetString("Y86", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y87 {
            get {
                return ResourceManager.GetString("Y87", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y88 {
            get {
                return ResourceManager.GetString("Y88", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y89 {
            get {
                return ResourceManager.GetString("Y89", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y90 {
            get {
                return ResourceManager.GetString("Y90", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y91 {
            get {
                return ResourceManager.GetString("Y91", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y92 {
            get {
                return ResourceManager.GetString("Y92", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y93 {
            get {
                return ResourceManager.GetString("Y93", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y94 {
            get {
                return ResourceManager.GetString("Y94", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y95 {
            get {
                return ResourceManager.GetString("Y95", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y96 {
            get {
                return ResourceManager.GetString("Y96", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y97 {
            get {
                return ResourceManager.GetString("Y97", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Y98 {
            get {
                return ResourceManager.GetString("Y98", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string YTDA {
            get {
                return ResourceManager.GetString("YTDA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z01 {
            get {
                return ResourceManager.GetString("Z01", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z02 {
            get {
                return ResourceManager.GetString("Z02", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z03 {
            get {
                return ResourceManager.GetString("Z03", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z04 {
            get {
                return ResourceManager.GetString("Z04", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z05 {
            get {
                return ResourceManager.GetString("Z05", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z06 {
            get {
                return ResourceManager.GetString("Z06", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z07 {
            get {
                return ResourceManager.GetString("Z07", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z08 {
            get {
                return ResourceManager.GetString("Z08", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z09 {
            get {
                return ResourceManager.GetString("Z09", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z10 {
            get {
                return ResourceManager.GetString("Z10", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z11 {
            get {
                return ResourceManager.GetString("Z11", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z12 {
            get {
                return ResourceManager.GetString("Z12", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z13 {
            get {
                return ResourceManager.GetString("Z13", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z14 {
            get {
                return ResourceManager.GetString("Z14", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z15 {
            get {
                return ResourceManager.GetString("Z15", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z16 {
            get {
                return ResourceManager.GetString("Z16", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z17 {
            get {
                return ResourceManager.GetString("Z17", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z18 {
            get {
                return ResourceManager.GetString("Z18", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z19 {
            get {
                return ResourceManager.GetString("Z19", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z20 {
            get {
                return ResourceManager.GetString("Z20", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z21 {
            get {
                return ResourceManager.GetString("Z21", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z22 {
            get {
                return ResourceManager.GetString("Z22", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z23 {
            get {
                return ResourceManager.GetString("Z23", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z24 {
            get {
                return ResourceManager.GetString("Z24", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z25 {
            get {
                return ResourceManager.GetString("Z25", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z26 {
            get {
                return ResourceManager.GetString("Z26", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z27 {
            get {
                return ResourceManager.GetString("Z27", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z28 {
            get {
                return ResourceManager.GetString("Z28", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z29 {
            get {
                return ResourceManager.GetString("Z29", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z30 {
            get {
                return ResourceManager.GetString("Z30", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z31 {
            get {
                return ResourceManager.GetString("Z31", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z32 {
            get {
                return ResourceManager.GetString("Z32", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z33 {
            get {
                return ResourceManager.GetString("Z33", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z34 {
            get {
                return ResourceManager.GetString("Z34", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z35 {
            get {
                return ResourceManager.GetString("Z35", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z36 {
            get {
                return ResourceManager.GetString("Z36", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z37 {
            get {
                return ResourceManager.GetString("Z37", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z38 {
            get {
                return ResourceManager.GetString("Z38", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z39 {
            get {
                return ResourceManager.GetString("Z39", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z40 {
            get {
                return ResourceManager.GetString("Z40", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z41 {
            get {
                return ResourceManager.GetString("Z41", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z42 {
            get {
                return ResourceManager.GetString("Z42", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z43 {
            get {
                return ResourceManager.GetString("Z43", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z44 {
            get {
                return ResourceManager.GetString("Z44", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z45 {
            get {
                return ResourceManager.GetString("Z45", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z46 {
            get {
                return ResourceManager.GetString("Z46", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z47 {
            get {
                return ResourceManager.GetString("Z47", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z48 {
            get {
                return ResourceManager.GetString("Z48", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z49 {
            get {
                return ResourceManager.GetString("Z49", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z50 {
            get {
                return ResourceManager.GetString("Z50", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z51 {
            get {
                return ResourceManager.GetString("Z51", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z52 {
            get {
                return ResourceManager.GetString("Z52", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z53 {
            get {
                return ResourceManager.GetString("Z53", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z54 {
            get {
                return ResourceManager.GetString("Z54", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z55 {
            get {
                return ResourceManager.GetString("Z55", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z56 {
            get {
                return ResourceManager.GetString("Z56", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z57 {
            get {
                return ResourceManager.GetString("Z57", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z58 {
            get {
                return ResourceManager.GetString("Z58", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Z59 {
            get {
                return ResourceManager.GetString("Z59", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ZABA {
            get {
                return ResourceManager.GetString("ZABA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__0_ {
            get {
                return ResourceManager.GetString("ELLELIA_?0:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__1_ {
            get {
                return ResourceManager.GetString("ELLELIA_?1:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__2_ {
            get {
                return ResourceManager.GetString("ELLELIA_?2:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__3_ {
            get {
                return ResourceManager.GetString("ELLELIA_?3:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__4_ {
            get {
                return ResourceManager.GetString("ELLELIA_?4:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__5_ {
            get {
                return ResourceManager.GetString("ELLELIA_?5:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__6_ {
            get {
                return ResourceManager.GetString("ELLELIA_?6:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__7_ {
            get {
                return ResourceManager.GetString("ELLELIA_?7:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__8_ {
            get {
                return ResourceManager.GetString("ELLELIA_?8:", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string ELLELIA__9_ {
            get {
                return ResourceManager.GetString("ELLELIA_?9:", resourceCulture);
            }
        }
    }
}
