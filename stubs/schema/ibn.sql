-- Stand-in for the SQL Server database of the portal, on MariaDB: just the tables, columns,
-- procedures and functions that the parts use. Batches are separated by GO lines, as in SQL Server
-- scripts; a batch runs in sql_mode 'MSSQL' or the default mode alike.

-- Companies by host name (the main database).
CREATE TABLE COMPANIES (
	company_id INT AUTO_INCREMENT PRIMARY KEY,
	company_name VARCHAR(255) NOT NULL,
	domain VARCHAR(255) NOT NULL,
	db_name VARCHAR(255) NOT NULL,
	language VARCHAR(10) NULL
)
GO

-- Users and groups of a company database.
CREATE TABLE PRINCIPALS (
	PrincipalId INT AUTO_INCREMENT PRIMARY KEY,
	IsGroup BOOL NOT NULL DEFAULT 0,
	Name VARCHAR(255) NULL
)
GO
-- Activity as UserActivity: 0 active, 1 not active, 2 pending.
CREATE TABLE USERS (
	UserId INT PRIMARY KEY,
	Login VARCHAR(250) NOT NULL,
	Password VARCHAR(250) NOT NULL,
	FirstName VARCHAR(100) NULL,
	LastName VARCHAR(100) NULL,
	Email VARCHAR(250) NULL,
	Activity INT NOT NULL DEFAULT 0,
	IsExternal BOOL NOT NULL DEFAULT 0
)
GO
CREATE TABLE USER_PREFERENCES (
	UserId INT PRIMARY KEY,
	TimeZoneId INT NOT NULL,
	LanguageId INT NOT NULL
)
GO
CREATE TABLE TIMEZONES (
	TimeZoneId INT PRIMARY KEY,
	Bias INT NOT NULL
)
GO
-- retVal: the user id, or -1 no account, -2 wrong password, -3 not active, -4 external or pending.
CREATE PROCEDURE UserLogin (IN Login VARCHAR(250), IN Password VARCHAR(250), OUT retVal INT)
BEGIN
	DECLARE vId INT DEFAULT NULL;
	DECLARE vPassword VARCHAR(250);
	DECLARE vActivity INT;
	DECLARE vExternal BOOL;
	SELECT U.UserId, U.Password, U.Activity, U.IsExternal INTO vId, vPassword, vActivity, vExternal
		FROM USERS U WHERE U.Login = Login LIMIT 1;
	IF vId IS NULL THEN SET retVal = -1;
	ELSEIF BINARY vPassword <> BINARY Password THEN SET retVal = -2;
	ELSEIF vActivity = 1 THEN SET retVal = -3;
	ELSEIF vActivity = 2 OR vExternal THEN SET retVal = -4;
	ELSE SET retVal = vId;
	END IF;
END
GO
CREATE PROCEDURE UserGet (IN PrincipalId INT)
	SELECT U.UserId, U.Login, U.FirstName, U.LastName, U.Email FROM USERS U WHERE U.UserId = PrincipalId
GO
CREATE PROCEDURE UserGetInfoByLogin (IN Login VARCHAR(250))
	SELECT U.UserId, U.Login, U.FirstName, U.LastName, U.Email FROM USERS U WHERE U.Login = Login
GO
CREATE PROCEDURE UserPreferencesGet (IN UserId INT)
	SELECT P.TimeZoneId, P.LanguageId FROM USER_PREFERENCES P WHERE P.UserId = UserId
GO
-- retVal: the time zone with this bias, or -1 when there is none.
CREATE PROCEDURE TimeZoneGetByBias (IN Bias INT, OUT retVal INT)
BEGIN
	SET retVal = -1;
	SELECT T.TimeZoneId INTO retVal FROM TIMEZONES T WHERE T.Bias = Bias LIMIT 1;
END
GO

-- Projects and their tasks, read by the example entry-point module.
CREATE TABLE PROJECTS (
	ProjectId INT AUTO_INCREMENT PRIMARY KEY,
	Title VARCHAR(255) NOT NULL
)
GO
CREATE TABLE TASKS (
	TaskId INT AUTO_INCREMENT PRIMARY KEY,
	ProjectId INT NOT NULL,
	Title VARCHAR(255) NOT NULL
)
GO
