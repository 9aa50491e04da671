CREATE TABLE [BankFeature] (
  [BankFeatureId] uniqueidentifier NOT NULL,
  [VALNERELClearingNo] nvarchar(50) NOT NULL,
  [IBANConverterDebit] boolean NOT NULL,
  [IBANConverterCredit] boolean NOT NULL,
  [DTA] boolean,
  [EZAG] boolean,
  [Pain001] boolean NOT NULL,
  [Pain002] boolean NOT NULL,
  [Pain007] boolean NOT NULL,
  [Pain008] boolean NOT NULL,
  [Camt052] boolean NOT NULL,
  [Camt053] boolean NOT NULL,
  [Camt054] boolean NOT NULL,
  [SendOnlyIso] boolean,
  [ExportOnlyIso] boolean,
  [SetIsoAsDefault] boolean,
  PRIMARY KEY ([BankFeatureId])
);

CREATE TABLE [Currency] (
  [CurrencyID] integer PRIMARY KEY AUTOINCREMENT,
  [IsoCode] nvarchar(50),
  [Name] nvarchar(50),
  [Rate] numeric,
  [LastUpdate] datetime
);

CREATE TABLE [EzagLand] (
  [EzagLandId] integer PRIMARY KEY AUTOINCREMENT,
  [Kennzeichen] nvarchar(2) NOT NULL,
  [LandG] nvarchar(50) NOT NULL,
  [LandF] nvarchar(50),
  [LandI] nvarchar(50),
  [LandE] nvarchar(50)
);

CREATE TABLE [InfoUrl] (
  [InfoUrlId] uniqueidentifier NOT NULL,
  [Key] nchar(100) NOT NULL,
  [Description] nchar(100),
  [UrlDe] nchar(254) NOT NULL,
  [UrlFr] nchar(254),
  [UrlIt] nchar(254),
  [UrlEn] nchar(254),
  PRIMARY KEY ([InfoUrlId])
);

CREATE TABLE [LkpPaymentMethod] (
  [IdPaymentMethod] integer NOT NULL DEFAULT 0,
  [Code] nvarchar(20),
  [Description] nvarchar(100),
  [Percentage] decimal DEFAULT 1,
  [IsDownloadMinUsages] boolean,
  PRIMARY KEY ([IdPaymentMethod])
);

CREATE TABLE [Permission] (
  [PermissionID] integer PRIMARY KEY AUTOINCREMENT,
  [Description] nvarchar(50) NOT NULL,
  [ComponentPermission] integer NOT NULL,
  [Type] integer
);

CREATE TABLE [PlzOrt] (
  [PlzOrtID] integer PRIMARY KEY AUTOINCREMENT,
  [Plz] nvarchar(8) NOT NULL,
  [Ort] nvarchar(80) NOT NULL,
  [Kanton] nvarchar(2)
);

CREATE TABLE [ProductCodes] (
  [CodeName] nvarchar(50) NOT NULL,
  [OnlineShopName] nvarchar(50) NOT NULL,
  [CodeId] integer NOT NULL,
  [Description] ntext,
  [IsOpenLicence] boolean NOT NULL,
  [IsRetail] boolean NOT NULL,
  PRIMARY KEY ([CodeName], [OnlineShopName])
);

CREATE TABLE [TBFinanceLinks] (
  [DSN] integer PRIMARY KEY AUTOINCREMENT,
  [Typ] integer,
  [BankId] integer,
  [Icon] nvarchar(250),
  [Bezeichnung] nvarchar(250),
  [URLDe] nvarchar(250),
  [URLFr] nvarchar(250),
  [URLIt] nvarchar(250),
  [URLEn] nvarchar(250),
  [VALNERELClearingNo] nvarchar(50)
);

