-- Sample data for the SQL Server stand-in, loaded after db/schema.sql.
-- Users: 1 (the start user) and 2. Documents (full_id):
--   1  user 1  posted (Posting_date + accounting and journal rows)  tonnage тн without order
--   2  user 2  unposted  order of type кг with a live cash direction (orderedSum 5000)
--   3  user 1  unposted  VAT receipt with partner  order of type тн with a live direction (orderedSum 33000)
-- Dates are relative to now (all within the last month). No row is dated today.

INSERT INTO cBranch (cBranch_id, cBranch_code, cBranch_name) VALUES (1, 'B01', 'Төв салбар')
GO
INSERT INTO cBranch (cBranch_id, cBranch_code, cBranch_name) VALUES (2, 'B02', 'Хойд салбар')
GO
INSERT INTO cWhareHouse (cWhareHouse_id, cWhareHouse_code, cWhareHouse_name, cBranch_id) VALUES (1, 'W01', 'Төв агуулах', 1)
GO
INSERT INTO cWhareHouse (cWhareHouse_id, cWhareHouse_code, cWhareHouse_name, cBranch_id) VALUES (2, 'W02', 'Салбар агуулах', 1)
GO
INSERT INTO cWhareHouse (cWhareHouse_id, cWhareHouse_code, cWhareHouse_name, cBranch_id) VALUES (3, 'W03', 'Хойд агуулах', 2)
GO
-- User 1: warehouse 1 edit+confirm / 2 edit only / 3 neither. User 2: warehouses 2 and 3 edit+confirm.
INSERT INTO f_User_List_u1_u_RenvoVik (user_id, cWhareHouse_id, is_can_edit, is_batlah) VALUES (1, 1, 1, 1)
GO
INSERT INTO f_User_List_u1_u_RenvoVik (user_id, cWhareHouse_id, is_can_edit, is_batlah) VALUES (1, 2, 1, 0)
GO
INSERT INTO f_User_List_u1_u_RenvoVik (user_id, cWhareHouse_id, is_can_edit, is_batlah) VALUES (1, 3, 0, 0)
GO
INSERT INTO f_User_List_u1_u_RenvoVik (user_id, cWhareHouse_id, is_can_edit, is_batlah) VALUES (2, 2, 1, 1)
GO
INSERT INTO f_User_List_u1_u_RenvoVik (user_id, cWhareHouse_id, is_can_edit, is_batlah) VALUES (2, 3, 1, 1)
GO
INSERT INTO cPartner (cPartner_id, cPartner_code, cPartner_name, Email) VALUES (1, 'P001', 'Номин ХХК', 'info.nomin')
GO
INSERT INTO cPartner (cPartner_id, cPartner_code, cPartner_name, Email) VALUES (2, 'P002', 'Алтай ХХК', 'altai.sales')
GO
INSERT INTO cPartner (cPartner_id, cPartner_code, cPartner_name, Email) VALUES (3, 'P003', 'Бат-Эрдэнэ', NULL)
GO
INSERT INTO cExpenseItem (cExpenseItem_id, cExpenseItem_name) VALUES (1, 'Борлуулалтын буцаалт')
GO
INSERT INTO dt_account_kind (kind_id, report_code) VALUES (1, '50')
GO
INSERT INTO dt_account_kind (kind_id, report_code) VALUES (2, '51')
GO
INSERT INTO dt_account_kind (kind_id, report_code) VALUES (3, '21')
GO
INSERT INTO dt_account_kind (kind_id, report_code) VALUES (4, '25')
GO
INSERT INTO dt_account_kind (kind_id, report_code) VALUES (5, '10')
GO
INSERT INTO dt_account_kind (kind_id, report_code) VALUES (6, '11')
GO
INSERT INTO dt_account (account_id, account_code, account_name, kind_id, is_base, visible) VALUES (1, '1010', 'Касс', 1, 1, 1)
GO
INSERT INTO dt_account (account_id, account_code, account_name, kind_id, is_base, visible) VALUES (2, '1020', 'Харилцах данс', 2, 0, 1)
GO
INSERT INTO dt_account (account_id, account_code, account_name, kind_id, is_base, visible) VALUES (3, '7010', 'Буцаалтын зардал', 3, 1, 1)
GO
INSERT INTO dt_account (account_id, account_code, account_name, kind_id, is_base, visible) VALUES (4, '7050', 'Бусад зардал', 4, 0, 1)
GO
INSERT INTO dt_account (account_id, account_code, account_name, kind_id, is_base, visible) VALUES (5, '1210', 'Шилжүүлэх данс', 5, 1, 1)
GO
INSERT INTO dt_account (account_id, account_code, account_name, kind_id, is_base, visible) VALUES (6, '1220', 'Авлагын шилжүүлэг', 6, 0, 1)
GO
-- Hidden: never listed by FChooseAccount.
INSERT INTO dt_account (account_id, account_code, account_name, kind_id, is_base, visible) VALUES (7, '1011', 'Хаалттай касс', 1, 0, 0)
GO
INSERT INTO t_BranchData_Portal_u_t1_u_RenvoVik (id, Butsaalt1DT) VALUES (1, 1)
GO
INSERT INTO EwsPri (EwsPri_id, EwsPriName, rate) VALUES (1, 'Бөөний үнэ', 0.9)
GO
INSERT INTO EwsPri (EwsPri_id, EwsPriName, rate) VALUES (2, 'Жижиглэнгийн үнэ', 1)
GO
INSERT INTO EwsPri (EwsPri_id, EwsPriName, rate) VALUES (3, 'Хямдралтай үнэ', 0.8)
GO
INSERT INTO calc_name (id, cWhareHouse_name) VALUES (1, 'Хэрэглэгч')
GO

