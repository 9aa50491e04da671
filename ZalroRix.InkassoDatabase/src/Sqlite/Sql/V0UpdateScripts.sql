--COMMENT: Initial Inkasso database (LSV billers, payers, lists, orders)

CREATE TABLE IF NOT EXISTS DatabaseVersion (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Version int NOT NULL,
    MigrationDate datetime NOT NULL,
    Comment nvarchar(50) NULL
);

CREATE TABLE IF NOT EXISTS LsvBiller (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    LsvId nvarchar(5) NULL,
    Iban nvarchar(35) NULL,
    EsrTn nvarchar(11) NULL,
    BesrId nvarchar(10) NULL,
    BankAddr1 nvarchar(50) NULL,
    BankAddr2 nvarchar(50) NULL,
    BankAddr3 nvarchar(50) NULL,
    BankName nvarchar(70) NULL,
    BankStrtNm nvarchar(70) NULL,
    BankBldgNb nvarchar(16) NULL,
    BankPstCd nvarchar(16) NULL,
    BankTwnNm nvarchar(35) NULL,
    BankAdrLine1 nvarchar(70) NULL,
    BankAdrLine2 nvarchar(70) NULL,
    BankCtry nvarchar(2) NULL,
    BankAddressType int NOT NULL,
    HolderAddr1 nvarchar(50) NULL,
    HolderAddr2 nvarchar(50) NULL,
    HolderAddr3 nvarchar(50) NULL,
    HolderName nvarchar(70) NULL,
    HolderStrtNm nvarchar(70) NULL,
    HolderBldgNb nvarchar(16) NULL,
    HolderPstCd nvarchar(16) NULL,
    HolderTwnNm nvarchar(35) NULL,
    HolderAdrLine1 nvarchar(70) NULL,
    HolderAdrLine2 nvarchar(70) NULL,
    HolderCtry nvarchar(2) NULL,
    HolderAddressType int NOT NULL,
    Currency nvarchar(3) NULL
);

CREATE TABLE IF NOT EXISTS LsvPayer (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Updated datetime NULL,
    Iban nvarchar(35) NULL,
    HolderAddr2 nvarchar(50) NULL,
    HolderAddr3 nvarchar(50) NULL,
    HolderName nvarchar(70) NULL,
    HolderStrtNm nvarchar(70) NULL,
    HolderBldgNb nvarchar(16) NULL,
    HolderPstCd nvarchar(16) NULL,
    HolderTwnNm nvarchar(35) NULL,
    HolderAdrLine1 nvarchar(70) NULL,
    HolderAdrLine2 nvarchar(70) NULL,
    HolderCtry nvarchar(2) NULL,
    HolderAddressType int NOT NULL,
    BcNummber nvarchar(5) NULL,
    BankName nvarchar(70) NULL,
    BankStrtNm nvarchar(70) NULL,
    BankBldgNb nvarchar(16) NULL,
    BankPstCd nvarchar(16) NULL,
    BankTwnNm nvarchar(35) NULL,
    BankAdrLine1 nvarchar(70) NULL,
    BankAdrLine2 nvarchar(70) NULL,
    BankCtry nvarchar(2) NULL,
    BankAddressType int NOT NULL,
    LsvMethod int NOT NULL,
    LastBilled datetime NULL,
    LastBillingText nvarchar(255) NULL,
    AdditionalText nvarchar(255) NULL,
    Created datetime NOT NULL
);

CREATE TABLE IF NOT EXISTS LsvList (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(255) NULL,
    NextBillingDate datetime NOT NULL,
    BillingPeriode int NOT NULL
);

CREATE TABLE IF NOT EXISTS LsvPayerList (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    LsvPayerId uniqueidentifier NOT NULL REFERENCES LsvPayer (Id) ON DELETE CASCADE,
    LsvListId uniqueidentifier NOT NULL REFERENCES LsvList (Id) ON DELETE CASCADE,
    Currency nvarchar(3) NOT NULL,
    Amount decimal(18, 2) NOT NULL,
    Message nvarchar(255) NULL,
    AdditionalText nvarchar(255) NULL
);

CREATE TABLE IF NOT EXISTS LsvOrder (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    OrderNumber int NOT NULL,
    OrderId nvarchar(18) NULL,
    LsvPayerId uniqueidentifier NULL REFERENCES LsvPayer (Id),
    DueDate datetime NOT NULL,
    Updated datetime NULL,
    LsvCreationDate datetime NULL,
    Paid datetime NULL,
    HolderAddr2 nvarchar(50) NULL,
    HolderAddr3 nvarchar(50) NULL,
    HolderName nvarchar(70) NULL,
    HolderStrtNm nvarchar(70) NULL,
    HolderBldgNb nvarchar(16) NULL,
    HolderPstCd nvarchar(16) NULL,
    HolderTwnNm nvarchar(35) NULL,
    HolderAdrLine1 nvarchar(70) NULL,
    HolderAdrLine2 nvarchar(70) NULL,
    HolderCtry nvarchar(2) NULL,
    HolderAddressType int NOT NULL,
    Iban nvarchar(35) NULL,
    BcNummber nvarchar(5) NULL,
    LsvMethod int NOT NULL,
    Currency nvarchar(3) NOT NULL,
    Amount decimal(18, 2) NOT NULL,
    AmountPaid decimal(18, 2) NOT NULL,
    Message1 nvarchar(35) NULL,
    Message2 nvarchar(35) NULL,
    Message3 nvarchar(35) NULL,
    Message4 nvarchar(35) NULL,
    AdditionalText nvarchar(35) NULL,
    Created datetime NOT NULL
);

CREATE INDEX IF NOT EXISTS IX_LsvPayerList_LsvPayerId ON LsvPayerList (LsvPayerId);
CREATE INDEX IF NOT EXISTS IX_LsvPayerList_LsvListId ON LsvPayerList (LsvListId);
CREATE INDEX IF NOT EXISTS IX_LsvOrder_LsvPayerId ON LsvOrder (LsvPayerId)
