namespace ZalroRix.NovaCloud.NAXGUI.Forms
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Reflection;

    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    internal class PaymentServiceSyncWizardResource
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PaymentServiceSyncWizardResource()
        {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("ZalroRix.NovaCloud.NAXGUI.Forms.PaymentServiceSyncWizardResource", typeof(PaymentServiceSyncWizardResource).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static string PaymentServiceSynchronizeTitle
        {
            get
            {
                return ResourceManager.GetString("PaymentServiceSynchronizeTitle", resourceCulture);
            }
        }

        internal static string SynchronizationFailedDetail
        {
            get
            {
                return ResourceManager.GetString("SynchronizationFailedDetail", resourceCulture);
            }
        }

        internal static string WelcomeDescription
        {
            get
            {
                return ResourceManager.GetString("WelcomeDescription", resourceCulture);
            }
        }

        internal static string WelcomeTitle
        {
            get
            {
                return ResourceManager.GetString("WelcomeTitle", resourceCulture);
            }
        }
    }
}
