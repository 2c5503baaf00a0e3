-- The tables that ZalneVo's SQL reads and writes, with the columns that its queries and its
-- Populate...FromDR methods use, in SQLite's dialect (see stubs/OleDb).
CREATE TABLE Bookings (
    BookingNumber INTEGER PRIMARY KEY,
    ItemCode TEXT,
    ItemPrice CURRENCY,
    Status TEXT,
    ClientCode TEXT,
    ArrivalDate DATETIME,
    DepartureDate DATETIME,
    Invoiced BIT,
    InvoiceNum TEXT,
    DurationCharged DECIMAL
);

CREATE TABLE ReservationAdditionalCosts (
    Id INTEGER PRIMARY KEY,
    Type INTEGER,
    ReservationNum INTEGER,
    Qty DECIMAL,
    RateCode TEXT,
    ExclCharge CURRENCY,
    InclCharge CURRENCY,
    Remarks TEXT
);

CREATE TABLE Rates (
    Code TEXT PRIMARY KEY,
    Description TEXT,
    ReportGroup INTEGER
);

CREATE TABLE RateReportGroups (
    ID INTEGER PRIMARY KEY,
    ZalvoviaID INTEGER,
    Description TEXT
);

CREATE TABLE OpenItemPrecedence (
    ReportGrpId INTEGER,
    PrecedenceLvl INTEGER
);

CREATE TABLE OpenItemAllocations (
    ID INTEGER PRIMARY KEY,
    BookingNumber INTEGER,
    TransactionID INTEGER,
    AddCostId INTEGER,
    AllocationType INTEGER,
    AllocatedAmount CURRENCY,
    AllocationDate DATETIME,
    DateMilliSec INTEGER,
    AutoAllocation BIT,
    AutoOrder INTEGER,
    ReportGroupId INTEGER,
    SameGroupOrder INTEGER
);

CREATE TABLE TransactionHeader (
    Id INTEGER PRIMARY KEY,
    TransactionType INTEGER,
    PaymentType INTEGER,
    DocumentNum TEXT,
    PaymentDate DATETIME
);

CREATE TABLE BookingReceiptMatch (
    TransactionId INTEGER,
    ResNum INTEGER,
    Amount CURRENCY
);

CREATE TABLE TransactionDeletedPayments (
    TransId INTEGER
);

CREATE TABLE CustomerMaster (
    Number TEXT,
    Description TEXT
);

CREATE TABLE PastelEvoSettings (
    ServerName TEXT,
    ServerUser TEXT,
    ServerPass TEXT,
    EvolutionDBName TEXT,
    Serial TEXT,
    AuthKey TEXT,
    UseDefaultEvoCommon BIT,
    CommonServerName TEXT,
    CommonServerUser TEXT,
    CommonServerPass TEXT,
    CommonDBName TEXT,
    EvoBranchID INTEGER
);
