CREATE TABLE [Account] (
  [AccountId] uniqueidentifier NOT NULL,
  [Number] nvarchar(35) NOT NULL,
  [PropNumber] nvarchar(35),
  [BC] nvarchar(5) NOT NULL,
  [Type] integer NOT NULL,
  [Description] nvarchar(50),
  [HolderAddr1] nvarchar(50) NOT NULL,
  [HolderAddr2] nvarchar(50),
  [HolderAddr3] nvarchar(50),
  [HolderAddr4] nvarchar(50),
  [Currency] nvarchar(3) NOT NULL,
  [Balance] float,
  [LastUpdate] datetime,
  [ESRInfo] nvarchar(14),
  [FibuAccountNo] nvarchar(10),
  [HashValue] nvarchar(64),
  [HolderName] nvarchar(70),
  [HolderStrtNm] nvarchar(70),
  [HolderBldgNb] nvarchar(16),
  [HolderPstCd] nvarchar(16),
  [HolderTwnNm] nvarchar(35),
  [HolderAdrLine1] nvarchar(70),
  [HolderAdrLine2] nvarchar(70),
  [HolderCtry] nvarchar(2),
  [HolderAddressType] integer NOT NULL,
  [QRIban] nvarchar(35),
  PRIMARY KEY ([AccountId])
);

CREATE TABLE [AccountParameter] (
  [Id] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier,
  [Checked] boolean NOT NULL,
  [IsTargetAccount] boolean NOT NULL,
  [CreditLimit] numeric,
  [InterestCredit] numeric,
  [InterestOverdraft] numeric,
  [UpperBasicAmount] numeric,
  [LowerBasicAmount] numeric,
  [SuggestedMovementAmount] numeric,
  PRIMARY KEY ([Id])
);

CREATE TABLE [AccountPerMandator] (
  [AccountPerMandatorId] uniqueidentifier NOT NULL,
  [MandatorId] integer NOT NULL,
  [AccountId] uniqueidentifier,
  [Active] boolean NOT NULL,
  PRIMARY KEY ([AccountPerMandatorId])
);

CREATE TABLE [AccountTransaction] (
  [AccountTransactionId] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier NOT NULL,
  [ValutaDate] datetime,
  [BookingDate] datetime NOT NULL,
  [BookingText1] nvarchar(150) NOT NULL,
  [BookingText2] nvarchar(150),
  [BookingText3] nvarchar(150),
  [BookingText4] nvarchar(150),
  [BookingText5] nvarchar(150),
  [BookingText6] nvarchar(150),
  [BookingText7] nvarchar(150),
  [BookingText8] nvarchar(150),
  [Amount] numeric NOT NULL,
  [OpeningBalance] numeric,
  [OpeningBalanceType] integer,
  [OpeningBalanceSource] integer,
  [ClosingBalance] numeric,
  [ClosingBalanceType] integer,
  [ClosingBalanceSource] integer,
  [TxIdBank] nvarchar(50),
  [TxIdIntraDay] integer,
  [BookingFlag] integer,
  [Hash] nvarchar(32),
  [StatementDate] datetime,
  [StatementNumber] nvarchar(20),
  [LastTxPerDay] boolean,
  [CMFibuName] nvarchar(50),
  [CMPeriodeId] integer,
  [CMBookingId] integer,
  PRIMARY KEY ([AccountTransactionId])
);

CREATE TABLE [AccountTransactionDescription] (
  [AccountTransactionDescriptionId] uniqueidentifier NOT NULL,
  [AccountTransactionId] uniqueidentifier NOT NULL,
  [CategoryId] uniqueidentifier NOT NULL,
  [CostCenterId] uniqueidentifier,
  [Index] integer NOT NULL,
  [Flag] integer NOT NULL,
  [Comment] nvarchar(150),
  [Amount] numeric,
  PRIMARY KEY ([AccountTransactionDescriptionId])
);

CREATE TABLE [AccountTransactionDetail] (
  [AccountTransactionDetailId] uniqueidentifier NOT NULL,
  [AccountTransactionId] uniqueidentifier NOT NULL,
  [Currency] nvarchar(3),
  [Amount] numeric,
  [Description] nvarchar(150),
  [DetailType] integer,
  [Seq] integer,
  [TransactionDetailData] blob,
  PRIMARY KEY ([AccountTransactionDetailId])
);

CREATE TABLE [AccountTransactionImage] (
  [AccountTransactionImageId] uniqueidentifier NOT NULL,
  [AccountTransactionId] uniqueidentifier NOT NULL,
  [Filename] nvarchar(250) NOT NULL,
  [Filetype] nvarchar(8) NOT NULL,
  [SlipImage] blob,
  PRIMARY KEY ([AccountTransactionImageId])
);

CREATE TABLE [Beneficiary] (
  [BeneficiaryID] uniqueidentifier NOT NULL,
  [CategoryId] uniqueidentifier,
  [PaymentType] integer NOT NULL,
  [BenAccount] nvarchar(50),
  [BenAddr1] nvarchar(50),
  [BenAddr2] nvarchar(50),
  [BenAddr3] nvarchar(50),
  [BenAddr4] nvarchar(50),
  [BankAccount] nvarchar(30),
  [BankBIC] nvarchar(12),
  [BankBC] integer,
  [BankAddr1] nvarchar(50),
  [BankAddr2] nvarchar(50),
  [BankAddr3] nvarchar(50),
  [BankAddr4] nvarchar(50),
  [BankInstruction] nvarchar(120),
  [Bookingtext] nvarchar(50),
  [ComReference] nvarchar(27),
  [Abroad] boolean NOT NULL,
  [Currency] nvarchar(3) NOT NULL,
  [Country] nvarchar(4),
  [Flag] integer,
  [LastDate] datetime,
  [FibuAccountNo] nvarchar(10),
  [MandatorId] integer NOT NULL,
  [BenName] nvarchar(70),
  [BenStrtNm] nvarchar(70),
  [BenBldgNb] nvarchar(16),
  [BenPstCd] nvarchar(16),
  [BenTwnNm] nvarchar(35),
  [BenAdrLine1] nvarchar(70),
  [BenAdrLine2] nvarchar(70),
  [BenCtry] nvarchar(2),
  [BenAddressType] integer NOT NULL,
  [BankName] nvarchar(70),
  [BankStrtNm] nvarchar(70),
  [BankBldgNb] nvarchar(16),
  [BankPstCd] nvarchar(16),
  [BankTwnNm] nvarchar(35),
  [BankAdrLine1] nvarchar(70),
  [BankAdrLine2] nvarchar(70),
  [BankCtry] nvarchar(2),
  [BankAddressType] integer NOT NULL,
  PRIMARY KEY ([BeneficiaryID])
);

CREATE TABLE [BookingText] (
  [BookingTextId] uniqueidentifier NOT NULL,
  [Text] nvarchar(50) NOT NULL,
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([BookingTextId])
);

CREATE TABLE [Category] (
  [CategoryId] uniqueidentifier NOT NULL,
  [MainCategoryId] uniqueidentifier NOT NULL,
  [State] integer NOT NULL,
  [Name] nvarchar(100) NOT NULL,
  [Budget] numeric,
  [BudgetPeriode] integer,
  [BudgetStart] nvarchar(8),
  PRIMARY KEY ([CategoryId])
);

CREATE TABLE [CategoryRoule] (
  [CategoryRouleId] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier NOT NULL,
  [CategoryId] uniqueidentifier NOT NULL,
  [CostCenterId] uniqueidentifier,
  [RouleStatus] boolean NOT NULL,
  [RouleIndex] integer NOT NULL,
  [RouleName] nvarchar(50) NOT NULL,
  [Amount1] numeric,
  [Amount2] numeric,
  [PositiveAmount] boolean,
  [BookingText] nvarchar(100),
  [UseAnd] boolean,
  [Comment] nvarchar(250),
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([CategoryRouleId])
);

CREATE TABLE [Contract] (
  [ContractId] integer PRIMARY KEY AUTOINCREMENT,
  [ContractNo] nvarchar(100),
  [BankTechnicalName] nvarchar(50) NOT NULL,
  [BankConnectionTypeName] nvarchar(50) NOT NULL,
  [Password] nvarchar(50),
  [Description] nvarchar(50),
  [LoginInfo] nvarchar(50),
  [ConfigInfo] ntext,
  [ConnectionInfo] ntext,
  [ValnerelContractId] nvarchar(50),
  [ValnerelClearingNo] nvarchar(50),
  [ContractName] nvarchar(100),
  [Iso20022] integer NOT NULL
);

CREATE TABLE [ContractDtaOrder] (
  [ContractDtaOrderId] uniqueidentifier NOT NULL,
  [ContractId] integer NOT NULL,
  [Issued] datetime NOT NULL,
  [DtaOrderId] nvarchar(50) NOT NULL,
  PRIMARY KEY ([ContractDtaOrderId])
);

CREATE TABLE [ContractDtaProtocol] (
  [ContractDtaProtocolId] uniqueidentifier NOT NULL,
  [ContractId] integer NOT NULL,
  [Received] datetime NOT NULL,
  [DtaProtocolName] nvarchar(250),
  [DtaProtocolData] ntext,
  PRIMARY KEY ([ContractDtaProtocolId])
);

CREATE TABLE [CostCenter] (
  [CostCenterId] uniqueidentifier NOT NULL,
  [Name] nvarchar(50),
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([CostCenterId])
);

CREATE TABLE [EDocDocument] (
  [DocumentId] uniqueidentifier NOT NULL,
  [PackageId] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier,
  [NodeId] uniqueidentifier NOT NULL,
  [DocumentType] integer NOT NULL,
  [ReadState] boolean NOT NULL,
  [DateTimeCreation] datetime,
  [Language] integer NOT NULL,
  [FileType] integer NOT NULL,
  [StartDate] datetime,
  [EndDate] datetime,
  [DueDate] datetime,
  PRIMARY KEY ([DocumentId])
);

CREATE TABLE [EDocDocumentFile] (
  [DocumentId] uniqueidentifier NOT NULL,
  [FileId] uniqueidentifier NOT NULL,
  PRIMARY KEY ([DocumentId], [FileId])
);

CREATE TABLE [EDocFile] (
  [FileId] uniqueidentifier NOT NULL,
  [FileName] nvarchar(512) NOT NULL,
  [FileContent] blob NOT NULL,
  [FileUsageType] integer NOT NULL,
  PRIMARY KEY ([FileId])
);

