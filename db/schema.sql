-- Database of the Pos_Move_Butsaalt plug-in: the tables and views and procedures its jobs use
-- with only the columns the code and these procedures read or write.
-- Runs on the SQL Server stand-in (stubs/SqlServer) which hands it to SQLite.
-- Names like s692824327 are StringTable keys used by the code as names. Each gets one plain
-- meaning of our own in a comment beside it.
-- Datetimes are text yyyy-MM-dd HH:mm:ss.fff. confirmed holds Баталжаагүй while unconfirmed.

-- ===== reference data =====

CREATE TABLE cBranch (
  cBranch_id int IDENTITY(1,1) PRIMARY KEY,
  cBranch_code nvarchar(20) NULL,
  cBranch_name nvarchar(200) NULL
)
GO
CREATE TABLE cWhareHouse (
  cWhareHouse_id int IDENTITY(1,1) PRIMARY KEY,
  cWhareHouse_code nvarchar(20) NULL,
  cWhareHouse_name nvarchar(200) NULL,
  cBranch_id int NULL -- branch the accounting rows of its documents go to
)
GO
-- Warehouse rights per user (the warehouse picker of Manage and the allowed flag of the list).
CREATE TABLE f_User_List_u1_u_RenvoVik (
  id int IDENTITY(1,1) PRIMARY KEY,
  user_id int NULL,
  cWhareHouse_id int NULL,
  is_can_edit bit DEFAULT 0, -- may edit documents of this warehouse
  is_batlah bit DEFAULT 0 -- may confirm documents of this warehouse
)
GO
CREATE TABLE cPartner (
  cPartner_id int IDENTITY(1,1) PRIMARY KEY,
  cPartner_code nvarchar(20) NULL,
  cPartner_name nvarchar(200) NULL,
  Email nvarchar(100) NULL
)
GO
CREATE TABLE cExpenseItem (
  cExpenseItem_id int IDENTITY(1,1) PRIMARY KEY,
  cExpenseItem_name nvarchar(200) NULL
)
GO
-- Account kinds: report_code 50/51 cash and bank. 21-29 expense. 10/11 transfer.
CREATE TABLE dt_account_kind (
  kind_id int IDENTITY(1,1) PRIMARY KEY,
  report_code nvarchar(10) NULL
)
GO
CREATE TABLE dt_account (
  account_id int IDENTITY(1,1) PRIMARY KEY,
  account_code nvarchar(20) NULL,
  account_name nvarchar(200) NULL,
  kind_id int NULL,
  is_base bit DEFAULT 0,
  visible bit DEFAULT 1
)
GO
-- The accounts as the accounting grid reads them.
CREATE VIEW Maccount AS
SELECT account_id, account_code AS acc_code, account_name AS acc_name FROM dt_account
GO
-- Branch setting: Butsaalt1DT = 1 starts a new document at 00:01:01 today
-- (or a minute after the latest document of that day).
CREATE TABLE t_BranchData_Portal_u_t1_u_RenvoVik (
  id int IDENTITY(1,1) PRIMARY KEY,
  Butsaalt1DT bit DEFAULT 0
)
GO
-- Price types: row n names the price column colEwsPri n. rate = that price as a share of the unit price.
CREATE TABLE EwsPri (
  EwsPri_id int IDENTITY(1,1) PRIMARY KEY,
  EwsPriName nvarchar(100) NULL,
  rate decimal(18,4) DEFAULT 1
)
GO
-- Calc column names: row n names the lines grid column user_code n.
CREATE TABLE calc_name (
  id int IDENTITY(1,1) PRIMARY KEY,
  cWhareHouse_name nvarchar(100) NULL
)
GO

-- ===== receipts (POS bills) =====

