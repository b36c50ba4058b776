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

-- SQL Server's STR: the number as text, right-justified in 10 characters.
CREATE FUNCTION STR (n DOUBLE) RETURNS VARCHAR(10) DETERMINISTIC
	RETURN LPAD(ROUND(n), 10, ' ')
GO

-- Folders, files and discussions of the old portal, read by the converter (part 005).
CREATE TABLE FOLDERS (
	FolderId INT PRIMARY KEY,
	ParentId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL,
	CreatedDate DATETIME NOT NULL,
	CreatorId INT NULL,
	IsSecurityInhereted BOOL NOT NULL DEFAULT 1
)
GO
CREATE TABLE FOLDER_PROJECT (
	FolderId INT NOT NULL,
	ProjectId INT NOT NULL,
	IsRoot BOOL NOT NULL DEFAULT 0
)
GO
-- Levels: 1 read, 2 write, 3 admin; 0 none.
CREATE TABLE FOLDER_ACCESS (
	FolderId INT NOT NULL,
	PrincipalId INT NOT NULL,
	AllowLevel INT NOT NULL DEFAULT 0,
	DenyLevel INT NOT NULL DEFAULT 0,
	IsInhereted BOOL NOT NULL DEFAULT 0
)
GO
CREATE TABLE ASSETS (
	AssetId INT PRIMARY KEY,
	FolderId INT NOT NULL,
	DownloadCount INT NOT NULL DEFAULT 0
)
GO
-- An internal file's URL ends with "=" and its binary id; a link's URL is the link.
CREATE TABLE ASSET_VERSIONS (
	VersionId INT AUTO_INCREMENT PRIMARY KEY,
	AssetId INT NOT NULL,
	IsInternal BOOL NOT NULL,
	URL VARCHAR(1000) NOT NULL,
	FileName VARCHAR(255) NULL,
	Title VARCHAR(255) NULL,
	ContentTypeId INT NOT NULL,
	CreatedDate DATETIME NOT NULL,
	CreatorId INT NOT NULL
)
GO
CREATE TABLE DISCUSSIONS (
	DiscussionId INT AUTO_INCREMENT PRIMARY KEY,
	ObjectTypeId INT NOT NULL,
	ObjectId INT NOT NULL,
	CreatorId INT NOT NULL,
	CreationDate DATETIME NOT NULL,
	Text TEXT NULL
)
GO

-- Issues and their resources.
CREATE TABLE INCIDENTS (
	IncidentId INT PRIMARY KEY,
	UID CHAR(36) NOT NULL,
	ProjectId INT NULL,
	CreatorId INT NOT NULL,
	ManagerId INT NOT NULL DEFAULT 0,
	ActivatedBy INT NULL,
	ClosedBy INT NULL,
	Title VARCHAR(255) NOT NULL,
	Description TEXT NULL,
	Resolution TEXT NULL,
	Workaround TEXT NULL,
	CreationDate DATETIME NOT NULL,
	ActivationDate DATETIME NULL,
	CloseDate DATETIME NULL,
	TypeId INT NOT NULL DEFAULT 0,
	PriorityId INT NOT NULL DEFAULT 0,
	StatusId INT NOT NULL DEFAULT 0,
	SeverityId INT NOT NULL DEFAULT 0,
	IsEmail BOOL NOT NULL DEFAULT 0,
	MailSenderEmail VARCHAR(250) NULL,
	StateId INT NOT NULL DEFAULT 0,
	TaskTime INT NOT NULL DEFAULT 0,
	IncidentBoxId INT NULL,
	ResponsibleId INT NULL,
	IsResponsibleGroup BOOL NOT NULL DEFAULT 0
)
GO
CREATE TABLE INCIDENT_RESOURCES (
	IncidentId INT NOT NULL,
	PrincipalId INT NOT NULL,
	CanManage BOOL NOT NULL DEFAULT 0,
	IsResponsible BOOL NOT NULL DEFAULT 0
)
GO