CREATE TABLE [EDocNode] (
  [NodeId] uniqueidentifier NOT NULL,
  [ParentId] uniqueidentifier,
  [Name] nvarchar(512) NOT NULL,
  [ValnerelClearingNo] nvarchar(50),
  [NodeType] integer NOT NULL,
  [RessourceId] nvarchar(100),
  [AccountId] uniqueidentifier,
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([NodeId])
);

CREATE TABLE [EDocPackage] (
  [PackageId] uniqueidentifier NOT NULL,
  [ValnerelClearingNo] nvarchar(50),
  [FileName] nvarchar(512) NOT NULL,
  [FileContent] blob NOT NULL,
  [DateTimeCreation] datetime,
  [DateTimeDownload] datetime,
  [DateTimeImport] datetime,
  [DeliveryType] integer NOT NULL,
  [Description] nvarchar(512),
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([PackageId])
);

CREATE TABLE [EbppPayment] (
  [EbppPaymentId] uniqueidentifier NOT NULL,
  [PaymentId] uniqueidentifier,
  [UniqueKey] nvarchar(100) NOT NULL,
  [DocType] integer NOT NULL,
  [PaymentType] integer NOT NULL,
  [EbppId] nvarchar(50),
  [BenAddr1] nvarchar(50),
  [BenAddr2] nvarchar(50),
  [BenAddr3] nvarchar(50),
  [BenAddr4] nvarchar(50),
  [BenAccount] nvarchar(50),
  [BenReference] nvarchar(50),
  [BankAddr1] nvarchar(50),
  [BankAddr2] nvarchar(50),
  [BankAddr3] nvarchar(50),
  [BankAddr4] nvarchar(50),
  [BankAccount] nvarchar(50),
  [BankBic] nvarchar(11),
  [BankBc] integer,
  [ComReference] nvarchar(27),
  [CodeLine] nvarchar(100),
  [Amount] numeric NOT NULL,
  [Currency] nvarchar(3) NOT NULL,
  [DueDate] datetime NOT NULL,
  [InDate] datetime NOT NULL,
  [InvoiceType] nvarchar(3),
  [PdfAvailable] boolean,
  [PdfData] blob,
  [XmlAvailable] boolean,
  [XmlData] blob,
  [DetailLink1] ntext,
  [DetailLink2] ntext,
  [MandatorId] integer NOT NULL,
  [BenName] nvarchar(70),
  [BenStrtNm] nvarchar(70),
  [BenBldgNb] nvarchar(16),
  [BenPstCd] nvarchar(16),
  [BenTwnNm] nvarchar(35),
  [BenAdrLine1] nvarchar(70),
  [BenAdrLine2] nvarchar(70),
  [BenCtry] nvarchar(2),
  [BenAddressType] integer NOT NULL,
  [BankName] nvarchar(70),
  [BankStrtNm] nvarchar(70),
  [BankBldgNb] nvarchar(16),
  [BankPstCd] nvarchar(16),
  [BankTwnNm] nvarchar(35),
  [BankAdrLine1] nvarchar(70),
  [BankAdrLine2] nvarchar(70),
  [BankCtry] nvarchar(2),
  [BankAddressType] integer NOT NULL,
  PRIMARY KEY ([EbppPaymentId])
);

CREATE TABLE [EsrFile] (
  [EsrFileId] uniqueidentifier NOT NULL,
  [FileNumber] integer,
  [Type] integer NOT NULL,
  [Created] datetime NOT NULL,
  [UserName] nvarchar(50) NOT NULL,
  [Count] integer NOT NULL,
  [TechBankName] nvarchar(50),
  [FileData] blob NOT NULL,
  PRIMARY KEY ([EsrFileId])
);

-- FileNumber is generated by the database (EsrFileMetadata: auto-increment): the row's number, read back as last_insert_rowid().
CREATE TRIGGER [EsrFile_FileNumber] AFTER INSERT ON [EsrFile] WHEN NEW.[FileNumber] IS NULL
BEGIN
  UPDATE [EsrFile] SET [FileNumber] = NEW.rowid WHERE rowid = NEW.rowid;
END;

CREATE TABLE [EsrStatement] (
  [EsrStatementId] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier NOT NULL,
  [EsrFileId] uniqueidentifier NOT NULL,
  [Type] nvarchar(16),
  [Description] nvarchar(50),
  [CustomerNo] nvarchar(16),
  [ReferenceNo] nvarchar(50),
  [BesrId] nvarchar(16),
  [Currency] nvarchar(3),
  [Amount] numeric,
  [TransactionId] nvarchar(16),
  [DatwelleTro] datetime,
  [DateProcessing] datetime,
  [DateCrediting] datetime,
  [MicrofilmNo] nvarchar(16),
  [RejectCode] integer,
  [CurrencyFees] nvarchar(3),
  [FeesAmount] numeric,
  [OrigianlData] blob,
  PRIMARY KEY ([EsrStatementId])
);

CREATE TABLE [FinanceLinks] (
  [LinkId] uniqueidentifier NOT NULL,
  [Bezeichnung] nvarchar(250),
  [URL] nvarchar(250),
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([LinkId])
);

CREATE TABLE [GlobalSettings] (
  [DSN] integer PRIMARY KEY AUTOINCREMENT,
  [Section] nvarchar(50) NOT NULL,
  [Key] nvarchar(50) NOT NULL,
  [Value] nvarchar(150) NOT NULL
);

CREATE TABLE [MainCategory] (
  [MainCategoryId] uniqueidentifier NOT NULL,
  [Type] integer NOT NULL,
  [SubType] integer NOT NULL DEFAULT 0,
  [Name] nvarchar(80),
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([MainCategoryId])
);

CREATE TABLE [Mandator] (
  [MandatorId] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(100) NOT NULL,
  [Number] integer NOT NULL,
  [Password] nvarchar(50),
  [Description] nvarchar(100),
  [Address1] nvarchar(50),
  [Address2] nvarchar(50),
  [Address3] nvarchar(50),
  [Address4] nvarchar(50),
  [DBType] integer NOT NULL,
  [DBConnectionString] nvarchar(250),
  [FIBUType] integer,
  [CMMandator] integer,
  [CMPassword] nvarchar(50),
  [Type] integer DEFAULT 0,
  [Id] uniqueidentifier NOT NULL
);

CREATE TABLE [MandatorContract] (
  [MandatorId] integer NOT NULL,
  [ContractId] integer NOT NULL,
  PRIMARY KEY ([MandatorId], [ContractId])
);

CREATE TABLE [MandatorUser] (
  [MandatorId] integer NOT NULL,
  [UserId] integer NOT NULL,
  PRIMARY KEY ([MandatorId], [UserId])
);

CREATE TABLE [MandatorUserPermission] (
  [MandatorId] integer NOT NULL,
  [UserId] integer NOT NULL,
  [PermissionEnum] integer NOT NULL,
  PRIMARY KEY ([MandatorId], [UserId], [PermissionEnum])
);

CREATE TABLE [Pain001BLevel] (
  [Pain001BLevelId] uniqueidentifier NOT NULL,
  [Pain001FileId] uniqueidentifier NOT NULL,
  [PmtInfId] nvarchar(50) NOT NULL,
  [PmtMtd] nvarchar(10) NOT NULL,
  [BtchBookg] boolean NOT NULL,
  [InstrPrty] nvarchar(50) NOT NULL,
  [ReqdExctnDt] datetime NOT NULL,
  [DebitAccount] nvarchar(50) NOT NULL,
  [DebitBc] nvarchar(5) NOT NULL,
  PRIMARY KEY ([Pain001BLevelId])
);

CREATE TABLE [Pain001CLevel] (
  [Pain001CLevelId] uniqueidentifier NOT NULL,
  [Pain001BLevelId] uniqueidentifier NOT NULL,
  [PaymentId] uniqueidentifier NOT NULL,
  [InstrId] nvarchar(50) NOT NULL,
  [EndToEndId] nvarchar(50) NOT NULL,
  [LclInstrm] nvarchar(50),
  [Currency] nvarchar(3) NOT NULL,
  [Amount] numeric NOT NULL,
  [CdtrRefInf] nvarchar(50),
  PRIMARY KEY ([Pain001CLevelId])
);

CREATE TABLE [Pain001File] (
  [Pain001FileId] uniqueidentifier NOT NULL,
  [MsgId] nvarchar(50) NOT NULL,
  [Created] datetime NOT NULL,
  [NbOfTxs] integer NOT NULL,
  [CtrlSum] numeric NOT NULL,
  [ValnerelClearingNo] nvarchar(50) NOT NULL,
  [XmlData] blob,
  PRIMARY KEY ([Pain001FileId])
);

CREATE TABLE [Pain002File] (
  [Pain002FileId] uniqueidentifier NOT NULL,
  [MessageIdentification] nvarchar(50) NOT NULL,
  [XmlData] blob NOT NULL,
  PRIMARY KEY ([Pain002FileId])
);

CREATE TABLE [Pain002Status] (
  [Pain002StatusId] uniqueidentifier NOT NULL,
  [Pain001CLevelId] uniqueidentifier NOT NULL,
  [StatusCreated] datetime,
  [StatusReceived] datetime,
  [SELLAZAStatusFlag] integer,
  [Pain002FileId] uniqueidentifier,
  [OriginalTransactionReference] blob,
  [SELLAZAStatusText] blob,
  PRIMARY KEY ([Pain002StatusId])
);

CREATE TABLE [PainPerMandator] (
  [PainPerMandatorId] uniqueidentifier NOT NULL,
  [MsgId] nvarchar(50) NOT NULL,
  [MandatorId] integer NOT NULL,
  [LastDueDate] datetime NOT NULL,
  PRIMARY KEY ([PainPerMandatorId])
);

CREATE TABLE [PayPayment] (
  [PayPaymentId] uniqueidentifier NOT NULL,
  [PaymentId] uniqueidentifier NOT NULL,
  [PayDueDate] datetime NOT NULL,
  [PayTechBankName] nvarchar(50) NOT NULL,
  [PayBankDescription] nvarchar(100),
  [PayValnerelClearingNo] nvarchar(10),
  [Salary] boolean,
  [Flag1] integer,
  [Flag2] integer,
  [Flag3] integer,
  [StringFlag] nvarchar(50),
  PRIMARY KEY ([PayPaymentId])
);