CREATE TABLE th_IncomeM_Portal_u_RenvoVik (
  th_IncomeM_id int IDENTITY(1,1) PRIMARY KEY,
  bill_num nvarchar(50) NULL,
  bill_date datetime NULL,
  [user] nvarchar(100) NULL, -- who sold
  cashier nvarchar(100) NULL,
  partner_id int NULL,
  hasVAT bit DEFAULT 0,
  CashAmount decimal(18,2) DEFAULT 0, -- cash paid on the receipt
  Cnt int DEFAULT 0, -- items on the receipt: 1 copies its lines without asking
  vat_returned bit DEFAULT 0, -- set by EBarimt_Staffs ReturnBill
  vat_return_note nvarchar(200) NULL
)
GO
-- The receipts as a non-OF database reads them.
CREATE VIEW Slibrary AS SELECT * FROM th_IncomeM_Portal_u_RenvoVik
GO
CREATE TABLE itm_ConsumeD_Portal_u_RenvoVik (
  num int IDENTITY(1,1) PRIMARY KEY,
  bill_num nvarchar(50) NULL,
  good_code nvarchar(50) NULL,
  good_name nvarchar(200) NULL,
  Cnt int DEFAULT 1, -- quantity sold
  Price decimal(18,2) DEFAULT 0,
  Amount decimal(18,2) DEFAULT 0, -- Cnt * Price
  Cost decimal(18,2) DEFAULT 0
)
GO

-- ===== return documents =====

-- A document. full_id is th_Move_Butsaalt_id as text.
CREATE TABLE th_Move_Butsaalt_Portal_u_RenvoVik (
  th_Move_Butsaalt_id int IDENTITY(1,1) PRIMARY KEY,
  Butsaalt1Num nvarchar(50) NULL, -- document number (the id when none is given)
  Butsaalt1DT datetime NULL, -- document date
  cWhareHouse_id int NULL,
  partner_id int NULL,
  Notes nvarchar(200) NULL,
  bill_num nvarchar(50) NULL, -- the returned receipt
  [User] nvarchar(100) NULL, -- user of the receipt (filled from the receipt)
  Cashier nvarchar(100) NULL, -- cashier of the receipt (filled from the receipt)
  CashAmount decimal(18,2) DEFAULT 0, -- cash out
  Credit decimal(18,2) DEFAULT 0,
  TotalSum decimal(18,2) DEFAULT 0, -- balance: total - cash out - credit
  hasVAT bit DEFAULT 0,
  VATwriten datetime NULL, -- VAT invoice date
  EndDateAU datetime NULL, -- end date of the balance (OF)
  Cnt int DEFAULT 0, -- reset to 0 by each save
  confirmed nvarchar(50) DEFAULT 'Баталжаагүй',
  Posting_date datetime NULL, -- set by posting: empty = unposted
  client_tonnage_type nvarchar(20) NULL, -- unit of the client tonnage (кг or тн)
  Client_tonnage decimal(18,3) NULL,
  CreatedDate datetime NULL, -- openedAt of the Manage session that saved it
  CreatedUserID int NULL,
  ModifiedDate datetime NULL,
  ModifiedUserID int NULL
)
GO
-- The documents as a non-OF database reads them.
CREATE VIEW th_Move_Butsaalt AS SELECT * FROM th_Move_Butsaalt_Portal_u_RenvoVik
GO
-- Lines. th_Move_Butsaalt_id null = a draft of CreatedUserID on the day of CreatedDate.
CREATE TABLE th_Move_Butsaalt_Portal_u_1_u_RenvoVik (
  num int IDENTITY(1,1) PRIMARY KEY,
  th_Move_Butsaalt_id int NULL,
  pHT_id int NULL, -- the receipt line copied (itm_ConsumeD num)
  pos_bill_num nvarchar(50) NULL,
  Notes nvarchar(200) NULL, -- goods name
  Amount decimal(18,2) DEFAULT 0, -- sale amount of the receipt line
  Dinero decimal(18,2) DEFAULT 0, -- quantity returned
  AmountDiscount decimal(18,2) DEFAULT 0, -- unit price returned
  TotalSum decimal(18,2) DEFAULT 0, -- Dinero * AmountDiscount
  Cost decimal(18,2) DEFAULT 0,
  Butsaalt1DT datetime NULL, -- document date shown when copied
  CreatedDate datetime NULL,
  CreatedUserID int NULL
)
GO
-- Accounting rows of a posted document.
CREATE TABLE itm_Move_Butsaalt_Mongol_account_u_RenvoVik (
  id int IDENTITY(1,1) PRIMARY KEY,
  th_Move_Butsaalt_id int NULL,
  account_id int NULL,
  cBranch_id int NULL,
  Amount decimal(18,2) DEFAULT 0,
  AmountKind nvarchar(10) NULL, -- Дт debit or Кт credit
  PartnerKind_id int NULL,
  PartnerKind_cCode nvarchar(20) NULL,
  cPartner_id int NULL,
  cExpenseItem_id int NULL,
  Qty decimal(18,2) DEFAULT 0,
  Notes nvarchar(300) NULL,
  Notes_2 nvarchar(300) NULL -- source code of the posting
)
GO
CREATE TABLE journal (
  id int IDENTITY(1,1) PRIMARY KEY,
  full_id nvarchar(50) NULL,
  is_adjustment bit DEFAULT 0,
  account_id int NULL,
  Amount decimal(18,2) DEFAULT 0,
  journal_date datetime NULL,
  src_code varchar(50) NULL
)
GO
-- Cash directions (orders to pay the return out). A live one makes the document ordered.
CREATE TABLE direction_cash (
  id int IDENTITY(1,1) PRIMARY KEY,
  full_id nvarchar(50) NULL,
  s692846108 int NULL, -- order line id
  s692823671 int NULL, -- cash account id (dt_account)
  otherOrderId int NULL, -- id of the order in the ordering system
  sum_amount_sale decimal(18,2) NULL,
  amount_noat decimal(18,2) NULL, -- VAT part
  note nvarchar(200) NULL,
  ExecDate datetime NULL,
  is_cancelled bit DEFAULT 0
)
GO
-- Record of each cancelled order.
CREATE TABLE direction_cancel (
  id int IDENTITY(1,1) PRIMARY KEY,
  full_id nvarchar(50) NULL,
  account_id int NULL, -- account chosen in FChooseAccount
  cash_account_id int NULL,
  amount decimal(18,2) NULL,
  otherOrderId int NULL,
  user_id int NULL,
  ip varchar(50) NULL,
  cancel_date datetime NULL
)
GO

