INSERT INTO AdditionalEmail (Number, Email, Person, Position, Cust, LinkCode, Cell, Remarks, "Default", IdNumber, Telephone, Fax, SendEmail, Address1, Address2, Address3, Address4, Address5)
VALUES (1, 'ann@example.com', 'Ann', 'Owner', 1, 'C001', '082', 'Main contact', 1, '800101', '011', '012', 1, '1 Long St', 'Gardens', 'Cape Town', 'WC', '8001');
INSERT INTO AdditionalEmail (Number, Cust, LinkCode) VALUES (2, 1, 'C002');
INSERT INTO AdditionalEmail (Number, Email, Person, Cust, LinkCode, "Default", SendEmail) VALUES (3, 'sam@example.com', 'Sam', 0, 'S001', 0, 1);
INSERT INTO AdditionalEmail (Number, Email, Person, Cust, LinkCode, "Default", SendEmail) VALUES (4, 'sue@example.com', 'Sue', 0, 'C001', 0, 0);
INSERT INTO CustomerDetails (CustCode, IdNumber) VALUES ('C001', '800101');
INSERT INTO CustomerDetails (CustCode, IdNumber) VALUES ('C002', NULL);
