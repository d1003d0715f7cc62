-- Stand-in for Epicor's SQL Server ERP database (see ErpDatabase.cs): the tables that the 10.x
-- script maps, with a small sample of three configurators, CHAIR, DESK and LAMP/2.
CREATE TABLE Erp.Part (Company TEXT, PartNum TEXT, PartDescription TEXT, NonStock BIT);
CREATE TABLE Erp.PcStatus (Company TEXT, PartNum TEXT, RevisionNum TEXT, Approved BIT, ApprovedDate DATETIME, SysRowID UNIQUEIDENTIFIER, SysRevID BLOB);
CREATE TABLE Erp.PcPage (Company TEXT, PartNum TEXT, RevisionNum TEXT);
CREATE TABLE Erp.PCInputs (Company TEXT, PartNum TEXT, RevisionNum TEXT);
CREATE TABLE Erp.PCPageExpr (Company TEXT, PartNum TEXT, RevisionNum TEXT, Expression TEXT, PageSeq INTEGER);
CREATE TABLE Erp.PCInputsExpr (Company TEXT, PartNum TEXT, RevisionNum TEXT, Expression TEXT, InputName TEXT);
CREATE TABLE Erp.PCRules (Company TEXT, PartNum TEXT, RevisionNum TEXT, RuleExpr TEXT, AsmPartNum TEXT, MtlSeq INTEGER, OprSeq INTEGER, RuleType TEXT);
CREATE TABLE Erp.QuoteDtl (Company TEXT, ChangeDate DATETIME, PartNum TEXT, BasePartNum TEXT, BaseRevisionNum TEXT, RevisionNum TEXT);
CREATE TABLE Erp.OrderDtl (Company TEXT, ChangeDate DATETIME, PartNum TEXT, BasePartNum TEXT, BaseRevisionNum TEXT, RevisionNum TEXT);
CREATE TABLE Erp.JobHead (Company TEXT, PartNum TEXT, BasePartNum TEXT, BaseRevisionNum TEXT, RevisionNum TEXT, CreateDate DATETIME);
CREATE TABLE Erp.POHeader (Company TEXT, OrderDate DATETIME, PONum INTEGER, RevisionNum TEXT);
CREATE TABLE Erp.PODetail (Company TEXT, PartNum TEXT, PONum INTEGER, RevisionNum TEXT);

INSERT INTO Erp.Part VALUES ('EPIC06', 'CHAIR', 'Office chair', 1), ('EPIC06', 'DESK', 'Standing desk', 1);
INSERT INTO Erp.PcStatus VALUES
  ('EPIC06', 'CHAIR', 'A', 1, '2026-03-14 10:30:00', '6f1c2a9e-0b5d-4c3e-9a7f-2d8e4b1c0a11', X'00000000000007D1'),
  ('EPIC06', 'DESK', 'B', 0, NULL, '0d9b3e55-71a4-4f0e-8c26-5b7a9e3f1d02', X'0000000000000010'),
  ('EPIC06', 'LAMP/2', 'A', 0, NULL, '3c5e7a91-2b4d-4f6a-8e1c-9d0b2a4c6e83', X'0000000000000001');
INSERT INTO Erp.PcPage VALUES ('EPIC06', 'CHAIR', 'A'), ('EPIC06', 'CHAIR', 'A'), ('EPIC06', 'DESK', 'B');
INSERT INTO Erp.PCInputs VALUES ('EPIC06', 'CHAIR', 'A'), ('EPIC06', 'CHAIR', 'A'), ('EPIC06', 'CHAIR', 'A'), ('EPIC06', 'DESK', 'B');
INSERT INTO Erp.PCPageExpr VALUES
  ('EPIC06', 'CHAIR', 'A', 'Inputs.Color:Value = 1.', 2),
  ('EPIC06', 'CHAIR', 'A', 'Inputs.Arms:Value = false.', 1);
INSERT INTO Erp.PCInputsExpr VALUES
  ('EPIC06', 'CHAIR', 'A', 'Inputs.Price:Value = 10.

RefreshPrice().', 'Color'),
  ('EPIC06', 'CHAIR', 'A', 'Inputs.Price:Value = Inputs.Price:Value + 5.
  RefreshPrice().', 'Arms');
INSERT INTO Erp.PCRules VALUES ('EPIC06', 'CHAIR', 'A', 'Inputs.Arms:Value = true', 'CHAIR', 10, 0, 'Keep');
INSERT INTO Erp.QuoteDtl VALUES
  ('EPIC06', datetime('now', '-1 month'), 'CHAIR-RED', 'CHAIR', 'A', ''),
  ('EPIC06', datetime('now', '-11 months'), 'CHAIR-BLUE', 'CHAIR', 'A', ''),
  ('EPIC06', datetime('now', '-13 months'), 'CHAIR-RED', 'CHAIR', 'A', ''),
  ('EPIC06', datetime('now', '-1 month'), 'DESK-OAK', 'DESK', 'B', '');
INSERT INTO Erp.OrderDtl VALUES
  ('EPIC06', datetime('now', '-2 months'), 'CHAIR-RED', 'CHAIR', 'A', ''),
  ('EPIC06', datetime('now', '-14 months'), 'CHAIR-RED', 'CHAIR', 'A', ''),
  ('EPIC06', datetime('now', '-2 months'), 'DESK-OAK', 'DESK', 'B', '');
INSERT INTO Erp.JobHead VALUES
  ('EPIC06', 'CHAIR-RED', 'CHAIR', 'A', '', datetime('now', '-3 months')),
  ('EPIC06', 'CHAIR-RED', 'CHAIR', 'A', '', datetime('now', '-20 months'));
INSERT INTO Erp.POHeader VALUES ('EPIC06', datetime('now', '-2 months'), 1, ''), ('EPIC06', datetime('now', '-14 months'), 2, '');
INSERT INTO Erp.PODetail VALUES ('EPIC06', 'CHAIR', 1, 'A'), ('EPIC06', 'CHAIR', 2, 'A'), ('EPIC06', 'DESK', 1, 'B');