CREATE TABLE [Payment] (
  [PaymentId] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier NOT NULL,
  [CategoryId] uniqueidentifier,
  [PaymentListId] uniqueidentifier,
  [PaymentType] integer NOT NULL,
  [DueDate] datetime NOT NULL,
  [Archived] datetime,
  [Amount] numeric NOT NULL,
  [BenAccount] nvarchar(50),
  [BenAddr1] nvarchar(50),
  [BenAddr2] nvarchar(50),
  [BenAddr3] nvarchar(50),
  [BenAddr4] nvarchar(50),
  [BankAccount] nvarchar(30),
  [BankBIC] nvarchar(12),
  [BankBC] integer,
  [BankAddr1] nvarchar(50),
  [BankAddr2] nvarchar(50),
  [BankAddr3] nvarchar(50),
  [BankAddr4] nvarchar(50),
  [BankInstruction] nvarchar(120),
  [Bookingtext] nvarchar(50),
  [ComReference] nvarchar(27),
  [Message] nvarchar(120),
  [Abroad] boolean NOT NULL,
  [Currency] nvarchar(3) NOT NULL,
  [Country] nvarchar(4),
  [Flag] integer,
  [VisumUser1] integer,
  [VisumUser2] integer,
  [CMFibuName] nvarchar(50),
  [CMPeriodeId] integer,
  [CMBookingId] integer,
  [SELLAZAStatusFlag] integer,
  [MandatorId] integer NOT NULL,
  [BenName] nvarchar(70),
  [BenStrtNm] nvarchar(70),
  [BenBldgNb] nvarchar(16),
  [BenPstCd] nvarchar(16),
  [BenTwnNm] nvarchar(35),
  [BenAdrLine1] nvarchar(70),
  [BenAdrLine2] nvarchar(70),
  [BenCtry] nvarchar(2),
  [BenAddressType] integer NOT NULL,
  [BankName] nvarchar(70),
  [BankStrtNm] nvarchar(70),
  [BankBldgNb] nvarchar(16),
  [BankPstCd] nvarchar(16),
  [BankTwnNm] nvarchar(35),
  [BankAdrLine1] nvarchar(70),
  [BankAdrLine2] nvarchar(70),
  [BankCtry] nvarchar(2),
  [BankAddressType] integer NOT NULL,
  [QRCode] nvarchar(2048),
  [QRManuallyCreated] integer NOT NULL DEFAULT 0,
  PRIMARY KEY ([PaymentId])
);

CREATE TABLE [PaymentList] (
  [PaymentListId] uniqueidentifier NOT NULL,
  [Name] nvarchar(50) NOT NULL,
  [Description] nvarchar(250),
  [DtaAbsId] nvarchar(5),
  [DtaAufId] nvarchar(5),
  [Flag] integer,
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([PaymentListId])
);

CREATE TABLE [PaymentListItem] (
  [PaymentListItemId] uniqueidentifier NOT NULL,
  [PaymentListId] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier NOT NULL,
  [CategoryId] uniqueidentifier,
  [PaymentType] integer NOT NULL,
  [Amount] numeric NOT NULL,
  [BenAccount] nvarchar(50),
  [BenAddr1] nvarchar(50),
  [BenAddr2] nvarchar(50),
  [BenAddr3] nvarchar(50),
  [BenAddr4] nvarchar(50),
  [BankAccount] nvarchar(30),
  [BankBIC] nvarchar(12),
  [BankBC] integer,
  [BankAddr1] nvarchar(50),
  [BankAddr2] nvarchar(50),
  [BankAddr3] nvarchar(50),
  [BankAddr4] nvarchar(50),
  [BankInstruction] nvarchar(120),
  [Bookingtext] nvarchar(50),
  [ComReference] nvarchar(27),
  [Message] nvarchar(120),
  [Abroad] boolean NOT NULL,
  [Currency] nvarchar(3) NOT NULL,
  [Country] nvarchar(4),
  [Flag] integer,
  [CMFibuSoll] nvarchar(16),
  [CMFibuHaben] nvarchar(16),
  [BenName] nvarchar(70),
  [BenStrtNm] nvarchar(70),
  [BenBldgNb] nvarchar(16),
  [BenPstCd] nvarchar(16),
  [BenTwnNm] nvarchar(35),
  [BenAdrLine1] nvarchar(70),
  [BenAdrLine2] nvarchar(70),
  [BenCtry] nvarchar(2),
  [BenAddressType] integer NOT NULL,
  [BankName] nvarchar(70),
  [BankStrtNm] nvarchar(70),
  [BankBldgNb] nvarchar(16),
  [BankPstCd] nvarchar(16),
  [BankTwnNm] nvarchar(35),
  [BankAdrLine1] nvarchar(70),
  [BankAdrLine2] nvarchar(70),
  [BankCtry] nvarchar(2),
  [BankAddressType] integer NOT NULL,
  [QRCode] nvarchar(2048),
  [QRManuallyCreated] integer NOT NULL DEFAULT 0,
  PRIMARY KEY ([PaymentListItemId])
);

CREATE TABLE [PlannedTransaction] (
  [PlannedTransactionId] uniqueidentifier NOT NULL,
  [AccountId] uniqueidentifier NOT NULL,
  [Amount] numeric NOT NULL,
  [Periode] integer NOT NULL,
  [FirstEvent] nvarchar(8) NOT NULL,
  [Flag] integer,
  [Description] nvarchar(250),
  PRIMARY KEY ([PlannedTransactionId])
);

CREATE TABLE [PlannedTransactionDescription] (
  [PlannedTransactionDescriptionId] uniqueidentifier NOT NULL,
  [PlannedTransactionId] uniqueidentifier NOT NULL,
  [CategoryId] uniqueidentifier,
  [CostCenterId] uniqueidentifier,
  [Index] integer NOT NULL,
  [Flag] integer NOT NULL,
  [Comment] nvarchar(150),
  [Amount] numeric,
  PRIMARY KEY ([PlannedTransactionDescriptionId])
);

