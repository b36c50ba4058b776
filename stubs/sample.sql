-- Sample data for the stand-in schema: the company acme.local in database acme, with its users
-- (ann/secret is active, bob/secret is not) and two projects.
INSERT INTO COMPANIES (company_name, domain, db_name, language) VALUES ('Acme', 'acme.local', 'acme', 'en')
GO
INSERT INTO PRINCIPALS (PrincipalId, IsGroup, Name) VALUES (1, 0, 'Ann Lee'), (2, 0, 'Bob Day'), (3, 1, 'Managers')
GO
INSERT INTO USERS (UserId, Login, Password, FirstName, LastName, Email, Activity) VALUES
	(1, 'ann', 'secret', 'Ann', 'Lee', 'ann@acme.local', 0),
	(2, 'bob', 'secret', 'Bob', 'Day', 'bob@acme.local', 1)
GO
INSERT INTO USER_PREFERENCES (UserId, TimeZoneId, LanguageId) VALUES (1, 7, 2)
GO
INSERT INTO TIMEZONES (TimeZoneId, Bias) VALUES (1, 0)
GO
INSERT INTO PROJECTS (ProjectId, Title) VALUES (1, 'Website'), (2, 'Billing')
GO
INSERT INTO TASKS (TaskId, ProjectId, Title) VALUES (1, 1, 'Design'), (2, 1, 'Build'), (3, 2, 'Invoices')
GO
-- A source for the converter (part 005): folders, two files of one name, a link, an issue with a comment.
INSERT INTO FOLDERS (FolderId, ParentId, Name, CreatedDate, CreatorId) VALUES (1, 0, 'Root', NOW(), 1), (5, 1, 'Docs', NOW(), 1)
GO
INSERT INTO FOLDER_ACCESS (FolderId, PrincipalId, AllowLevel, DenyLevel) VALUES (1, 2, 1, 0)
GO
INSERT INTO ASSETS (AssetId, FolderId) VALUES (10, 5), (11, 5), (12, 5)
GO
INSERT INTO ASSET_VERSIONS (AssetId, IsInternal, URL, FileName, Title, ContentTypeId, CreatedDate, CreatorId) VALUES
	(10, 1, 'GetFile.aspx?id=100', 'Report.doc', NULL, 1, NOW(), 1), (11, 1, 'GetFile.aspx?id=101', 'Report.doc', NULL, 1, NOW(), 1),
	(12, 0, 'http://example.com/', NULL, 'Site', 2, NOW(), 1)
GO
INSERT INTO INCIDENTS (IncidentId, UID, CreatorId, ManagerId, Title, CreationDate) VALUES (20, UUID(), 1, 1, 'Crash', NOW())
GO
INSERT INTO INCIDENT_RESOURCES (IncidentId, PrincipalId, CanManage) VALUES (20, 1, 1), (20, 2, 0)
GO
INSERT INTO DISCUSSIONS (ObjectTypeId, ObjectId, CreatorId, CreationDate, Text) VALUES (7, 20, 2, NOW(), 'First comment')
GO
