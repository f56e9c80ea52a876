-- 5.5 update of CymeFenProjects50: the file manager tables (CymeFen.FileManager.Data), each
-- created once, so the update can run again on a 5.5 database.
IF OBJECT_ID(N'[dbo].[ProjectInfo]') IS NULL
CREATE TABLE [dbo].[ProjectInfo] (
	[ID] uniqueidentifier NOT NULL,
	[Client] nvarchar(50) NOT NULL,
	[Name] nvarchar(255) NOT NULL,
	[Filename] nvarchar(255) NOT NULL,
	[Folder] nvarchar(255) NOT NULL,
	[CheckOutMachine] nvarchar(50) NOT NULL,
	[CheckOutUserID] int NOT NULL,
	[Modified] datetime NOT NULL,
	[Deleted] bit NOT NULL,
	[Archived] bit NOT NULL,
	[Number] nvarchar(255) NULL,
	[Status] nvarchar(255) NULL,
	[InstalledPrice] money NOT NULL,
	[Revision] int NOT NULL,
	[CreatedByID] int NOT NULL,
	[CheckOutUserName] nvarchar(50) NOT NULL,
	[Created] datetime NOT NULL,
	[Staff1] nvarchar(255) NULL,
	[Staff2] nvarchar(255) NULL,
	[Staff3] nvarchar(255) NULL,
	[Staff4] nvarchar(255) NULL,
	CONSTRAINT [PK_ProjectInfo] PRIMARY KEY ([ID])
)
GO
IF OBJECT_ID(N'[dbo].[ProjectRevisionInfo]') IS NULL
CREATE TABLE [dbo].[ProjectRevisionInfo] (
	[ProjectID] uniqueidentifier NOT NULL,
	[ID] uniqueidentifier NOT NULL,
	[Filename] nvarchar(255) NOT NULL,
	[Modified] datetime NOT NULL,
	[Deleted] bit NOT NULL,
	[Revision] int NOT NULL,
	[CheckOutMachine] nvarchar(50) NOT NULL,
	[CheckOutUserID] int NOT NULL,
	CONSTRAINT [PK_ProjectRevisionInfo] PRIMARY KEY ([ID]),
	CONSTRAINT [FK_ProjectRevisionInfo_ProjectInfo] FOREIGN KEY ([ProjectID]) REFERENCES [dbo].[ProjectInfo] ([ID]) ON DELETE CASCADE ON UPDATE CASCADE
)
GO
IF OBJECT_ID(N'[dbo].[ProjectFileInfo]') IS NULL
CREATE TABLE [dbo].[ProjectFileInfo] (
	[ProjectID] uniqueidentifier NOT NULL,
	[ID] uniqueidentifier NOT NULL,
	[Filename] nvarchar(255) NOT NULL,
	[FileType] int NOT NULL,
	[FileSize] bigint NOT NULL,
	[Modified] datetime NOT NULL,
	CONSTRAINT [PK_ProjectFileInfo] PRIMARY KEY ([ID]),
	CONSTRAINT [FK_ProjectFileInfo_ProjectInfo] FOREIGN KEY ([ProjectID]) REFERENCES [dbo].[ProjectInfo] ([ID]) ON DELETE CASCADE ON UPDATE CASCADE
)
GO
