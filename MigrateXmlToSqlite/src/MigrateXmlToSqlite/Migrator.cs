/*
 * Converts a folder of XML data files into an SQLite database through an Entity Framework context,
 * then deletes the XML files. MigrateUserDataToDatabase works in a fixed order: version info,
 * groups, applications, blocked and forced applications, daily statistics, optional emulators,
 * then settings. Each section clears its table, loads its XML through the Serializer helpers, maps
 * records into entities and saves. Groups must come first because applications link to group ids
 * checked against the Groups table. UpdateSetting writes single key-value rows, and
 * DeleteOriginalFiles runs only after every section has succeeded.
 */
namespace MigrateXmlToSqlite
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using EFModels.Models;
    using GameplayTimeTracker;
    using Serializers;
    using Support;

    /// <summary>
    /// Holds no state beyond the three event subscriptions; each call of the migration method opens
    /// and disposes its own database context.
    /// </summary>
    internal class Migrator
    {
        /// <summary>
        /// Raised before each section starts, with a progress text; the null-conditional
        /// invocations let callers leave any of the three events unsubscribed.
        /// </summary>
        public event EventHandler<LogEventArgs> LogMessage;
        /// <summary>
        /// Raised when an XML file cannot be read or when an exception is caught; in both cases the
        /// method then returns false.
        /// </summary>
        public event EventHandler<LogEventArgs> LogError;
        /// <summary>
        /// Raised after a section's rows have been saved, and once more after the XML files have
        /// been deleted.
        /// </summary>
        public event EventHandler<LogEventArgs> LogSuccess;

        /// <summary>
        /// Returns true only when every section was written and the XML files were deleted. A false
        /// result can leave earlier sections saved in the database, because each section commits
        /// through its own SaveChanges calls and no outer transaction wraps them. The XML files
        /// stay in place in that case, and a repeated run redoes every section because each one
        /// clears its table before refilling it.
        /// </summary>
        public bool MigrateUserDataToDatabase(string xmlFilesPath, string databaseFileName)
        {
            Serializers.GroupsSerializer myGroupsListSerializer;
            Serializers.GroupsIconCacheSerializer myGroupsIconCacheListSerializer;
            Serializers.GroupIconCacheSerializer myGroupSerializerCacheItem;
            EFModels.Models.Groups myGroup;

            Serializers.ApplicationsSerializer myApplicationsListSerializer;
            IEnumerable<Serializers.ApplicationIconCacheListItemInputSerializer> myApplicationIconCacheListSerializer;
            Serializers.ApplicationIconCacheListItemInputSerializer myApplicationIconCacheListItemSerializer;
            EFModels.Models.Applications myApplication;

            Serializers.SelectedApplicationsSerializer myBlockedApplicationsListSerializer;
            EFModels.Models.BlockedApplications myBlockedApplication;
            Serializers.SelectedApplicationsSerializer myForcedApplicationsListSerializer;
            EFModels.Models.ForcedApplications myForcedApplication;

            Serializers.StatisticsSerializer myDailyStatisticsListSerializer;
            EFModels.Models.Statistics myDailyStatistics;

            Serializers.ConfigurationSettingsSerializer myConfigSerializer;

            Int32 entitiesVersion;
            String path;
            Boolean result;

            try
            {
                // The context is created from the database file name and disposed at the end of
                // this block, before the XML files are deleted.
                using(MainEntities entities = new MainEntities(databaseFileName))
                {
                    // The Info table is emptied and given a single Version row with the value 1.
                    entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.Info)}];");
                    entities.Info.Add(new EFModels.Models.Info()
                    {
                        Key = "Version",
                        Value = (entitiesVersion = 1).ToString()
                    });
                    // Saved at once, so the version row is in the database even if a later section
                    // fails.
                    entities.SaveChanges();

                    // When Groups.xml is absent, copies are taken from the Templates folder under
                    // the application's startup path. File.Copy is reached only when the
                    // destination is missing, so it never overwrites an existing file. If a
                    // template is missing as well, nothing is copied, and the later load of that
                    // file decides the outcome.
                    if (!File.Exists(Path.Combine(xmlFilesPath, "Groups.xml")))
                    {
                        path = Path.Combine(Application.StartupPath, "Templates", "Groups.xml");
                        if (File.Exists(path))
                        {
                            File.Copy(path, Path.Combine(xmlFilesPath, "Groups.xml"));
                        }
                        // The icon cache template is copied only in this branch, that is, only
                        // when Groups.xml itself had to come from the template.
                        if (!File.Exists(Path.Combine(xmlFilesPath, "GroupIconCache.xml")))
                        {
                            path = Path.Combine(Application.StartupPath, "Templates", "GroupIconCache.xml");
                            if (File.Exists(path))
                            {
                                File.Copy(path, Path.Combine(xmlFilesPath, "GroupIconCache.xml"));
                            }
                        }
                    }
                    else if (!File.Exists(Path.Combine(xmlFilesPath, "GroupIconCache.xml")))
                    {
                        // When Groups.xml exists but GroupIconCache.xml does not, Groups.xml
                        // itself is copied under the icon cache name, so the load below has a file
                        // to read.
                        path = Path.Combine(xmlFilesPath, "Groups.xml");
                        if (File.Exists(path))
                        {
                            File.Copy(path, Path.Combine(xmlFilesPath, "GroupIconCache.xml"));
                        }
                    }

                    this.LogMessage?.Invoke(this, new LogEventArgs($"Converting groups..."));
                    // The Groups table is rebuilt from nothing. It is emptied and its
                    // SQLITE_SEQUENCE counter is set to 0, so the first AUTOINCREMENT key handed
                    // out afterwards is 1.
                    entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.Groups)}];");
                    entities.Database.ExecuteSqlCommand($"update [SQLITE_SEQUENCE] set [SEQ] = 0 where [NAME] = '{nameof(entities.Groups)}';");
                    // A null result counts as an unreadable file and ends the migration with
                    // false. The icon cache is loaded and checked the same way before any group is
                    // inserted, so a failure at either load leaves the Groups table empty rather
                    // than partly filled.
                    myGroupsListSerializer = (Serializers.GroupsSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "Groups.xml"), typeof(Serializers.GroupsSerializer), "urn:GroupsSerializer", 4);
                    if (myGroupsListSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file Groups.xml"));
                        return false;
                    }
                    myGroupsIconCacheListSerializer = (Serializers.GroupsIconCacheSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "GroupIconCache.xml"), typeof(Serializers.GroupsIconCacheSerializer), "urn:GroupsIconCacheSerializer", 5);
                    if (myGroupsIconCacheListSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file GroupIconCache.xml"));
                        return false;
                    }
                    // Each XML group becomes one row. Its Name is copied, and its icon comes from
                    // the cache entry with the same GroupId; a group without a cache entry gets no
                    // icon.
                    foreach (Serializers.GroupSerializer myGroupSerializer in myGroupsListSerializer.GroupsList)
                    {
                        // FirstOrDefault takes the first cache entry whose GroupId matches, so any
                        // later duplicates in the cache file are ignored.
                        myGroupSerializerCacheItem = myGroupsIconCacheListSerializer.GroupsList.FirstOrDefault(g => g.GroupId == myGroupSerializer.Id);
                        myGroup = new EFModels.Models.Groups();
                        myGroup.Name = myGroupSerializer.Name;
                        if (myGroupSerializerCacheItem != null)
                        {
                            // Icons are stored as raw bytes, and the cache records which text form
                            // the bytes were written in: Base64 or the form handled by
                            // BinHexStringToByteArray. In Base64 every 4 characters carry 3 bytes,
                            // so a 32-character string without padding yields 24 bytes.
                            if (myGroupSerializerCacheItem.Icon.BinaryEncoding == BinaryEncoding.Base64)
                            {
                                myGroup.Icon = Convert.FromBase64String(myGroupSerializerCacheItem.Icon.BinaryString);
                            }
                            else
                            {
                                myGroup.Icon = myGroupSerializerCacheItem.Icon.BinaryString.BinHexStringToByteArray();
                            }
                        }
                        entities.Groups.Add(myGroup);
                        // The row is saved first so that it gets a database-generated id, and raw
                        // SQL then renumbers that id to the one the group had in the XML. The save
                        // must come before the update, because the update's where clause matches
                        // on the generated id. Keeping the XML ids lets the applications below
                        // refer to their group by the same number. Example: the first group saved
                        // gets id 1, and if its XML id is 7, the update changes 1 to 7.
                        entities.SaveChanges();
                        entities.Database.ExecuteSqlCommand($"update [{nameof(entities.Groups)}] set [{nameof(myGroup.Id)}] = {myGroupSerializer.Id} where [{nameof(myGroup.Id)}] = {myGroup.Id};");
                    }
                    entities.SaveChanges();
                    this.LogSuccess?.Invoke(this, new LogEventArgs($"Groups have been converted successfully"));

                    this.LogMessage?.Invoke(this, new LogEventArgs($"Converting applications..."));
                    // Applications are cleared and their key counter is reset as for groups, but
                    // their ids are left to the database rather than copied from the XML.
                    entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.Applications)}];");
                    entities.Database.ExecuteSqlCommand($"update [SQLITE_SEQUENCE] set [SEQ] = 0 where [NAME] = '{nameof(entities.Applications)}';");
                    myApplicationsListSerializer = (Serializers.ApplicationsSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "Applications.xml"), typeof(Serializers.ApplicationsSerializer), "urn:ApplicationsSerializer", 4);
                    if (myApplicationsListSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file Applications.xml"));
                        return false;
                    }
                    // The application icon cache is read as a flat list of Application elements
                    // under an Applications root, not through a dedicated list serializer; null
                    // again means the file could not be read.
                    myApplicationIconCacheListSerializer = Serializer.LoadFromListFile<Serializers.ApplicationIconCacheListItemInputSerializer>(Path.Combine(xmlFilesPath, "ApplicationIconCache.xml"), "Applications", "Application", 3);
                    if (myApplicationIconCacheListSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file ApplicationIconCache.xml"));
                        return false;
                    }
                    // Rows are only added to the context inside this loop and are saved once after
                    // it, so an exception or early return before that save leaves the Applications
                    // table empty.
                    foreach (Serializers.ApplicationSerializer myApplicationsSerializer in myApplicationsListSerializer.ApplicationsList)
                    {
                        // The icon cache entry is found by exact, case-sensitive executable file
                        // name. The first match is used, and with no match the application gets no
                        // icons.
                        myApplicationIconCacheListItemSerializer = myApplicationIconCacheListSerializer.FirstOrDefault(a => a.ExecutableFileName.Equals(myApplicationsSerializer.Information.ExecutableFileName));
                        myApplication = new EFModels.Models.Applications();
                        // The numeric type from the XML is cast to ApplicationType and stored by
                        // its enum member name, for example WinApi or Uwp; the switch below
                        // branches on the same cast.
                        myApplication.ApplicationType = ((ApplicationType)myApplicationsSerializer.Information.Type).ToString();
                        // A group link is kept only when the XML group id is positive and a group
                        // with that id exists in the database after the renumbering above;
                        // otherwise GroupId stays unset.
                        if (myApplicationsSerializer.Information.GroupId > 0)
                        {
                            myGroup = entities.Groups.Where(g => g.Id == myApplicationsSerializer.Information.GroupId).FirstOrDefault();
                            if (myGroup != null)
                            {
                                myApplication.GroupId = myApplicationsSerializer.Information.GroupId;
                            }
                        }
                        // NullIfWhiteSpace turns blank text into null, so empty strings from the
                        // XML are stored as missing values. ProductName is the exception: the
                        // coalesce to an empty string means it is never stored as null.
                        myApplication.CompanyName = myApplicationsSerializer.Information.CompanyName.NullIfWhiteSpace();
                        myApplication.ProductDescription = myApplicationsSerializer.Information.ProductDescription.NullIfWhiteSpace();
                        myApplication.IconFileName = myApplicationsSerializer.Information.IconFileName.NullIfWhiteSpace();
                        myApplication.ProductName = myApplicationsSerializer.Information.ProductName.NullIfWhiteSpace() ?? String.Empty;
                        myApplication.ProductVersion = myApplicationsSerializer.Information.ProductVersion.NullIfWhiteSpace();

                        // Each run time is split into a UTC instant and the offset's ticks, from
                        // which the local time can be rebuilt. Example: 14:00 at +02:00 is stored
                        // as 12:00 UTC and an offset of 72,000,000,000 ticks (2 h × 3,600 s ×
                        // 10,000,000).
                        myApplication.StatFirstRunDateTimeUtc = ((DateTimeOffset)myApplicationsSerializer.Statistics.FirstRunDateTime).UtcDateTime;
                        myApplication.StatFirstRunDateTimeOffset = ((DateTimeOffset)myApplicationsSerializer.Statistics.FirstRunDateTime).Offset.Ticks;
                        // Each counter is copied only when it is zero or more; a negative value
                        // leaves the entity property at its default. Durations are stored as
                        // TimeSpan ticks, so 90 minutes becomes 54,000,000,000.
                        if (myApplicationsSerializer.Statistics.LastGameControllerButtonClicksPerMinuteCount >= 0)
                        {
                            myApplication.StatLastGameControllerButtonClicksPerMinuteCount = myApplicationsSerializer.Statistics.LastGameControllerButtonClicksPerMinuteCount;
                        }
                        if (myApplicationsSerializer.Statistics.LastGameControllerButtonPressCount >= 0)
                        {
                            myApplication.StatLastGameControllerButtonPressCount = myApplicationsSerializer.Statistics.LastGameControllerButtonPressCount;
                        }
                        if (((TimeSpan)myApplicationsSerializer.Statistics.LastInteractiveRuntime).Ticks >= 0)
                        {
                            myApplication.StatLastInteractiveRuntime = ((TimeSpan)myApplicationsSerializer.Statistics.LastInteractiveRuntime).Ticks;
                        }
                        if (myApplicationsSerializer.Statistics.LastKeyboardKeyPressCount >= 0)
                        {
                            myApplication.StatLastKeyboardKeyPressCount = myApplicationsSerializer.Statistics.LastKeyboardKeyPressCount;
                        }
                        if (myApplicationsSerializer.Statistics.LastKeyboardKeyPressesPerMinuteCount >= 0)
                        {
                            myApplication.StatLastKeyboardKeyPressesPerMinuteCount = myApplicationsSerializer.Statistics.LastKeyboardKeyPressesPerMinuteCount;
                        }
                        if (myApplicationsSerializer.Statistics.LastMouseButtonClickCount >= 0)
                        {
                            myApplication.StatLastMouseButtonClickCount = myApplicationsSerializer.Statistics.LastMouseButtonClickCount;
                        }
                        if (myApplicationsSerializer.Statistics.LastMouseButtonClicksPerMinuteCount >= 0)
                        {
                            myApplication.StatLastMouseButtonClicksPerMinuteCount = myApplicationsSerializer.Statistics.LastMouseButtonClicksPerMinuteCount;
                        }
                        if (myApplicationsSerializer.Statistics.LastMouseMovementDistance >= 0)
                        {
                            myApplication.StatLastMousePointerMovementDistance = myApplicationsSerializer.Statistics.LastMouseMovementDistance;
                        }
                        if (myApplicationsSerializer.Statistics.LastMouseWheelRotation >= 0)
                        {
                            myApplication.StatLastMouseWheelRotation = myApplicationsSerializer.Statistics.LastMouseWheelRotation;
                        }
                        // The last run time is split into UTC and offset ticks in the same way as
                        // the first run time.
                        myApplication.StatLastRunDateTimeUtc = ((DateTimeOffset)myApplicationsSerializer.Statistics.LastRunDateTime).UtcDateTime;
                        myApplication.StatLastRunDateTimeOffset = ((DateTimeOffset)myApplicationsSerializer.Statistics.LastRunDateTime).Offset.Ticks;
                        if (((TimeSpan)myApplicationsSerializer.Statistics.LastFullRuntime).Ticks >= 0L)
                        {
                            myApplication.StatLastFullRuntime = ((TimeSpan)myApplicationsSerializer.Statistics.LastFullRuntime).Ticks;
                        }
                        // Longest and total runtimes follow the same rule as the other durations:
                        // ticks are copied only when they are not negative.
                        if (((TimeSpan)myApplicationsSerializer.Statistics.LongestInteractiveRuntime).Ticks >= 0L)
                        {
                            myApplication.StatLongestInteractiveRuntime = ((TimeSpan)myApplicationsSerializer.Statistics.LongestInteractiveRuntime).Ticks;
                        }
                        if (((TimeSpan)myApplicationsSerializer.Statistics.LongestFullRuntime).Ticks >= 0L)
                        {
                            myApplication.StatLongestFullRuntime = ((TimeSpan)myApplicationsSerializer.Statistics.LongestFullRuntime).Ticks;
                        }
                        if (myApplicationsSerializer.Statistics.MaxGameControllerButtonClicksPerMinuteCount >= 0)
                        {
                            myApplication.StatMaxGameControllerButtonClicksPerMinuteCount = myApplicationsSerializer.Statistics.MaxGameControllerButtonClicksPerMinuteCount;
                        }
                        if (myApplicationsSerializer.Statistics.MaxKeyboardKeyPressesPerMinuteCount >= 0)
                        {
                            myApplication.StatMaxKeyboardKeyPressesPerMinuteCount = myApplicationsSerializer.Statistics.MaxKeyboardKeyPressesPerMinuteCount;
                        }
                        if (myApplicationsSerializer.Statistics.MaxMouseButtonClicksPerMinuteCount >= 0)
                        {
                            myApplication.StatMaxMouseButtonClicksPerMinuteCount = myApplicationsSerializer.Statistics.MaxMouseButtonClicksPerMinuteCount;
                        }
                        if (myApplicationsSerializer.Statistics.RunCount >= 0)
                        {
                            myApplication.StatRunCount = myApplicationsSerializer.Statistics.RunCount;
                        }
                        if (myApplicationsSerializer.Statistics.TotalGameControllerButtonPressCount >= 0)
                        {
                            myApplication.StatTotalGameControllerButtonPressCount = myApplicationsSerializer.Statistics.TotalGameControllerButtonPressCount;
                        }
                        if (((TimeSpan)myApplicationsSerializer.Statistics.TotalInteractiveRuntime).Ticks >= 0)
                        {
                            myApplication.StatTotalInteractiveRuntime = ((TimeSpan)myApplicationsSerializer.Statistics.TotalInteractiveRuntime).Ticks;
                        }
                        if (myApplicationsSerializer.Statistics.TotalKeyboardKeyPressCount >= 0)
                        {
                            myApplication.StatTotalKeyboardKeyPressCount = myApplicationsSerializer.Statistics.TotalKeyboardKeyPressCount;
                        }
                        if (myApplicationsSerializer.Statistics.TotalMouseButtonClickCount >= 0)
                        {
                            myApplication.StatTotalMouseButtonClickCount = myApplicationsSerializer.Statistics.TotalMouseButtonClickCount;
                        }
                        if (myApplicationsSerializer.Statistics.TotalMouseMovementDistance >= 0L)
                        {
                            myApplication.StatTotalMousePointerMovementDistance = myApplicationsSerializer.Statistics.TotalMouseMovementDistance;
                        }
                        if (myApplicationsSerializer.Statistics.TotalMouseWheelRotation >= 0)
                        {
                            myApplication.StatTotalMouseWheelRotation = myApplicationsSerializer.Statistics.TotalMouseWheelRotation;
                        }
                        if (((TimeSpan)myApplicationsSerializer.Statistics.TotalFullRuntime).Ticks >= 0)
                        {
                            myApplication.StatTotalFullRuntime = ((TimeSpan)myApplicationsSerializer.Statistics.TotalFullRuntime).Ticks;
                        }

                        // A missing Settings element is replaced, on the serializer object itself,
                        // with a fresh instance. The four option reads below then never
                        // dereference null, and they take that type's default values.
                        if (myApplicationsSerializer.Settings == null)
                        {
                            myApplicationsSerializer.Settings = new ApplicationSettingsSerializer();
                        }
                        myApplication.OptShouldBeFinished = myApplicationsSerializer.Settings.ShouldBeFinished;
                        myApplication.OptBackupGameFilesAfterEachSession = myApplicationsSerializer.Settings.BackupGameFilesAfterEachSession;
                        myApplication.OptOverrideOverlayWindowLocation = myApplicationsSerializer.Settings.OverrideOverlayWindowLocation;
                        // The overlay location is stored as its ToString text, the same form the
                        // settings section uses for the global overlay location.
                        myApplication.OptOverlayWindowLocation = myApplicationsSerializer.Settings.OverlayWindowLocation.ToString();

                        // Missing notes are handled in the same way, and a blank comment becomes
                        // null.
                        if (myApplicationsSerializer.Notes == null)
                        {
                            myApplicationsSerializer.Notes = new ApplicationNotesSerializer();
                        }
                        myApplication.InfoComment = myApplicationsSerializer.Notes.Comment.NullIfWhiteSpace();
                        myApplication.InfoFinished = (bool)myApplicationsSerializer.Notes.Finished;

                        // The UWP type also takes the general-process fields. Unsupported
                        // (browser-based) entries are skipped with continue, which happens after
                        // their data has already been read but before the Add, so no row is
                        // stored for them.
                        Boolean generalProcessModeApplication = false;
                        Boolean uwpProcessModeApplication = false;
                        switch ((ApplicationType)myApplicationsSerializer.Information.Type)
                        {
                            case ApplicationType.WinApi:
                                generalProcessModeApplication = true;
                                break;

                            case ApplicationType.Uwp:
                                generalProcessModeApplication = true;
                                uwpProcessModeApplication = true;
                                break;

                            case ApplicationType.Emulated:
                                generalProcessModeApplication = true;
                                break;

                            case ApplicationType.Unsupported:
                                continue;

                            // A type value outside the four listed members ends the whole
                            // migration with false, without raising LogError. The groups saved
                            // earlier stay in the database, and no XML file is deleted.
                            default:
                                return false;
                        }
                        // Executable, path and platform fields are filled for WinApi, Uwp and
                        // Emulated entries alike, since all three set the general flag.
                        if (generalProcessModeApplication)
                        {
                            myApplication.ProcessArchitecture = myApplicationsSerializer.Information.Architecture.ToString();
                            myApplication.ExecutableFileName = myApplicationsSerializer.Information.ExecutableFileName.NullIfWhiteSpace();
                            myApplication.CommandLineArguments = myApplicationsSerializer.Information.CommandLineArguments.NullIfWhiteSpace();
                            myApplication.GameDefinitionFileName = myApplicationsSerializer.Information.GameDefinitionFileName.NullIfWhiteSpace();
                            myApplication.UserDataPath = myApplicationsSerializer.Information.GameSavesPath.NullIfWhiteSpace();
                            myApplication.LauncherFileName = myApplicationsSerializer.Information.LauncherFileName.NullIfWhiteSpace();
                            myApplication.InstallationFolderPathOffset = myApplicationsSerializer.Information.InstallationFolderPathOffset;
                            myApplication.GraphicsPlatform = myApplicationsSerializer.Information.Platform.ToString();
                            // The release date is kept unless it equals DateTime.MinValue. A null
                            // value also passes this test and is stored as null.
                            DateTime? releaseDate = (DateTime?)myApplicationsSerializer.Information.ReleaseDate;
                            if (releaseDate != DateTime.MinValue)
                            {
                                myApplication.ReleaseDate = (DateTime?)myApplicationsSerializer.Information.ReleaseDate;
                            }
                        }
                        // Only Uwp entries receive the package name, family name, activation link
                        // and large image file name.
                        if (uwpProcessModeApplication)
                        {
                            myApplication.UwpPackageName = myApplicationsSerializer.Information.UwpPackageName.NullIfWhiteSpace();
                            myApplication.UwpPackageFamilyName = myApplicationsSerializer.Information.UwpPackageFamilyName.NullIfWhiteSpace();
                            myApplication.UwpActivationLink = myApplicationsSerializer.Information.UwpActivationLink.NullIfWhiteSpace();
                            myApplication.UwpLargeImageFileName = myApplicationsSerializer.Information.UwpLargeImageFileName.NullIfWhiteSpace();
                        }

                        // Each of the four icon sizes is converted on its own; a size that is
                        // missing from the cache entry leaves that property unset.
                        if (myApplicationIconCacheListItemSerializer != null)
                        {
                            if (myApplicationIconCacheListItemSerializer.Icon16x16 != null)
                            {
                                if (myApplicationIconCacheListItemSerializer.Icon16x16.BinaryEncoding == BinaryEncoding.Base64)
                                {
                                    myApplication.Icon16x16 = Convert.FromBase64String(myApplicationIconCacheListItemSerializer.Icon16x16.BinaryString);
                                }
                                else
                                {
                                    myApplication.Icon16x16 = myApplicationIconCacheListItemSerializer.Icon16x16.BinaryString.BinHexStringToByteArray();
                                }
                            }
                            if (myApplicationIconCacheListItemSerializer.Icon32x32 != null)
                            {
                                if (myApplicationIconCacheListItemSerializer.Icon32x32.BinaryEncoding == BinaryEncoding.Base64)
                                {
                                    myApplication.Icon32x32 = Convert.FromBase64String(myApplicationIconCacheListItemSerializer.Icon32x32.BinaryString);
                                }
                                else
                                {
                                    myApplication.Icon32x32 = myApplicationIconCacheListItemSerializer.Icon32x32.BinaryString.BinHexStringToByteArray();
                                }
                            }
                            if (myApplicationIconCacheListItemSerializer.Icon48x48 != null)
                            {
                                if (myApplicationIconCacheListItemSerializer.Icon48x48.BinaryEncoding == BinaryEncoding.Base64)
                                {
                                    myApplication.Icon48x48 = Convert.FromBase64String(myApplicationIconCacheListItemSerializer.Icon48x48.BinaryString);
                                }
                                else
                                {
                                    myApplication.Icon48x48 = myApplicationIconCacheListItemSerializer.Icon48x48.BinaryString.BinHexStringToByteArray();
                                }
                            }
                            if (myApplicationIconCacheListItemSerializer.Icon256x256 != null)
                            {
                                if (myApplicationIconCacheListItemSerializer.Icon256x256.BinaryEncoding == BinaryEncoding.Base64)
                                {
                                    myApplication.Icon256x256 = Convert.FromBase64String(myApplicationIconCacheListItemSerializer.Icon256x256.BinaryString);
                                }
                                else
                                {
                                    myApplication.Icon256x256 = myApplicationIconCacheListItemSerializer.Icon256x256.BinaryString.BinHexStringToByteArray();
                                }
                            }
                        }

                        // The row is only added to the context here. It is written by the single
                        // SaveChanges after the loop, which is also when the database assigns its
                        // key.
                        entities.Applications.Add(myApplication);
                    }
                    entities.SaveChanges();
                    this.LogSuccess?.Invoke(this, new LogEventArgs($"Applications have been converted successfully"));

                    this.LogMessage?.Invoke(this, new LogEventArgs($"Converting blocked applications..."));
                    // Blocked applications are cleared and refilled with one row for each distinct
                    // executable file name.
                    entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.BlockedApplications)}];");
                    myBlockedApplicationsListSerializer = (Serializers.SelectedApplicationsSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "BlockedApplications.xml"), typeof(Serializers.SelectedApplicationsSerializer), "urn:SelectedApplicationsSerializer", 2);
                    if (myBlockedApplicationsListSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file BlockedApplications.xml"));
                        return false;
                    }
                    foreach (SelectedApplicationSerializer myApplicationSerializer in myBlockedApplicationsListSerializer.ApplicationsList)
                    {
                        // Duplicates are checked by executable file name against rows already in
                        // the table, using OrdinalIgnoreCase. The check queries the database, so
                        // each new row is saved at once inside the loop, which makes it visible to
                        // the check for the next XML entry.
                        if (entities.BlockedApplications.FirstOrDefault(a => a.ExecutableFileName.Equals(myApplicationSerializer.ExecutableFileName, StringComparison.OrdinalIgnoreCase)) == null)
                        {
                            myBlockedApplication = new EFModels.Models.BlockedApplications();
                            myBlockedApplication.ExecutableFileName = myApplicationSerializer.ExecutableFileName;
                            entities.BlockedApplications.Add(myBlockedApplication);
                            entities.SaveChanges();
                        }
                    }
                    entities.SaveChanges();
                    this.LogSuccess?.Invoke(this, new LogEventArgs($"Blocked applications have been converted successfully"));

                    this.LogMessage?.Invoke(this, new LogEventArgs($"Converting forced applications..."));
                    // Forced applications use the same clear, duplicate check and per-row save as
                    // the blocked list, reading their own file with the same serializer type.
                    entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.ForcedApplications)}];");
                    myForcedApplicationsListSerializer = (Serializers.SelectedApplicationsSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "ForcedApplications.xml"), typeof(Serializers.SelectedApplicationsSerializer), "urn:SelectedApplicationsSerializer", 2);
                    if (myForcedApplicationsListSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file ForcedApplications.xml"));
                        return false;
                    }
                    foreach (SelectedApplicationSerializer myApplicationSerializer in myForcedApplicationsListSerializer.ApplicationsList)
                    {
                        if (entities.ForcedApplications.FirstOrDefault(a => a.ExecutableFileName.Equals(myApplicationSerializer.ExecutableFileName, StringComparison.OrdinalIgnoreCase)) == null)
                        {
                            myForcedApplication = new EFModels.Models.ForcedApplications();
                            myForcedApplication.ExecutableFileName = myApplicationSerializer.ExecutableFileName;
                            entities.ForcedApplications.Add(myForcedApplication);
                            entities.SaveChanges();
                        }
                    }
                    entities.SaveChanges();
                    this.LogSuccess?.Invoke(this, new LogEventArgs($"Forced applications have been converted successfully"));

                    this.LogMessage?.Invoke(this, new LogEventArgs($"Converting statistics..."));
                    // Daily statistics are cleared and rebuilt as one row for each day element in
                    // the XML, with each value copied only when it is zero or more.
                    entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.Statistics)}];");
                    myDailyStatisticsListSerializer = (Serializers.StatisticsSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "DailyStatistics.xml"), typeof(Serializers.StatisticsSerializer), "urn:StatisticsSerializer", 3);
                    if (myDailyStatisticsListSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file DailyStatistics.xml"));
                        return false;
                    }
                    foreach (StatisticsForDaySerializer dailyStatisticsSerializer in myDailyStatisticsListSerializer.DaysList)
                    {
                        myDailyStatistics = new EFModels.Models.Statistics();
                        // Unlike the application run times, the day's date is taken as it is, with
                        // no split into UTC and offset.
                        myDailyStatistics.Date = (DateTime)dailyStatisticsSerializer.Date;
                        if (dailyStatisticsSerializer.RunCount >= 0)
                        {
                            myDailyStatistics.RunCount = dailyStatisticsSerializer.RunCount;
                        }
                        if (((TimeSpan)dailyStatisticsSerializer.FullRuntime).Ticks >= 0)
                        {
                            myDailyStatistics.FullRuntime = ((TimeSpan)dailyStatisticsSerializer.FullRuntime).Ticks;
                        }
                        if (((TimeSpan)dailyStatisticsSerializer.InteractiveRuntime).Ticks >= 0)
                        {
                            myDailyStatistics.InteractiveRuntime = ((TimeSpan)dailyStatisticsSerializer.InteractiveRuntime).Ticks;
                        }
                        if (dailyStatisticsSerializer.KeyboardKeyPressCount >= 0)
                        {
                            myDailyStatistics.KeyboardKeyPressCount = dailyStatisticsSerializer.KeyboardKeyPressCount;
                        }
                        if (dailyStatisticsSerializer.MouseButtonClickCount >= 0)
                        {
                            myDailyStatistics.MouseButtonClickCount = dailyStatisticsSerializer.MouseButtonClickCount;
                        }
                        if (dailyStatisticsSerializer.MouseMovementDistance >= 0L)
                        {
                            myDailyStatistics.MouseMovementDistance = dailyStatisticsSerializer.MouseMovementDistance;
                        }
                        if (dailyStatisticsSerializer.MouseWheelRotation >= 0)
                        {
                            myDailyStatistics.MouseWheelRotation = dailyStatisticsSerializer.MouseWheelRotation;
                        }
                        if (dailyStatisticsSerializer.GameControllerButtonPressCount >= 0)
                        {
                            myDailyStatistics.GameControllerButtonPressCount = dailyStatisticsSerializer.GameControllerButtonPressCount;
                        }
                        // As with applications, the day rows are saved together after the loop.
                        entities.Statistics.Add(myDailyStatistics);
                    }
                    entities.SaveChanges();
                    this.LogSuccess?.Invoke(this, new LogEventArgs($"Statistics have been converted successfully"));

                    // Emulators are migrated only when Emulators.xml exists. Without that file the
                    // section is skipped without any log message, the emulator tables are left as
                    // they are, and the migration can still succeed.
                    if (File.Exists(Path.Combine(xmlFilesPath, "Emulators.xml")))
                    {
                        this.LogMessage?.Invoke(this, new LogEventArgs($"Converting emulators..."));
                        entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.Emulators)}];");
                        // The key counters of all three emulator tables are set back to 0 before
                        // anything is inserted into them.
                        entities.Database.ExecuteSqlCommand($"update [SQLITE_SEQUENCE] set [SEQ] = 0 where [NAME] = '{nameof(entities.Emulators)}';");
                        entities.Database.ExecuteSqlCommand($"update [SQLITE_SEQUENCE] set [SEQ] = 0 where [NAME] = '{nameof(entities.EmulatorPlatforms)}';");
                        entities.Database.ExecuteSqlCommand($"update [SQLITE_SEQUENCE] set [SEQ] = 0 where [NAME] = '{nameof(entities.EmulatorPlatformFileNamePatterns)}';");
                        Serializers.EmulatorsSerializer myEmulatorsListSerializer = (Serializers.EmulatorsSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "Emulators.xml"), typeof(Serializers.EmulatorsSerializer), "urn:EmulatorsSerializer", 1);
                        if (myEmulatorsListSerializer == null)
                        {
                            this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file Emulators.xml"));
                            return false;
                        }
                        EFModels.Models.Emulators myEmulator;
                        EFModels.Models.EmulatorPlatforms myEmulatorPlatform;
                        EFModels.Models.EmulatorPlatformFileNamePatterns myEmulatorPlatformFileNamePattern;
                        // Emulators, platforms and file name patterns form a three-level tree.
                        // Each parent is saved before its children are built, so that its
                        // database-generated Id is known and can be written into the child's
                        // foreign key column.
                        foreach (EmulatorSerializer myEmulatorSerializer in myEmulatorsListSerializer.EmulatorsList)
                        {
                            myEmulator = new EFModels.Models.Emulators();
                            myEmulator.ProductName = myEmulatorSerializer.ProductName;
                            myEmulator.ExecutableFileName = myEmulatorSerializer.ExecutableFileName;
                            entities.Emulators.Add(myEmulator);
                            entities.SaveChanges();
                            foreach (EmulatorPlatformSerializer myEmulatorPlatformSerializer in myEmulatorSerializer.Platforms.PlatformsList)
                            {
                                myEmulatorPlatform = new EFModels.Models.EmulatorPlatforms();
                                myEmulatorPlatform.EmulatorId = myEmulator.Id;
                                myEmulatorPlatform.PlatformName = myEmulatorPlatformSerializer.PlatformName;
                                entities.EmulatorPlatforms.Add(myEmulatorPlatform);
                                entities.SaveChanges();
                                // Each pattern string becomes its own row pointing at the platform
                                // just saved, so a platform with three patterns yields three rows.
                                foreach (String fileNamePatterns in myEmulatorPlatformSerializer.FileNamePatterns.FileNamePatternsList)
                                {
                                    myEmulatorPlatformFileNamePattern = new EFModels.Models.EmulatorPlatformFileNamePatterns();
                                    myEmulatorPlatformFileNamePattern.EmulatorPlatformId = myEmulatorPlatform.Id;
                                    myEmulatorPlatformFileNamePattern.FileNamePattern = fileNamePatterns;
                                    entities.EmulatorPlatformFileNamePatterns.Add(myEmulatorPlatformFileNamePattern);
                                    entities.SaveChanges();
                                }
                            }
                        }
                        entities.SaveChanges();
                        this.LogSuccess?.Invoke(this, new LogEventArgs($"Emulators have been converted successfully"));
                    }

                    this.LogMessage?.Invoke(this, new LogEventArgs($"Converting settings..."));
                    // Settings are rebuilt from Config.xml as key and value text rows, and each
                    // key is the serializer property name taken through nameof.
                    entities.Database.ExecuteSqlCommand($"delete from [{nameof(entities.Settings)}];");
                    myConfigSerializer = (Serializers.ConfigurationSettingsSerializer)Serializer.LoadFromFile(Path.Combine(xmlFilesPath, "Config.xml"), typeof(Serializers.ConfigurationSettingsSerializer), "urn:ConfigurationSettingsSerializer", 3);
                    if (myConfigSerializer == null)
                    {
                        this.LogError?.Invoke(this, new LogEventArgs($"Unable to read XML file Config.xml"));
                        return false;
                    }
                    // Each column setting is written only when it is present in the file, and its
                    // Value is converted to text by interpolation.
                    if (myConfigSerializer.ApplicationListColumn1 != null)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.ApplicationListColumn1)}", $"{myConfigSerializer.ApplicationListColumn1.Value}");
                    }
                    if (myConfigSerializer.ApplicationListColumn2 != null)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.ApplicationListColumn2)}", $"{myConfigSerializer.ApplicationListColumn2.Value}");
                    }
                    // The autosave interval is stored in ticks and only when it is positive, so a
                    // zero interval leaves no AutosaveInterval row.
                    if (((TimeSpan)myConfigSerializer.AutosaveInterval).Ticks > 0L)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.AutosaveInterval)}", $"{((TimeSpan)myConfigSerializer.AutosaveInterval).Ticks}");
                    }
                    // The backup folder path is passed through unchanged, and UpdateSetting stores
                    // no row when it is null or empty.
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.BackupFolderPath)}", myConfigSerializer.BackupFolderPath);
                    // Options are interpolated to text, so a bool becomes True or False;
                    // UpdateSetting adds a row for any non-empty result.
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.BackupGameFilesAfterEachSession)}", $"{myConfigSerializer.BackupGameFilesAfterEachSession}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.CheckForEmptyUserDataOnStartup)}", $"{myConfigSerializer.CheckForEmptyUserDataOnStartup}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.CollectControllerUsageStats)}", $"{myConfigSerializer.CollectControllerUsageStats}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DetectExclusiveFullscreenMode)}", $"{myConfigSerializer.DetectExclusiveFullscreenMode}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DetectUserActivity)}", $"{myConfigSerializer.DetectUserActivity}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DetectVideoMemoryUsage)}", $"{myConfigSerializer.DetectVideoMemoryUsage}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DisplayBalloonTooltips)}", $"{myConfigSerializer.DisplayBalloonTooltips}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DisplayGameLauncherIcon)}", $"{myConfigSerializer.DisplayGameLauncherIcon}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DisplayStartupTips)}", $"{myConfigSerializer.DisplayStartupTips}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DisplayTimeInHours)}", $"{myConfigSerializer.DisplayTimeInHours}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.DisplayTimeUsingOnlyDigits)}", $"{myConfigSerializer.DisplayTimeUsingOnlyDigits}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.EnableAutorun)}", $"{myConfigSerializer.EnableAutorun}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.EnableAutosave)}", $"{myConfigSerializer.EnableAutosave}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.HideHelpButtons)}", $"{myConfigSerializer.HideHelpButtons}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.HideMenuItemTooltips)}", $"{myConfigSerializer.HideMenuItemTooltips}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.InterfaceCulture)}", $"{myConfigSerializer.InterfaceCulture}");
                    // The last version check time is saved in a fixed year.month.day
                    // hours:minutes:seconds pattern followed by the offset, which zzz writes in a
                    // form such as +02:00.
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.LastVersionCheckTime)}", $"{((DateTimeOffset)myConfigSerializer.LastVersionCheckTime).ToString("yyyy.MM.dd HH:mm:ss zzz")}");
                    // Window positions and sizes are stored only when they are greater than zero,
                    // so a form at X = 0 or at a negative coordinate gets no row.
                    if (myConfigSerializer.LauncherFormPositionX > 0)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.LauncherFormPositionX)}", $"{myConfigSerializer.LauncherFormPositionX}");
                    }
                    if (myConfigSerializer.LauncherFormPositionY > 0)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.LauncherFormPositionY)}", $"{myConfigSerializer.LauncherFormPositionY}");
                    }
                    if (myConfigSerializer.MainFormHeight > 0)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.MainFormHeight)}", $"{myConfigSerializer.MainFormHeight}");
                    }
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.MainFormMaximized)}", $"{myConfigSerializer.MainFormMaximized}");
                    if (myConfigSerializer.MainFormPositionX > 0)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.MainFormPositionX)}", $"{myConfigSerializer.MainFormPositionX}");
                    }
                    if (myConfigSerializer.MainFormPositionY > 0)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.MainFormPositionY)}", $"{myConfigSerializer.MainFormPositionY}");
                    }
                    if (myConfigSerializer.MainFormWidth > 0)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.MainFormWidth)}", $"{myConfigSerializer.MainFormWidth}");
                    }
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.MonitorDetectedApplicationsRunningInTheBackground)}", $"{myConfigSerializer.MonitorDetectedApplicationsRunningInTheBackground}");
                    // Timeouts are written as tick counts with no range check, so a zero timeout
                    // is stored as the text 0.
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.NewVersionCheckTimeout)}", $"{((TimeSpan)myConfigSerializer.NewVersionCheckTimeout).Ticks}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.OverlayWindowLocation)}", $"{myConfigSerializer.OverlayWindowLocation}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.RequireRenderLibraryReference)}", $"{myConfigSerializer.RequireRenderLibraryReference}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.SkipGroups)}", $"{myConfigSerializer.SkipGroups}");
                    // The video memory percentage is stored only when it is above zero.
                    if (myConfigSerializer.UsedVideoMemoryPercentage > 0)
                    {
                        this.UpdateSetting(entities, $"{nameof(myConfigSerializer.UsedVideoMemoryPercentage)}", $"{myConfigSerializer.UsedVideoMemoryPercentage}");
                    }
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.UserInactivityTimeout)}", $"{((TimeSpan)myConfigSerializer.UserInactivityTimeout).Ticks}");
                    this.UpdateSetting(entities, $"{nameof(myConfigSerializer.UseVoiceMessages)}", $"{myConfigSerializer.UseVoiceMessages}");
                    // The settings were only added to the context, and this call writes them all
                    // at once.
                    entities.SaveChanges();
                    this.LogSuccess?.Invoke(this, new LogEventArgs($"Settings have been converted successfully"));

                    // VACUUM rebuilds the database file to reclaim the space freed by the
                    // deletions above. SQLite does not allow VACUUM inside a transaction, so
                    // Entity Framework is told not to wrap this command in one.
                    entities.Database.ExecuteSqlCommand(System.Data.Entity.TransactionalBehavior.DoNotEnsureTransaction, "vacuum;");
                }

                // Reached only after every section has finished normally and the context has been
                // disposed. Any earlier return of false, or any exception, skips it, and the XML
                // files remain.
                this.DeleteOriginalFiles(xmlFilesPath);

                result = true;
            }
            catch(Exception e) when (e.GetType() != typeof(OutOfMemoryException))
            {
                // Any exception other than OutOfMemoryException, including one thrown while
                // deleting files after the database work has finished, is written to the log file,
                // reported through LogError and turned into a false result. The filter excludes
                // OutOfMemoryException, so it propagates to the caller.
                Support.Log.LogExceptionToFile(e);
                this.LogError?.Invoke(this, new LogEventArgs($"Exception: " + e.Message));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Removes every XML file the migration may have read, plus BrowserBasedApplications.xml,
        /// which this class never reads. File.Delete does not throw when a file is absent, so a
        /// missing Emulators.xml is not an error. A missing folder or a file in use does throw, and
        /// the caller's catch handles it after the database has already been filled.
        /// </summary>
        private void DeleteOriginalFiles(String xmlFilesPath)
        {
            this.LogMessage?.Invoke(this, new LogEventArgs($"Deleting original XML files..."));
            File.Delete(Path.Combine(xmlFilesPath, "Config.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "Groups.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "GroupIconCache.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "Applications.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "ApplicationIconCache.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "ForcedApplications.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "BlockedApplications.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "DailyStatistics.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "Emulators.xml"));
            File.Delete(Path.Combine(xmlFilesPath, "BrowserBasedApplications.xml"));
            this.LogSuccess?.Invoke(this, new LogEventArgs($"Original XML files have been deleted successfully"));
        }

        /// <summary>
        /// Writes one key-value row in the Settings table without saving; the caller's SaveChanges
        /// commits it. A null or empty value means no setting: a new key is not added and an
        /// existing row is removed. Any other value is added, or overwrites the existing row.
        /// </summary>
        private void UpdateSetting(MainEntities entities, String settingKey, String settingValue)
        {
            // This lookup queries the database and does not see rows added to the context earlier
            // in the run, so two calls with the same key before a save would add two rows. The
            // migration writes each key once, into a table it has just cleared.
            Settings setting = entities.Settings.Where(s => s.Key.Equals(settingKey)).FirstOrDefault();
            if (setting == null)
            {
                if (!String.IsNullOrEmpty(settingValue))
                {
                    entities.Settings.Add(new Settings()
                    {
                        Key = settingKey,
                        Value = settingValue,
                    });
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(settingValue))
                {
                    setting.Value = settingValue;
                }
                else
                {
                    entities.Settings.Remove(setting);
                }
            }
        }
    }
}
