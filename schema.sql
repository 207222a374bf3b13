-- The tables and columns that the program reads and writes, for SQL Server.
-- Run it into an empty database: sqlcmd -S localhost -E -d eDataManager -i schema.sql

-- The accounts that sign in to the program (windowLogin, windowChangePassword). upass holds the
-- password's salted hash (windowLogin.hashPassword), never the password itself.
create table edataManagerUsers (
    uid int identity(1,1) primary key,
    uname nvarchar(50) not null,
    upass nvarchar(100) not null,
    urights nvarchar(20) not null
);

-- windowUpdateCentre.getInfo reads "select *" by position, so the column order is fixed.
-- It skips positions 6, 11 and 13 to 15; spare13 to spare15 only hold their places.
create table centres (
    cid int identity(1,1) primary key,      -- 0
    cNameShort nvarchar(50),                -- 1
    cNameFull nvarchar(200) not null,       -- 2
    cOwnerName nvarchar(100),               -- 3
    ownercont nvarchar(50),                 -- 4
    owneremail nvarchar(100),               -- 5
    smsbalance int not null default 0,      -- 6
    ownerDob date,                          -- 7
    caddress nvarchar(300),                 -- 8
    establishdate date,                     -- 9
    issmsallowed nvarchar(3),               -- 10
    createdby nvarchar(50),                 -- 11
    cValidityUpto date,                     -- 12
    spare13 nvarchar(50),                   -- 13
    spare14 nvarchar(50),                   -- 14
    spare15 nvarchar(50),                   -- 15
    centrecont1 nvarchar(50),               -- 16
    centrecont2 nvarchar(50),               -- 17
    senderid nvarchar(6),                   -- 18
    centrenameforsms nvarchar(100)          -- 19
);

-- The SMS service's users; ulocation holds their centre's short name. pageViewAllUsers reads
-- uid and uname by position.
create table smsusers (
    uid int identity(1,1) primary key,
    uname nvarchar(50) not null,
    ulocation nvarchar(50),
    urights nvarchar(20)
);

-- Counted by windowViewCentreInfo; centre and eLocation hold the centre's short name.
create table dcstudents (
    sid int identity(1,1) primary key,
    centre nvarchar(50),
    status nvarchar(20)
);

create table enqTable (
    eid int identity(1,1) primary key,
    eLocation nvarchar(50),
    estatus nvarchar(20)
);
