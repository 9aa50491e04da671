namespace ZalroRix.PaymentComponents.PCConfig
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.PaymentComponents.PCConfig.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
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

        public static string ActivateAuthenticator
        {
            get
            {
                return ResourceManager.GetString("ActivateAuthenticator", resourceCulture);
            }
        }

        public static string AdministratorCannotBeDeleted
        {
            get
            {
                return ResourceManager.GetString("AdministratorCannotBeDeleted", resourceCulture);
            }
        }

        public static string AuthenticationCodeNote
        {
            get
            {
                return ResourceManager.GetString("AuthenticationCodeNote", resourceCulture);
            }
        }

        public static string Cancel
        {
            get
            {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string CloudUserCannotBeDeleted
        {
            get
            {
                return ResourceManager.GetString("CloudUserCannotBeDeleted", resourceCulture);
            }
        }

        public static string Configure2FactorAuthentification
        {
            get
            {
                return ResourceManager.GetString("Configure2FactorAuthentification", resourceCulture);
            }
        }

        public static string DataRootConfigDescription
        {
            get
            {
                return ResourceManager.GetString("DataRootConfigDescription", resourceCulture);
            }
        }

        public static string DataRootConfigLabel
        {
            get
            {
                return ResourceManager.GetString("DataRootConfigLabel", resourceCulture);
            }
        }

        public static string DeleteContract
        {
            get
            {
                return ResourceManager.GetString("DeleteContract", resourceCulture);
            }
        }

        public static string DeleteContractError
        {
            get
            {
                return ResourceManager.GetString("DeleteContractError", resourceCulture);
            }
        }

        public static string DlgContractAssistantStep1
        {
            get
            {
                return ResourceManager.GetString("DlgContractAssistantStep1", resourceCulture);
            }
        }

        public static string DlgContractAssistantStep2
        {
            get
            {
                return ResourceManager.GetString("DlgContractAssistantStep2", resourceCulture);
            }
        }

        public static string DlgContractAssistantStep3
        {
            get
            {
                return ResourceManager.GetString("DlgContractAssistantStep3", resourceCulture);
            }
        }

        public static string DoYouWantSaveCurrentUser
        {
            get
            {
                return ResourceManager.GetString("DoYouWantSaveCurrentUser", resourceCulture);
            }
        }

        public static string EditContract
        {
            get
            {
                return ResourceManager.GetString("EditContract", resourceCulture);
            }
        }

        public static string EditContractError
        {
            get
            {
                return ResourceManager.GetString("EditContractError", resourceCulture);
            }
        }

        public static string Error
        {
            get
            {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string FollowingFunctionsRequiresAuthenticationCode
        {
            get
            {
                return ResourceManager.GetString("FollowingFunctionsRequiresAuthenticationCode", resourceCulture);
            }
        }

        public static string FourEyesWarningCaption
        {
            get
            {
                return ResourceManager.GetString("FourEyesWarningCaption", resourceCulture);
            }
        }

        public static string FourEyesWarningMessage
        {
            get
            {
                return ResourceManager.GetString("FourEyesWarningMessage", resourceCulture);
            }
        }

        public static string ImportKeyPackFailed
        {
            get
            {
                return ResourceManager.GetString("ImportKeyPackFailed", resourceCulture);
            }
        }

        public static string Info
        {
            get
            {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }

        public static string KeyPack_Empty
        {
            get
            {
                return ResourceManager.GetString("KeyPack_Empty", resourceCulture);
            }
        }

        public static string KeyPack_Imported
        {
            get
            {
                return ResourceManager.GetString("KeyPack_Imported", resourceCulture);
            }
        }

        public static string KeyPackDeletionFailed
        {
            get
            {
                return ResourceManager.GetString("KeyPackDeletionFailed", resourceCulture);
            }
        }

        public static string LOGPATH
        {
            get
            {
                return ResourceManager.GetString("LOGPATH", resourceCulture);
            }
        }

        public static string LOGPATH_KEEP_NB_DAYS
        {
            get
            {
                return ResourceManager.GetString("LOGPATH_KEEP_NB_DAYS", resourceCulture);
            }
        }

        public static string LOGPATH_KEEP_NB_DAYS_DET
        {
            get
            {
                return ResourceManager.GetString("LOGPATH_KEEP_NB_DAYS_DET", resourceCulture);
            }
        }

        public static string LOGPATH_KEEP_NB_FILES
        {
            get
            {
                return ResourceManager.GetString("LOGPATH_KEEP_NB_FILES", resourceCulture);
            }
        }

        public static string LOGPATH_KEEP_NB_FILES_DET
        {
            get
            {
                return ResourceManager.GetString("LOGPATH_KEEP_NB_FILES_DET", resourceCulture);
            }
        }

        public static string MayAssignedAnotherMandator
        {
            get
            {
                return ResourceManager.GetString("MayAssignedAnotherMandator", resourceCulture);
            }
        }

        public static string NoContractConfiguration
        {
            get
            {
                return ResourceManager.GetString("NoContractConfiguration", resourceCulture);
            }
        }

        public static string OK
        {
            get
            {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        public static string OnlineUpdate
        {
            get
            {
                return ResourceManager.GetString("OnlineUpdate", resourceCulture);
            }
        }

        public static string OU_CheckRule
        {
            get
            {
                return ResourceManager.GetString("OU_CheckRule", resourceCulture);
            }
        }

        public static string OU_CheckRuleDescription
        {
            get
            {
                return ResourceManager.GetString("OU_CheckRuleDescription", resourceCulture);
            }
        }

        public static string OU_DisableUpdateService
        {
            get
            {
                return ResourceManager.GetString("OU_DisableUpdateService", resourceCulture);
            }
        }

        public static string OU_EachStartup
        {
            get
            {
                return ResourceManager.GetString("OU_EachStartup", resourceCulture);
            }
        }

        public static string OU_OnlyNews
        {
            get
            {
                return ResourceManager.GetString("OU_OnlyNews", resourceCulture);
            }
        }

        public static string PackFailed
        {
            get
            {
                return ResourceManager.GetString("PackFailed", resourceCulture);
            }
        }

        public static string PayNetActivationFailed
        {
            get
            {
                return ResourceManager.GetString("PayNetActivationFailed", resourceCulture);
            }
        }

        public static string PayNetDeactivationFailed
        {
            get
            {
                return ResourceManager.GetString("PayNetDeactivationFailed", resourceCulture);
            }
        }

        public static string PayNetHinweisWeitereEinstellungen
        {
            get
            {
                return ResourceManager.GetString("PayNetHinweisWeitereEinstellungen", resourceCulture);
            }
        }

        public static string PayNetStatus_Aktiv
        {
            get
            {
                return ResourceManager.GetString("PayNetStatus_Aktiv", resourceCulture);
            }
        }

        public static string PayNetStatus_Inaktiv
        {
            get
            {
                return ResourceManager.GetString("PayNetStatus_Inaktiv", resourceCulture);
            }
        }

        public static string PrintInitializationLetter
        {
            get
            {
                return ResourceManager.GetString("PrintInitializationLetter", resourceCulture);
            }
        }

        public static string RejectContract
        {
            get
            {
                return ResourceManager.GetString("RejectContract", resourceCulture);
            }
        }

        public static string ResetInitializationKey
        {
            get
            {
                return ResourceManager.GetString("ResetInitializationKey", resourceCulture);
            }
        }

        public static string SaveChanges
        {
            get
            {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }

        public static string SaveChangesBeforeCancel
        {
            get
            {
                return ResourceManager.GetString("SaveChangesBeforeCancel", resourceCulture);
            }
        }

        public static string SaveContract
        {
            get
            {
                return ResourceManager.GetString("SaveContract", resourceCulture);
            }
        }

        public static string ShowInitializationQRCodeOnScreen
        {
            get
            {
                return ResourceManager.GetString("ShowInitializationQRCodeOnScreen", resourceCulture);
            }
        }

        public static string ShowQRCode
        {
            get
            {
                return ResourceManager.GetString("ShowQRCode", resourceCulture);
            }
        }

        public static string String1
        {
            get
            {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        public static string String10
        {
            get
            {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }

        public static string String100
        {
            get
            {
                return ResourceManager.GetString("String100", resourceCulture);
            }
        }

        public static string String101
        {
            get
            {
                return ResourceManager.GetString("String101", resourceCulture);
            }
        }

        public static string String102
        {
            get
            {
                return ResourceManager.GetString("String102", resourceCulture);
            }
        }

        public static string String103
        {
            get
            {
                return ResourceManager.GetString("String103", resourceCulture);
            }
        }

        public static string String104
        {
            get
            {
                return ResourceManager.GetString("String104", resourceCulture);
            }
        }

        public static string String105
        {
            get
            {
                return ResourceManager.GetString("String105", resourceCulture);
            }
        }

        public static string String106
        {
            get
            {
                return ResourceManager.GetString("String106", resourceCulture);
            }
        }

        public static string String107
        {
            get
            {
                return ResourceManager.GetString("String107", resourceCulture);
            }
        }

        public static string String108
        {
            get
            {
                return ResourceManager.GetString("String108", resourceCulture);
            }
        }

        public static string String109
        {
            get
            {
                return ResourceManager.GetString("String109", resourceCulture);
            }
        }

        public static string String11
        {
            get
            {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }

        public static string String112
        {
            get
            {
                return ResourceManager.GetString("String112", resourceCulture);
            }
        }

        public static string String113
        {
            get
            {
                return ResourceManager.GetString("String113", resourceCulture);
            }
        }

        public static string String114
        {
            get
            {
                return ResourceManager.GetString("String114", resourceCulture);
            }
        }

        public static string String115
        {
            get
            {
                return ResourceManager.GetString("String115", resourceCulture);
            }
        }

        public static string String116
        {
            get
            {
                return ResourceManager.GetString("String116", resourceCulture);
            }
        }

        public static string String117
        {
            get
            {
                return ResourceManager.GetString("String117", resourceCulture);
            }
        }

        public static string String118
        {
            get
            {
                return ResourceManager.GetString("String118", resourceCulture);
            }
        }

        public static string String119
        {
            get
            {
                return ResourceManager.GetString("String119", resourceCulture);
            }
        }

        public static string String12
        {
            get
            {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }

        public static string String120
        {
            get
            {
                return ResourceManager.GetString("String120", resourceCulture);
            }
        }

        public static string String121
        {
            get
            {
                return ResourceManager.GetString("String121", resourceCulture);
            }
        }

        public static string String122
        {
            get
            {
                return ResourceManager.GetString("String122", resourceCulture);
            }
        }

        public static string String13
        {
            get
            {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }

        public static string String14
        {
            get
            {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }

        public static string String15
        {
            get
            {
                return ResourceManager.GetString("String15", resourceCulture);
            }
        }

        public static string String16
        {
            get
            {
                return ResourceManager.GetString("String16", resourceCulture);
            }
        }

        public static string String17
        {
            get
            {
                return ResourceManager.GetString("String17", resourceCulture);
            }
        }

        public static string String18
        {
            get
            {
                return ResourceManager.GetString("String18", resourceCulture);
            }
        }

        public static string String19
        {
            get
            {
                return ResourceManager.GetString("String19", resourceCulture);
            }
        }

        public static string String2
        {
            get
            {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }

        public static string String20
        {
            get
            {
                return ResourceManager.GetString("String20", resourceCulture);
            }
        }

        public static string String21
        {
            get
            {
                return ResourceManager.GetString("String21", resourceCulture);
            }
        }

        public static string String22
        {
            get
            {
                return ResourceManager.GetString("String22", resourceCulture);
            }
        }

        public static string String23
        {
            get
            {
                return ResourceManager.GetString("String23", resourceCulture);
            }
        }

        public static string String24
        {
            get
            {
                return ResourceManager.GetString("String24", resourceCulture);
            }
        }

        public static string String25
        {
            get
            {
                return ResourceManager.GetString("String25", resourceCulture);
            }
        }

        public static string String26
        {
            get
            {
                return ResourceManager.GetString("String26", resourceCulture);
            }
        }

        public static string String27
        {
            get
            {
                return ResourceManager.GetString("String27", resourceCulture);
            }
        }

        public static string String28
        {
            get
            {
                return ResourceManager.GetString("String28", resourceCulture);
            }
        }

        public static string String29
        {
            get
            {
                return ResourceManager.GetString("String29", resourceCulture);
            }
        }

        public static string String3
        {
            get
            {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        public static string String30
        {
            get
            {
                return ResourceManager.GetString("String30", resourceCulture);
            }
        }

        public static string String31
        {
            get
            {
                return ResourceManager.GetString("String31", resourceCulture);
            }
        }

        public static string String32
        {
            get
            {
                return ResourceManager.GetString("String32", resourceCulture);
            }
        }

        public static string String33
        {
            get
            {
                return ResourceManager.GetString("String33", resourceCulture);
            }
        }

        public static string String34
        {
            get
            {
                return ResourceManager.GetString("String34", resourceCulture);
            }
        }

        public static string String36
        {
            get
            {
                return ResourceManager.GetString("String36", resourceCulture);
            }
        }

        public static string String37
        {
            get
            {
                return ResourceManager.GetString("String37", resourceCulture);
            }
        }

        public static string String38
        {
            get
            {
                return ResourceManager.GetString("String38", resourceCulture);
            }
        }

        public static string String39
        {
            get
            {
                return ResourceManager.GetString("String39", resourceCulture);
            }
        }

        public static string String4
        {
            get
            {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }

        public static string String40
        {
            get
            {
                return ResourceManager.GetString("String40", resourceCulture);
            }
        }

        public static string String41
        {
            get
            {
                return ResourceManager.GetString("String41", resourceCulture);
            }
        }

        public static string String42
        {
            get
            {
                return ResourceManager.GetString("String42", resourceCulture);
            }
        }

        public static string String43
        {
            get
            {
                return ResourceManager.GetString("String43", resourceCulture);
            }
        }

        public static string String44
        {
            get
            {
                return ResourceManager.GetString("String44", resourceCulture);
            }
        }

        public static string String45
        {
            get
            {
                return ResourceManager.GetString("String45", resourceCulture);
            }
        }

        public static string String46
        {
            get
            {
                return ResourceManager.GetString("String46", resourceCulture);
            }
        }

        public static string String47
        {
            get
            {
                return ResourceManager.GetString("String47", resourceCulture);
            }
        }

        public static string String48
        {
            get
            {
                return ResourceManager.GetString("String48", resourceCulture);
            }
        }

        public static string String49
        {
            get
            {
                return ResourceManager.GetString("String49", resourceCulture);
            }
        }

        public static string String5
        {
            get
            {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }

        public static string String50
        {
            get
            {
                return ResourceManager.GetString("String50", resourceCulture);
            }
        }

        public static string String51
        {
            get
            {
                return ResourceManager.GetString("String51", resourceCulture);
            }
        }

        public static string String52
        {
            get
            {
                return ResourceManager.GetString("String52", resourceCulture);
            }
        }

        public static string String53
        {
            get
            {
                return ResourceManager.GetString("String53", resourceCulture);
            }
        }

        public static string String54
        {
            get
            {
                return ResourceManager.GetString("String54", resourceCulture);
            }
        }

        public static string String55
        {
            get
            {
                return ResourceManager.GetString("String55", resourceCulture);
            }
        }

        public static string String56
        {
            get
            {
                return ResourceManager.GetString("String56", resourceCulture);
            }
        }

        public static string String57
        {
            get
            {
                return ResourceManager.GetString("String57", resourceCulture);
            }
        }

        public static string String58
        {
            get
            {
                return ResourceManager.GetString("String58", resourceCulture);
            }
        }

        public static string String59
        {
            get
            {
                return ResourceManager.GetString("String59", resourceCulture);
            }
        }

        public static string String6
        {
            get
            {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }

        public static string String60
        {
            get
            {
                return ResourceManager.GetString("String60", resourceCulture);
            }
        }

        public static string String61
        {
            get
            {
                return ResourceManager.GetString("String61", resourceCulture);
            }
        }

        public static string String63
        {
            get
            {
                return ResourceManager.GetString("String63", resourceCulture);
            }
        }

        public static string String64
        {
            get
            {
                return ResourceManager.GetString("String64", resourceCulture);
            }
        }

        public static string String65
        {
            get
            {
                return ResourceManager.GetString("String65", resourceCulture);
            }
        }

        public static string String66
        {
            get
            {
                return ResourceManager.GetString("String66", resourceCulture);
            }
        }

        public static string String67
        {
            get
            {
                return ResourceManager.GetString("String67", resourceCulture);
            }
        }

        public static string String68
        {
            get
            {
                return ResourceManager.GetString("String68", resourceCulture);
            }
        }

        public static string String69
        {
            get
            {
                return ResourceManager.GetString("String69", resourceCulture);
            }
        }

        public static string String7
        {
            get
            {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }

        public static string String70
        {
            get
            {
                return ResourceManager.GetString("String70", resourceCulture);
            }
        }

        public static string String71
        {
            get
            {
                return ResourceManager.GetString("String71", resourceCulture);
            }
        }

        public static string String72
        {
            get
            {
                return ResourceManager.GetString("String72", resourceCulture);
            }
        }

        public static string String73
        {
            get
            {
                return ResourceManager.GetString("String73", resourceCulture);
            }
        }

        public static string String74
        {
            get
            {
                return ResourceManager.GetString("String74", resourceCulture);
            }
        }

        public static string String75
        {
            get
            {
                return ResourceManager.GetString("String75", resourceCulture);
            }
        }

        public static string String76
        {
            get
            {
                return ResourceManager.GetString("String76", resourceCulture);
            }
        }

        public static string String77
        {
            get
            {
                return ResourceManager.GetString("String77", resourceCulture);
            }
        }

        public static string String78
        {
            get
            {
                return ResourceManager.GetString("String78", resourceCulture);
            }
        }

        public static string String79
        {
            get
            {
                return ResourceManager.GetString("String79", resourceCulture);
            }
        }

        public static string String8
        {
            get
            {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }

        public static string String80
        {
            get
            {
                return ResourceManager.GetString("String80", resourceCulture);
            }
        }

        public static string String81
        {
            get
            {
                return ResourceManager.GetString("String81", resourceCulture);
            }
        }

        public static string String82
        {
            get
            {
                return ResourceManager.GetString("String82", resourceCulture);
            }
        }

        public static string String83
        {
            get
            {
                return ResourceManager.GetString("String83", resourceCulture);
            }
        }

        public static string String84
        {
            get
            {
                return ResourceManager.GetString("String84", resourceCulture);
            }
        }

        public static string String85
        {
            get
            {
                return ResourceManager.GetString("String85", resourceCulture);
            }
        }

        public static string String86
        {
            get
            {
                return ResourceManager.GetString("String86", resourceCulture);
            }
        }

        public static string String87
        {
            get
            {
                return ResourceManager.GetString("String87", resourceCulture);
            }
        }

        public static string String88
        {
            get
            {
                return ResourceManager.GetString("String88", resourceCulture);
            }
        }

        public static string String89
        {
            get
            {
                return ResourceManager.GetString("String89", resourceCulture);
            }
        }

        public static string String9
        {
            get
            {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }

        public static string String90
        {
            get
            {
                return ResourceManager.GetString("String90", resourceCulture);
            }
        }

        public static string String91
        {
            get
            {
                return ResourceManager.GetString("String91", resourceCulture);
            }
        }

        public static string String92
        {
            get
            {
                return ResourceManager.GetString("String92", resourceCulture);
            }
        }

        public static string String93
        {
            get
            {
                return ResourceManager.GetString("String93", resourceCulture);
            }
        }

        public static string String94
        {
            get
            {
                return ResourceManager.GetString("String94", resourceCulture);
            }
        }

        public static string String95
        {
            get
            {
                return ResourceManager.GetString("String95", resourceCulture);
            }
        }

        public static string String96
        {
            get
            {
                return ResourceManager.GetString("String96", resourceCulture);
            }
        }

        public static string String97
        {
            get
            {
                return ResourceManager.GetString("String97", resourceCulture);
            }
        }

        public static string String98
        {
            get
            {
                return ResourceManager.GetString("String98", resourceCulture);
            }
        }

        public static string String99
        {
            get
            {
                return ResourceManager.GetString("String99", resourceCulture);
            }
        }

        public static string TitleAccountMandator
        {
            get
            {
                return ResourceManager.GetString("TitleAccountMandator", resourceCulture);
            }
        }

        public static string TwoFactorAuthentification
        {
            get
            {
                return ResourceManager.GetString("TwoFactorAuthentification", resourceCulture);
            }
        }

        public static string TwoFactorAuthentificationDescription
        {
            get
            {
                return ResourceManager.GetString("TwoFactorAuthentificationDescription", resourceCulture);
            }
        }

        public static string WizardComplete
        {
            get
            {
                return ResourceManager.GetString("WizardComplete", resourceCulture);
            }
        }

        public static string WizardNext
        {
            get
            {
                return ResourceManager.GetString("WizardNext", resourceCulture);
            }
        }
    }
}