-- ===== procedures =====

-- Attaches the draft lines of a saved document: a header and its drafts share CreatedUserID and
-- the exact CreatedDate (openedAt of the session). Also fills the number and the user
-- and cashier of the receipt. Run when a header is inserted.
CREATE PROCEDURE sp_08_AttachDraftLines_Move_Butsaalt_u1_u_RenvoVik
AS
UPDATE th_Move_Butsaalt_Portal_u_1_u_RenvoVik
   SET th_Move_Butsaalt_id = (SELECT max(h.th_Move_Butsaalt_id) FROM th_Move_Butsaalt_Portal_u_RenvoVik h
                              WHERE h.CreatedUserID = th_Move_Butsaalt_Portal_u_1_u_RenvoVik.CreatedUserID
                                AND h.CreatedDate = th_Move_Butsaalt_Portal_u_1_u_RenvoVik.CreatedDate)
 WHERE th_Move_Butsaalt_id IS NULL;
UPDATE th_Move_Butsaalt_Portal_u_RenvoVik
   SET [User] = (SELECT r.[user] FROM th_IncomeM_Portal_u_RenvoVik r WHERE r.bill_num = th_Move_Butsaalt_Portal_u_RenvoVik.bill_num),
       Cashier = (SELECT r.cashier FROM th_IncomeM_Portal_u_RenvoVik r WHERE r.bill_num = th_Move_Butsaalt_Portal_u_RenvoVik.bill_num)
 WHERE [User] IS NULL AND bill_num IS NOT NULL;
UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET Butsaalt1Num = CAST(th_Move_Butsaalt_id AS nvarchar)
 WHERE Butsaalt1Num IS NULL
GO
CREATE TRIGGER tr_AttachDraftLines_Move_Butsaalt ON th_Move_Butsaalt_Portal_u_RenvoVik AFTER INSERT
AS
exec sp_08_AttachDraftLines_Move_Butsaalt_u1_u_RenvoVik
GO

-- PMain list: the documents of the date range (whole days).
CREATE PROCEDURE s692824327
  @fromdate datetime,
  @todate datetime,
  @s692824376 bit = 0, -- only the documents the user created
  @s692846517 int = 0, -- the user id
  @s692824355 bit = 1 -- include unposted documents