CREATE TABLE [Theme] (
  [ThemeId] integer PRIMARY KEY AUTOINCREMENT,
  [Protected] boolean,
  [DefaultTheme] boolean,
  [Name] nvarchar(50) NOT NULL,
  [ButtonHeight] integer NOT NULL,
  [OverflowPanelHeight] integer NOT NULL,
  [DialogBackground] integer NOT NULL,
  [PanelColor] integer NOT NULL,
  [BorderColor] integer NOT NULL,
  [ButtonDialogBack] integer NOT NULL,
  [ButtonMouseOverBegin] integer NOT NULL,
  [ButtonMouseOverEnd] integer NOT NULL,
  [ButtonMouseOverMiddleBegin] integer NOT NULL,
  [ButtonMouseOverMiddleEnd] integer NOT NULL,
  [ButtonNormalBegin] integer NOT NULL,
  [ButtonNormalEnd] integer NOT NULL,
  [ButtonNormalMiddleBegin] integer NOT NULL,
  [ButtonNormalMiddleEnd] integer NOT NULL,
  [ButtonSelectedBegin] integer NOT NULL,
  [ButtonSelectedEnd] integer NOT NULL,
  [ButtonSelectedMiddleBegin] integer NOT NULL,
  [ButtonSelectedMiddleEnd] integer NOT NULL,
  [CaptionBegin] integer NOT NULL,
  [CaptionDescBegin] integer NOT NULL,
  [CaptionDescEnd] integer NOT NULL,
  [CaptionEnd] integer NOT NULL,
  [CaptionTextColor] integer NOT NULL,
  [MenuBackColor] integer NOT NULL,
  [SelectedTextColor] integer NOT NULL,
  [SeparatorDark] integer NOT NULL,
  [SeparatorLight] integer NOT NULL,
  [TextColor] integer NOT NULL,
  [AlternateData] integer NOT NULL,
  [PaintAngle] integer NOT NULL,
  [PaintRatio] float NOT NULL,
  [ButtonDialogOuterBorder] integer NOT NULL,
  [ButtonDialogInnerBorder] integer,
  [GrouperTitleBack] integer NOT NULL,
  [GrouperBorder] integer NOT NULL
);

CREATE TABLE [Version] (
  [VersionId] uniqueidentifier NOT NULL,
  [Version] integer NOT NULL,
  [MigrationDate] datetime NOT NULL,
  PRIMARY KEY ([VersionId])
);

-- The permissions a user can be given per mandator (Type 1: DlgUser/DlgMandator list them, MandatorUserPermission stores
-- the granted ComponentPermission values). CompleteAccess (16) is the administrator's and is not granted.
INSERT INTO [Permission] ([Description], [ComponentPermission], [Type]) VALUES
  ('Benutzer verwalten', 1, 1),
  ('Verträge verwalten', 2, 1),
  ('Mandanten verwalten', 3, 1),
  ('Zahlungen anzeigen', 4, 1),
  ('Zahlungen erfassen und bearbeiten', 5, 1),
  ('Zahlungen übermitteln', 6, 1),
  ('Kontoauszüge anzeigen', 7, 1),
  ('Kontoauszüge bearbeiten', 8, 1),
  ('Kontoauszüge abholen', 9, 1),
  ('Zahlungen visieren', 10, 1),
  ('Finanzverwaltung anzeigen', 11, 1),
  ('E-Dokumente anzeigen', 12, 1),
  ('E-Dokumente abholen', 13, 1),
  ('Kontoüberträge erfassen', 14, 1),
  ('Einzelunterschrift', 15, 1);

