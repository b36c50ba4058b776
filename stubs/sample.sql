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