AS
SELECT CAST(h.th_Move_Butsaalt_id AS nvarchar) AS full_id,
       h.Butsaalt1Num, h.Butsaalt1DT, w.cWhareHouse_name, p.cPartner_name, h.bill_num, h.Notes,
       CAST(isnull((SELECT sum(l.TotalSum) FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik l WHERE l.th_Move_Butsaalt_id = h.th_Move_Butsaalt_id), 0) AS decimal(18,2)) AS total,
       CAST(isnull((SELECT sum(l.Cost) FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik l WHERE l.th_Move_Butsaalt_id = h.th_Move_Butsaalt_id), 0) AS decimal(18,2)) AS cost,
       h.confirmed, h.Posting_date, h.CreatedUserID,
       h.client_tonnage_type, h.Client_tonnage,
       CAST(isnull((SELECT sum(isnull(d.sum_amount_sale, 0) + isnull(d.amount_noat, 0)) FROM direction_cash d
               WHERE d.full_id = h.th_Move_Butsaalt_id AND d.is_cancelled = 0), 0) AS decimal(18,2)) AS orderedSum,
       CAST((SELECT max(d.s692846108) FROM direction_cash d WHERE d.full_id = h.th_Move_Butsaalt_id AND d.is_cancelled = 0) AS int) AS line_id,
       CAST(isnull(u.is_can_edit, 0) AS bit) AS s692830143 -- allowed: the user may edit in the document warehouse
  FROM th_Move_Butsaalt_Portal_u_RenvoVik h
  LEFT JOIN cWhareHouse w ON w.cWhareHouse_id = h.cWhareHouse_id
  LEFT JOIN cPartner p ON p.cPartner_id = h.partner_id
  LEFT JOIN f_User_List_u1_u_RenvoVik u ON u.cWhareHouse_id = h.cWhareHouse_id AND u.user_id = @s692846517
 WHERE datediff(DAY, @fromdate, h.Butsaalt1DT) >= 0 AND datediff(DAY, h.Butsaalt1DT, @todate) >= 0
   AND (@s692824376 = 0 OR h.CreatedUserID = @s692846517)
   AND (@s692824355 = 1 OR h.Posting_date IS NOT NULL)
 ORDER BY h.Butsaalt1DT, h.th_Move_Butsaalt_id
GO

-- PMain detail: the lines of one document with the price columns.
CREATE PROCEDURE s692842562
  @full_id nvarchar(200)
AS
SELECT l.num AS id, l.pos_bill_num, l.Notes, l.Dinero, l.AmountDiscount, l.TotalSum, l.Cost AS cost,
       l.AmountDiscount * (SELECT e.rate FROM EwsPri e WHERE e.EwsPri_id = 1) AS colEwsPri1,
       l.AmountDiscount * (SELECT e.rate FROM EwsPri e WHERE e.EwsPri_id = 2) AS colEwsPri2,
       l.AmountDiscount * (SELECT e.rate FROM EwsPri e WHERE e.EwsPri_id = 3) AS colEwsPri3
  FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik l
 WHERE l.th_Move_Butsaalt_id = @full_id
 ORDER BY l.num
GO

-- The price types (up to three) naming colEwsPri1..3.
CREATE PROCEDURE sel_ewsPri
AS
SELECT EwsPri_id, EwsPriName FROM EwsPri WHERE EwsPri_id <= 3 ORDER BY EwsPri_id
GO

-- Unordered tonnage: lines of documents with a client tonnage and no live order
-- in the warehouses of the user.
CREATE PROCEDURE sel_unorderedTonn
  @fromdate datetime,
  @todate datetime,
  @s692846517 int -- the user id