-- Receipts. B0001: Cnt 1 (one line of Cnt 1). B0002: Cnt 3 (asks). B0003: VAT with partner 1.
INSERT INTO th_IncomeM_Portal_u_RenvoVik (th_IncomeM_id, bill_num, bill_date, [user], cashier, partner_id, hasVAT, CashAmount, Cnt)
VALUES (1, 'B0001', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-11 days'), 'Болд', 'Сараа', NULL, 0, 5000, 1)
GO
INSERT INTO th_IncomeM_Portal_u_RenvoVik (th_IncomeM_id, bill_num, bill_date, [user], cashier, partner_id, hasVAT, CashAmount, Cnt)
VALUES (2, 'B0002', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-21 days'), 'Болд', 'Туяа', NULL, 0, 21000, 3)
GO
INSERT INTO th_IncomeM_Portal_u_RenvoVik (th_IncomeM_id, bill_num, bill_date, [user], cashier, partner_id, hasVAT, CashAmount, Cnt)
VALUES (3, 'B0003', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-4 days'), 'Дорж', 'Сараа', 1, 1, 33000, 2)
GO
INSERT INTO itm_ConsumeD_Portal_u_RenvoVik (num, bill_num, good_code, good_name, Cnt, Price, Amount, Cost) VALUES (1, 'B0001', 'G001', 'Цемент 50кг', 1, 5000, 5000, 4000)
GO
INSERT INTO itm_ConsumeD_Portal_u_RenvoVik (num, bill_num, good_code, good_name, Cnt, Price, Amount, Cost) VALUES (2, 'B0002', 'G002', 'Төмөр хийц', 2, 8000, 16000, 12000)
GO
INSERT INTO itm_ConsumeD_Portal_u_RenvoVik (num, bill_num, good_code, good_name, Cnt, Price, Amount, Cost) VALUES (3, 'B0002', 'G003', 'Будаг', 1, 5000, 5000, 3500)
GO
INSERT INTO itm_ConsumeD_Portal_u_RenvoVik (num, bill_num, good_code, good_name, Cnt, Price, Amount, Cost) VALUES (4, 'B0003', 'G004', 'Хаалга', 1, 25000, 25000, 20000)
GO
INSERT INTO itm_ConsumeD_Portal_u_RenvoVik (num, bill_num, good_code, good_name, Cnt, Price, Amount, Cost) VALUES (5, 'B0003', 'G005', 'Цоож', 1, 8000, 8000, 6000)
GO

-- Document 1: user 1, posted. Total 21000 = cash out 10000 + credit 6000 + balance 5000.
INSERT INTO th_Move_Butsaalt_Portal_u_RenvoVik (th_Move_Butsaalt_id, Butsaalt1Num, Butsaalt1DT, cWhareHouse_id, partner_id, Notes, bill_num, [User], Cashier,
  CashAmount, Credit, TotalSum, hasVAT, Cnt, confirmed, Posting_date, client_tonnage_type, Client_tonnage, CreatedDate, CreatedUserID, ModifiedDate, ModifiedUserID)
VALUES (1, '1', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 1, 2, 'Төмөр хийц буцаалт', 'B0002', 'Болд', 'Туяа',
  10000, 6000, 5000, 0, 0, 'Баталжсан', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 'тн', 1.5,
  strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 1, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 1)
GO
-- Document 2: user 2, unposted, order of type кг.
INSERT INTO th_Move_Butsaalt_Portal_u_RenvoVik (th_Move_Butsaalt_id, Butsaalt1Num, Butsaalt1DT, cWhareHouse_id, partner_id, Notes, bill_num, [User], Cashier,
  CashAmount, Credit, TotalSum, hasVAT, Cnt, confirmed, Posting_date, client_tonnage_type, Client_tonnage, CreatedDate, CreatedUserID, ModifiedDate, ModifiedUserID)
VALUES (2, '2', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-10 days'), 3, NULL, 'Цемент буцаалт', 'B0001', 'Болд', 'Сараа',
  5000, 0, 0, 0, 0, 'Баталжаагүй', NULL, 'кг', 50,
  strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-10 days'), 2, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-10 days'), 2)
GO
-- Document 3: user 1, unposted, VAT receipt with partner 1, order of type тн. Total 33000 = 20000 + 0 + 13000.
INSERT INTO th_Move_Butsaalt_Portal_u_RenvoVik (th_Move_Butsaalt_id, Butsaalt1Num, Butsaalt1DT, cWhareHouse_id, partner_id, Notes, bill_num, [User], Cashier,
  CashAmount, Credit, TotalSum, hasVAT, Cnt, confirmed, Posting_date, client_tonnage_type, Client_tonnage, CreatedDate, CreatedUserID, ModifiedDate, ModifiedUserID)
VALUES (3, '3', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-3 days'), 1, 1, 'Хаалга буцаалт', 'B0003', 'Дорж', 'Сараа',
  20000, 0, 13000, 1, 0, 'Баталжаагүй', NULL, 'тн', 2,
  strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-3 days'), 1, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-3 days'), 1)
GO
-- Lines (copies of receipt lines).
INSERT INTO th_Move_Butsaalt_Portal_u_1_u_RenvoVik (num, th_Move_Butsaalt_id, pHT_id, pos_bill_num, Notes, Amount, Dinero, AmountDiscount, TotalSum, Cost, Butsaalt1DT, CreatedDate, CreatedUserID)
VALUES (1, 1, 2, 'B0002', 'Төмөр хийц', 16000, 2, 8000, 16000, 12000, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 1)
GO
INSERT INTO th_Move_Butsaalt_Portal_u_1_u_RenvoVik (num, th_Move_Butsaalt_id, pHT_id, pos_bill_num, Notes, Amount, Dinero, AmountDiscount, TotalSum, Cost, Butsaalt1DT, CreatedDate, CreatedUserID)
VALUES (2, 1, 3, 'B0002', 'Будаг', 5000, 1, 5000, 5000, 3500, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 1)
GO
INSERT INTO th_Move_Butsaalt_Portal_u_1_u_RenvoVik (num, th_Move_Butsaalt_id, pHT_id, pos_bill_num, Notes, Amount, Dinero, AmountDiscount, TotalSum, Cost, Butsaalt1DT, CreatedDate, CreatedUserID)
VALUES (3, 2, 1, 'B0001', 'Цемент 50кг', 5000, 1, 5000, 5000, 4000, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-10 days'), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-10 days'), 2)
GO
INSERT INTO th_Move_Butsaalt_Portal_u_1_u_RenvoVik (num, th_Move_Butsaalt_id, pHT_id, pos_bill_num, Notes, Amount, Dinero, AmountDiscount, TotalSum, Cost, Butsaalt1DT, CreatedDate, CreatedUserID)
VALUES (4, 3, 4, 'B0003', 'Хаалга', 25000, 1, 25000, 25000, 20000, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-3 days'), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-3 days'), 1)
GO
INSERT INTO th_Move_Butsaalt_Portal_u_1_u_RenvoVik (num, th_Move_Butsaalt_id, pHT_id, pos_bill_num, Notes, Amount, Dinero, AmountDiscount, TotalSum, Cost, Butsaalt1DT, CreatedDate, CreatedUserID)
VALUES (5, 3, 5, 'B0003', 'Цоож', 8000, 1, 8000, 8000, 6000, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-3 days'), strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-3 days'), 1)
GO
-- Posting of document 1: balance 5000 to expense account 3 and credit 6000 to transfer account 5.
INSERT INTO itm_Move_Butsaalt_Mongol_account_u_RenvoVik (id, th_Move_Butsaalt_id, account_id, cBranch_id, Amount, AmountKind, PartnerKind_id, PartnerKind_cCode, cPartner_id, cExpenseItem_id, Qty, Notes, Notes_2)
VALUES (1, 1, 3, 1, 5000, 'Дт', 1, 'ХАР', 2, 1, 3, 'Ашиглалт 1', 'Move_Butsaalt')
GO
INSERT INTO itm_Move_Butsaalt_Mongol_account_u_RenvoVik (id, th_Move_Butsaalt_id, account_id, cBranch_id, Amount, AmountKind, PartnerKind_id, PartnerKind_cCode, cPartner_id, cExpenseItem_id, Qty, Notes, Notes_2)
VALUES (2, 1, 5, 1, 6000, 'Кт', 1, 'ХАР', 2, NULL, 0, 'Ашиглалт 1', 'Move_Butsaalt')
GO
INSERT INTO journal (id, full_id, is_adjustment, account_id, Amount, journal_date, src_code)
VALUES (1, '1', 0, 3, 5000, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 'Move_Butsaalt')
GO
INSERT INTO journal (id, full_id, is_adjustment, account_id, Amount, journal_date, src_code)
VALUES (2, '1', 0, 5, 6000, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-20 days'), 'Move_Butsaalt')
GO
-- Cash directions: document 2 (кг with no VAT part: Orlogo slip) and document 3 (тн with VAT part 3000).
INSERT INTO direction_cash (id, full_id, s692846108, s692823671, otherOrderId, sum_amount_sale, amount_noat, note, ExecDate, is_cancelled)
VALUES (1, '2', 201, 1, 7001, 5000, NULL, 'Цемент буцаалтын зарлага', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-9 days'), 0)
GO
INSERT INTO direction_cash (id, full_id, s692846108, s692823671, otherOrderId, sum_amount_sale, amount_noat, note, ExecDate, is_cancelled)
VALUES (2, '3', 301, 1, 7002, 30000, 3000, 'Хаалга буцаалтын зарлага', strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime', '-2 days'), 0)
GO
