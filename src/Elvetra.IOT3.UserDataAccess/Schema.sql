CREATE TABLE Area(
    AreaID int IDENTITY(1,1) PRIMARY KEY,
    AreaCode varchar(24),
    AreaName nvarchar(16),
    Province nvarchar(16),
    City nvarchar(16),
    County nvarchar(16),
    Boundary varchar(1024),
    Longitude float,
    Latitude float,
    Remark nvarchar(512),
    Depth int,
    ParentID int);
CREATE TABLE iot_Company(
    CompanyID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(50),
    Url nvarchar(500),
    ParentID int,
    CreateTime datetime,
    ModifyTime datetime,
    IsDelete bit,
    CompanyContent nvarchar(max),
    Remark nvarchar(max),
    Images nvarchar(max),
    Code varchar(50),
    Corporation nvarchar(50),
    CorporationPhone varchar(50),
    HeadPerson nvarchar(50),
    HeadPersonphone varchar(50),
    OfficeAddress nvarchar(500),
    Longitude float,
    Latitude float);
CREATE TABLE iot_ssiotDictionary(
    DictionaryID int IDENTITY(1,1) PRIMARY KEY,
    Code varchar(24),
    ParentID int,
    Name nvarchar(16),
    Depth tinyint,
    Value varchar(512),
    OrderNumber tinyint);
CREATE TABLE iot_ssiotDictionaryPower(
    DictionaryPowerID int IDENTITY(1,1) PRIMARY KEY,
    DictionaryID int,
    UserGroupID int,
    UserID int);
CREATE TABLE iot_APILog(
    ID int IDENTITY(1,1) PRIMARY KEY,
    WebURL varchar(50),
    AsmxURL varchar(50),
    Method varchar(50),
    Parameters varchar(max),
    UseTime datetime,
    IP varchar(50),
    Token varchar(255));
CREATE TABLE iot_EmailValidationLog(
    ID int IDENTITY(1,1) PRIMARY KEY,
    EmailValidationUID varchar(32),
    AddTime datetime,
    Email varchar(64),
    UserID int);
CREATE TABLE iot_LoginLog(
    ID int IDENTITY(1,1) PRIMARY KEY,
    LoginUsername nvarchar(50),
    LoginError nvarchar(50),
    LoginTime datetime,
    LoginParentName nvarchar(50),
    LoginIP nvarchar(50),
    LoginBrow nvarchar(512),
    LoginPlace nvarchar(100));
