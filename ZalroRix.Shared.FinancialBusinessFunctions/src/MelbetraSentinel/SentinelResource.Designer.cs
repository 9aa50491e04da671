namespace ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SentinelResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SentinelResource()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel.SentinelResource", typeof(SentinelResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ConnectSentinel
        {
            get
            {
                return ResourceManager.GetString("ConnectSentinel", resourceCulture);
            }
        }

        internal static string ErrorPasswordEmptyCaption
        {
            get
            {
                return ResourceManager.GetString("ErrorPasswordEmptyCaption", resourceCulture);
            }
        }

        internal static string ErrorPasswordEmptyText
        {
            get
            {
                return ResourceManager.GetString("ErrorPasswordEmptyText", resourceCulture);
            }
        }

        internal static string FoundSentinel
        {
            get
            {
                return ResourceManager.GetString("FoundSentinel", resourceCulture);
            }
        }

        internal static string SearchSentinel
        {
            get
            {
                return ResourceManager.GetString("SearchSentinel", resourceCulture);
            }
        }

        internal static string SentinelReady
        {
            get
            {
                return ResourceManager.GetString("SentinelReady", resourceCulture);
            }
        }

        internal static string StartSentinel
        {
            get
            {
                return ResourceManager.GetString("StartSentinel", resourceCulture);
            }
        }

        internal static string VerifySentinel
        {
            get
            {
                return ResourceManager.GetString("VerifySentinel", resourceCulture);
            }
        }

        internal static string VerifySentinelOk
        {
            get
            {
                return ResourceManager.GetString("VerifySentinelOk", resourceCulture);
            }
        }

        internal static string WaitUntilReady
        {
            get
            {
                return ResourceManager.GetString("WaitUntilReady", resourceCulture);
            }
        }
    }
}
