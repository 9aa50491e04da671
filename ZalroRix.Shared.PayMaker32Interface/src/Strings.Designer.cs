namespace ZalroRix.Shared.PayMaker32Interface {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Shared.PayMaker32Interface.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}; Jet OLEDB:Database Password=&lt;database-password&gt;.
        /// </summary>
        internal static string ConnectionStringMandant {
            get {
                return ResourceManager.GetString("ConnectionStringMandant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transaction for amount {0} has valuta {1} and differs from account {2}, which is not supported.
        /// </summary>
        internal static string CurrencyMismatch {
            get {
                return ResourceManager.GetString("CurrencyMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Der Empfänger-Kontocode ist nicht vorhanden. Da eine BESR-Liste erstellt werden soll, wird empfohlen, autom. eine IBAN nach CH-Norm vorzuschlagen.\n\nWollen Sie die Vorgabe „IBAN nach CH-Norm”?.
        /// </summary>
        internal static string KorrekturLaendercodeCH {
            get {
                return ResourceManager.GetString("KorrekturLaendercodeCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notwendige Korrektur.
        /// </summary>
        internal static string KorrekturLaendercodeCHCaption {
            get {
                return ResourceManager.GetString("KorrekturLaendercodeCHCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die vorgeschlagene Korrektur wird nicht ausgeführt.&nbsp; Ist diese Auswahl endgültig? .
        /// </summary>
        internal static string KorrekturLaendercodeCHUeberspringenBestaetigen {
            get {
                return ResourceManager.GetString("KorrekturLaendercodeCHUeberspringenBestaetigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wollen Sie das Zahlungsformular Vorlage{0} verwenden?.
        /// </summary>
        internal static string KorrekturListLabelVorlagen {
            get {
                return ResourceManager.GetString("KorrekturListLabelVorlagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notwendige Korrektur.
        /// </summary>
        internal static string KorrekturListLabelVorlagenCaption {
            get {
                return ResourceManager.GetString("KorrekturListLabelVorlagenCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Einstellung des Zahlungsformulars ist nicht optimal. Die Datenübernahme im eBanking erfolgt im Moment manuell.  Damit die Daten automatisch übernommen werden, verwenden Sie ein anderes Zahlungsformular (z.B. Vorlage 65 oder 66).
        /// </summary>
        internal static string KorrekturListLabelVorlagenHelp {
            get {
                return ResourceManager.GetString("KorrekturListLabelVorlagenHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kein Startsaldo vorhanden!.
        /// </summary>
        internal static string StartSaldoNotFound {
            get {
                return ResourceManager.GetString("StartSaldoNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Einstellung der Liste ‚Vorlage‘ ist nicht optimal. Die Datenübernahme im eBanking erfolgt im Moment manuell.  Damit die Daten automatisch übernommen werden, verwenden Sie Stammdaten &gt; Sondereinstellungen &gt; PayMaker &gt; Liste für eBanking; wählen Sie ein anderes Formular (z.B. Vorlage 65 oder 66).
        /// </summary>
        internal static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neuen Beleg starten.
        /// </summary>
        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fibu.
        /// </summary>
        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auswahl ZalroRix Migration.
        /// </summary>
        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZalroRix Migration Info.
        /// </summary>
        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Migration: Das Programm &lt;{0}&gt; ist nicht lizenziert!.
        /// </summary>
        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to -    Existierende Informationen sind visualisiert, können aber nicht in  PayMaker genutzt werden.
        /// 	-   Eine Lizenzänderung ist nötig.  Mehr Informationen erhalten Sie von Ihrem &lt;BR&gt;     zuständigen Debitorenfänger/AT&gt; oder per Mail.
        /// </summary>
        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Payment.
        /// </summary>
        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generieren.
        /// </summary>
        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ich habe als Eingangsdatum {0} angegeben, der Bank-Eingang erfolgt aber nach letzten Bankschalterschluss und wird somit am {1} verarbeitet.
        /// </summary>
        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transaction failed to parse..
        /// </summary>
        internal static string TransactionIgnored {
            get {
                return ResourceManager.GetString("TransactionIgnored", resourceCulture);
            }
        }
    }
}
