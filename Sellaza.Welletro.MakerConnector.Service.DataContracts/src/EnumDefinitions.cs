/*
 * Defines the enumerations the data contracts exchange, such as ObjectType in upload requests,
 * confirmations and statistics, ServiceType in registrations and permission uploads, and
 * DatabaseOperationType on UserDTO. Members marked EnumMember form the wire contract and are
 * written and read by name, not by number. The unmarked members are aliases that share a contract
 * member's value. Code can use them, but a value set through an alias goes out under the contract
 * member's name, and an alias name in an incoming message is not recognised.
 */
namespace Sellaza.Welletro.MakerConnector.Service.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Values 4 to 7 name groups of account kinds as single values, not as bits. Bank is 0, so Bank
    /// | Post gives 1, which is just Post. An unset AccountType is Bank, not Unknown, because
    /// Unknown is -1.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum AccountType
    {
        [EnumMember]
        Unknown = -1,

        [EnumMember]
        Bank = 0,
            
        [EnumMember]
        Post = 1,

        [EnumMember]
        WIR = 2,

        [EnumMember] 
        Cash = 3,

        [EnumMember]
        All = 4,

        [EnumMember] 
        AllbutCash = 5,

        [EnumMember] 
        AllbutCashWIR = 6,

        [EnumMember] 
        AllbutCashPost = 7
    }

    /// <summary>
    /// Unknown is 255 rather than 0, so an AddressType field that is never set holds Unstructured.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum AddressType
    {
        [EnumMember]
        Unstructured = 0,

        [EnumMember]
        Structured = 1,

        [EnumMember]
        International = 2,

        [EnumMember]
        Unknown = 255
    }

    /// <summary>
    /// Deleted is the zero value, so an Operation left unset, as on a new UserDTO, means Deleted.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum DatabaseOperationType
    {
        [EnumMember]
        Deleted = 0,
        
        [EnumMember]
        Added = 1,

        [EnumMember]
        Modified = 2,

        [EnumMember]
        AddOrModified = 3,

        // The names NovaCloud (NAXBusinessLogic) uses for these operations; aliases, not part of the data contract.
        Add = Added, AddedRemoteDB = Added, Create = Added,
        /// <summary>
        /// Because aliases share values, a switch can label each value only once: case Modify and
        /// case Update together do not compile. Enum.ToString on 2 may return any of the four
        /// names.
        /// </summary>
        Modify = Modified, ModifiedRemoteDB = Modified, Update = Modified,
        AddOrModify = AddOrModified, AddedOrModifiedRemoteDB = AddOrModified,
        /// <summary>
        /// None and NONE equal Deleted, so a value set through either is sent as Deleted.
        /// </summary>
        Delete = Deleted, Remove = Deleted, None = Deleted, NONE = Deleted,
    }

    /// <summary>
    /// Casting between ErrorCode and ReturnCode by number does not keep the meaning:
    /// (ReturnCode)ErrorCode.ServiceError is 1, which is CantFindRegistration.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum ErrorCode
    {
        [EnumMember]
        RequestParameterError = 0,
        
        [EnumMember]
        ServiceError = 1,
    }
    
    /// <summary>
    /// Unknown is 0, so an unset ObjectType reads as Unknown; each upload request class sets its
    /// own value through its constructor.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum ObjectType
    {
        [EnumMember]
        Unknown = 0,
        
        [EnumMember]
        User = 1,

        [EnumMember]
        Permission = 2,

        [EnumMember]
        Payment = 3,

        [EnumMember]
        Account = 4,

        [EnumMember]
        AccountTransaction = 5,

        [EnumMember]
        EDocument = 6,

        [EnumMember]
        Customer = 7,

        // The names NovaCloud (NAXBusinessLogic) uses for these object types; aliases, not part of the data contract.
        None = Unknown, NovaUser = User, NovaUserPermission = Permission, UserPermission = Permission, UserPermissions = Permission,
        /// <summary>
        /// File and FileLine both equal Payment (3), so once assigned they cannot be told apart
        /// from Payment.
        /// </summary>
        NovaPermission = Permission, PermissionDTO = Permission, PAYMENTS = Payment, File = Payment, FileLine = Payment,
        Transaction = AccountTransaction, AccountTransactions = AccountTransaction, NovaCustomer = Customer, AddressData = Customer
    }

    /// <summary>
    /// Bit flags sent as space-separated member names. A combination such as ReleaswelleTros |
    /// ModifyPayments (6144) is valid. A bit with no member, such as 32, fails to serialize.
    /// </summary>
    [Flags]
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum Permissions
    {
        /// <summary>
        /// None is 0 and is also the default. p.HasFlag(Permissions.None) is true for every p, so
        /// test for no rights with p == Permissions.None.
        /// </summary>
        [EnumMember]
        None = 0,

        [EnumMember]
        ViewAccountingReports = 1,

        [EnumMember]
        ReadOnlyAllAddresses = 2,

        [EnumMember]
        ModifyAllAddresses = 4,

        [EnumMember]
        ModifyOwnAddress = 8,

        [EnumMember]
        DeleteAllAddresses = 16,

        /// <summary>
        /// Bits 32, 64, 128 and 256 are unassigned, so AddressServiceAdmin is bit 9 (512).
        /// </summary>
        [EnumMember]
        AddressServiceAdmin = 512,

        [EnumMember]
        ViewAccountPaymentInfo = 1024,

        [EnumMember]
        ReleaswelleTros = 2048,

        [EnumMember]
        ModifyPayments = 4096,

        /// <summary>
        /// Bits 8192 through 262144 are unassigned. OR-ing every named bit together gives 531999,
        /// which fits in the int underlying type.
        /// </summary>
        [EnumMember]
        PaymentServiceAdmin = 524288
    }

    /// <summary>
    /// Success is 13, not 0. An unset ReturnCode reads as ContainsUnsynchronizedData, so a result
    /// must be assigned explicitly to report success.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum ReturnCode
    {
        [EnumMember]
        ContainsUnsynchronizedData = 0,

        [EnumMember]
        CantFindRegistration = 1,

        [EnumMember]
        Deleted = 2,

        [EnumMember]
        DuplicatedDatabaseKey = 3,

        [EnumMember]
        DuplicatedMandatorDescription = 4,

        [EnumMember]
        InvalidCredentials = 5,

        [EnumMember]
        UserHasNoAdministrationRights = 6,

        [EnumMember]
        Locked = 7,

        [EnumMember]
        CloudRegistrationAlreadyExists = 8,

        [EnumMember]
        TechnicalMandatorAlreadyExists = 9,

        [EnumMember]
        TechnicalUserAlreadyExists = 10,

        [EnumMember]
        RegistrationTokenNotFound = 11,

        [EnumMember]
        ServiceRegistrationAlreadyExists = 12,

        [EnumMember]
        Success = 13,

        [EnumMember]
        LicenseNotFound = 14,

        [EnumMember]
        MandatorNotFoundInNova = 15,

        [EnumMember]
        UnknownEmail = 16,

        [EnumMember]
        UnknownObjectType = 17,

        [EnumMember]
        UnknownUserFriendlyInstallationId = 18,

        [EnumMember]
        WrongLicenseKey = 19,

        [EnumMember]
        WrongRegistrationToken = 20,

        [EnumMember]
        WrongRequest = 21,

        [EnumMember]
        ActiveServiceRegistrations = 22,

        [EnumMember]
        NoServiceRegistrationFound = 23,

        [EnumMember]
        SynchPending = 24,

        [EnumMember]
        RequestParameterError = 25,

        [EnumMember]
        AuthorizationError = 26,

        [EnumMember]
        UnknownError = 27,

        /// <summary>
        /// Kept locally when the mandator, user, product information or licence key of a service registration is missing.
        /// </summary>
        [EnumMember]
        SERVER_NonExistingMandatorId = 28,

        [EnumMember]
        SERVER_ErrorAdminUserSyncDisabled = 29,

        // The names NovaCloud (NAXBusinessLogic, NAXGUI) uses for these codes; aliases, not part of the data contract.
        OK = Success, OKCommit = Success, RegistrationSucceeded = Success, NO_DATA_IN_INTERFACE = Success, NoData = Success,
        /// <summary>
        /// Many aliases fold into Success (13), including NoData and NO_DATA_IN_INTERFACE, so the
        /// value alone does not tell them apart.
        /// </summary>
        NoErrorDownloadLimitWarning = Success, WrongCredentials = InvalidCredentials, CantFindRegistrationForMandatorId = CantFindRegistration,
        DuplicateMandatorDescription = DuplicatedMandatorDescription, RegistrationExists = CloudRegistrationAlreadyExists,
        UserAlreadyRegistered = CloudRegistrationAlreadyExists, ActivationTokenNotFound = RegistrationTokenNotFound,
        InvalidActivationToken = WrongRegistrationToken, InsertRegistrationFailed = ServiceRegistrationAlreadyExists,
        MandatorNotFound = MandatorNotFoundInNova, RegistrationEmailNotFound = UnknownEmail, LicenseActivationFailed = WrongLicenseKey,
        CannotFindCanalJ = AuthorizationError, CouldNotActivateCanalJ = RequestParameterError, InvalidService = UnknownError, Fail = UnknownError,
    }

    /// <summary>
    /// None is 0 and the default, so a ServiceRegistrationRequestDTO or UploadPermissionsRequestDTO
    /// whose ServiceType is never set sends None.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum ServiceType
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Address = 1,

        [EnumMember]
        Payment = 2,

        [EnumMember]
        NAXLoyalty = 3,

        // The names NovaCloud (NAXBusinessLogic, NAXGUI) uses for these services; aliases, not part of the data contract.
        Undefined = None, NotSet = None, Insight = None,
        AddressService = Address, ADDRESS = Address, CCMAAddressService = Address,
        PaymentService = Payment, WEB = Payment, Nova = Payment, PayMaker = Payment, NaxMeta = Payment, PostFinanceCheckout = Payment,
        Nax = NAXLoyalty,
    }

    /// <summary>
    /// ModificationsMadeBetween is 0, so an unset option selects it rather than All.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum SynchronizationOptionCode
    {
        [EnumMember]
        ModificationsMadeBetween = 0,

        [EnumMember]
        All = 1,

        // The names NovaCloud (NAXBusinessLogic) uses: the regular sync asks for the changes of a period, the forced one for everything.
        Default = ModificationsMadeBetween, Normal = ModificationsMadeBetween, Regular = ModificationsMadeBetween,
        NoOptions = ModificationsMadeBetween, SimpleSync = ModificationsMadeBetween,
        synchronize = ModificationsMadeBetween,
        ALL = All, Force = All, ForceSync = All, ResyncObjects = All, DownloadUnconditionally = All, resynchronize = All,
    }

    /// <summary>
    /// IgnoredByUser is 0, so a state that is never set reads as ignored, not as Failed or
    /// Synchronized.
    /// </summary>
    [DataContract(Namespace = "Sellaza.Welletro.MakerConnector")]
    public enum SynchronizationState
    {
        [EnumMember]
        IgnoredByUser = 0,

        [EnumMember]
        Failed = 1,

        [EnumMember]
        Synchronized = 2,
    }
}
