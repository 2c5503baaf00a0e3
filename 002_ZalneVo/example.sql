-- Example data for schema.sql: booking 1001 with rent of 500, a cleaning cost of 115 in report
-- group 10, and receipts of 400 and 300 (transaction type 16 is TransactionType.Receipt).
INSERT INTO Bookings (BookingNumber, ItemCode, ItemPrice, Status, ClientCode, ArrivalDate, DepartureDate, Invoiced, InvoiceNum, DurationCharged)
VALUES (1001, 'UNIT-01', 500, 'A', 'C001', '2026-11-01 00:00:00', '2026-11-30 00:00:00', 1, 'INV001', 1);
INSERT INTO CustomerMaster (Number, Description) VALUES ('C001', 'Ann Smith');
INSERT INTO RateReportGroups (ID, ZalvoviaID, Description) VALUES (1, 10, 'Cleaning');
INSERT INTO Rates (Code, Description, ReportGroup) VALUES ('CLEAN', 'Cleaning', 10);
INSERT INTO ReservationAdditionalCosts (Id, Type, ReservationNum, Qty, RateCode, ExclCharge, InclCharge, Remarks)
VALUES (1, 0, 1001, 1, 'CLEAN', 100, 115, 'Final clean');
INSERT INTO TransactionHeader (Id, TransactionType, PaymentType, DocumentNum, PaymentDate) VALUES (1, 16, 0, 'REC001', '2026-11-02 00:00:00');
INSERT INTO TransactionHeader (Id, TransactionType, PaymentType, DocumentNum, PaymentDate) VALUES (2, 16, 6, 'REC002', '2026-11-15 00:00:00');
INSERT INTO BookingReceiptMatch (TransactionId, ResNum, Amount) VALUES (1, 1001, 400);
INSERT INTO BookingReceiptMatch (TransactionId, ResNum, Amount) VALUES (2, 1001, 300);
