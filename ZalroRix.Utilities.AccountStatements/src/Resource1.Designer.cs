namespace ZalroRix.Utilities.AccountStatements {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Utilities.AccountStatements.Resource1", typeof(Resource1).Assembly);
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
        ///   Looks up a localized string similar to Error in the conversion of the account list.
        /// </summary>
        internal static string AccountListConversionError {
            get {
                return ResourceManager.GetString("AccountListConversionError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Conversion of the account list done.
        /// </summary>
        internal static string AccountListConversionOk {
            get {
                return ResourceManager.GetString("AccountListConversionOk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start of the conversion of the account list.
        /// </summary>
        internal static string AccountListConversionStart {
            get {
                return ResourceManager.GetString("AccountListConversionStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Conversion ok: {0}, errors: "{1}".
        /// </summary>
        internal static string DataConversionEndDetails {
            get {
                return ResourceManager.GetString("DataConversionEndDetails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File of format {0} ignored..
        /// </summary>
        internal static string DataConversionEndIgnoreFileFormat {
            get {
                return ResourceManager.GetString("DataConversionEndIgnoreFileFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End of the data conversion of list entry {0}, file {1}.
        /// </summary>
        internal static string DataConversionEndListEntry_File {
            get {
                return ResourceManager.GetString("DataConversionEndListEntry_File", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error in the data conversion of account statements.
        /// </summary>
        internal static string DataConversionError {
            get {
                return ResourceManager.GetString("DataConversionError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  Please check the error list..
        /// </summary>
        internal static string DataConversionFailed {
            get {
                return ResourceManager.GetString("DataConversionFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No account statement could be converted..
        /// </summary>
        internal static string DataConversionFailed_All {
            get {
                return ResourceManager.GetString("DataConversionFailed_All", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some account statements could not be converted..
        /// </summary>
        internal static string DataConversionFailed_Some {
            get {
                return ResourceManager.GetString("DataConversionFailed_Some", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data conversion of account statements done.
        /// </summary>
        internal static string DataConversionOk {
            get {
                return ResourceManager.GetString("DataConversionOk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start of the data conversion of account statements.
        /// </summary>
        internal static string DataConversionStart {
            get {
                return ResourceManager.GetString("DataConversionStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data: "{0}".
        /// </summary>
        internal static string DataConversionStartDetails2 {
            get {
                return ResourceManager.GetString("DataConversionStartDetails2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0}, format: {1}.
        /// </summary>
        internal static string DataConversionStartDetails3 {
            get {
                return ResourceManager.GetString("DataConversionStartDetails3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start of the data conversion of list entry {0}.
        /// </summary>
        internal static string DataConversionStartListEntry {
            get {
                return ResourceManager.GetString("DataConversionStartListEntry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start of the data conversion of list entry {0}, file {1}.
        /// </summary>
        internal static string DataConversionStartListEntry_File {
            get {
                return ResourceManager.GetString("DataConversionStartListEntry_File", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown data format: "{0}".
        /// </summary>
        internal static string ErrorUnknownDataFormat {
            get {
                return ResourceManager.GetString("ErrorUnknownDataFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to tar.gz: file converted.
        /// </summary>
        internal static string TargzExtraction_ConvertFile {
            get {
                return ResourceManager.GetString("TargzExtraction_ConvertFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to tar.gz: file ignored.
        /// </summary>
        internal static string TargzExtraction_IgnoreFile {
            get {
                return ResourceManager.GetString("TargzExtraction_IgnoreFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File "{0}": "{1}".
        /// </summary>
        internal static string Targz_ConvertFile {
            get {
                return ResourceManager.GetString("Targz_ConvertFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File "{0}" is no account statement..
        /// </summary>
        internal static string Targz_IgnoreFile {
            get {
                return ResourceManager.GetString("Targz_IgnoreFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to XML error.
        /// </summary>
        internal static string XmlError {
            get {
                return ResourceManager.GetString("XmlError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node "{0}" ({1}) has no "{2}"..
        /// </summary>
        internal static string XmlErrorMissingAttribute {
            get {
                return ResourceManager.GetString("XmlErrorMissingAttribute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node "{0}" ({1}) has no node "{2}"..
        /// </summary>
        internal static string XmlErrorMissingNode {
            get {
                return ResourceManager.GetString("XmlErrorMissingNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node "{0}" ({1}): unexpected value "{2}" of attribute "{3}"..
        /// </summary>
        internal static string XmlErrorUnexpectedAttributeValue {
            get {
                return ResourceManager.GetString("XmlErrorUnexpectedAttributeValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node "{0}" ({1}): {3} nodes "{2}" found, {4} expected..
        /// </summary>
        internal static string XmlErrorUnexpectedNodeCount {
            get {
                return ResourceManager.GetString("XmlErrorUnexpectedNodeCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node "{0}" ({1}): unexpected value of "{2}"..
        /// </summary>
        internal static string XmlErrorUnexpectedNodeValue {
            get {
                return ResourceManager.GetString("XmlErrorUnexpectedNodeValue", resourceCulture);
            }
        }
    }
}
