namespace XHelper.Avaloq {
    /// <summary>
    /// Strongly-typed resource class for StringResource.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StringResource() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("XHelper.Avaloq.StringResource", typeof(StringResource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CredentialNotAssigned {
            get {
                return ResourceManager.GetString("CredentialNotAssigned", resourceCulture);
            }
        }

        internal static string EnterMatrixChallenge {
            get {
                return ResourceManager.GetString("EnterMatrixChallenge", resourceCulture);
            }
        }

        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        internal static string LoginOK {
            get {
                return ResourceManager.GetString("LoginOK", resourceCulture);
            }
        }

        internal static string MatrixCard {
            get {
                return ResourceManager.GetString("MatrixCard", resourceCulture);
            }
        }

        internal static string TokenExpired {
            get {
                return ResourceManager.GetString("TokenExpired", resourceCulture);
            }
        }

        internal static string TokenRequired {
            get {
                return ResourceManager.GetString("TokenRequired", resourceCulture);
            }
        }

        internal static string Unspecified {
            get {
                return ResourceManager.GetString("Unspecified", resourceCulture);
            }
        }

        internal static string UserChoiceRequired {
            get {
                return ResourceManager.GetString("UserChoiceRequired", resourceCulture);
            }
        }

        internal static string UserIsInvalid {
            get {
                return ResourceManager.GetString("UserIsInvalid", resourceCulture);
            }
        }

        internal static string UserLocked {
            get {
                return ResourceManager.GetString("UserLocked", resourceCulture);
            }
        }

        internal static string UserNotFound {
            get {
                return ResourceManager.GetString("UserNotFound", resourceCulture);
            }
        }

        internal static string WrongPassword {
            get {
                return ResourceManager.GetString("WrongPassword", resourceCulture);
            }
        }

        internal static string WrongToken {
            get {
                return ResourceManager.GetString("WrongToken", resourceCulture);
            }
        }

        internal static string WrongTokenTryAgain {
            get {
                return ResourceManager.GetString("WrongTokenTryAgain", resourceCulture);
            }
        }
    }
}
