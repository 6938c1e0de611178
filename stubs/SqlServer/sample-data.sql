-- A small MIP data set for fiscal year 2017 (July 2016 - June 2017). Amounts: positive = debit.
-- GL accounts: sShortTitle chars 1-4 = object, 6-9 = posting code, 11-14 = CORE category.
insert into tblAcctCode_0 values
  ('1010', 'A', 'Cash - Operating', '1010 B010 BS01', 'ASSET'),
  ('2010', 'A', 'Accounts Payable', '2010 B020 BS02', 'LIAB'),
  ('4100', 'A', 'Tuition and Fees', '4100 R010 RV01', 'REV'),
  ('5100', 'A', 'Salaries and Wages', '5100 P020 NP01', 'EXP'),
  ('5200', 'A', 'Supplies', '5200 P030 NP02', 'EXP'),
  ('9990', 'A', 'Suspense - not fed to CORE', 'NON-FEED', 'EXP');
-- Funds.
insert into tblAcctCode_1 values
  ('1000', 'A', 'General Fund', '1000', 'FUND'),
  ('2000', 'A', 'Grants Fund', '2000', 'FUND');
-- Cost centres: sShortTitle chars 6-14 = appropriation code.
insert into tblAcctCode_2 values
  ('100', 'A', 'Administration', 'C100 APPR10001', 'CC'),
  ('200', 'A', 'Student Services', 'C200 APPR20002', 'CC');
-- GL balances: record type G = general, B = beginning balance, E = encumbrance.
insert into tblGLBLBalance values
  ('BB', 'B', 50000.00, 0, '1010', '1000', '2016-7-1'),
  ('JE', 'G', 1250.10, 0, '5100', '1000', '2016-7-15'),
  ('JE', 'G', 2500.20, 0, '5100', '1000', '2016-8-15'),
  ('CD', 'G', 0, 3750.30, '1010', '1000', '2016-8-31'),
  ('CR', 'G', 0, 12000, '4100', '1000', '2016-8-1'),
  ('CR', 'G', 0, 8000, '4100', '1000', '2016-9-1'),
  ('JE', 'G', 300.10, 0, '5200', '2000', '2016-9-10'),
  ('JE', 'G', 0.20, 0, '5200', '2000', '2016-9-30'),
  ('PO', 'E', 700.00, 0, '5200', '2000', '2016-8-20'),
  ('JE', 'G', 99.99, 0, '9990', '1000', '2016-7-20'),
  ('JE', 'G', 10.00, 0, '5100', '1000', '2016-10-3'),
  ('JE', 'G', 5.00, 0, '5200', '2000', '2017-3-31');
-- Documents: CORE flag 1 = to be fed, 2 = already fed. Document 4 is from June 2016 (fiscal 2016).
insert into tblDLSession values ('S0701', 'JV'), ('S0712', 'CR'), ('S0720', 'AP'), ('S0628', 'JV'), ('S0725', 'JV');
insert into tblDLDocument values
  (1, 'JV17-0001', '2016-7-5', 'S0701', 'JV', 'July payroll accrual', 1250.10),
  (2, 'CR17-0001', '2016-7-12', 'S0712', 'CR', 'Tuition receipts', 1200.30),
  (3, 'AP17-0001', '2016-7-20', 'S0720', 'AP', 'Office supplies invoice', 300.20),
  (4, 'JV16-0099', '2016-6-28', 'S0628', 'JV', 'June supplies correction', 75.00),
  (5, 'JV17-0002', '2016-7-25', 'S0725', 'JV', 'Payroll correction, already fed', 100.00);
insert into tblDLDocument_UDF values (1, '1'), (2, '1'), (3, '1'), (4, '1'), (5, '2');
insert into tblDLTrans values
  (1, 1250.10, '5100', '1000', '100', '2016-7-5'),
  (1, -1250.10, '2010', '1000', '100', '2016-7-5'),
  (2, 1200.30, '1010', '1000', '200', '2016-7-12'),
  (2, -1200.30, '4100', '1000', '200', '2016-7-12'),
  (3, 300.10, '5200', '2000', '100', '2016-7-20'),
  (3, 0.10, '5200', '2000', '100', '2016-7-20'),
  (3, -300.20, '2010', '2000', '100', '2016-7-20'),
  (4, 75.00, '5200', '1000', '100', '2016-6-28'),
  (4, -75.00, '2010', '1000', '100', '2016-6-28'),
  (5, 100.00, '5100', '1000', '100', '2016-7-25'),
  (5, -100.00, '2010', '1000', '100', '2016-7-25');
