-- CymeFenUsers50: users, groups and licences (5.0 schema). Batches are split on GO.
CREATE TABLE [dbo].[tblCymeFenGroups] (
	[GroupID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Groupname] [nvarchar](50) NOT NULL
)
GO
INSERT INTO [dbo].[tblCymeFenGroups] ([Groupname]) VALUES (N'Administrators')
GO
INSERT INTO [dbo].[tblCymeFenGroups] ([Groupname]) VALUES (N'Everyone')
GO
CREATE TABLE [dbo].[ADMIN_USERS] (
	[AU_ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AU_NAME] [varchar](50) NOT NULL,
	[AU_PASSWORD] [varbinary](50) NULL,
	[AU_CYMEFEN] [bit] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[USERS] (
	[U_ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[U_GROUP] [int] NOT NULL,
	[U_NAME] [varchar](50) NOT NULL,
	[U_PWD] [varbinary](50) NULL,
	[U_LOGGED_IN] [bit] NOT NULL DEFAULT (0),
	[UR_ID] [int] NULL,
	[U_FIRST_NAME] [varchar](50) NULL
)
GO
-- The admin console's tables: group permissions and the company's licences.
CREATE TABLE [dbo].[tblCymeFenPermissions] (
	[PermissionID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[PermissionName] [nvarchar](50) NOT NULL
)
GO
CREATE TABLE [dbo].[tblCymeFenGroupPermissions] (
	[GroupID] [int] NOT NULL,
	[PermissionID] [int] NOT NULL,
	PRIMARY KEY ([GroupID], [PermissionID])
)
GO
-- LIC_TYPE 0 main, 1 add-on; LIC_INSTALL_TYPE 0 licence server, 1 machine locked. A main licence,
-- and an add-on no main licence holds, is its own parent; a held add-on's parent is its main licence.
CREATE TABLE [dbo].[LICENSE] (
	[LIC_ID] [int] NOT NULL PRIMARY KEY,
	[LIC_NAME] [varchar](50) NOT NULL,
	[LIC_PARENT_ID] [int] NOT NULL,
	[LIC_TYPE] [int] NOT NULL,
	[LIC_INSTALL_TYPE] [int] NOT NULL,
	[LIC_ASSIGNED_TO] [varchar](50) NULL
)
GO