-- The file storage: directories, their access lists, files and binaries.
CREATE TABLE fsc_Directories (
	DirectoryId INT AUTO_INCREMENT PRIMARY KEY,
	ContainerKey VARCHAR(50) NOT NULL,
	Name VARCHAR(255) NOT NULL,
	Path VARCHAR(512) NOT NULL,
	ParentDirectoryId INT NULL,
	CreatorId INT NOT NULL,
	Created DATETIME NOT NULL,
	ModifierId INT NOT NULL,
	Modified DATETIME NOT NULL
)
GO
CREATE TABLE fsc_AccessControlLists (
	AclId INT AUTO_INCREMENT PRIMARY KEY,
	DirectoryId INT NOT NULL,
	IsInherited BOOL NOT NULL
)
GO
CREATE TABLE fsc_AccessControlEntries (
	AclId INT NOT NULL,
	PrincipalId INT NOT NULL,
	Action VARCHAR(50) NOT NULL,
	Allow BOOL NOT NULL
)
GO
CREATE TABLE fsc_Files (
	FileId INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	DirectoryId INT NOT NULL,
	FileBinaryId INT NOT NULL,
	CreatorId INT NOT NULL,
	Created DATETIME NOT NULL,
	ModifierId INT NOT NULL,
	Modified DATETIME NOT NULL
)
GO
CREATE TABLE fsc_Files_History (
	FileId INT NOT NULL,
	FileBinaryId INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	ModifierId INT NOT NULL,
	Modified DATETIME NOT NULL
)
GO
CREATE TABLE fsc_FileBinaries (
	FileBinaryId INT PRIMARY KEY,
	ContentTypeId INT NOT NULL,
	Data LONGBLOB NULL
)
GO

-- Forums: one a container, its threads and their nodes (0 text, 1 file).
CREATE TABLE fsc_Forums (
	ForumId INT AUTO_INCREMENT PRIMARY KEY,
	ContainerKey VARCHAR(50) NOT NULL,
	Name VARCHAR(255) NOT NULL,
	Description TEXT NULL,
	Created DATETIME NOT NULL
)
GO
CREATE TABLE fsc_ForumThreads (
	ThreadId INT AUTO_INCREMENT PRIMARY KEY,
	ForumId INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	Created DATETIME NOT NULL
)
GO
CREATE TABLE fsc_ForumThreadNodes (
	NodeId INT AUTO_INCREMENT PRIMARY KEY,
	ThreadId INT NOT NULL,
	Text TEXT NULL,
	Created DATETIME NOT NULL,
	CreatorId INT NOT NULL,
	CreatorName VARCHAR(255) NULL,
	CreatorEmail VARCHAR(50) NULL,
	EMailMessageId INT NULL,
	NodeType INT NOT NULL
)
GO
-- Each returns the new id in retval.
CREATE PROCEDURE fsc_ForumCreate (IN ContainerKey VARCHAR(50), IN Name VARCHAR(255), IN Description TEXT, IN Created DATETIME, OUT retval INT)
BEGIN
	INSERT INTO fsc_Forums (ContainerKey, Name, Description, Created) VALUES (ContainerKey, Name, Description, Created);
	SET retval = LAST_INSERT_ID();
END
GO
CREATE PROCEDURE fsc_ForumThreadCreate (IN ForumId INT, IN Name VARCHAR(255), IN Created DATETIME, OUT retval INT)
BEGIN
	INSERT INTO fsc_ForumThreads (ForumId, Name, Created) VALUES (ForumId, Name, Created);
	SET retval = LAST_INSERT_ID();
END
GO
CREATE PROCEDURE fsc_ForumThreadNodeCreate (IN ThreadId INT, IN Text TEXT, IN Created DATETIME, IN CreatorId INT,
	IN CreatorName VARCHAR(255), IN CreatorEmail VARCHAR(50), IN EMailMessageId INT, IN NodeType INT, OUT retval INT)
BEGIN
	INSERT INTO fsc_ForumThreadNodes (ThreadId, Text, Created, CreatorId, CreatorName, CreatorEmail, EMailMessageId, NodeType)
		VALUES (ThreadId, Text, Created, CreatorId, CreatorName, CreatorEmail, EMailMessageId, NodeType);
	SET retval = LAST_INSERT_ID();
END
GO
