using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// The first member of each of these enums is 0, so an unset field reads as undefined/Unknown.
	/// </summary>
	public enum UsedDatabase
	{
		undefined,
		SQLServer,
		VistaDB,
		SQLite,
		// The names the callers use: Local and Access mean the local database file.
		SqlServer = SQLServer, SqLite = SQLite, Sqlite = SQLite, Local = SQLite, Access = SQLite, MsSqlAndVistaDb = VistaDB,
		Csv = undefined,
	}

	public enum DocumentState
	{
		Unknown,
		New,
		Downloaded
	}

	public enum DbOpenMode
	{
		ReadOnly,
		ReadWrite,
		// The names the callers use (SQLiteFunctions and VistaDBFunctions know these two modes only).
		Read = ReadOnly, RO = ReadOnly, Readonly = ReadOnly, ReadOnlyLockFree = ReadOnly, ReadOnlyWithLocking = ReadOnly,
		ForReading = ReadOnly, ForReadOnly = ReadOnly, ForRead = ReadOnly, ExclusiveReadOnly = ReadOnly, NoToggle = ReadOnly,
		Choice = ReadOnly, RW = ReadWrite, Default = ReadWrite, DatabaseDefault = ReadWrite, Standard = ReadWrite,
		Normal = ReadWrite, ForWriting = ReadWrite, Write = ReadWrite, Update = ReadWrite, Modify = ReadWrite,
		ForUpdate = ReadWrite, Pessimistic = ReadWrite, Permanent = ReadWrite, Transient = ReadWrite,
		WriteLazySave = ReadWrite, ReadWriteNoLocking = ReadWrite, ReadWriteWithRetriesNoTransaction = ReadWrite,
		ReadWriteShared = ReadWrite, ReadWriteCreate = ReadWrite, Exclusive = ReadWrite, File = ReadWrite, None = ReadWrite,
		New = ReadWrite, Add = ReadWrite,
	}

	public enum KindOfDB
	{
		undefined,
		PmConfiguration,
		PmShared,
		PmMandator,
		PmWelletro,
		PmUserData,
		// The names the callers use, by the database their entities live in (DalDBManager opens PmUserData.sqlite
		// for the user data, PmShared.sqlite and PmWelletro.sqlite; the VistaDB migration knows the others).
		// PmUserData:
		UserData = PmUserData, Local = PmUserData, User = PmUserData, UserDataDB = PmUserData,
		AccessPerMandator = PmUserData, Configuration = PmUserData, SQLSERVER_UserData = PmUserData, UserDb = PmUserData,
		MasterDB = PmUserData, Productive = PmUserData, New = PmUserData, StoryCashDb = PmUserData, Data = PmUserData,
		DatabaseUser = PmUserData, USERDATA = PmUserData, Default = PmUserData, USER = PmUserData, Userdata = PmUserData,
		K_welleTroDb = PmUserData, ePlug4_4 = PmUserData, NewBankingDB = PmUserData, MSSql = PmUserData,
		ArchivEF = PmUserData, Ez = PmUserData, CLIENT_SERVER = PmUserData, Current = PmUserData, CCAccounting = PmUserData,
		Paliveo = PmUserData, TrackingKernel = PmUserData, ESR = PmUserData, DBUserData = PmUserData, eUC_EDOC = PmUserData,
		SQLite = PmUserData, MONO_USER_DB = PmUserData, IxsaTro = PmUserData, CCMaster = PmUserData,
		UserDatabase = PmUserData, MainDB = PmUserData, CurrentDb = PmUserData, CurrentXt = PmUserData, MsSql = PmUserData,
		Transaction = PmUserData, TheDB = PmUserData, TestData = PmUserData, UserDataDbConnection = PmUserData,
		Main = PmUserData, DbProgram = PmUserData, Oblero = PmUserData, ucDB = PmUserData, Personal = PmUserData,
		Userdatabase = PmUserData, CmBase = PmUserData, ConfigDB = PmUserData, MandatorUserDataDb = PmUserData,
		PC20Accounts = PmUserData, PaymentDatabase = PmUserData, READONLY = PmUserData, PaymentTransaction = PmUserData,
		Active = PmUserData, EBICS = PmUserData, Archive = PmUserData, DBLocal = PmUserData, PCUserData = PmUserData,
		AccessPerUser = PmUserData, Vault = PmUserData, Backup = PmUserData, Payport41 = PmUserData,
		HB = PmUserData, UserdataAccess = PmUserData, SHARED_USERDATA = PmUserData, PayMaker32 = PmUserData,
		PmUserDataDb = PmUserData,
		// PmShared:
		Shared = PmShared, shared = PmShared, System = PmShared, DalShared = PmShared, App = PmShared, Advert = PmShared,
		SharedDatabase = PmShared, PM_SHARED = PmShared, Mandator = PmShared, Global = PmShared, SystemData = PmShared,
		EBanking = PmShared, ListData = PmShared, BaseDb = PmShared,
		// PmWelletro:
		welleTro = PmWelletro, Welletro = PmWelletro, OLTP = PmWelletro, PmWelletroDb = PmWelletro, DccWelletro = PmWelletro,
		LSV = PmWelletro,
		// VistaDB migration:
		MandatorDb = PmMandator, MasterDb = PmConfiguration,
	}

	/// <summary>
	/// Unknown is -1 so that Bank starts at 0. The All* members are filter choices rather than
	/// account kinds.
	/// </summary>
	public enum DebitAccountType
	{
		Unknown = -1,
		Bank,
		Post,
		WIR,
		Cash,
		All,
		AllbutCash,
		AllbutCashWIR,
		AllbutCashPost,
		SwissOnly,
		// The names the callers use, by the member they mean (DalUserData's account filters: "None"
		// leaves out cash and WIR accounts, "Save" cash and postal accounts; ESR participant numbers
		// sit on postal accounts).
		Card = Bank, Account = WIR, ESR = Post, Postal7 = Post, Save = AllbutCashPost, None = AllbutCashWIR,
		Undefined = Unknown,
		// An account kept in euro, which no member above stands for:
		EuroAccount = 9,
		VL = EuroAccount,
		// The names the callers use for the account kinds (clearing 9000 is Post, 8391 WIR).
		BankAccount = Bank, InHouse = Bank, Standard = Bank, StandardAccount = Bank, CurrentAccount = Bank,
		CreditCard = Bank, CreditAccounting = Bank, BankOnly = Bank, LB = Bank, Dta = Bank, DTA = Bank, External = Bank,
		Current = Bank,
		PostAccount = Post, PostalCheck = Post, Postomat = Post, FormPost = Post, WinLiveAccount = Post,
		EsrHistorisch = Post, EsrAccount = Post, Esr = Post, EsrOnly = Post, BVR = Post, ES = Post, EES = Post,
		ESR_ESR_PLUS = Post, WirAccount = WIR, Wir = WIR, WIRWIR = WIR, Classic = WIR, FormPrint = WIR,
		WinCardAccount = WIR, DtaHistorisch = WIR, SBB = WIR, CASH = Cash, MiriLix = Cash, BookingAccountCcp = Cash,
		EnumInsurance = Cash, CashAndInvoicingWithQrIbanAndEsr = Cash, UNKNOWN = Unknown, Na = Unknown, Nothing = Unknown,
		NotSpecified = Unknown,
		// The names the callers use for the account filters:
		Legacy = All, Normal = AllbutCash, AllPaymentAccounts = AllbutCash, PaymentAccount = AllbutCash,
		SaldoAccount = AllbutCash, StandingOrder = AllbutCash, Abroad = AllbutCashWIR, FOREIGN = AllbutCashWIR,
		BankEsr = AllbutCashWIR, BankEsrPlus = AllbutCashWIR, AccountESRYellow = AllbutCashWIR,
		AccountESRRed = AllbutCashWIR, AccountESRIBAN = AllbutCashWIR, NoEsrOrSepa = AllbutCashPost,
		Other = AllbutCashPost, DOMESTIC = SwissOnly, Domestic = SwissOnly, Inland = SwissOnly,
		NoSepaNoInternational = SwissOnly, SepaOnly = EuroAccount,
		// Filters and kinds no member above stands for: all but cash and euro accounts, and the sight and deposit
		// accounts of DlgSelectInternalAccount.
		NoSepa = 10, Sight = 11, Deposit = 12, DepositAndOther = 13, SightAndOther = 14,
		// A Banca-Viva account: it shares its number with another account but stays apart (mandator import).
		BancaVivaAccount = 15,
	}

	public enum DriveType
	{
		Unknown,
		NoRootDirectory,
		RemoveableDisk,
		LocalDisk,
		NetworkDrive,
		CompactDisk,
		RamDisk
	}

	public enum Filestatus
	{
		undefined,
		Pendent,
		Downloaded,
		Error
	}

	public enum PrinterOutput
	{
		undefined,
		Printer,
		Preview,
		PDF,
		HTML,
		// The names the list panels use:
		Print = Printer, PrintToPrinter = Printer, T01_PRINTER = Printer, PrintToPreview = Preview, T02_PREVIEW = Preview,
		File = PDF, PdfFile = PDF, PrintToPDF = PDF, T03_PDF = PDF, Html = HTML, HtmlFile = HTML, PrintToHTML = HTML,
		T04_HTML = HTML,
	}

	public enum CategoryType
	{
		undefined,
		CategoryAssets,
		CategoryDepts,
		CategoryIncome,
		CategoryExpenditure,
		CategorySpecial,
		// The name VWCategory uses for a category without a type (a null column):
		NullObject = undefined,
	}

	/// <summary>
	/// Positions match the Win32 WH_* hook ids 0 to 14. Reordering these members changes the ids
	/// passed to the hook API.
	/// </summary>
	public enum HookType
	{
		WH_JOURNALRECORD,
		WH_JOURNALPLAYBACK,
		WH_KEYBOARD,
		WH_GETMESSAGE,
		WH_CALLWNDPROC,
		WH_CBT,
		WH_SYSMSGFILTER,
		WH_MOUSE,
		WH_HARDWARE,
		WH_DEBUG,
		WH_SHELL,
		WH_FOREGROUNDIDLE,
		WH_CALLWNDPROCRET,
		WH_KEYBOARD_LL,
		WH_MOUSE_LL
	}

	/// <summary>
	/// Positions match the Win32 HCBT_* codes 0 to 9 that a CBT hook receives.
	/// </summary>
	public enum CbtHookAction
	{
		HCBT_MOVESIZE,
		HCBT_MINMAX,
		HCBT_QS,
		HCBT_CREATEWND,
		HCBT_DESTROYWND,
		HCBT_ACTIVATE,
		HCBT_CLICKSKIPPED,
		HCBT_KEYSKIPPED,
		HCBT_SYSCOMMAND,
		HCBT_SETFOCUS
	}

	/// <summary>
	/// Mirrors HookType by position, so both enums must keep the same order.
	/// </summary>
	public enum InterceptorType
	{
		JOURNALRECORD,
		JOURNALPLAYBACK,
		KEYBOARD,
		GETMESSAGE,
		CALLWNDPROC,
		CBT,
		SYSMSGFILTER,
		MOUSE,
		HARDWARE,
		DEBUG,
		SHELL,
		FOREGROUNDIDLE,
		CALLWNDPROCRET,
		KEYBOARD_LL,
		MOUSE_LL
	}

	/// <summary>
	/// The values are explicit and have gaps. Existing numbers must never be reused or renumbered.
	/// </summary>
	public enum Feature
	{
		Interfaces = 1,

		ESRDownload = 3,

		GoOnline = 4,

		Household = 6,

		Salary = 7,

		CollectivlySigning = 8,

		IndividualDTAId = 9,

		ManualDTAUpload = 10,

		ListLabelDesigner = 12,
		ThemeEditor = 13,

		IntraDay = 14,

		InternetInterface = 15,

		DirectInterface = 16,

		MandatoryUserPassword = 19,
		MandatoryMandatorPassword = 20,

		EDocumentsBackupToFile = 21,
		Payments = 22,
		AccountStatementDownload = 23,
		MigratePM16Data = 24,

		ChangeProductCode = 25,
		EDocumentCenter = 26,
		YellowbillDownload = 27,

		PaynetDownload = 28,
		MigratePM14_15Data = 29,
		DoNotPrintLogo = 30,
		FinanceLink = 31,
		LSVPlus = 32,
		AXL = 33,
		YellowbillUpload = 34,
		VKanal = 35,
		ImportPaymentstudioData = 36,
		WinFIBUIntegrated = 37,

		ConcurrentUsers = 38,

		IOS_Scanner = 39,

		Upgrade = 40,

		// The names the callers use for these features.
		WinFibu = WinFIBUIntegrated, Winfibu = WinFIBUIntegrated, Fibu = WinFIBUIntegrated,
		FibuIntegration = WinFIBUIntegrated, FIBU_INTEGRATION = WinFIBUIntegrated, BookToFibu = WinFIBUIntegrated,
		FibuBookings = WinFIBUIntegrated, MandatorFibu = WinFIBUIntegrated, MigrateWinFibu = WinFIBUIntegrated,
		FibuPayoutExport = WinFIBUIntegrated, ESalaerAccounts = Salary, APS = Salary, Salair = Salary,
		PostfinanceSalary = Salary, SalaryFlag = Salary, PaymentListSalary = Salary,
		ENABLED_TEMPLATEDESIGNER = ListLabelDesigner, Esr = ESRDownload, ESR = ESRDownload, IsrSupport = ESRDownload,
		EsrRetrieval = ESRDownload, FtStatementAndEsr = ESRDownload, TwoTier = ConcurrentUsers,
		PasswordPolicy = MandatoryUserPassword, PasswordExpires = MandatoryUserPassword, Complex = MandatoryUserPassword,
		Aba = Payments, CreatwelleTros = Payments, PaymentStandingOrder = Payments, PaymentList = Payments,
		ExecuteQrPayment = Payments, CreateQrPayment = Payments, Accounts = AccountStatementDownload,
		ElectronicBookingStatements = AccountStatementDownload, TransactionDownload = AccountStatementDownload,
		AccountInformation = AccountStatementDownload, Overview = Household, Budget = Household, HouseHold = Household,
		PaymentStudio = ImportPaymentstudioData, PmV5Import = ImportPaymentstudioData, PmV6Import = ImportPaymentstudioData,
		MigrateWinPayPM14 = MigratePM14_15Data, MigrateLsvPlus = LSVPlus, DirectDebit = LSVPlus, Lsv008 = LSVPlus,
		EdocCenter = EDocumentCenter, EDocCenter = EDocumentCenter, EDocuments = EDocumentCenter,
		eDocuments = EDocumentCenter, eCampt054 = EDocumentCenter, Custody = EDocumentCenter,
		ExportImport = EDocumentsBackupToFile, UI_EBILL_FETCH = YellowbillDownload,
		UI_YELLOWBILLS_FETCH = YellowbillDownload, ESRList = YellowbillDownload, PM32ESR = YellowbillDownload,
		DTAList = PaynetDownload, UI_INTERFACE_INTERNET = InternetInterface, InternetBanking = InternetInterface,
		UI_INTERFACE_DIRECT = DirectInterface, DirectBanking = DirectInterface, Core_OnlineBanking = GoOnline,
		Dual_Control = CollectivlySigning, Visum = CollectivlySigning, VisumProcessing = CollectivlySigning,
		VisumVersion = CollectivlySigning, Prufregeln = CollectivlySigning, Scanner = IOS_Scanner,
		DTAUebermittlungAnpassen = ManualDTAUpload, RemoveChannelLogoOnPrint = DoNotPrintLogo,
		// Features the callers check that no member above means. Their licence numbers are in no file of this tree, so no licence enables them.
		Security_RememberPassword = 1001, CsvImport = 1002, ProductMigrationFibuOffice = 1003, DepriveClear = 1004,
		DepriveSigned = 1005, FeatureAccountOwner = 1006, FeatureAccountMultiCurrency = 1007,
		IntegratedTransactionsValnerel = 1008, Debitoren = 1009, CategoryAllocationRules = 1010, AddNewAccount = 1011,
		IxsaTro = 1012, UserAccess = 1013, AddDtaAccFields = 1014, EPAEMENT_CC = 1015, EPAEMENT_PC = 1016,
		WingmanMenu = 1017, PaynetMandator = 1018, InstalledWelleTroData = 1019, VisualProgramControl = 1020,
		DatafinConfigure = 1021, CTAZV100000 = 1022, EnableCamt = 1023, ExportFunction = 1024,
		FinancialBusinessSoftware = 1025, CreditManagementSoftware = 1026, ClearingNoConstriction = 1027,
		MULTIPLE_COST_CENTERS = 1028, InternalBPAY = 1029, WinFaktura = 1030,
		Feature4Eyes = CollectivlySigning,
	}

	public enum ValnerelBankConnectionType
	{
		All,
		OnlyDirect,
		OnlyInternet
	}

	public enum CreateBackupOnExit
	{
		DoNotCreateBackup,
		AutoCreateBackup,
		RemindUserToCreateBackup,
		// The names GlobalSettings uses: ZipCopy is the automatic backup, ZipIntern the default
		// that only reminds.
		ZipCopy = AutoCreateBackup,
		ZipIntern = RemindUserToCreateBackup,
		// The names MainForm and CommonApplicationProperties use:
		NoBackup = DoNotCreateBackup, OptDontCreateBackup = DoNotCreateBackup, OptCreateBackup = AutoCreateBackup,
		BackupAskOnExit = RemindUserToCreateBackup, OptAsk = RemindUserToCreateBackup,
	}

	public interface IPaymentComponent : IDisposable
	{
		event PaymentComponentSignalHandler PaymentComponentSignalHandler;

		object GetNavigateButton();

		Bitmap GetNavigateButtonImage();

		Bitmap GetNavigateButtonMouseOverImage();

		Bitmap GetNavigateButtonSelectedImage();

		UserControl GetNavigatePanel();

		UserControl GetViewPanel();

		void ReloadComponent();

		void PaintComponent();

		void Activate();

		bool ApplicationCloseSignal();

		int ProcessCommand(PaymentComponentCommandType cmd);

		ToolStrip GetToolStrip();

		void RemoveAllToolStrips(ToolStripPanel panel);

		ToolStripMenuItem GetMenuStripItem(int index);

		int GetMenuStripItemCount();

		void RestoreMenuItem(ToolStripItem item);

		StatusStrip GetStatusStrip();

		string GetCaption();

		string GetCaptionDescription();

		string GetMenuCaption();

		string GetNavigateButtonKey();

		string GetNavigateButtonToolTipText();
	}

	public interface ICancelableWorker
	{
		bool CancellationPending { get; }

		void CheckCancellationPending(string message = null);
	}

	public interface IConfigurationComponent
	{
		event PaymentComponentSignalHandler PaymentComponentSignalHandler;

		string GetComponentName();

		string GetTreeLeafText();

		Image GetTreeLeafIcon();

		Image GetNavigationImage();

		UserControl GetPropertiesPanel();

		ToolStrip GetToolStrip();

		void RemoveAllToolStrips(ToolStripPanel panel);

		void ReloadSettings();
	}

	public interface IServiceLocator
	{
		T Resolve<T>() where T : class;
	}

	public enum ComponentPermission
	{
		undefined,
		ConfigurationUser,
		ConfigurationContract,
		ConfigurationMandator,
		PaymentsView,
		PaymentsEdit,
		PaymentsTransfer,
		StatementsView,
		StatementsEdit,
		StatementsTransfer,
		PaymentsSign,
		HouseHoldView,
		EDocView,
		EDocTransfer,
		PaymentsInternal,
		SingleSignature,
		// Everything, which administrators hold (MandatorUserPermission.PermissionGranted):
		CompleteAccess = SingleSignature + 1,
		// The names the components use. The codes A007, M004, P006 ... carry the member's value.
		P004 = PaymentsView, M004 = PaymentsView, M005 = PaymentsEdit, P006 = PaymentsTransfer, A007 = StatementsView,
		A009 = StatementsTransfer, A012 = EDocView, A013 = EDocTransfer, H001 = HouseHoldView, ReadPayments = PaymentsView,
		Payments = PaymentsView, Transfers = PaymentsView, ArchiveView = PaymentsView, PAccView = PaymentsView,
		PaymentHistory = PaymentsView, PayBasicFunctionality = PaymentsView, View = PaymentsView,
		PaymentEdit = PaymentsEdit, EditPayment = PaymentsEdit, PaymentModify = PaymentsEdit, PAccModify = PaymentsEdit,
		MAINT_PAYMENTLIST = PaymentsEdit, PaymChIafwZahlungsstapel = PaymentsEdit,
		PaymentManagement_ChangeState = PaymentsEdit, PaymentRecord = PaymentsEdit, PaymentRecordChange = PaymentsEdit,
		PaymentTransfer = PaymentsTransfer, TransmitPayment = PaymentsTransfer, TransferCanTransfer = PaymentsTransfer,
		ExecutwelleTroList = PaymentsTransfer, MANUEL_WELLETRO = PaymentsTransfer, OnlineUpdate = PaymentsTransfer,
		EsrUploadCredit = PaymentsTransfer, EsrUploadDebitCredit = PaymentsTransfer, SepaUploadCredit = PaymentsTransfer,
		TransferFourEyes = PaymentsSign, VisaAllow = PaymentsSign, InternalPaymentEntry = PaymentsInternal,
		InternalTransfer = PaymentsInternal, Accounts = StatementsView, AccountStatements = StatementsView,
		ReadAccountDownloads = StatementsView, Balances = StatementsView, AvalAllAccounts = StatementsView,
		Edit = StatementsEdit, BookingsEdit = StatementsEdit, AccountsProtocolEdit = StatementsEdit,
		Transfer = StatementsTransfer, EsrDownload = StatementsTransfer, Export = StatementsTransfer,
		AvalESRActivities = StatementsTransfer, Budget = HouseHoldView, Category = HouseHoldView,
		PostingRules = HouseHoldView, COST_CENTER_VIEW_EXECUTE = HouseHoldView, EDocCenter = EDocView,
		OpenEdoccenter = EDocView, Download = EDocTransfer, ChangeContractssData = ConfigurationContract,
		CreateCreditContract = ConfigurationContract, BankAccountGuess = ConfigurationMandator,
	}

	public enum PayNetNumberStatus
	{
		Unknown,
		OK,
		LengthNot17,
		Empty
	}

	public enum WinFibuMWStArt
	{
		Null = -1,
		MWST_Keine,
		MWST_Vereinbart,
		MWST_Vereinnahmt
	}

	/// <summary>
	/// NotComparable is -2, which lies outside the usual sign range of -1, 0 and 1.
	/// </summary>
	public enum CompareResult
	{
		NotComparable = -2,
		Less = -1,
		Equal = 0,
		Greater = 1
	}

	/// <summary>
	/// The options are bit values, so combine them with | and test them with HasFlag or a mask.
	/// </summary>
	[Flags]
	public enum OnetimePasswordOptions
	{
		None = 0,
		ShowSecretOnInitialization = 1,
		Login = 2,
		SignPayment = 4,
		SubmitPaymentViaDirectContract = 8,
		// The names the callers use (the login check, signing and submitting payments):
		PortalLogIn = Login, NoUpdate = Login, TransactionSigning = SignPayment, VisaPaymentMod = SignPayment,
		SubmitPayment = SubmitPaymentViaDirectContract,
		// Set once the user has set up an authenticator app, which no option above stands for:
		AuthenticatorAppUsed = 16,
	}

	public enum TwoFactorAuthentificationState
	{
		Disabled,
		WaitingForInitialization,
		Enabled,
		// The names UserListPanel and DlgUser use:
		None = Disabled, NotConfigured = Disabled, Initialized = WaitingForInitialization, Confirmed = Enabled,
	}

	public delegate void AssemblyLoadProgressChangedHandler(string strText);

	/// <summary>
	/// Unknown is pinned at 255, so new formats can be added before it without moving it.
	/// </summary>
	public enum PaymentFormat
	{
		DTA,
		EZAG,
		SEPA,
		Unknown = 255,
		// The names the callers use: PostFinance gets EZAG (the EZG session; TransferPendingPaymentsManager builds the
		// EZAG stream for Sepa), the other banks DTA, and the ISO 20022 pain.001 files are SEPA.
		Dta = DTA, Briritor = DTA, PostFinance = EZAG, Esr = EZAG, ESR = EZAG, Sepa = EZAG, Pain001 = SEPA, Iso = SEPA,
		Bc = SEPA, None = Unknown, Undefined = Unknown,
	}

	internal enum EnumKomprimierungArt
	{
		ZIP,
		GZIP
	}

	/// <summary>
	/// These are bit values. SharedCost, OurCost and BeneficiaryCost are separate bits and are not
	/// enforced as exclusive here.
	/// </summary>
	[Flags]
	public enum PaymentFlag
	{
		Nothing = 0,
		Salaer = 1,
		Urgent = 2,
		Eigenhaendig = 4,
		OurCost = 8,
		SharedCost = 0x10,
		BeneficiaryCost = 0x20,
		UseInHousehold = 0x40,
		// The names the PayMaker32 imports of Payment and PaymentListItem use, by the bit they set
		// (SALAER marks a salary; CHG/OUR, CHG/BEN and SHA the charges; AddToImpact the budget).
		None = Nothing,
		Salary = Salaer, FeeAGB = Salaer, SalaryNotice = Salaer, AddVatTax = Salaer,
		SwiftFees = OurCost, ExpenseOur = OurCost, SepaUse = OurCost,
		CostOrderByRecipient = BeneficiaryCost, OurCommissionCurrency = BeneficiaryCost,
		CostOrderByDebitor = SharedCost, ExpenseBen = SharedCost,
		AddToImpact = UseInHousehold,
		// SALAER on a foreign payment: the amount is given in euro (advice of the currency).
		PaymentInEuro = 0x80,
		PreAdvice = PaymentInEuro,
		// The names the payment dialogs use, by the bit they set.
		Default = Nothing, FlagNone = Nothing, NoFlag = Nothing, NormalFlag = Nothing, StandardPayment = Nothing,
		Salair = Salaer, ESalerPayment = Salaer, ZAInland_Salaer = Salaer, UrgentPayment = Urgent, IZV_EXPRESS = Urgent,
		SDVA = Urgent, PU_Eigenhaendig = Eigenhaendig, ZAInland_Eigenhaendig = Eigenhaendig, BenDlvPerson = Eigenhaendig,
		SelfApproved = Eigenhaendig, CostPayedByUs = OurCost, AllChargesBorneByUs = OurCost, FeeDebit = OurCost,
		IZV_CHARGES = OurCost, FeeNoDispute = SharedCost, IZV_SHARED = SharedCost, DetractedNotAllowed = SharedCost,
		AllChargesBorneByBeneficiary = BeneficiaryCost, FeeBen = BeneficiaryCost, IZV_RECEIVER = BeneficiaryCost,
		UseInBalance = UseInHousehold, BalanceIsToBeUsed = UseInHousehold, BalanceRelevant = UseInHousehold,
		NotIncludeInBalance = UseInHousehold, MARK_AS_BOOKED = UseInHousehold, FlagSwissQrHousehold = UseInHousehold,
		// GiroPlus from a SEPA debit account (DlgBankAusland), which no bit above stands for:
		CreateAutomaticCrossAccountTransaction = 0x100,
	}

	public enum PaymentComponentCommandType
	{
		OCRReaderInput,
		ReloadDesigns,
		ShowNewContractDlg,
		// The names the callers use: F8 (CTRLP_PRESSED in the payment component) opens a new transfer.
		CTRLP_PRESSED = OCRReaderInput, CreateTransferScreen = OCRReaderInput,
		ReloadQueryAndAccountDesigns = ReloadDesigns, AddContract = ShowNewContractDlg,
	}

	public enum PaymentComponentSignalType
	{
		TransferStarted,
		TransferStopped,
		ContractAdded,
		ReloadMenuAndToolbar,
		RefreshPendent,
		RefreshArchive,
		// The names the components use for these signals.
		Busy = TransferStarted, Ready = TransferStopped, PaymentControlClicked = ReloadMenuAndToolbar,
		ControlClosed = ReloadMenuAndToolbar, ArchivListRefresh = RefreshArchive, PendentListRefresh = RefreshPendent,
		RefreshPayments = RefreshPendent, ReloadPaymentList = RefreshPendent,
		// Signals no member above stands for: reload the configuration, the payment templates, and the update file
		// transfers.
		ReloadDMConfigFieldEnumTemplateCommand = 6, ReloadPaymentTemplates = 7, DownloadUpdateFiles = 8,
		UploadUpdateFiles = 9,
	}

	public enum QRDialogTypes
	{
		CreatedWithDevice,
		CreatedManually,
		CreatedThroughWizard,
		Edit,
		// The names the QR dialogs use; SetCreationType's numbers 0, 1, 2 match the members' values.
		DEPT = CreatedWithDevice, InvoiceCreateNewFromArchive = CreatedWithDevice, LETTER = CreatedWithDevice,
		CODE_LINE_QRCODE = CreatedWithDevice, QRPayment = CreatedWithDevice, QRStandingOrder = CreatedWithDevice,
		BILL = CreatedManually, InvoiceCreateNew = CreatedManually, CREATE_NEW = CreatedManually, New = CreatedManually,
		BETRAGSFELDER = CreatedManually, StandingOrder = CreatedManually, DEPTANDORDER = CreatedThroughWizard,
		InvoiceCreateFromStandingOrder = CreatedThroughWizard, InvoiceEditGenerated = Edit, PARSE_EXISTING = Edit,
	}

	public delegate void PaymentComponentSignalHandler(PaymentComponentSignalType signal, object param);
}