-- The countries of the address fields (EzgLandManager: code, German, French, Italian and English name): the ones the
-- address lists put first, and the other European countries, the United Kingdom and North America.
INSERT INTO [EzagLand] ([Kennzeichen], [LandG], [LandF], [LandI], [LandE]) VALUES
  ('CH', 'Schweiz', 'Suisse', 'Svizzera', 'Switzerland'),
  ('LI', 'Liechtenstein', 'Liechtenstein', 'Liechtenstein', 'Liechtenstein'),
  ('DE', 'Deutschland', 'Allemagne', 'Germania', 'Germany'),
  ('AT', 'Österreich', 'Autriche', 'Austria', 'Austria'),
  ('FR', 'Frankreich', 'France', 'Francia', 'France'),
  ('IT', 'Italien', 'Italie', 'Italia', 'Italy'),
  ('US', 'Vereinigte Staaten', 'Etats-Unis', 'Stati Uniti', 'United States'),
  ('BE', 'Belgien', 'Belgique', 'Belgio', 'Belgium'),
  ('BG', 'Bulgarien', 'Bulgarie', 'Bulgaria', 'Bulgaria'),
  ('CA', 'Kanada', 'Canada', 'Canada', 'Canada'),
  ('CY', 'Zypern', 'Chypre', 'Cipro', 'Cyprus'),
  ('CZ', 'Tschechien', 'Tchéquie', 'Cechia', 'Czechia'),
  ('DK', 'Dänemark', 'Danemark', 'Danimarca', 'Denmark'),
  ('EE', 'Estland', 'Estonie', 'Estonia', 'Estonia'),
  ('ES', 'Spanien', 'Espagne', 'Spagna', 'Spain'),
  ('FI', 'Finnland', 'Finlande', 'Finlandia', 'Finland'),
  ('GB', 'Vereinigtes Königreich', 'Royaume-Uni', 'Regno Unito', 'United Kingdom'),
  ('GR', 'Griechenland', 'Grèce', 'Grecia', 'Greece'),
  ('HR', 'Kroatien', 'Croatie', 'Croazia', 'Croatia'),
  ('HU', 'Ungarn', 'Hongrie', 'Ungheria', 'Hungary'),
  ('IE', 'Irland', 'Irlande', 'Irlanda', 'Ireland'),
  ('IS', 'Island', 'Islande', 'Islanda', 'Iceland'),
  ('LT', 'Litauen', 'Lituanie', 'Lituania', 'Lithuania'),
  ('LU', 'Luxemburg', 'Luxembourg', 'Lussemburgo', 'Luxembourg'),
  ('LV', 'Lettland', 'Lettonie', 'Lettonia', 'Latvia'),
  ('MC', 'Monaco', 'Monaco', 'Monaco', 'Monaco'),
  ('MT', 'Malta', 'Malte', 'Malta', 'Malta'),
  ('NL', 'Niederlande', 'Pays-Bas', 'Paesi Bassi', 'Netherlands'),
  ('NO', 'Norwegen', 'Norvège', 'Norvegia', 'Norway'),
  ('PL', 'Polen', 'Pologne', 'Polonia', 'Poland'),
  ('PT', 'Portugal', 'Portugal', 'Portogallo', 'Portugal'),
  ('RO', 'Rumänien', 'Roumanie', 'Romania', 'Romania'),
  ('SE', 'Schweden', 'Suède', 'Svezia', 'Sweden'),
  ('SI', 'Slowenien', 'Slovénie', 'Slovenia', 'Slovenia'),
  ('SK', 'Slowakei', 'Slovaquie', 'Slovacchia', 'Slovakia'),
  ('SM', 'San Marino', 'Saint-Marin', 'San Marino', 'San Marino'),
  ('VA', 'Vatikanstadt', 'Vatican', 'Città del Vaticano', 'Vatican City');

-- BankFeature: the row of clearing number "0" holds what a bank without a row of its own supports (BankFeature's
-- lookups fall back to it). Swiss banks take payments only as ISO 20022 (pain.001, status pain.002) since DTA/EZAG
-- ended, so ISO 20022 is sent, exported and preset for every bank.
INSERT INTO [BankFeature] ([BankFeatureId], [VALNERELClearingNo], [IBANConverterDebit], [IBANConverterCredit], [DTA], [EZAG],
  [Pain001], [Pain002], [Pain007], [Pain008], [Camt052], [Camt053], [Camt054], [SendOnlyIso], [ExportOnlyIso], [SetIsoAsDefault])
VALUES (randomblob(16), '0', 0, 0, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 1);

-- ProductCodes: the name of this product (SoftwareProduct code 1, the program's ProductId): the window title, the
-- demo text and the data import's list of other installations read it by the ProductId.
INSERT INTO [ProductCodes] ([CodeName], [OnlineShopName], [CodeId], [Description], [IsOpenLicence], [IsRetail])
VALUES ('SoftwareProduct', 'paymentstudio', 1, 'PaymentStudio', 0, 0);