AS
SELECT CAST(h.th_Move_Butsaalt_id AS nvarchar) AS full_id, h.Butsaalt1Num, h.Butsaalt1DT, w.cWhareHouse_name,
       h.client_tonnage_type, h.Client_tonnage, l.Notes, l.Dinero, l.TotalSum, l.Cost AS cost,
       l.AmountDiscount * (SELECT e.rate FROM EwsPri e WHERE e.EwsPri_id = 1) AS colEwsPri1,
       l.AmountDiscount * (SELECT e.rate FROM EwsPri e WHERE e.EwsPri_id = 2) AS colEwsPri2,
       l.AmountDiscount * (SELECT e.rate FROM EwsPri e WHERE e.EwsPri_id = 3) AS colEwsPri3
  FROM th_Move_Butsaalt_Portal_u_RenvoVik h
  JOIN th_Move_Butsaalt_Portal_u_1_u_RenvoVik l ON l.th_Move_Butsaalt_id = h.th_Move_Butsaalt_id
  JOIN f_User_List_u1_u_RenvoVik u ON u.cWhareHouse_id = h.cWhareHouse_id AND u.user_id = @s692846517
  LEFT JOIN cWhareHouse w ON w.cWhareHouse_id = h.cWhareHouse_id
 WHERE datediff(DAY, @fromdate, h.Butsaalt1DT) >= 0 AND datediff(DAY, h.Butsaalt1DT, @todate) >= 0
   AND isnull(h.Client_tonnage, 0) > 0
   AND NOT EXISTS (SELECT 1 FROM direction_cash d WHERE d.full_id = h.th_Move_Butsaalt_id AND d.is_cancelled = 0)
 ORDER BY h.Butsaalt1DT, l.num
GO

-- The live cash direction of a document (cash slip).
CREATE PROCEDURE http_giveDirecPermissCash46
  @full_id nvarchar(50)
AS
SELECT h.client_tonnage_type, d.s692846108, d.s692823671, d.sum_amount_sale, d.amount_noat, d.note, d.ExecDate
  FROM direction_cash d
  JOIN th_Move_Butsaalt_Portal_u_RenvoVik h ON h.th_Move_Butsaalt_id = d.full_id
 WHERE d.full_id = @full_id AND d.is_cancelled = 0
 ORDER BY d.id
GO

-- The live direction of one order line (cancel ordered).
CREATE PROCEDURE select_direction_by_fullid_for_cash
  @full_id nvarchar(50),
  @line_id int
AS
SELECT d.s692846108, d.s692823671, d.otherOrderId
  FROM direction_cash d
 WHERE d.full_id = @full_id AND d.s692846108 = @line_id AND d.is_cancelled = 0
GO

-- Cancel ordered: records the cancellation and ends the live direction. The list then shows
-- orderedSum 0 and the document counts as unordered again.
CREATE PROCEDURE s692822352
  @full_id nvarchar(50),
  @choosed_account_id int,
  @s692821261 int = NULL, -- cash account of the direction
  @s692821350 decimal(18,2) = 0, -- ordered sum cancelled
  @s692821359 int = NULL, -- other order id of the direction
  @s692846517 int = NULL, -- the user id
  @ip varchar(50) = NULL
AS
INSERT INTO direction_cancel (full_id, account_id, cash_account_id, amount, otherOrderId, user_id, ip, cancel_date)
VALUES (@full_id, @choosed_account_id, @s692821261, @s692821350, @s692821359, @s692846517, @ip, GETDATE());
UPDATE direction_cash SET is_cancelled = 1
 WHERE full_id = @full_id AND is_cancelled = 0 AND isnull(otherOrderId, 0) = isnull(@s692821359, 0)
GO

-- Delete of PMain: removes the document with its lines and accounting rows and directions.
CREATE PROCEDURE upd_NoPosting
  @LogedUser int = NULL, -- the user deleting
  @full_id nvarchar(50)
AS
DELETE FROM itm_Move_Butsaalt_Mongol_account_u_RenvoVik WHERE th_Move_Butsaalt_id = @full_id;
DELETE FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik WHERE th_Move_Butsaalt_id = @full_id;
DELETE FROM direction_cash WHERE full_id = @full_id;
DELETE FROM th_Move_Butsaalt_Portal_u_RenvoVik WHERE th_Move_Butsaalt_id = @full_id
GO

-- Partners for the partner lookup. The partner of document @th_id comes first.
CREATE PROCEDURE sp_01_ItemPartnersR1_Portal_u_RenvoVik
  @th_id nvarchar(200) = NULL