CREATE TABLE [QrInvoice] (
  [Id] ntext NOT NULL,
  [MandatorId] ntext,
  [InvoiceNumber] ntext NOT NULL DEFAULT 0,
  [TemplateName] ntext NOT NULL,
  [InvoiceDescription] ntext NOT NULL,
  [DueDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  [DueDatePeriod] integer NOT NULL DEFAULT 0,
  [InvoiceItems] ntext,
  [InvoiceSeries] ntext,
  [QrCode] ntext,
  [Created] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  [Updated] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY ([Id])
);

CREATE TABLE [Settings] (
  [SettingsId] uniqueidentifier NOT NULL,
  [Section] nvarchar(150) NOT NULL,
  [Key] nvarchar(150) NOT NULL,
  [Value] nvarchar(150) NOT NULL,
  [MandatorId] integer NOT NULL,
  PRIMARY KEY ([SettingsId])
);

CREATE TABLE [StandingOrder] (
  [Id] uniqueidentifier NOT NULL,
  [Active] boolean NOT NULL,
  [Description] ntext NOT NULL,
  [LastPer] datetime,
  [NextPer] datetime,
  [Period] ntext NOT NULL,
  [Ultimo] ntext,
  [FirstTime] datetime NOT NULL,
  [LastTime] datetime,
  [AccountId] uniqueidentifier NOT NULL,
  [StandingOrderType] integer NOT NULL,
  [Amount] numeric NOT NULL,
  [BenAccount] nvarchar(50),
  [BenAddr1] nvarchar(50),
  [BenAddr2] nvarchar(50),
  [BenAddr3] nvarchar(50),
  [BenAddr4] nvarchar(50),
  [BankAccount] nvarchar(30),
  [BankBIC] nvarchar(12),
  [BankBC] integer,
  [BankAddr1] nvarchar(50),
  [BankAddr2] nvarchar(50),
  [BankAddr3] nvarchar(50),
  [BankAddr4] nvarchar(50),
  [BankInstruction] nvarchar(120),
  [Bookingtext] nvarchar(50),
  [ComReference] nvarchar(27),
  [Message] nvarchar(200),
  [Abroad] boolean NOT NULL,
  [Currency] nvarchar(3) NOT NULL,
  [Country] nvarchar(4),
  [Flag] integer,
  [MandatorId] integer NOT NULL,
  [BenName] nvarchar(70),
  [BenStrtNm] nvarchar(70),
  [BenBldgNb] nvarchar(16),
  [BenPstCd] nvarchar(16),
  [BenTwnNm] nvarchar(35),
  [BenAdrLine1] nvarchar(70),
  [BenAdrLine2] nvarchar(70),
  [BenCtry] nvarchar(2),
  [BenAddressType] integer,
  [BankName] nvarchar(70),
  [BankStrtNm] nvarchar(70),
  [BankBldgNb] nvarchar(16),
  [BankPstCd] nvarchar(16),
  [BankTwnNm] nvarchar(35),
  [BankAdrLine1] nvarchar(70),
  [BankAdrLine2] nvarchar(70),
  [BankCtry] nvarchar(2),
  [BankAddressType] integer,
  [UpdateFibu] boolean,
  [FibuData] nvarchar(2000),
  [QRCode] ntext,
  PRIMARY KEY ([Id])
);

CREATE TABLE [StandingOrderPayment] (
  [StandingOrderId] uniqueidentifier NOT NULL,
  [PaymentId] uniqueidentifier NOT NULL,
  PRIMARY KEY ([StandingOrderId], [PaymentId])
);

CREATE TABLE [User] (
  [UserId] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(100) NOT NULL,
  [PasswordHash] nvarchar(50),
  [Description] nvarchar(100),
  [Type] integer NOT NULL DEFAULT 0,
  [ResetPassword] nvarchar(50),
  [Id] uniqueidentifier NOT NULL,
  [OTPWSecret] nvarchar(20),
  [OTPWInitialPassword] nvarchar(20),
  [OTPWOptions] integer NOT NULL DEFAULT 0
);

CREATE TABLE [UserContract] (
  [UserId] integer NOT NULL,
  [ContractId] integer NOT NULL,
  PRIMARY KEY ([UserId], [ContractId])
);

CREATE TABLE [Version] (
  [VersionId] uniqueidentifier NOT NULL,
  [Version] integer NOT NULL,
  [MigrationDate] datetime NOT NULL,
  PRIMARY KEY ([VersionId])
);
CREATE VIEW [VWLastBookingDatePerMonth] AS
SELECT
  t.[AccountId] AS [AccountId],
  CAST(strftime('%Y', t.[BookingDate]) AS integer) AS [Year],
  CAST(strftime('%m', t.[BookingDate]) AS integer) AS [Month],
  MAX(t.[BookingDate]) AS [MaxBookingDate]
FROM [AccountTransaction] t
GROUP BY t.[AccountId], CAST(strftime('%Y', t.[BookingDate]) AS integer), CAST(strftime('%m', t.[BookingDate]) AS integer);

CREATE VIEW [VWLastBookingPerMonth] AS
SELECT
  t.[AccountId] AS [AccountId],
  l.[Year] AS [Year],
  l.[Month] AS [Month],
  t.[BookingDate] AS [BookingDate],
  MAX(t.[TxIdIntraDay]) AS [TxIdIntraDay]
FROM [AccountTransaction] t JOIN [VWLastBookingDatePerMonth] l ON l.[AccountId] = t.[AccountId] AND l.[MaxBookingDate] = t.[BookingDate]
GROUP BY t.[AccountId], l.[Year], l.[Month], t.[BookingDate];

CREATE VIEW [VWAccount] AS
SELECT
  a.[AccountId] AS [AccountId],
  a.[HashValue] AS [HashValue],
  a.[Number] AS [Number],
  a.[PropNumber] AS [PropNumber],
  a.[BC] AS [BC],
  a.[Type] AS [Type],
  a.[HolderAddr1] AS [HolderAddr1],
  a.[Description] AS [Description],
  a.[HolderAddr2] AS [HolderAddr2],
  a.[HolderAddr3] AS [HolderAddr3],
  a.[HolderAddr4] AS [HolderAddr4],
  a.[Currency] AS [Currency],
  a.[Balance] AS [Balance],
  a.[LastUpdate] AS [LastUpdate],
  a.[ESRInfo] AS [ESRInfo],
  a.[FibuAccountNo] AS [FibuAccountNo],
  apm.[Active] AS [Active],
  apm.[MandatorId] AS [MandatorId],
  a.[HolderName] AS [HolderName],
  a.[HolderStrtNm] AS [HolderStrtNm],
  a.[HolderBldgNb] AS [HolderBldgNb],
  a.[HolderPstCd] AS [HolderPstCd],
  a.[HolderTwnNm] AS [HolderTwnNm],
  a.[HolderAdrLine1] AS [HolderAdrLine1],
  a.[HolderAdrLine2] AS [HolderAdrLine2],
  a.[HolderCtry] AS [HolderCtry],
  a.[HolderAddressType] AS [HolderAddressType],
  a.[QRIban] AS [QRIban]
FROM [Account] a JOIN [AccountPerMandator] apm ON apm.[AccountId] = a.[AccountId];

CREATE VIEW [VWAccountTransaction] AS
SELECT
  t.[AccountTransactionId] AS [AccountTransactionId],
  t.[AccountId] AS [AccountId],
  t.[ValutaDate] AS [ValutaDate],
  t.[BookingDate] AS [BookingDate],
  t.[BookingText1] AS [BookingText1],
  t.[BookingText2] AS [BookingText2],
  t.[BookingText3] AS [BookingText3],
  t.[BookingText4] AS [BookingText4],
  t.[BookingText5] AS [BookingText5],
  t.[BookingText6] AS [BookingText6],
  t.[BookingText7] AS [BookingText7],
  t.[BookingText8] AS [BookingText8],
  t.[Amount] AS [Amount],
  t.[OpeningBalance] AS [OpeningBalance],
  t.[OpeningBalanceType] AS [OpeningBalanceType],
  t.[OpeningBalanceSource] AS [OpeningBalanceSource],
  t.[ClosingBalance] AS [ClosingBalance],
  t.[ClosingBalanceType] AS [ClosingBalanceType],
  t.[ClosingBalanceSource] AS [ClosingBalanceSource],
  t.[TxIdBank] AS [TxIdBank],
  t.[TxIdIntraDay] AS [TxIdIntraDay],
  t.[BookingFlag] AS [BookingFlag],
  t.[LastTxPerDay] AS [LastTxPerDay],
  (SELECT x.[AccountTransactionDetailId] FROM [AccountTransactionDetail] x WHERE x.[AccountTransactionId] = t.[AccountTransactionId] LIMIT 1) AS [Details],
  (SELECT x.[AccountTransactionImageId] FROM [AccountTransactionImage] x WHERE x.[AccountTransactionId] = t.[AccountTransactionId] LIMIT 1) AS [AccountTransactionImageId],
  (SELECT COUNT(*) FROM [AccountTransactionDescription] x WHERE x.[AccountTransactionId] = t.[AccountTransactionId]) AS [SplitCount],
  (SELECT r.[Name] FROM [AccountTransactionDescription] x JOIN [Category] r ON r.[CategoryId] = x.[CategoryId] WHERE x.[AccountTransactionId] = t.[AccountTransactionId] ORDER BY x.[Index] LIMIT 1) AS [Category],
  (SELECT r.[Name] FROM [AccountTransactionDescription] x JOIN [CostCenter] r ON r.[CostCenterId] = x.[CostCenterId] WHERE x.[AccountTransactionId] = t.[AccountTransactionId] ORDER BY x.[Index] LIMIT 1) AS [CostCenter],
  (SELECT x.[Comment] FROM [AccountTransactionDescription] x WHERE x.[AccountTransactionId] = t.[AccountTransactionId] ORDER BY x.[Index] LIMIT 1) AS [Comment],
  t.[StatementNumber] AS [StatementNumber],
  t.[CMFibuName] AS [CMFibuName],
  t.[CMPeriodeId] AS [CMPeriodeId],
  t.[CMBookingId] AS [CMBookingId]
FROM [AccountTransaction] t;

CREATE VIEW [VWAccountTransactionAssignments] AS
SELECT
  t.[AccountTransactionId] AS [AccountTransactionId],
  t.[AccountId] AS [AccountId],
  t.[BookingDate] AS [BookingDate],
  t.[BookingText1] AS [BookingText1],
  t.[BookingText2] AS [BookingText2],
  t.[BookingText3] AS [BookingText3],
  t.[BookingText4] AS [BookingText4],
  t.[BookingText5] AS [BookingText5],
  t.[BookingText6] AS [BookingText6],
  t.[BookingText7] AS [BookingText7],
  t.[BookingText8] AS [BookingText8],
  t.[Amount] AS [Amount],
  t.[TxIdIntraDay] AS [TxIdIntraDay],
  t.[BookingFlag] AS [BookingFlag],
  d.[AccountTransactionDescriptionId] AS [AccountTransactionDescriptionId],
  d.[CategoryId] AS [CategoryId],
  d.[Index] AS [Index],
  d.[Flag] AS [Flag],
  d.[Comment] AS [Comment],
  d.[Amount] AS [CategoryAmount],
  d.[CostCenterId] AS [CostCenterId],
  c.[Name] AS [CategoryName],
  (SELECT COUNT(*) FROM [AccountTransactionDescription] x WHERE x.[AccountTransactionId] = t.[AccountTransactionId]) AS [SplitCount]
FROM [AccountTransaction] t LEFT JOIN [AccountTransactionDescription] d ON d.[AccountTransactionId] = t.[AccountTransactionId] LEFT JOIN [Category] c ON c.[CategoryId] = d.[CategoryId];

CREATE VIEW [VWAccountTransactionDescription] AS
SELECT
  d.[AccountTransactionId] AS [AccountTransactionId],
  (SELECT COUNT(*) FROM [AccountTransactionDescription] x WHERE x.[AccountTransactionId] = d.[AccountTransactionId]) AS [SplitCount],
  c.[Name] AS [Category],
  cc.[Name] AS [CostCenter],
  d.[Comment] AS [Comment]
FROM [AccountTransactionDescription] d LEFT JOIN [Category] c ON c.[CategoryId] = d.[CategoryId] LEFT JOIN [CostCenter] cc ON cc.[CostCenterId] = d.[CostCenterId];

CREATE VIEW [VWAccountTransactionMaxDate] AS
SELECT
  a.[Number] AS [Number],
  a.[PropNumber] AS [PropNumber],
  a.[BC] AS [BC],
  MAX(t.[BookingDate]) AS [MaxBookingDate]
FROM [Account] a JOIN [AccountTransaction] t ON t.[AccountId] = a.[AccountId]
GROUP BY a.[AccountId];

CREATE VIEW [VWArchiv] AS
SELECT
  p.[PaymentId] AS [PaymentId],
  p.[CategoryId] AS [CategoryId],
  p.[AccountId] AS [AccountId],
  a.[Number] AS [Number],
  a.[BC] AS [BC],
  a.[Description] AS [Description],
  a.[HolderAddr1] AS [HolderAddr1],
  a.[HolderAddr2] AS [HolderAddr2],
  a.[HolderAddr3] AS [HolderAddr3],
  a.[HolderAddr4] AS [HolderAddr4],
  p.[PaymentType] AS [PaymentType],
  p.[DueDate] AS [DueDate],
  p.[Archived] AS [Archived],
  p.[Amount] AS [Amount],
  p.[BenAccount] AS [BenAccount],
  p.[BenAddr1] AS [BenAddr1],
  p.[BenAddr2] AS [BenAddr2],
  p.[BenAddr3] AS [BenAddr3],
  p.[BenAddr4] AS [BenAddr4],
  p.[BankAccount] AS [BankAccount],
  p.[BankBIC] AS [BankBIC],
  p.[BankBC] AS [BankBC],
  p.[BankAddr1] AS [BankAddr1],
  p.[BankAddr2] AS [BankAddr2],
  p.[BankAddr3] AS [BankAddr3],
  p.[BankAddr4] AS [BankAddr4],
  p.[BankInstruction] AS [BankInstruction],
  p.[Bookingtext] AS [Bookingtext],
  p.[ComReference] AS [ComReference],
  p.[Message] AS [Message],
  p.[Abroad] AS [Abroad],
  p.[Currency] AS [Currency],
  p.[Country] AS [Country],
  p.[Flag] AS [Flag],
  c.[Name] AS [CategoryName],
  p.[CMFibuName] AS [CMFibuName],
  p.[CMPeriodeId] AS [CMPeriodeId],
  p.[CMBookingId] AS [CMBookingId],
  p.[VisumUser1] AS [VisumUser1],
  p.[VisumUser2] AS [VisumUser2],
  e.[EbppPaymentId] AS [EbppPaymentId],
  e.[DocType] AS [DocType],
  e.[InDate] AS [InDate],
  e.[DetailLink1] AS [DetailLink1],
  e.[PdfAvailable] AS [PdfAvailable],
  e.[XmlAvailable] AS [XmlAvailable],
  pl.[Name] AS [ListName],
  pl.[DtaAbsId] AS [DtaAbsId],
  pl.[DtaAufId] AS [DtaAufId],
  p.[SELLAZAStatusFlag] AS [SELLAZAStatusFlag],
  p.[MandatorId] AS [MandatorId],
  a.[HolderName] AS [HolderName],
  a.[HolderStrtNm] AS [HolderStrtNm],
  a.[HolderBldgNb] AS [HolderBldgNb],
  a.[HolderPstCd] AS [HolderPstCd],
  a.[HolderTwnNm] AS [HolderTwnNm],
  a.[HolderAdrLine1] AS [HolderAdrLine1],
  a.[HolderAdrLine2] AS [HolderAdrLine2],
  a.[HolderCtry] AS [HolderCtry],
  a.[HolderAddressType] AS [HolderAddressType],
  p.[BenName] AS [BenName],
  p.[BenStrtNm] AS [BenStrtNm],
  p.[BenBldgNb] AS [BenBldgNb],
  p.[BenPstCd] AS [BenPstCd],
  p.[BenTwnNm] AS [BenTwnNm],
  p.[BenAdrLine1] AS [BenAdrLine1],
  p.[BenAdrLine2] AS [BenAdrLine2],
  p.[BenCtry] AS [BenCtry],
  p.[BenAddressType] AS [BenAddressType],
  p.[BankName] AS [BankName],
  p.[BankStrtNm] AS [BankStrtNm],
  p.[BankBldgNb] AS [BankBldgNb],
  p.[BankPstCd] AS [BankPstCd],
  p.[BankTwnNm] AS [BankTwnNm],
  p.[BankAdrLine1] AS [BankAdrLine1],
  p.[BankAdrLine2] AS [BankAdrLine2],
  p.[BankCtry] AS [BankCtry],
  p.[BankAddressType] AS [BankAddressType],
  COALESCE(p.[BenName], p.[BenAddr1]) AS [Beneficiary],
  COALESCE(p.[BankName], p.[BankAddr1]) AS [Bank],
  COALESCE(a.[HolderName], a.[HolderAddr1]) AS [Holder],
  p.[QRCode] AS [QRCode]
FROM [Payment] p LEFT JOIN [Account] a ON a.[AccountId] = p.[AccountId] LEFT JOIN [Category] c ON c.[CategoryId] = p.[CategoryId] LEFT JOIN [PaymentList] pl ON pl.[PaymentListId] = p.[PaymentListId] LEFT JOIN [EbppPayment] e ON e.[PaymentId] = p.[PaymentId]
WHERE p.[Archived] IS NOT NULL;

CREATE VIEW [VWCategory] AS
SELECT
  c.[CategoryId] AS [CategoryId],
  m.[Type] AS [Type],
  m.[SubType] AS [SubType],
  c.[MainCategoryId] AS [MainCategoryId],
  m.[Name] AS [MainCategory],
  c.[Name] AS [Category],
  c.[Budget] AS [Budget],
  c.[BudgetPeriode] AS [BudgetPeriode],
  c.[BudgetStart] AS [BudgetStart],
  m.[MandatorId] AS [MandatorId]
FROM [Category] c JOIN [MainCategory] m ON m.[MainCategoryId] = c.[MainCategoryId];

CREATE VIEW [VWCategoryRoule] AS
SELECT
  r.[CategoryRouleId] AS [CategoryRouleId],
  r.[AccountId] AS [AccountId],
  r.[CategoryId] AS [CategoryId],
  r.[CostCenterId] AS [CostCenterId],
  r.[RouleStatus] AS [RouleStatus],
  r.[RouleIndex] AS [RouleIndex],
  r.[RouleName] AS [RouleName],
  r.[Amount1] AS [Amount1],
  r.[Amount2] AS [Amount2],
  r.[PositiveAmount] AS [PositiveAmount],
  r.[BookingText] AS [BookingText],
  r.[UseAnd] AS [UseAnd],
  r.[Comment] AS [Comment],
  a.[Number] AS [Number],
  a.[Type] AS [AccountType],
  c.[Name] AS [Name],
  m.[Name] AS [MainName],
  m.[Type] AS [Type],
  cc.[Name] AS [CostCenterName],
  r.[MandatorId] AS [MandatorId]
FROM [CategoryRoule] r LEFT JOIN [Account] a ON a.[AccountId] = r.[AccountId] LEFT JOIN [Category] c ON c.[CategoryId] = r.[CategoryId] LEFT JOIN [MainCategory] m ON m.[MainCategoryId] = c.[MainCategoryId] LEFT JOIN [CostCenter] cc ON cc.[CostCenterId] = r.[CostCenterId];

CREATE VIEW [VWCategoryTransactions] AS
SELECT
  c.[CategoryId] AS [CategoryId],
  c.[Name] AS [Name],
  c.[MainCategoryId] AS [MainCategoryId],
  m.[Type] AS [Type],
  m.[Name] AS [MainName],
  d.[Index] AS [Index],
  d.[Flag] AS [Flag],
  d.[Comment] AS [Comment],
  d.[Amount] AS [Amount],
  d.[AccountTransactionId] AS [AccountTransactionId],
  t.[BookingDate] AS [BookingDate],
  t.[BookingText1] AS [BookingText1],
  t.[AccountId] AS [AccountId],
  a.[Number] AS [Number],
  d.[CostCenterId] AS [CostCenterId],
  cc.[Name] AS [CostCenter],
  m.[MandatorId] AS [MandatorId]
FROM [Category] c JOIN [MainCategory] m ON m.[MainCategoryId] = c.[MainCategoryId] JOIN [AccountTransactionDescription] d ON d.[CategoryId] = c.[CategoryId] JOIN [AccountTransaction] t ON t.[AccountTransactionId] = d.[AccountTransactionId] JOIN [Account] a ON a.[AccountId] = t.[AccountId] LEFT JOIN [CostCenter] cc ON cc.[CostCenterId] = d.[CostCenterId];

CREATE VIEW [VWContract] AS
SELECT
  k.[ContractId] AS [ContractId],
  k.[ContractNo] AS [ContractNo],
  k.[BankConnectionTypeName] AS [BankConnectionTypeName],
  (SELECT COUNT(*) FROM [MandatorContract] x WHERE x.[ContractId] = k.[ContractId]) AS [AnzMand],
  (SELECT COUNT(*) FROM [UserContract] x WHERE x.[ContractId] = k.[ContractId]) AS [AnzUser],
  k.[Description] AS [Description],
  k.[ConfigInfo] AS [ConfigInfo],
  k.[ValnerelContractId] AS [ValnerelContractId],
  k.[ValnerelClearingNo] AS [ValnerelClearingNo],
  k.[ContractName] AS [ContractName]
FROM [Contract] k;

CREATE VIEW [VWContractMandator] AS
SELECT
  k.[ContractId] AS [ContractId],
  k.[ContractNo] AS [ContractNo],
  k.[ValnerelContractId] AS [ValnerelContractId],
  mc.[MandatorId] AS [MandatorId],
  m.[Name] AS [Name],
  k.[ContractName] AS [ContractName]
FROM [Contract] k JOIN [MandatorContract] mc ON mc.[ContractId] = k.[ContractId] JOIN [Mandator] m ON m.[MandatorId] = mc.[MandatorId];

CREATE VIEW [VWContractMandatorUser] AS
SELECT
  k.[ContractId] AS [ContractId],
  k.[ContractNo] AS [ContractNo],
  k.[BankTechnicalName] AS [BankTechnicalName],
  k.[BankConnectionTypeName] AS [BankConnectionTypeName],
  k.[Password] AS [Password],
  k.[LoginInfo] AS [LoginInfo],
  mc.[MandatorId] AS [MandatorId],
  uc.[UserId] AS [UserId],
  k.[Description] AS [Description],
  k.[ValnerelContractId] AS [ValnerelContractId],
  k.[ValnerelClearingNo] AS [ValnerelClearingNo],
  k.[ContractName] AS [ContractName]
FROM [Contract] k JOIN [MandatorContract] mc ON mc.[ContractId] = k.[ContractId] JOIN [UserContract] uc ON uc.[ContractId] = k.[ContractId];

CREATE VIEW [VWContractUser] AS
SELECT
  k.[ContractId] AS [ContractId],
  k.[ContractNo] AS [ContractNo],
  k.[ValnerelContractId] AS [ValnerelContractId],
  uc.[UserId] AS [UserId],
  u.[Name] AS [Name],
  k.[ContractName] AS [ContractName]
FROM [Contract] k JOIN [UserContract] uc ON uc.[ContractId] = k.[ContractId] JOIN [User] u ON u.[UserId] = uc.[UserId];

CREATE VIEW [VWEsrStatement] AS
SELECT
  s.[EsrStatementId] AS [EsrStatementId],
  s.[AccountId] AS [AccountId],
  s.[EsrFileId] AS [EsrFileId],
  s.[Type] AS [Type],
  s.[Description] AS [Description],
  s.[CustomerNo] AS [CustomerNo],
  s.[ReferenceNo] AS [ReferenceNo],
  s.[BesrId] AS [BesrId],
  s.[Currency] AS [Currency],
  s.[Amount] AS [Amount],
  s.[TransactionId] AS [TransactionId],
  s.[DatwelleTro] AS [DatwelleTro],
  s.[DateProcessing] AS [DateProcessing],
  s.[DateCrediting] AS [DateCrediting],
  s.[MicrofilmNo] AS [MicrofilmNo],
  s.[RejectCode] AS [RejectCode],
  s.[CurrencyFees] AS [CurrencyFees],
  s.[FeesAmount] AS [FeesAmount],
  s.[OrigianlData] AS [OrigianlData],
  f.[FileNumber] AS [FileNumber]
FROM [EsrStatement] s LEFT JOIN [EsrFile] f ON f.[EsrFileId] = s.[EsrFileId];

CREATE VIEW [VWLastTxPerMonth] AS
SELECT
  t.[AccountId] AS [AccountId],
  l.[Year] AS [Year],
  l.[Month] AS [Month],
  t.[BookingDate] AS [BookingDate],
  t.[ClosingBalance] AS [ClosingBalance]
FROM [AccountTransaction] t JOIN [VWLastBookingPerMonth] l ON l.[AccountId] = t.[AccountId] AND l.[BookingDate] = t.[BookingDate] AND l.[TxIdIntraDay] IS t.[TxIdIntraDay];

CREATE VIEW [VWMandator] AS
SELECT
  m.[MandatorId] AS [MandatorId],
  m.[Name] AS [Name],
  m.[Number] AS [Number],
  m.[Description] AS [Description],
  m.[DBType] AS [DBType],
  m.[DBConnectionString] AS [DBConnectionString],
  (SELECT COUNT(*) FROM [MandatorUser] x WHERE x.[MandatorId] = m.[MandatorId]) AS [AnzUser],
  (SELECT COUNT(*) FROM [MandatorContract] x WHERE x.[MandatorId] = m.[MandatorId]) AS [AnzContract]
FROM [Mandator] m;

CREATE VIEW [VWPayPayment] AS
SELECT
  pp.[PayPaymentId] AS [PayPaymentId],
  pp.[PaymentId] AS [PaymentId],
  pp.[PayDueDate] AS [PayDueDate],
  pp.[PayTechBankName] AS [PayTechBankName],
  pp.[PayBankDescription] AS [PayBankDescription],
  p.[CategoryId] AS [CategoryId],
  p.[PaymentType] AS [PaymentType],
  a.[Number] AS [Number],
  a.[BC] AS [BC],
  a.[Type] AS [Type],
  a.[Description] AS [Description],
  a.[HolderAddr1] AS [HolderAddr1],
  a.[HolderAddr2] AS [HolderAddr2],
  a.[HolderAddr3] AS [HolderAddr3],
  a.[HolderAddr4] AS [HolderAddr4],
  a.[Currency] AS [AccountCurrency],
  p.[DueDate] AS [DueDate],
  p.[Amount] AS [Amount],
  p.[BenAccount] AS [BenAccount],
  p.[BenAddr1] AS [BenAddr1],
  p.[BenAddr2] AS [BenAddr2],
  p.[BenAddr3] AS [BenAddr3],
  p.[BenAddr4] AS [BenAddr4],
  p.[BankAccount] AS [BankAccount],
  p.[BankBIC] AS [BankBIC],
  p.[BankBC] AS [BankBC],
  p.[BankAddr1] AS [BankAddr1],
  p.[BankAddr2] AS [BankAddr2],
  p.[BankAddr3] AS [BankAddr3],
  p.[BankAddr4] AS [BankAddr4],
  p.[BankInstruction] AS [BankInstruction],
  p.[Bookingtext] AS [Bookingtext],
  p.[ComReference] AS [ComReference],
  p.[Message] AS [Message],
  p.[Abroad] AS [Abroad],
  p.[Currency] AS [Currency],
  p.[Country] AS [Country],
  p.[Flag] AS [Flag],
  pp.[PayValnerelClearingNo] AS [PayValnerelClearingNo],
  p.[VisumUser1] AS [VisumUser1],
  p.[VisumUser2] AS [VisumUser2],
  p.[CMFibuName] AS [CMFibuName],
  p.[CMPeriodeId] AS [CMPeriodeId],
  p.[CMBookingId] AS [CMBookingId],
  pl.[Name] AS [ListName],
  pl.[DtaAbsId] AS [DtaAbsId],
  pl.[DtaAufId] AS [DtaAufId],
  pp.[Salary] AS [Salary],
  pp.[Flag1] AS [Flag1],
  pp.[Flag2] AS [Flag2],
  pp.[Flag3] AS [Flag3],
  pp.[StringFlag] AS [StringFlag],
  a.[HolderName] AS [HolderName],
  a.[HolderStrtNm] AS [HolderStrtNm],
  a.[HolderBldgNb] AS [HolderBldgNb],
  a.[HolderPstCd] AS [HolderPstCd],
  a.[HolderTwnNm] AS [HolderTwnNm],
  a.[HolderAdrLine1] AS [HolderAdrLine1],
  a.[HolderAdrLine2] AS [HolderAdrLine2],
  a.[HolderCtry] AS [HolderCtry],
  a.[HolderAddressType] AS [HolderAddressType],
  p.[BenName] AS [BenName],
  p.[BenStrtNm] AS [BenStrtNm],
  p.[BenBldgNb] AS [BenBldgNb],
  p.[BenPstCd] AS [BenPstCd],
  p.[BenTwnNm] AS [BenTwnNm],
  p.[BenAdrLine1] AS [BenAdrLine1],
  p.[BenAdrLine2] AS [BenAdrLine2],
  p.[BenCtry] AS [BenCtry],
  p.[BenAddressType] AS [BenAddressType],
  p.[BankName] AS [BankName],
  p.[BankStrtNm] AS [BankStrtNm],
  p.[BankBldgNb] AS [BankBldgNb],
  p.[BankPstCd] AS [BankPstCd],
  p.[BankTwnNm] AS [BankTwnNm],
  p.[BankAdrLine1] AS [BankAdrLine1],
  p.[BankAdrLine2] AS [BankAdrLine2],
  p.[BankCtry] AS [BankCtry],
  p.[BankAddressType] AS [BankAddressType],
  p.[QRCode] AS [QRCode]
FROM [PayPayment] pp JOIN [Payment] p ON p.[PaymentId] = pp.[PaymentId] LEFT JOIN [Account] a ON a.[AccountId] = p.[AccountId] LEFT JOIN [PaymentList] pl ON pl.[PaymentListId] = p.[PaymentListId];

CREATE VIEW [VWPayPaymentSummary] AS
SELECT
  pp.[PayTechBankName] AS [PayTechBankName],
  pp.[PayValnerelClearingNo] AS [PayValnerelClearingNo],
  pp.[PayBankDescription] AS [PayBankDescription],
  COUNT(*) AS [Anzahl],
  SUM(p.[Amount]) AS [Total]
FROM [PayPayment] pp JOIN [Payment] p ON p.[PaymentId] = pp.[PaymentId]
GROUP BY pp.[PayTechBankName], pp.[PayValnerelClearingNo], pp.[PayBankDescription];

CREATE VIEW [VWPayment] AS
SELECT
  p.[PaymentId] AS [PaymentId],
  p.[CategoryId] AS [CategoryId],
  p.[AccountId] AS [AccountId],
  a.[Number] AS [Number],
  a.[BC] AS [BC],
  a.[Description] AS [Description],
  a.[HolderAddr1] AS [HolderAddr1],
  a.[HolderAddr2] AS [HolderAddr2],
  a.[HolderAddr3] AS [HolderAddr3],
  a.[HolderAddr4] AS [HolderAddr4],
  p.[PaymentType] AS [PaymentType],
  p.[DueDate] AS [DueDate],
  p.[Archived] AS [Archived],
  p.[Amount] AS [Amount],
  p.[BenAccount] AS [BenAccount],
  p.[BenAddr1] AS [BenAddr1],
  p.[BenAddr2] AS [BenAddr2],
  p.[BenAddr3] AS [BenAddr3],
  p.[BenAddr4] AS [BenAddr4],
  p.[BankAccount] AS [BankAccount],
  p.[BankBIC] AS [BankBIC],
  p.[BankBC] AS [BankBC],
  p.[BankAddr1] AS [BankAddr1],
  p.[BankAddr2] AS [BankAddr2],
  p.[BankAddr3] AS [BankAddr3],
  p.[BankAddr4] AS [BankAddr4],
  p.[BankInstruction] AS [BankInstruction],
  p.[Bookingtext] AS [Bookingtext],
  p.[ComReference] AS [ComReference],
  p.[Message] AS [Message],
  p.[Abroad] AS [Abroad],
  p.[Currency] AS [Currency],
  p.[Country] AS [Country],
  p.[Flag] AS [Flag],
  c.[Name] AS [CategoryName],
  p.[CMFibuName] AS [CMFibuName],
  p.[CMPeriodeId] AS [CMPeriodeId],
  p.[CMBookingId] AS [CMBookingId],
  p.[VisumUser1] AS [VisumUser1],
  p.[VisumUser2] AS [VisumUser2],
  e.[EbppPaymentId] AS [EbppPaymentId],
  e.[DocType] AS [DocType],
  e.[InDate] AS [InDate],
  e.[DetailLink1] AS [DetailLink1],
  e.[PdfAvailable] AS [PdfAvailable],
  e.[XmlAvailable] AS [XmlAvailable],
  pl.[Name] AS [ListName],
  pl.[DtaAbsId] AS [DtaAbsId],
  pl.[DtaAufId] AS [DtaAufId],
  p.[MandatorId] AS [MandatorId],
  a.[HolderName] AS [HolderName],
  a.[HolderStrtNm] AS [HolderStrtNm],
  a.[HolderBldgNb] AS [HolderBldgNb],
  a.[HolderPstCd] AS [HolderPstCd],
  a.[HolderTwnNm] AS [HolderTwnNm],
  a.[HolderAdrLine1] AS [HolderAdrLine1],
  a.[HolderAdrLine2] AS [HolderAdrLine2],
  a.[HolderCtry] AS [HolderCtry],
  a.[HolderAddressType] AS [HolderAddressType],
  p.[BenName] AS [BenName],
  p.[BenStrtNm] AS [BenStrtNm],
  p.[BenBldgNb] AS [BenBldgNb],
  p.[BenPstCd] AS [BenPstCd],
  p.[BenTwnNm] AS [BenTwnNm],
  p.[BenAdrLine1] AS [BenAdrLine1],
  p.[BenAdrLine2] AS [BenAdrLine2],
  p.[BenCtry] AS [BenCtry],
  p.[BenAddressType] AS [BenAddressType],
  p.[BankName] AS [BankName],
  p.[BankStrtNm] AS [BankStrtNm],
  p.[BankBldgNb] AS [BankBldgNb],
  p.[BankPstCd] AS [BankPstCd],
  p.[BankTwnNm] AS [BankTwnNm],
  p.[BankAdrLine1] AS [BankAdrLine1],
  p.[BankAdrLine2] AS [BankAdrLine2],
  p.[BankCtry] AS [BankCtry],
  p.[BankAddressType] AS [BankAddressType],
  COALESCE(p.[BenName], p.[BenAddr1]) AS [Beneficiary],
  COALESCE(p.[BankName], p.[BankAddr1]) AS [Bank],
  COALESCE(a.[HolderName], a.[HolderAddr1]) AS [Holder],
  p.[QRCode] AS [QRCode],
  p.[QRManuallyCreated] AS [QRManuallyCreated]
FROM [Payment] p LEFT JOIN [Account] a ON a.[AccountId] = p.[AccountId] LEFT JOIN [Category] c ON c.[CategoryId] = p.[CategoryId] LEFT JOIN [PaymentList] pl ON pl.[PaymentListId] = p.[PaymentListId] LEFT JOIN [EbppPayment] e ON e.[PaymentId] = p.[PaymentId]
WHERE p.[Archived] IS NULL;

CREATE VIEW [VWPaymentList] AS
SELECT
  pl.[PaymentListId] AS [PaymentListId],
  pl.[Name] AS [Name],
  pl.[Description] AS [Description],
  (SELECT COUNT(*) FROM [PaymentListItem] x WHERE x.[PaymentListId] = pl.[PaymentListId]) AS [Count],
  (SELECT SUM(x.[Amount]) FROM [PaymentListItem] x WHERE x.[PaymentListId] = pl.[PaymentListId]) AS [Amount],
  pl.[MandatorId] AS [MandatorId]
FROM [PaymentList] pl;

CREATE VIEW [VWPaymentListItem] AS
SELECT
  i.[PaymentListItemId] AS [PaymentListItemId],
  i.[CategoryId] AS [CategoryId],
  i.[AccountId] AS [AccountId],
  a.[Number] AS [Number],
  a.[BC] AS [BC],
  a.[Type] AS [Type],
  a.[Description] AS [Description],
  a.[HolderAddr1] AS [HolderAddr1],
  a.[HolderAddr2] AS [HolderAddr2],
  a.[HolderAddr3] AS [HolderAddr3],
  a.[HolderAddr4] AS [HolderAddr4],
  i.[PaymentType] AS [PaymentType],
  i.[Amount] AS [Amount],
  i.[BenAccount] AS [BenAccount],
  i.[BenAddr1] AS [BenAddr1],
  i.[BenAddr2] AS [BenAddr2],
  i.[BenAddr3] AS [BenAddr3],
  i.[BenAddr4] AS [BenAddr4],
  i.[BankAccount] AS [BankAccount],
  i.[BankBIC] AS [BankBIC],
  i.[BankBC] AS [BankBC],
  i.[BankAddr1] AS [BankAddr1],
  i.[BankAddr2] AS [BankAddr2],
  i.[BankAddr3] AS [BankAddr3],
  i.[BankAddr4] AS [BankAddr4],
  i.[BankInstruction] AS [BankInstruction],
  i.[Bookingtext] AS [Bookingtext],
  i.[ComReference] AS [ComReference],
  i.[Message] AS [Message],
  i.[Abroad] AS [Abroad],
  i.[Currency] AS [Currency],
  i.[Country] AS [Country],
  i.[Flag] AS [Flag],
  c.[Name] AS [CategoryName],
  i.[CMFibuSoll] AS [CMFibuSoll],
  i.[CMFibuHaben] AS [CMFibuHaben],
  i.[PaymentListId] AS [PaymentListId],
  a.[HolderName] AS [HolderName],
  a.[HolderStrtNm] AS [HolderStrtNm],
  a.[HolderBldgNb] AS [HolderBldgNb],
  a.[HolderPstCd] AS [HolderPstCd],
  a.[HolderTwnNm] AS [HolderTwnNm],
  a.[HolderAdrLine1] AS [HolderAdrLine1],
  a.[HolderAdrLine2] AS [HolderAdrLine2],
  a.[HolderCtry] AS [HolderCtry],
  a.[HolderAddressType] AS [HolderAddressType],
  i.[BenName] AS [BenName],
  i.[BenStrtNm] AS [BenStrtNm],
  i.[BenBldgNb] AS [BenBldgNb],
  i.[BenPstCd] AS [BenPstCd],
  i.[BenTwnNm] AS [BenTwnNm],
  i.[BenAdrLine1] AS [BenAdrLine1],
  i.[BenAdrLine2] AS [BenAdrLine2],
  i.[BenCtry] AS [BenCtry],
  i.[BenAddressType] AS [BenAddressType],
  i.[BankName] AS [BankName],
  i.[BankStrtNm] AS [BankStrtNm],
  i.[BankBldgNb] AS [BankBldgNb],
  i.[BankPstCd] AS [BankPstCd],
  i.[BankTwnNm] AS [BankTwnNm],
  i.[BankAdrLine1] AS [BankAdrLine1],
  i.[BankAdrLine2] AS [BankAdrLine2],
  i.[BankCtry] AS [BankCtry],
  i.[BankAddressType] AS [BankAddressType],
  i.[QRCode] AS [QRCode],
  i.[QRManuallyCreated] AS [QRManuallyCreated]
FROM [PaymentListItem] i LEFT JOIN [Account] a ON a.[AccountId] = i.[AccountId] LEFT JOIN [Category] c ON c.[CategoryId] = i.[CategoryId];

CREATE VIEW [VWPlannedTransaction] AS
SELECT
  pt.[PlannedTransactionId] AS [PlannedTransactionId],
  pt.[Description] AS [Description],
  pt.[AccountId] AS [AccountId],
  a.[Number] AS [Number],
  a.[Currency] AS [Currency],
  a.[PropNumber] AS [PropNumber],
  a.[BC] AS [BC],
  a.[Type] AS [Type],
  pt.[Amount] AS [Amount],
  pt.[Periode] AS [Periode],
  pt.[FirstEvent] AS [FirstEvent],
  pt.[Flag] AS [Flag],
  (SELECT COUNT(*) FROM [PlannedTransactionDescription] x WHERE x.[PlannedTransactionId] = pt.[PlannedTransactionId]) AS [SplitCount],
  (SELECT r.[Name] FROM [PlannedTransactionDescription] x JOIN [Category] r ON r.[CategoryId] = x.[CategoryId] WHERE x.[PlannedTransactionId] = pt.[PlannedTransactionId] ORDER BY x.[Index] LIMIT 1) AS [Category],
  (SELECT r.[Name] FROM [PlannedTransactionDescription] x JOIN [CostCenter] r ON r.[CostCenterId] = x.[CostCenterId] WHERE x.[PlannedTransactionId] = pt.[PlannedTransactionId] ORDER BY x.[Index] LIMIT 1) AS [CostCenter],
  (SELECT x.[Comment] FROM [PlannedTransactionDescription] x WHERE x.[PlannedTransactionId] = pt.[PlannedTransactionId] ORDER BY x.[Index] LIMIT 1) AS [Comment]
FROM [PlannedTransaction] pt LEFT JOIN [Account] a ON a.[AccountId] = pt.[AccountId];

CREATE VIEW [VWPlannedTransactionDescription] AS
SELECT
  d.[PlannedTransactionId] AS [PlannedTransactionId],
  (SELECT COUNT(*) FROM [PlannedTransactionDescription] x WHERE x.[PlannedTransactionId] = d.[PlannedTransactionId]) AS [SplitCount],
  c.[Name] AS [Category],
  cc.[Name] AS [CostCenter],
  d.[Comment] AS [Comment]
FROM [PlannedTransactionDescription] d LEFT JOIN [Category] c ON c.[CategoryId] = d.[CategoryId] LEFT JOIN [CostCenter] cc ON cc.[CostCenterId] = d.[CostCenterId];

CREATE VIEW [VWSummeWaehrung] AS
SELECT
  a.[Currency] AS [Currency],
  SUM(a.[Balance]) AS [SumSaldo]
FROM [Account] a
GROUP BY a.[Currency];

CREATE VIEW [VWUser] AS
SELECT
  u.[UserId] AS [UserId],
  u.[Name] AS [Name],
  u.[Description] AS [Description],
  u.[Type] AS [Type],
  (SELECT COUNT(*) FROM [MandatorUser] x WHERE x.[UserId] = u.[UserId]) AS [AnzMand],
  (SELECT COUNT(*) FROM [UserContract] x WHERE x.[UserId] = u.[UserId]) AS [AnzContract]
FROM [User] u;

CREATE VIEW [VWUserMandator] AS
SELECT
  u.[UserId] AS [UserId],
  u.[Name] AS [Name],
  m.[MandatorId] AS [MandatorId],
  m.[Name] AS [Mandator],
  m.[Number] AS [Number],
  m.[Password] AS [Password],
  m.[Description] AS [Description],
  m.[Address1] AS [Address1],
  m.[Address2] AS [Address2],
  m.[Address3] AS [Address3],
  m.[Address4] AS [Address4],
  m.[DBType] AS [DBType],
  m.[DBConnectionString] AS [DBConnectionString],
  m.[FIBUType] AS [FIBUType],
  m.[CMMandator] AS [CMMandator],
  m.[CMPassword] AS [CMPassword],
  u.[Type] AS [Type]
FROM [User] u JOIN [MandatorUser] mu ON mu.[UserId] = u.[UserId] JOIN [Mandator] m ON m.[MandatorId] = mu.[MandatorId];

-- NovaCloud (NAXDatabase's NaxDatabaseContext, written from its entities): the cloud registration, the service registrations of the
-- mandators with their cloud users and permissions, the synchronisation history and the recorded changes.
CREATE TABLE [Registration] (
  [Id] uniqueidentifier NOT NULL,
  [CreationDate] datetime NOT NULL,
  [TechnicalUserId] nvarchar(100),
  [CompanyName] nvarchar(100),
  [PostalCode] nvarchar(50),
  [City] nvarchar(100),
  [Country] nvarchar(100),
  [Street] nvarchar(100),
  [HouseNumber] nvarchar(50),
  [LastName] nvarchar(100),
  [FirstName] nvarchar(100),
  [Email] nvarchar(100),
  [Phone] nvarchar(50),
  [LicenseKey] nvarchar(50) NOT NULL,
  [PayMakerInstallationName] nvarchar(200),
  [EncryptedPassword] nvarchar(100) NOT NULL,
  [Code] nvarchar(100) NOT NULL,
  [State] integer NOT NULL,
  [PayMakerInstallationId] uniqueidentifier NOT NULL,
  PRIMARY KEY ([Id])
);

CREATE TABLE [ServiceRegistration] (
  [Id] uniqueidentifier NOT NULL,
  [CreationDate] datetime NOT NULL,
  [ServiceType] integer NOT NULL,
  [MandatorDescription] nvarchar(200),
  [NovaUserEmail] nvarchar(100) NOT NULL,
  [EncryptedPassword] nvarchar(100) NOT NULL,
  [NovaUserId] uniqueidentifier NOT NULL,
  [State] integer NOT NULL,
  [PayMakerOldMandatorId] integer NOT NULL,
  [PayMakerMandatorId] uniqueidentifier NOT NULL,
  PRIMARY KEY ([Id])
);

CREATE TABLE [NovaUser] (
  [Id] uniqueidentifier NOT NULL,
  [PayMakerUserId] uniqueidentifier NOT NULL,
  [NovaUserId] uniqueidentifier NOT NULL,
  [NovaUserName] nvarchar(100) NOT NULL,
  [CreationDate] datetime NOT NULL,
  PRIMARY KEY ([Id])
);

CREATE TABLE [NovaUserPermission] (
  [Id] uniqueidentifier NOT NULL,
  [CreationDate] datetime NOT NULL,
  [Description] nvarchar(100),
  [Permission] integer NOT NULL,
  [PayMakerCustomerId] uniqueidentifier NOT NULL,
  [ServiceRegistrationId] uniqueidentifier NOT NULL,
  [NovaUserId] uniqueidentifier NOT NULL,
  PRIMARY KEY ([Id])
);

CREATE TABLE [NovaCloudSyncHistory] (
  [Id] uniqueidentifier NOT NULL,
  [PayMakerMandatorId] uniqueidentifier NOT NULL,
  [PayMakerOldMandatorId] integer NOT NULL,
  [ObjectType] integer NOT NULL,
  [SyncState] integer NOT NULL,
  [TotalNrLocalRowsBeforeSync] integer NOT NULL,
  [TotalNrRemoteRowsBeforeSync] integer NOT NULL,
  [NrLocalModifiedRows] integer NOT NULL,
  [NrRemodeModifiedRows] integer NOT NULL,
  [NrAcceptedModificationsLocalDB] integer NOT NULL,
  [NrAcceptedModificationsRemoteDB] integer NOT NULL,
  [UploadDurationInMs] integer NOT NULL,
  [DownloadDurationInMs] integer NOT NULL,
  [SynchStart] datetime NOT NULL,
  [ErrorMsg] nvarchar,
  PRIMARY KEY ([Id])
);

-- The mandator and user of the running program (one row, written when they change) and whether its changes are recorded:
-- RequiresChangeTrackingData1 is set while the mandator is registered for the payment service.
CREATE TABLE [NovaCloudCurrentMandatorSetting] (
  [Id] uniqueidentifier NOT NULL,
  [CreationDate] datetime NOT NULL,
  [MandatorId] integer NOT NULL,
  [UserId] integer NOT NULL,
  [RequiresChangeTrackingData1] boolean NOT NULL,
  [RequiresChangeTrackingData2] boolean NOT NULL,
  [RequiresChangeTrackingData3] boolean NOT NULL,
  [RequiresChangeTrackingData4] boolean NOT NULL,
  [RequiresChangeTrackingData5] boolean NOT NULL,
  PRIMARY KEY ([Id])
);

CREATE TABLE [NovaCloudChangeTracking] (
  [Id] uniqueidentifier NOT NULL,
  [CreationDate] datetime NOT NULL,
  [ObjectId] uniqueidentifier NOT NULL,
  [MandatorId] integer NOT NULL,
  [UserId] integer NOT NULL,
  [TableName] nvarchar(100) NOT NULL,
  [ServiceType] integer NOT NULL,
  [FieldDescriptions] nvarchar(200),
  [AdditionalField1] nvarchar(200),
  [AdditionalField2] nvarchar(200),
  [AdditionalField3] nvarchar(200),
  [AdditionalField4] nvarchar(200),
  [AdditionalField5] nvarchar(100),
  [DatabaseOperation] integer NOT NULL,
  [SynchronizationDate] datetime,
  PRIMARY KEY ([Id])
);

-- Each change of the synchronised tables is recorded while the current mandator requires it: operation 1 added,
-- 2 modified, 0 deleted (DatabaseOperations), service type 0 (every service); a link of an account to a mandator
-- records the account's id as text in AdditionalField1.
CREATE TRIGGER [Account_NovaCloudInsert] AFTER INSERT ON [Account]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[AccountId], s.[MandatorId], s.[UserId], 'Account', 0, 1
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [Account_NovaCloudUpdate] AFTER UPDATE ON [Account]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[AccountId], s.[MandatorId], s.[UserId], 'Account', 0, 2
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [Account_NovaCloudDelete] AFTER DELETE ON [Account]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), OLD.[AccountId], s.[MandatorId], s.[UserId], 'Account', 0, 0
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [AccountPerMandator_NovaCloudInsert] AFTER INSERT ON [AccountPerMandator]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation], [AdditionalField1])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[AccountPerMandatorId], s.[MandatorId], s.[UserId], 'AccountPerMandator', 0, 1, lower(hex(substr(NEW.[AccountId],4,1))||hex(substr(NEW.[AccountId],3,1))||hex(substr(NEW.[AccountId],2,1))||hex(substr(NEW.[AccountId],1,1))||'-'||hex(substr(NEW.[AccountId],6,1))||hex(substr(NEW.[AccountId],5,1))||'-'||hex(substr(NEW.[AccountId],8,1))||hex(substr(NEW.[AccountId],7,1))||'-'||hex(substr(NEW.[AccountId],9,2))||'-'||hex(substr(NEW.[AccountId],11,6)))
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [AccountPerMandator_NovaCloudUpdate] AFTER UPDATE ON [AccountPerMandator]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation], [AdditionalField1])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[AccountPerMandatorId], s.[MandatorId], s.[UserId], 'AccountPerMandator', 0, 2, lower(hex(substr(NEW.[AccountId],4,1))||hex(substr(NEW.[AccountId],3,1))||hex(substr(NEW.[AccountId],2,1))||hex(substr(NEW.[AccountId],1,1))||'-'||hex(substr(NEW.[AccountId],6,1))||hex(substr(NEW.[AccountId],5,1))||'-'||hex(substr(NEW.[AccountId],8,1))||hex(substr(NEW.[AccountId],7,1))||'-'||hex(substr(NEW.[AccountId],9,2))||'-'||hex(substr(NEW.[AccountId],11,6)))
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [AccountPerMandator_NovaCloudDelete] AFTER DELETE ON [AccountPerMandator]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation], [AdditionalField1])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), OLD.[AccountPerMandatorId], s.[MandatorId], s.[UserId], 'AccountPerMandator', 0, 0, lower(hex(substr(OLD.[AccountId],4,1))||hex(substr(OLD.[AccountId],3,1))||hex(substr(OLD.[AccountId],2,1))||hex(substr(OLD.[AccountId],1,1))||'-'||hex(substr(OLD.[AccountId],6,1))||hex(substr(OLD.[AccountId],5,1))||'-'||hex(substr(OLD.[AccountId],8,1))||hex(substr(OLD.[AccountId],7,1))||'-'||hex(substr(OLD.[AccountId],9,2))||'-'||hex(substr(OLD.[AccountId],11,6)))
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [AccountTransaction_NovaCloudInsert] AFTER INSERT ON [AccountTransaction]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[AccountTransactionId], s.[MandatorId], s.[UserId], 'AccountTransaction', 0, 1
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [AccountTransaction_NovaCloudUpdate] AFTER UPDATE ON [AccountTransaction]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[AccountTransactionId], s.[MandatorId], s.[UserId], 'AccountTransaction', 0, 2
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [AccountTransaction_NovaCloudDelete] AFTER DELETE ON [AccountTransaction]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), OLD.[AccountTransactionId], s.[MandatorId], s.[UserId], 'AccountTransaction', 0, 0
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [Payment_NovaCloudInsert] AFTER INSERT ON [Payment]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[PaymentId], s.[MandatorId], s.[UserId], 'Payment', 0, 1
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [Payment_NovaCloudUpdate] AFTER UPDATE ON [Payment]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[PaymentId], s.[MandatorId], s.[UserId], 'Payment', 0, 2
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [Payment_NovaCloudDelete] AFTER DELETE ON [Payment]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), OLD.[PaymentId], s.[MandatorId], s.[UserId], 'Payment', 0, 0
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [NovaUser_NovaCloudInsert] AFTER INSERT ON [NovaUser]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[Id], s.[MandatorId], s.[UserId], 'NovaUser', 0, 1
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [NovaUser_NovaCloudUpdate] AFTER UPDATE ON [NovaUser]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[Id], s.[MandatorId], s.[UserId], 'NovaUser', 0, 2
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [NovaUser_NovaCloudDelete] AFTER DELETE ON [NovaUser]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), OLD.[Id], s.[MandatorId], s.[UserId], 'NovaUser', 0, 0
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [NovaUserPermission_NovaCloudInsert] AFTER INSERT ON [NovaUserPermission]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[Id], s.[MandatorId], s.[UserId], 'NovaUserPermission', 0, 1
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [NovaUserPermission_NovaCloudUpdate] AFTER UPDATE ON [NovaUserPermission]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), NEW.[Id], s.[MandatorId], s.[UserId], 'NovaUserPermission', 0, 2
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;

CREATE TRIGGER [NovaUserPermission_NovaCloudDelete] AFTER DELETE ON [NovaUserPermission]
BEGIN
  INSERT INTO [NovaCloudChangeTracking] ([Id], [CreationDate], [ObjectId], [MandatorId], [UserId], [TableName], [ServiceType], [DatabaseOperation])
  SELECT randomblob(16), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'), OLD.[Id], s.[MandatorId], s.[UserId], 'NovaUserPermission', 0, 0
  FROM [NovaCloudCurrentMandatorSetting] s WHERE s.[RequiresChangeTrackingData1] = 1;
END;
