-- Schema of Core\Data\database.mdb. The DAL reads the columns by position, so their order matters.
CREATE TABLE T_Config (ID INTEGER PRIMARY KEY, MaxNum INTEGER, RegKey TEXT, Company TEXT, ReportName TEXT, CurrentCount INTEGER);
INSERT INTO T_Config VALUES (1, 0, NULL, NULL, NULL, 0);
CREATE TABLE T_House (House TEXT, Area TEXT, Flag BIT DEFAULT 0, AddTime DATETIME DEFAULT (datetime('now', 'localtime')), sex TEXT);
CREATE TABLE T_Person (CID TEXT, RealName TEXT, Street TEXT, Flag BIT DEFAULT 0, AddTime DATETIME DEFAULT (datetime('now', 'localtime')));
CREATE TABLE T_Result (CID TEXT, RealName TEXT, Street TEXT, House TEXT, Area TEXT, AddTime DATETIME DEFAULT (datetime('now', 'localtime')), RndID INTEGER, sex TEXT);