AS
SELECT p.cPartner_id AS id, p.cPartner_name, p.cPartner_code, p.Email
  FROM cPartner p
 ORDER BY (p.cPartner_id = (SELECT h.partner_id FROM th_Move_Butsaalt_Portal_u_RenvoVik h WHERE h.th_Move_Butsaalt_id = @th_id)) DESC,
          p.cPartner_name
GO

-- Latest document time on the day of @th_DT.
CREATE PROCEDURE sp_SelectButsaalt1DateTime_Portal_u_RenvoVik
  @th_DT datetime
AS
SELECT max(Butsaalt1DT) AS Butsaalt1DT FROM th_Move_Butsaalt_Portal_u_RenvoVik
 WHERE datediff(DAY, Butsaalt1DT, @th_DT) = 0
GO

-- Lines of document @th_id or (with @th_id null) the drafts of @cPerson_id on the day of @Date
-- (shown with warehouse @cWhareHouse_id).
CREATE PROCEDURE fetch_sp_08_Select_Move_Butsaalt_u1_u_RenvoVik
  @th_id nvarchar(200) = NULL,
  @Date datetime = NULL,
  @cPerson_id int = NULL,
  @cWhareHouse_id int = NULL
AS
SELECT l.num AS id, l.pos_bill_num, l.Amount, w.cWhareHouse_name, l.Dinero, h.Posting_date AS confirmed_date,
       l.AmountDiscount, l.TotalSum,
       c.Price - l.AmountDiscount AS results_AmountDiscount, -- unit price difference
       l.Amount - l.TotalSum AS COmsgNpck_date, -- amount not returned
       c.Cnt - l.Dinero AS Leftda, -- quantity left on the receipt line
       l.Cost AS LeftdaChild,
       NULL AS UsmTotalSum, NULL AS ShiljiltUsm, NULL AS ShiljiltCommon, NULL AS tUsmTotalSum,
       NULL AS TShiljiltUsm, NULL AS TShiljiltCommon, NULL AS MglholtUsm, NULL AS TmglholtUsm,
       NULL AS Send, h.confirmed AS Confirm,
       l.Notes, l.CreatedUserID AS user_code1
  FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik l
  LEFT JOIN th_Move_Butsaalt_Portal_u_RenvoVik h ON h.th_Move_Butsaalt_id = l.th_Move_Butsaalt_id
  LEFT JOIN cWhareHouse w ON w.cWhareHouse_id = isnull(h.cWhareHouse_id, @cWhareHouse_id)
  LEFT JOIN itm_ConsumeD_Portal_u_RenvoVik c ON c.num = l.pHT_id
 WHERE l.th_Move_Butsaalt_id = @th_id
    OR (@th_id IS NULL AND l.th_Move_Butsaalt_id IS NULL AND l.CreatedUserID = @cPerson_id
        AND datediff(DAY, l.CreatedDate, @Date) = 0)
 ORDER BY l.num
GO

-- Copies receipt line @pHT_id into document @th_id or as a draft when @th_id is null.
CREATE PROCEDURE sp_pos_CopyHT_pHT_id_sp_pos_CopyHT_pHT_id_u1_u_RenvoVik
  @pHT_id int,
  @th_id nvarchar(50) = NULL,
  @Date datetime,
  @cPerson_id int,
  @Butsaalt1DT datetime = NULL
AS
INSERT INTO th_Move_Butsaalt_Portal_u_1_u_RenvoVik
       (th_Move_Butsaalt_id, pHT_id, pos_bill_num, Notes, Amount, Dinero, AmountDiscount, TotalSum, Cost,
        Butsaalt1DT, CreatedDate, CreatedUserID)
SELECT @th_id, c.num, c.bill_num, c.good_name, c.Amount, c.Cnt, c.Price, c.Cnt * c.Price, c.Cost,
       @Butsaalt1DT, @Date, @cPerson_id
  FROM itm_ConsumeD_Portal_u_RenvoVik c
 WHERE c.num = @pHT_id
GO

-- Names of the calc columns user_code1.. of the lines grid.
CREATE PROCEDURE sp_pos_02_calNameR1_sp_pos_02_calNameR1_u1_u_RenvoVik
AS
SELECT cWhareHouse_name FROM calc_name ORDER BY id
GO

