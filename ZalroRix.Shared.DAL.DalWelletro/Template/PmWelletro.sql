CREATE TABLE [ClientRegistration] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [MachineName] nvarchar(200) NOT NULL,
  [LastAccess] datetime NOT NULL,
  [LastUser] nvarchar(100) NOT NULL
);

CREATE TABLE [ProductInformation] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [GUID] nvarchar(50),
  [SoftwareProduct] integer,
  [Product] nvarchar(50),
  [ProductXml] text,
  [LicenseXml] text,
  [License] integer,
  [BankId] integer,
  [LicenseKey] nvarchar(50),
  [InstallDate] datetime,
  [NbDemoDays] integer
);

CREATE TABLE [Version] (
  [VersionId] uniqueidentifier NOT NULL,
  [Version] integer NOT NULL,
  [MigrationDate] datetime NOT NULL,
  PRIMARY KEY ([VersionId])
);
