-- 生产扫描管理的库表：在空数据库中执行一次，例如
-- sqlcmd -S . -E -d OBTARA_NorthStar -i NorthStar_DoMain.sql

CREATE TABLE [dbo].[NS_Account] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AccountNo] INT NOT NULL,
    [UserName] NVARCHAR(50) NULL,
    [Password] NVARCHAR(50) NULL,
    [UserKind] INT NOT NULL,
    [CreateDate] DATETIME NOT NULL
);
GO

CREATE TABLE [dbo].[NS_AccountParent] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AccountNo] INT NOT NULL,
    [StepStypeID] INT NOT NULL,
    [StepID] INT NOT NULL,
    [AddTime] DATETIME NOT NULL
);
GO

CREATE TABLE [dbo].[NS_StepType] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StepName] NVARCHAR(50) NULL,
    [StepNodeID] INT NOT NULL
);
GO

CREATE TABLE [dbo].[NS_Step] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StepTypeID] INT NOT NULL,
    [StepTypeName] NVARCHAR(50) NULL,
    [StepID] INT NOT NULL,
    [StepName] NVARCHAR(50) NULL,
    [StepTime] INT NOT NULL,
    [IsConcurrency] BIT NOT NULL,
    [IsCheckProcess] BIT NOT NULL,
    [IsBatch] BIT NOT NULL,
    [IsTransport] BIT NOT NULL,
    [CreateDate] DATETIME NOT NULL
);
GO

CREATE TABLE [dbo].[NS_DevicePermission] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DeviceNo] INT NOT NULL,
    [StepTypeID] INT NOT NULL,
    [StepTypeName] NVARCHAR(50) NULL,
    [StepID] INT NOT NULL,
    [StepName] NVARCHAR(50) NULL
);
GO

CREATE TABLE [dbo].[NS_Device] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DeviceNo] INT NOT NULL,
    [IsOnline] BIT NOT NULL DEFAULT 0,
    [QGTemperature] FLOAT NULL,
    [ZZTemperature] FLOAT NULL,
    [JJTemperature] FLOAT NULL,
    [AirPressure] FLOAT NULL,
    [InternalTemperature] FLOAT NULL,
    [InternalHumidity] FLOAT NULL,
    [Focus] FLOAT NULL,
    [IsDrawer] BIT NOT NULL DEFAULT 0,
    [IsFindAir] BIT NOT NULL DEFAULT 0,
    [CreateDate] DATETIME NOT NULL DEFAULT GETDATE()
);
GO

CREATE TABLE [dbo].[NS_Orders] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [OrderNo] NVARCHAR(50) NOT NULL,
    [StepTypeID] INT NOT NULL,
    [StepTypeName] NVARCHAR(50) NULL,
    [StepNodeID] INT NOT NULL,
    [StepNodeName] NVARCHAR(50) NULL,
    [Quantity] INT NOT NULL,
    [ProducedQty] INT NOT NULL,
    [RemainingQty] INT NOT NULL,
    [OrderReleaesStatus] BIT NOT NULL,
    [OrderStartDate] DATETIME NULL,
    [CreateDate] DATETIME NOT NULL
);
GO

CREATE TABLE [dbo].[NS_Barcode] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Barcode] NVARCHAR(50) NOT NULL,
    [OrderNo] NVARCHAR(50) NOT NULL,
    [StepTypeID] INT NOT NULL,
    [ProductionEndDate] DATETIME NULL
);
GO

CREATE TABLE [dbo].[NS_Operate] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Barcode] NVARCHAR(50) NOT NULL,
    [StepTypeID] INT NOT NULL,
    [StepTypeName] NVARCHAR(50) NULL,
    [StepID] INT NOT NULL,
    [StepName] NVARCHAR(50) NULL,
    [GroupStepTime] INT NOT NULL,
    [OperateUser] NVARCHAR(50) NULL,
    [OperateStartDate] DATETIME NULL,
    [OperateEndDate] DATETIME NULL,
    [IsUpdateOrder] BIT NOT NULL,
    [IsCheckBefore] BIT NOT NULL
);
GO

CREATE TABLE [dbo].[NS_Error] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ErrorOrderNo] NVARCHAR(50) NULL,
    [ErrorStepTypeID] INT NOT NULL,
    [ErrorStepID] INT NOT NULL,
    [ErrorDeviceNo] INT NOT NULL,
    [ErrorContent] NVARCHAR(500) NULL,
    [CreateDate] DATETIME NOT NULL DEFAULT GETDATE()
);
GO

CREATE TABLE [dbo].[NS_Info] (
    [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StepTypeID] INT NOT NULL,
    [StepID] INT NOT NULL
);
GO

-- 员工的工序权限，带账户名、类别名与工序名
CREATE VIEW [dbo].[View_AccountParent] AS
SELECT ap.[ID], ap.[AccountNo], a.[UserName], ap.[StepStypeID], t.[StepName] AS [TypeName],
       ap.[StepID], s.[StepName], ap.[AddTime]
FROM [dbo].[NS_AccountParent] ap
LEFT JOIN [dbo].[NS_Account] a ON a.[AccountNo] = ap.[AccountNo]
LEFT JOIN [dbo].[NS_StepType] t ON t.[ID] = ap.[StepStypeID]
LEFT JOIN [dbo].[NS_Step] s ON s.[StepTypeID] = ap.[StepStypeID] AND s.[StepID] = ap.[StepID];
GO

-- 全部操作
CREATE VIEW [dbo].[View_Operate] AS
SELECT [ID], [Barcode], [StepTypeID], [StepTypeName], [StepID], [StepName], [GroupStepTime],
       [OperateUser], [OperateStartDate], [OperateEndDate], [IsUpdateOrder], [IsCheckBefore]
FROM [dbo].[NS_Operate];
GO

-- 未完成的操作：Barcode 为 条码_工序号，permission 为 类别ID_工序号
CREATE VIEW [dbo].[View_Remaining] AS
SELECT [ID], [StepID], [IsCheckBefore],
       [Barcode] + '_' + CAST([StepID] AS NVARCHAR(10)) AS [Barcode],
       CAST([StepTypeID] AS NVARCHAR(10)) + '_' + CAST([StepID] AS NVARCHAR(10)) AS [permission]
FROM [dbo].[NS_Operate]
WHERE [OperateEndDate] IS NULL;
GO