-- Unconfirm: the document goes back to unconfirmed (stock needs no recalculation here).
CREATE PROCEDURE sp_07_AddYHRecalc_sp_07_AddYHRecalc_u1_u_RenvoVik
  @th_id nvarchar(200),
  @cPerson_id int = NULL
AS
UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET confirmed = 'Баталжаагүй'
 WHERE th_Move_Butsaalt_id = @th_id
GO

-- Posting: accounting rows (expense account for the balance and transfer account for the credit
-- with an account of -1 skipped) and their journal rows. Sets Posting_date and confirmed.
-- A document already posted is left as it is.
CREATE PROCEDURE sp_08_ConsumeVs99_1Butsaalt_sp_08_ConsumeVs99_1Butsaalt_u1_u_RenvoVik
  @butsaalt_account_id int = -1,
  @s_account_id int = -1,
  @th_DT datetime,
  @Notes nvarchar(300) = NULL,
  @cPerson_id int = NULL,
  @th_Src_Code varchar(50) = NULL,
  @th_id nvarchar(50)
AS
INSERT INTO itm_Move_Butsaalt_Mongol_account_u_RenvoVik
       (th_Move_Butsaalt_id, account_id, cBranch_id, Amount, AmountKind, cPartner_id, Qty, Notes, Notes_2)
SELECT h.th_Move_Butsaalt_id, @butsaalt_account_id, w.cBranch_id, h.TotalSum, 'Дт', h.partner_id,
       isnull((SELECT sum(l.Dinero) FROM th_Move_Butsaalt_Portal_u_1_u_RenvoVik l WHERE l.th_Move_Butsaalt_id = h.th_Move_Butsaalt_id), 0),
       @Notes, @th_Src_Code
  FROM th_Move_Butsaalt_Portal_u_RenvoVik h
  LEFT JOIN cWhareHouse w ON w.cWhareHouse_id = h.cWhareHouse_id
 WHERE h.th_Move_Butsaalt_id = @th_id AND h.Posting_date IS NULL AND @butsaalt_account_id > 0;
INSERT INTO itm_Move_Butsaalt_Mongol_account_u_RenvoVik
       (th_Move_Butsaalt_id, account_id, cBranch_id, Amount, AmountKind, cPartner_id, Qty, Notes, Notes_2)
SELECT h.th_Move_Butsaalt_id, @s_account_id, w.cBranch_id, h.Credit, 'Кт', h.partner_id, 0, @Notes, @th_Src_Code
  FROM th_Move_Butsaalt_Portal_u_RenvoVik h
  LEFT JOIN cWhareHouse w ON w.cWhareHouse_id = h.cWhareHouse_id
 WHERE h.th_Move_Butsaalt_id = @th_id AND h.Posting_date IS NULL AND @s_account_id > 0;
INSERT INTO journal (full_id, is_adjustment, account_id, Amount, journal_date, src_code)
SELECT @th_id, 0, a.account_id, a.Amount, @th_DT, @th_Src_Code
  FROM itm_Move_Butsaalt_Mongol_account_u_RenvoVik a
 WHERE a.th_Move_Butsaalt_id = @th_id
   AND NOT EXISTS (SELECT 1 FROM journal j WHERE j.full_id = @th_id);
UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET Posting_date = @th_DT, confirmed = 'Баталжсан'
 WHERE th_Move_Butsaalt_id = @th_id AND Posting_date IS NULL
GO

-- Unlock: removes the accounting and journal rows and the posting. The document is unconfirmed.
CREATE PROCEDURE sp_08_UnlockAccRow1Butsaalt_sp_08_UnlockAccRow1Butsaalt_u1_u_RenvoVik
  @th_id nvarchar(200),
  @cPerson_id int = NULL
AS
DELETE FROM itm_Move_Butsaalt_Mongol_account_u_RenvoVik WHERE th_Move_Butsaalt_id = @th_id;
DELETE FROM journal WHERE full_id = @th_id;
UPDATE th_Move_Butsaalt_Portal_u_RenvoVik SET Posting_date = NULL, confirmed = 'Баталжаагүй'
 WHERE th_Move_Butsaalt_id = @th_id
GO
