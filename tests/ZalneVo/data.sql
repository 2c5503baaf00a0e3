-- Test data beside 002_ZalneVo/example.sql (booking 1001).
INSERT INTO Bookings (BookingNumber, ItemCode, ItemPrice, Status, ClientCode, ArrivalDate, DepartureDate, Invoiced, InvoiceNum, DurationCharged)
VALUES (1000, 'UNIT-02', 250, 'B', 'C001', '2026-10-01 00:00:00', '2026-10-05 00:00:00', 1, 'INV000', 4);
INSERT INTO Bookings (BookingNumber, ItemCode, ItemPrice, Status, ClientCode, ArrivalDate, DepartureDate, Invoiced, InvoiceNum, DurationCharged)
VALUES (1002, 'UNIT-03', 100, 'Q', 'C001', '2026-11-20 00:00:00', '2026-12-02 00:00:00', 1, 'INV002', 12);
INSERT INTO Bookings (BookingNumber, ItemCode, ItemPrice, Status, ClientCode, ArrivalDate, DepartureDate, Invoiced, InvoiceNum, DurationCharged)
VALUES (1003, 'UNIT-04', 100, 'P', 'C001', '2026-11-05 00:00:00', '2026-11-06 00:00:00', 0, '', 1);
INSERT INTO Bookings (BookingNumber, ItemCode, ItemPrice, Status, ClientCode, ArrivalDate, DepartureDate, Invoiced, InvoiceNum, DurationCharged)
VALUES (1004, 'UNIT-05', 100, 'A', 'C002', '2026-11-05 00:00:00', '2026-11-06 00:00:00', 1, 'INV004', 1);
INSERT INTO CustomerMaster (Number, Description) VALUES ('C002', 'Bob Jones');
INSERT INTO CustomerMaster (Number, Description) VALUES ('C002', 'Bob Jones (copy)');
INSERT INTO Rates (Code, Description, ReportGroup) VALUES ('ZWASH', 'Window wash', 10);
INSERT INTO Rates (Code, Description, ReportGroup) VALUES ('BLINEN', 'Linen', 10);
INSERT INTO ReservationAdditionalCosts (Id, Type, ReservationNum, Qty, RateCode, ExclCharge, InclCharge, Remarks) VALUES (2, 0, 1002, 1, 'ZWASH', 50, 50, '');
INSERT INTO ReservationAdditionalCosts (Id, Type, ReservationNum, Qty, RateCode, ExclCharge, InclCharge, Remarks) VALUES (3, 1, 1002, 0, '', 0, 0, 'A remark');
INSERT INTO ReservationAdditionalCosts (Id, Type, ReservationNum, Qty, RateCode, ExclCharge, InclCharge, Remarks) VALUES (4, 0, 1002, 1, 'BLINEN', 30, 30, '');
INSERT INTO TransactionHeader (Id, TransactionType, PaymentType, DocumentNum, PaymentDate) VALUES (3, 16, 3, 'REC003', '2026-11-21 00:00:00');
INSERT INTO TransactionHeader (Id, TransactionType, PaymentType, DocumentNum, PaymentDate) VALUES (4, 16, 0, 'REC004', '2026-11-22 00:00:00');
INSERT INTO TransactionHeader (Id, TransactionType, PaymentType, DocumentNum, PaymentDate) VALUES (5, 0, 0, 'INV002', '2026-11-22 00:00:00');
INSERT INTO BookingReceiptMatch (TransactionId, ResNum, Amount) VALUES (3, 1002, 200);
INSERT INTO BookingReceiptMatch (TransactionId, ResNum, Amount) VALUES (4, 1002, 60);
INSERT INTO BookingReceiptMatch (TransactionId, ResNum, Amount) VALUES (5, 1002, 90);
INSERT INTO TransactionDeletedPayments (TransId) VALUES (4);
INSERT INTO OpenItemAllocations (BookingNumber, TransactionID, AddCostId, AllocationType, AllocatedAmount, AllocationDate, DateMilliSec, AutoAllocation, AutoOrder, ReportGroupId, SameGroupOrder)
VALUES (1002, 3, -1, 0, 20, '2026-11-21 10:15:30', 250, 0, 0, 0, -1);
INSERT INTO OpenItemAllocations (BookingNumber, TransactionID, AddCostId, AllocationType, AllocatedAmount, AllocationDate, DateMilliSec, AutoAllocation, AutoOrder, ReportGroupId, SameGroupOrder)
VALUES (1002, 4, -1, 0, 60, '2026-11-22 09:00:00', 0, 0, 0, 0, -1);
INSERT INTO OpenItemAllocations (BookingNumber, TransactionID, AddCostId, AllocationType, AllocatedAmount, AllocationDate, DateMilliSec, AutoAllocation, AutoOrder, ReportGroupId, SameGroupOrder)
VALUES (1002, 4, 2, 1, 10, '2026-11-22 09:00:00', 0, 0, 0, 10, 1);
