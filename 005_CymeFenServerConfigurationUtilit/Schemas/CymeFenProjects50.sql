-- CymeFenProjects50: the file manager service's projects and their check-out state (5.0 schema). Batches are split on GO.
CREATE TABLE [dbo].[tblCymeFenProjects] (
	[ProjectUniqueID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ProjectGUID] [nvarchar](50) NOT NULL UNIQUE,
	[ProjectName] [nvarchar](255) NULL,
	[ProjectNumber] [nvarchar](50) NULL,
	[ClientName] [nvarchar](255) NULL,
	[Designer] [nvarchar](50) NULL,
	[SalesRep] [nvarchar](50) NULL,
	[ProjectManager] [nvarchar](50) NULL,
	[Owner] [nvarchar](50) NULL,
	[ProjectStatus] [nvarchar](50) NULL,
	[TotInstalledPrice] [decimal](18, 2) NOT NULL DEFAULT (0),
	[CreateDate] [datetime] NULL,
	[Revision] [int] NOT NULL DEFAULT (0),
	[Archived] [bit] NOT NULL DEFAULT (0),
	[CreatedByID] [int] NOT NULL DEFAULT (0),
	[LastSaveDateTime] [datetime] NOT NULL,
	[CheckedOut] [bit] NOT NULL DEFAULT (0),
	[CheckOutUserID] [int] NOT NULL DEFAULT (0),
	[CheckOutUserName] [nvarchar](50) NOT NULL DEFAULT (''),
	[CheckOutDate] [datetime] NULL
)
GO
