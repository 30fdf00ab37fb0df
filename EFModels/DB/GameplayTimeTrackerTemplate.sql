-- Schema of the GameplayTimeTracker.sqlite user database (the EF model MainEntities, 001 src/Models).
-- Built into DB/GameplayTimeTrackerTemplate.sqlite next to the programs (EFModels.csproj runs sqlite3 on this file).
-- Tables with an Id use AUTOINCREMENT: MigrateXmlToSqlite resets their rows in SQLITE_SEQUENCE.
-- Executable file names of the blocked and forced lists compare without regard to letter case (NOCASE).

CREATE TABLE [Groups] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] TEXT,
    [Icon] BLOB
);

CREATE TABLE [Applications] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [GroupId] INTEGER REFERENCES [Groups] ([Id]) ON DELETE SET NULL,
    [ApplicationType] TEXT,
    [ProductName] TEXT NOT NULL,
    [ProductDescription] TEXT,
    [CompanyName] TEXT,
    [ProductVersion] TEXT,
    [ExecutableFileName] TEXT,
    [LauncherFileName] TEXT,
    [CommandLineArguments] TEXT,
    [InstallationFolderPathOffset] INTEGER NOT NULL DEFAULT 0,
    [UwpPackageName] TEXT,
    [UwpPackageFamilyName] TEXT,
    [UwpActivationLink] TEXT,
    [UwpLargeImageFileName] TEXT,
    [IconFileName] TEXT,
    [ReleaseDate] DATETIME,
    [UserDataPath] TEXT,
    [GameDefinitionFileName] TEXT,
    [GraphicsPlatform] TEXT,
    [ProcessArchitecture] TEXT,
    [StatRunCount] INTEGER NOT NULL DEFAULT 0,
    [StatLastFullRuntime] INTEGER NOT NULL DEFAULT 0,
    [StatLastInteractiveRuntime] INTEGER NOT NULL DEFAULT 0,
    [StatTotalFullRuntime] INTEGER NOT NULL DEFAULT 0,
    [StatTotalInteractiveRuntime] INTEGER NOT NULL DEFAULT 0,
    [StatLongestFullRuntime] INTEGER NOT NULL DEFAULT 0,
    [StatLongestInteractiveRuntime] INTEGER NOT NULL DEFAULT 0,
    [StatFirstRunDateTimeUtc] DATETIME,
    [StatFirstRunDateTimeOffset] INTEGER NOT NULL DEFAULT 0,
    [StatLastRunDateTimeUtc] DATETIME,
    [StatLastRunDateTimeOffset] INTEGER NOT NULL DEFAULT 0,
    [StatLastMouseButtonClickCount] INTEGER NOT NULL DEFAULT 0,
    [StatTotalMouseButtonClickCount] INTEGER NOT NULL DEFAULT 0,
    [StatLastMouseButtonClicksPerMinuteCount] INTEGER NOT NULL DEFAULT 0,
    [StatMaxMouseButtonClicksPerMinuteCount] INTEGER NOT NULL DEFAULT 0,
    [StatLastMousePointerMovementDistance] INTEGER NOT NULL DEFAULT 0,
    [StatTotalMousePointerMovementDistance] INTEGER NOT NULL DEFAULT 0,
    [StatLastMouseWheelRotation] INTEGER NOT NULL DEFAULT 0,
    [StatTotalMouseWheelRotation] INTEGER NOT NULL DEFAULT 0,
    [StatLastKeyboardKeyPressCount] INTEGER NOT NULL DEFAULT 0,
    [StatTotalKeyboardKeyPressCount] INTEGER NOT NULL DEFAULT 0,
    [StatLastKeyboardKeyPressesPerMinuteCount] INTEGER NOT NULL DEFAULT 0,
    [StatMaxKeyboardKeyPressesPerMinuteCount] INTEGER NOT NULL DEFAULT 0,
    [StatLastGameControllerButtonPressCount] INTEGER NOT NULL DEFAULT 0,
    [StatTotalGameControllerButtonPressCount] INTEGER NOT NULL DEFAULT 0,
    [StatLastGameControllerButtonClicksPerMinuteCount] INTEGER NOT NULL DEFAULT 0,
    [StatMaxGameControllerButtonClicksPerMinuteCount] INTEGER NOT NULL DEFAULT 0,
    [OptShouldBeFinished] BIT NOT NULL DEFAULT 0,
    [OptBackupGameFilesAfterEachSession] BIT NOT NULL DEFAULT 0,
    [OptOverrideOverlayWindowLocation] BIT NOT NULL DEFAULT 0,
    [OptOverlayWindowLocation] TEXT,
    [InfoFinished] BIT NOT NULL DEFAULT 0,
    [InfoComment] TEXT,
    [Icon16x16] BLOB,
    [Icon32x32] BLOB,
    [Icon48x48] BLOB,
    [Icon256x256] BLOB
);

CREATE TABLE [Emulators] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ProductName] TEXT,
    [ExecutableFileName] TEXT
);

CREATE TABLE [EmulatorPlatforms] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmulatorId] INTEGER NOT NULL REFERENCES [Emulators] ([Id]) ON DELETE CASCADE,
    [PlatformName] TEXT
);

CREATE TABLE [EmulatorPlatformFileNamePatterns] (
    [Id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmulatorPlatformId] INTEGER NOT NULL REFERENCES [EmulatorPlatforms] ([Id]) ON DELETE CASCADE,
    [FileNamePattern] TEXT
);

CREATE TABLE [BlockedApplications] (
    [ExecutableFileName] TEXT NOT NULL COLLATE NOCASE PRIMARY KEY
);

CREATE TABLE [ForcedApplications] (
    [ExecutableFileName] TEXT NOT NULL COLLATE NOCASE PRIMARY KEY
);

CREATE TABLE [Statistics] (
    [Date] DATETIME NOT NULL PRIMARY KEY,
    [RunCount] INTEGER NOT NULL DEFAULT 0,
    [FullRuntime] INTEGER NOT NULL DEFAULT 0,
    [InteractiveRuntime] INTEGER NOT NULL DEFAULT 0,
    [MouseButtonClickCount] INTEGER NOT NULL DEFAULT 0,
    [MouseMovementDistance] INTEGER NOT NULL DEFAULT 0,
    [MouseWheelRotation] INTEGER NOT NULL DEFAULT 0,
    [KeyboardKeyPressCount] INTEGER NOT NULL DEFAULT 0,
    [GameControllerButtonPressCount] INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE [Info] (
    [Key] TEXT NOT NULL PRIMARY KEY,
    [Value] TEXT
);

CREATE TABLE [Settings] (
    [Key] TEXT NOT NULL PRIMARY KEY,
    [Value] TEXT
);

-- Version of this schema (MigrateXmlToSqlite writes the same row).
INSERT INTO [Info] ([Key], [Value]) VALUES ('Version', '1');
