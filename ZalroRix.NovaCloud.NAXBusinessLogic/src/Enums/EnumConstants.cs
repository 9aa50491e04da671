/*
 * Defines the enums shared by the cloud registration, service registration and synchronisation
 * code. They cover the change kinds found when a local record is compared with its remote copy,
 * merge decisions, registration and synchronisation error codes, registration types, status
 * levels, sync options and the synchronisation wizard's steps. Members without an explicit value
 * are numbered from 0 in declaration order, so inserting a member shifts the value of every later
 * member. Alias members are set equal to an earlier member and share its value, so a comparison or
 * switch treats them as that member, and Enum.ToString may print either name.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Enums
{
    /// <summary>
    /// Comparison result for one record. Unknow is 0, AddedLocalDB is 1 and so on up to NoChange,
    /// which is 13.
    /// </summary>
    public enum ChangeTypes
    {
        Unknow,
        AddedLocalDB,
        AddedOrModifiedLocalDB,
        ModifiedLocalDB,
        DeletedLocalDB,
        AddedRemoteDB,
        AddedOrModifiedRemoteDB,
        ModifiedRemoteDB,
        DeletedRemoteDB,
        Conflict,
        ConflictDeletedInLocalDB,
        ConflictDeletedInRemoteDB,
        DeletedInLocalAndRemoteDB,
        NoChange,

        // The names the upload and download services use.
        New = AddedLocalDB,
        /// <summary>
        /// New and NewCreatedLocalDB both have the value of AddedLocalDB (1), and Modified has the
        /// value of ModifiedLocalDB (3).
        /// </summary>
        NewCreatedLocalDB = AddedLocalDB,
        Modified = ModifiedLocalDB,
        Unchanged = NoChange,
        Identical = NoChange,
        /// <summary>
        /// Unchanged, Identical, EqualConflict, ForcedSync and ForceConflict all have the value of
        /// NoChange (13), so code cannot tell them apart. Two of them as case labels in one switch
        /// are a duplicate case and do not compile.
        /// </summary>
        EqualConflict = NoChange,
        ForcedSync = NoChange,
        ForceConflict = NoChange,
        /// <summary>
        /// This alias has the value of Conflict (9).
        /// </summary>
        ModifiedWithNoNovaPayLinkInTheTransactionDetails = Conflict
    }

    /// <summary>
    /// InitialRegistration is 0, Recovery is 1 and Deregistration is 2; each wizard name is an
    /// alias of one of them.
    /// </summary>
    public enum CloudRegistrationTypes
    {
        InitialRegistration,
        Recovery,
        Deregistration,

        // The names the registration wizard (NAXGUI) uses.
        New = InitialRegistration,
        Update = Recovery,
        Deregister = Deregistration
    }


    /// <summary>
    /// The values are set explicitly, so reordering the members keeps them. Unset, like
    /// default(MergeOperations), is Unknown (0).
    /// </summary>
    public enum MergeOperations
    {
        Unknown = 0,
        Ignore = 1,
        KeepLocalDB = 2,
        TakeFromRemoteDB = 3,
        TakeFromLocalDB = 4,
        KeepRemoteDB = 5,

        Unset = Unknown
    }

    /// <summary>
    /// Ok is 0, so default(RegistrationErrorCodes) is Ok. Each wizard name shares a value with one
    /// base code; for example PasswordDoesNotMatch and PasswordAndRepeatNotMatch are both
    /// PasswordMismatch (5).
    /// </summary>
    public enum RegistrationErrorCodes
    {
        Ok,
        EmptyPayMakerMandatorName,
        EmptyNovaUserName,
        NovaUserNameMustBeAnEmail,
        EmptyNovaMandatorName,
        PasswordMismatch,
        EmptyPassword,
        PasswordTooSimple,
        RegistrationFailed,
        DeregistrationFailed,
        NoServiceRegistrationFound,
        AllYourMandatorsAreRegistered,
        YouAreNotAuthorized,
        InvalidCredentials,
        ContainsUnsynchronizedData,
        CantFindRegistration,
        DuplicatedMandatorDescription,
        UserHasNoAdministrationRights,
        CloudRegistrationAlreadyExists,
        RegistrationTokenNotFound,
        ServiceRegistrationAlreadyExists,
        LicenseNotFound,
        MandatorNotFoundInNova,
        UnknownEmail,
        WrongLicenseKey,
        WrongRegistrationToken,
        RecoveryCloudRegistrationFailed,
        RecoveryServiceRegistrationsFailed,
        RegistrationInfoFailed,
        RequestRegistrationCodeFailed,
        InvalidPamakerId,
        InvalidRegistrationCode,
        InvalidRegistrationName,
        NoWebShopEmailAddress,
        UnknownError,

        // The names the wizards (NAXGUI) use.
        None = Ok,
        NoError = Ok,
        Success = Ok,
        NoPayMakerMandatorSelected = EmptyPayMakerMandatorName,
        NoNovaUsernameEntered = EmptyNovaUserName,
        WrongFormatOfNovaUsername = NovaUserNameMustBeAnEmail,
        NoNovaMandatorEntered = EmptyNovaMandatorName,
        PasswordDoesNotMatch = PasswordMismatch,
        PasswordAndRepeatNotMatch = PasswordMismatch,
        PasswordRetypeRequired = EmptyPassword,
        NoPasswordOrRepeatEntered = EmptyPassword,
        PasswordNotSecure = PasswordTooSimple,
        PasswordNotStrongEnough = PasswordTooSimple,
        NoServiceRegistrationsFound = NoServiceRegistrationFound,
        NoPayMakerMandatorsFound = AllYourMandatorsAreRegistered,
        NotNovaUser = YouAreNotAuthorized,
        RecoverRegistrationFailed = RecoveryCloudRegistrationFailed,
        RecoverAllFailed = RecoveryServiceRegistrationsFailed,
        RetreivingRegistrationInformationFailed = RegistrationInfoFailed,
        RegistrationIdMissing = InvalidPamakerId,
        RegistrationCodeMissing = InvalidRegistrationCode,
        InstallationNameRequired = InvalidRegistrationName,
        EmailAddressNotAvailable = NoWebShopEmailAddress
    }

    /// <summary>
    /// None, Register and Registration all equal InitialRegistration (0), so an unset value reads
    /// as an initial registration.
    /// </summary>
    public enum RegistrationTypes
    {
        InitialRegistration,
        Recovery,
        Deregistration,

        // The names the service registration (NAXBusinessLogic, NAXGUI) uses.
        None = InitialRegistration,
        Register = InitialRegistration,
        Registration = InitialRegistration,
        RecoverAll = Recovery,
        Deregister = Deregistration
    }

    /// <summary>
    /// Three levels: Ok is 0, Warning is 1 and Alert is 2.
    /// </summary>
    public enum States
    {
        Ok,
        Warning,
        Alert
    }

    /// <summary>
    /// ChangesOnly is fixed at 0 and the rest follow: RemoteAllDataLocalChangesOnly is 1,
    /// RemoteChangesOnlyLocalAllData is 2 and All is 3. Default equals ChangesOnly.
    /// </summary>
    public enum SynchronizationOptions
    {
        ChangesOnly = 0,
        RemoteAllDataLocalChangesOnly,
        RemoteChangesOnlyLocalAllData,
        All,

        // The names the synchronisation wizard (NAXGUI) uses.
        Default = ChangesOnly,
        RemoteChangesOnlyLocalChangesOnly = ChangesOnly,
        RemoteAllDataLocalAllData = All
    }

    /// <summary>
    /// Ok is 0. Users, user permissions, accounts, account transactions, payments and customers
    /// each get four failure codes, one each for download, load, save and upload.
    /// SYNCHRONIZATION_FAILED equals UnknownError.
    /// </summary>
    public enum SynchronizationServiceErrorCodes
    {
        Ok,
        DownloadStatisticsFailed,
        DownloadNaxStatisticsFailed,
        CleanupSyncMetaDataFailed,
        DownloadNovaUsersFailed,
        LoadModifiedNovaUsersFailed,
        SaveDownloadedNovaUsersFailed,
        UploadModifiedNovaUsersFailed,
        DownloadNovaUserPermissionsFailed,
        LoadModifiedNovaUserPermissionsFailed,
        SaveDownloadedNovaUserPermissionsFailed,
        UploadModifiedNovaUserPermissionsFailed,
        DownloadAccountsFailed,
        LoadModifiedAccountsFailed,
        SaveDownloadedAccountsFailed,
        UploadModifiedAccountsFailed,
        DownloadAccountTransactionsFailed,
        LoadModifiedAccountTransactionsFailed,
        SaveDownloadedAccountTransactionsFailed,
        UploadModifiedAccountTransactionsFailed,
        DownloadPaymentsFailed,
        LoadModifiedPaymentsFailed,
        SaveDownloadedPaymentsFailed,
        UploadModifiedPaymentsFailed,
        DownloadCustomersFailed,
        LoadModifiedCustomersFailed,
        SaveDownloadedCustomersFailed,
        UploadModifiedCustomersFailed,
        JetProviderNotInstalledError,
        UnknownError,

        // The names the synchronisation wizard (NAXGUI) uses.
        Success = Ok,
        NovaJetProviderNotInstalled = JetProviderNotInstalledError,
        ACCESS_JET_PROVIDER_NOT_INSTALLED = JetProviderNotInstalledError,
        SYNCHRONIZATION_FAILED = UnknownError
    }

    /// <summary>
    /// The order is part of the contract. The Next extension advances by adding one to the value,
    /// so Welcome (0) is followed by DownloadModifiedObjects (1), and any member inserted here
    /// becomes a step of the wizard.
    /// </summary>
    public enum SynchronizationServiceWizardSteps
    {
        Welcome,
        DownloadModifiedObjects,
        MergeDownloadedNovaUsers,
        MergeDownloadedNovaUserPermissions,
        MergeDownloadedAccounts,
        MergeDownloadedAccountTransactions,
        MergeDownloadedPayments,
        MergeDownloadedCustomers,
        SaveMergedObjects,
        LoadModifiedObjects,
        MergeModifiedNovaUsers,
        MergeModifiedNovaUserPermissions,
        MergeModifiedAccounts,
        MergeModifiedAccountTransactions,
        MergeModifiedPayments,
        MergeModifiedCustomers,
        UploadModifiedObjects,
        Finish,
        Error
    }
}
