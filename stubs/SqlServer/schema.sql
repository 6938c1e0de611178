-- SQLite schema of the MIP tables that the stand-in SQL Server holds; run at every start, before the data files.
-- Datetimes are text 'yyyy-MM-dd HH:mm:ss'. Money columns are REAL so that their sums stay REAL even when
-- every amount is whole; the server sends them as DECIMAL(38,4), rounded to 4 places, so 0.10 + 0.20 = 0.3000.
create table tblAcctCode_0 (sCodeID varchar(30), sStatus varchar(1), sTitle varchar(60), sShortTitle varchar(30), sType varchar(10));
create table tblAcctCode_1 (sCodeID varchar(30), sStatus varchar(1), sTitle varchar(60), sShortTitle varchar(30), sType varchar(10));
create table tblAcctCode_2 (sCodeID varchar(30), sStatus varchar(1), sTitle varchar(60), sShortTitle varchar(30), sType varchar(10));
create table tblDLSession (sSessionNumID varchar(30), sTransSourceID varchar(10));
create table tblDLDocument (ctrDocID integer primary key, sDocNum varchar(30), dtmDocDate datetime, sSessionNumIDf varchar(30),
    sTransSourceIDf varchar(10), sDescription varchar(100), curAmount real);
create table tblDLDocument_UDF (ctrDocIDf integer, sCORE_udf varchar(1));
create table tblDLTrans (dDocID integer, curAmount real, sCodeIDf_0 varchar(30), sCodeIDf_1 varchar(30), sCodeIDf_2 varchar(30),
    dtmPostTo datetime);
create table tblGLBLBalance (sEntryType varchar(10), sRecordType varchar(1), curDebit real, curCredit real, sCodeIDf_0 varchar(30),
    sCodeIDf_1 varchar(30), dtmPostTo datetime);
