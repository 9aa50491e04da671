-- The tables of ValnerelDbContext (connection "LoginDomainDbContext") for SQLite, as its entity maps lay them out.
-- Date columns (datetime2 on the server) are datetime here. The row version ConcurrencyTimestamp (rowversion on the
-- server) is a blob that the store sets: a new random value on insert (default) and on every update (trigger).
-- Guids are kept as text (connection string BinaryGUID=False), as BatchLog.DeleteExtension compares them with text.

CREATE TABLE Valnerel_Proxy (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(256) NOT NULL,
    Host nvarchar(256) NOT NULL,
    Port int NOT NULL,
    Userid nvarchar(256),
    Password nvarchar(256),
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8))
);

CREATE TABLE Valnerel_Contract (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Number nvarchar,
    UniqueNumber nvarchar,
    Description nvarchar,
    BankId nvarchar(32) NOT NULL,
    BankName nvarchar(256) NOT NULL,
    BankOrt nvarchar(256) NOT NULL,
    ModuleState nvarchar,
    Parameter nvarchar,
    LastConnection datetime NOT NULL,
    LastMessage nvarchar,
    LastMessageRead bit NOT NULL,
    Type nvarchar,
    AuthMode nvarchar,
    InitState nvarchar,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8)),
    ProxyId uniqueidentifier REFERENCES Valnerel_Proxy (Id)
);

CREATE TABLE Valnerel_FileReference (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    OriginalName nvarchar(256) NOT NULL,
    OriginalPath nvarchar(256),
    OriginalShortName nvarchar(256),
    OriginalShortPath nvarchar(256),
    SubDir nvarchar(256) NOT NULL,
    Format nvarchar NOT NULL,
    OriginalLastModified datetime NOT NULL,
    OriginalFileSize int NOT NULL,
    CheckSum nvarchar(32) NOT NULL,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8))
);

-- The rest of a secured file's row: its data, encrypted, in column Number.
CREATE TABLE Valnerel_SecuredFile (
    Id uniqueidentifier NOT NULL PRIMARY KEY REFERENCES Valnerel_FileReference (Id),
    Number blob
);

CREATE TABLE Valnerel_AttachedFile (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Parent uniqueidentifier NOT NULL,
    Tag nvarchar(256),
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8)),
    FileId uniqueidentifier NOT NULL REFERENCES Valnerel_FileReference (Id)
);

CREATE TABLE Valnerel_BatchLog (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    StartedAt datetime,
    FinishedAt datetime,
    CallbackUrl nvarchar,
    LoginToken nvarchar,
    IdleSemaphore nvarchar(127),
    SessionHandle nvarchar(255),
    State nvarchar,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8)),
    ContractId uniqueidentifier NOT NULL REFERENCES Valnerel_Contract (Id),
    LogId uniqueidentifier NOT NULL REFERENCES Valnerel_FileReference (Id)
);

CREATE TABLE Valnerel_BatchLogItem (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    StartedAt datetime,
    FinishedAt datetime,
    Sequence int NOT NULL,
    TransferId nvarchar(512),
    DetailInfo nvarchar,
    Parameter nvarchar,
    Type nvarchar,
    State nvarchar,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8)),
    BatchLogId uniqueidentifier NOT NULL REFERENCES Valnerel_BatchLog (Id)
);

-- Shares its key with its batch log.
CREATE TABLE Valnerel_CommProcess (
    Id uniqueidentifier NOT NULL PRIMARY KEY REFERENCES Valnerel_BatchLog (Id),
    ProcessId int NOT NULL,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8))
);

-- Shares its key with its batch log; Tag, Data and Buttons are encrypted.
CREATE TABLE Valnerel_MetaXchange (
    Id uniqueidentifier NOT NULL PRIMARY KEY REFERENCES Valnerel_BatchLog (Id),
    Semaphore nvarchar NOT NULL,
    Type nvarchar NOT NULL,
    Tag nvarchar NOT NULL,
    Data nvarchar,
    Buttons nvarchar,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8))
);

-- Tag and Data are encrypted.
CREATE TABLE Valnerel_MetaData (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Type nvarchar NOT NULL,
    Tag nvarchar NOT NULL,
    Data nvarchar,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8)),
    ContractId uniqueidentifier NOT NULL REFERENCES Valnerel_Contract (Id)
);

CREATE TABLE Valnerel_Session (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    IsAllowed bit NOT NULL,
    IsActive bit NOT NULL,
    SequenceNumber int NOT NULL,
    SequenceErrorAt datetime,
    ExpectedSequenceNumber int NOT NULL,
    SentSequenceNumber int NOT NULL,
    Type nvarchar,
    CreatedAt datetime NOT NULL,
    CreatedByUserId uniqueidentifier NOT NULL,
    ModifiedAt datetime NOT NULL,
    ModifiedByUserId uniqueidentifier NOT NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ConcurrencyTimestamp blob NOT NULL DEFAULT (randomblob(8)),
    ContractId uniqueidentifier NOT NULL REFERENCES Valnerel_Contract (Id)
);

CREATE TRIGGER Valnerel_Proxy_RowVersion AFTER UPDATE ON Valnerel_Proxy
BEGIN UPDATE Valnerel_Proxy SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_Contract_RowVersion AFTER UPDATE ON Valnerel_Contract
BEGIN UPDATE Valnerel_Contract SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_FileReference_RowVersion AFTER UPDATE ON Valnerel_FileReference
BEGIN UPDATE Valnerel_FileReference SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_AttachedFile_RowVersion AFTER UPDATE ON Valnerel_AttachedFile
BEGIN UPDATE Valnerel_AttachedFile SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_BatchLog_RowVersion AFTER UPDATE ON Valnerel_BatchLog
BEGIN UPDATE Valnerel_BatchLog SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_BatchLogItem_RowVersion AFTER UPDATE ON Valnerel_BatchLogItem
BEGIN UPDATE Valnerel_BatchLogItem SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_CommProcess_RowVersion AFTER UPDATE ON Valnerel_CommProcess
BEGIN UPDATE Valnerel_CommProcess SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_MetaXchange_RowVersion AFTER UPDATE ON Valnerel_MetaXchange
BEGIN UPDATE Valnerel_MetaXchange SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_MetaData_RowVersion AFTER UPDATE ON Valnerel_MetaData
BEGIN UPDATE Valnerel_MetaData SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Valnerel_Session_RowVersion AFTER UPDATE ON Valnerel_Session
BEGIN UPDATE Valnerel_Session SET ConcurrencyTimestamp = randomblob(8) WHERE rowid = NEW.rowid; END;
