-- The tables that RelationsLink.DB reads, in SQLite's dialect (see stubs/OleDb).
CREATE TABLE AdditionalEmail (
    Number INTEGER PRIMARY KEY,
    Email TEXT,
    Person TEXT,
    Position TEXT,
    Cust BIT,
    LinkCode TEXT,
    Cell TEXT,
    Remarks TEXT,
    "Default" BIT,
    IdNumber TEXT,
    Telephone TEXT,
    Fax TEXT,
    SendEmail BIT,
    Address1 TEXT,
    Address2 TEXT,
    Address3 TEXT,
    Address4 TEXT,
    Address5 TEXT
);

CREATE TABLE CustomerDetails (
    CustCode TEXT,
    IdNumber TEXT
);
