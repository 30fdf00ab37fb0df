/*
 * Keeps the in-memory list of tracked applications: Load builds it from database rows, LoadIcons
 * later fills in icon images, and the query methods and groups read from it. Callers see the list
 * only through a read-only wrapper over that same list. AddApplication, RemoveApplication and
 * ClearApplications are the only ways to change it, and RemoveApplication changes it only after
 * its database delete reports success. GetApplications maps a VirtualGroup to a filter, and most
 * filters are lazy iterators, so their results reflect the list at enumeration time. LoadIcons
 * matches database rows to listed applications by Id, so it finds nothing to fill before Load has
 * run. A flag makes repeated LoadIcons calls skip the database, and only ClearApplications resets
 * that flag.
 */
using EFModels.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Owns the Application objects it holds, and disposing it disposes each of them through
    /// ClearApplications.
    /// </summary>
    public class Applications : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Backing list that all mutations go through; insertion order is the order every lookup
        /// and filter walks.
        /// </summary>
        private readonly List<Application> items;
        /// <summary>
        /// Wraps items rather than copying it, so callers holding Items see later adds, removes and
        /// clears.
        /// </summary>
        private readonly ReadOnlyCollection<Application> itemsReadOnlyCollection;
        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call returns without clearing again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// True once a LoadIcons query has succeeded; cleared only by ClearApplications, so Load
        /// alone does not make icons reload.
        /// </summary>
        private bool iconsLoaded;

        #endregion Private Fields

        #region Public Constructors

        public Applications()
        {
            items = new List<Application>();
            itemsReadOnlyCollection = new ReadOnlyCollection<Application>(items);
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Builds a new CustomTimeSpan on every read by adding each item's total full runtime. For
        /// example, items with 1:30:00 and 0:45:00 give 2:15:00, and an empty list gives zero.
        /// </summary>
        public CustomTimeSpan TotalRuntime
        {
            get
            {
                var result = new CustomTimeSpan(TimeSpan.Zero);

                foreach (var item in Items)
                {
                    result.Value += item.Statistics.Runtime.Total.Full;
                }

                return result;
            }
        }

        public ReadOnlyCollection<Application> Items
        {
            get { return itemsReadOnlyCollection; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Compares names with ignoreCase set, so "Game.exe" matches "game.exe". Returns the first
        /// match in list order, skips items that are not WinApiApplication, and returns null when
        /// none match.
        /// </summary>
        public WinApiApplication GetApplicationByExecutableFileName(string executableFileName)
        {
            foreach (var item in Items)
            {
                var application = item as WinApiApplication;

                if (application != null)
                {
                    if (string.Compare(application.ExecutableFileName, executableFileName, true) == 0)
                    {
                        return application;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same walk as the executable lookup, but matching PackageName case-insensitively among
        /// UwpApplication items only; null when none match.
        /// </summary>
        public UwpApplication GetUwpApplicationByPackageName(string packageName)
        {
            foreach (var item in Items)
            {
                var application = item as UwpApplication;

                if (application != null)
                {
                    if (string.Compare(application.PackageName, packageName, true) == 0)
                    {
                        return application;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns only the first running item in list order, so the suspend and resume methods act
        /// on that one item even if several report running.
        /// </summary>
        public Application GetRunningApplication()
        {
            foreach (var item in Items)
            {
                if (item.IsRunning)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps the item whose LastRunDateTime is strictly greater than any seen so far. With runs
        /// at 10:00, 12:00 and 12:00, the first 12:00 item wins because a tie does not replace it.
        /// An item still at DateTimeOffset.MinValue is never chosen, so an empty list or one with
        /// no runs gives null.
        /// </summary>
        public Application GetRecentApplication()
        {
            Application result = null;
            var lastRunDateTime = DateTimeOffset.MinValue;

            foreach (var item in Items)
            {
                if (item.Statistics.LastRunDateTime > lastRunDateTime)
                {
                    lastRunDateTime = item.Statistics.LastRunDateTime;
                    result = item;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for any VirtualGroup value without a case, so callers must check for null
        /// before enumerating.
        /// </summary>
        public IEnumerable<Application> GetApplications(VirtualGroup virtualGroup)
        {
            switch (virtualGroup)
            {
                case VirtualGroup.All:
                    return GetAllApplications();

                case VirtualGroup.Unknown:
                    return GetUnknownApplications();

                case VirtualGroup.Found:
                    return GetFoundApplications();

                case VirtualGroup.NotFound:
                    return GetNotFoundApplications();

                case VirtualGroup.Finished:
                    return GetFinishedApplications();

                case VirtualGroup.Unfinished:
                    return GetUnfinishedApplications();

                case VirtualGroup.Architecture64Bit:
                    return Get64BitApplications();

                case VirtualGroup.Architecture32Bit:
                    return Get32BitApplications();

                case VirtualGroup.PlatformDirectX:
                    return GetDirectXApplications();

                case VirtualGroup.PlatformOpenGL:
                    return GetOpenGLApplications();

                case VirtualGroup.WinApi:
                    return GetStandaloneApplications();

                case VirtualGroup.UniversalWindowsPlatform:
                    return GetUwpApplications();

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Adds without checking for duplicates or Id clashes, and writes nothing to the database.
        /// </summary>
        public void AddApplication(Application application)
        {
            items.Add(application);
        }

        /// <summary>
        /// Deletes the matching database row by Id, and only if the query reports true disposes the
        /// application and drops it from the list. When the query reports false, the object stays
        /// listed and undisposed.
        /// </summary>
        public void RemoveApplication(Application application)
        {
            var result = MainEntities.ExecuteDatabaseQueries((context) =>
            {
                var databaseApplication = context.Applications.FirstOrDefault(a => a.Id == application.Id);

                if (databaseApplication != null)
                {
                    context.Applications.Remove(databaseApplication);
                }

                // Saves even when no row matched, so an application with no stored row still
                // counts as removed and leaves the list.
                context.SaveChanges();

                return true;
            });

            if (result)
            {
                // Disposed before removal while this class still holds it; after this call the
                // caller must not use the object.
                application.Dispose();

                items.Remove(application);
            }
        }

        /// <summary>
        /// Disposes every held application before clearing the list, then resets the icon flag so
        /// the next LoadIcons reads from the database again.
        /// </summary>
        public void ClearApplications()
        {
            foreach (var item in Items)
            {
                item.Dispose();
            }

            items.Clear();

            iconsLoaded = false;
        }

        /// <summary>
        /// Does nothing when GetRunningApplication finds no running item.
        /// </summary>
        public void SuspendMonitoringRunningApplication()
        {
            var application = GetRunningApplication();

            if (application != null)
            {
                application.SuspendMonitoring();
            }
        }

        /// <summary>
        /// Counterpart to the suspend method; it again targets only the first running item.
        /// </summary>
        public void ResumeMonitoringRunningApplication()
        {
            var application = GetRunningApplication();

            if (application != null)
            {
                application.ResumeMonitoring();
            }
        }

        /// <summary>
        /// Clears the list before querying, so if the query returns false partway, the applications
        /// added before that row stay in the list. The result is the query's boolean.
        /// </summary>
        public bool Load()
        {
            items.Clear();

            return MainEntities.ExecuteDatabaseQueries((context) =>
            {
                // Projects each row into a DTO that lists only the needed columns; the icon
                // columns are not read here, because LoadIcons fetches them separately.
                foreach (var applicationRecord in context.Applications
                    .Select(a =>
                        new EFModels.DtoApplicationProperties
                        {
                            ApplicationType = a.ApplicationType, CommandLineArguments = a.CommandLineArguments,
                            CompanyName = a.CompanyName, ExecutableFileName = a.ExecutableFileName,
                            GameDefinitionFileName = a.GameDefinitionFileName, GraphicsPlatform = a.GraphicsPlatform,
                            GroupId = a.GroupId, IconFileName = a.IconFileName, Id = a.Id, InfoComment = a.InfoComment,
                            InfoFinished = a.InfoFinished, InstallationFolderPathOffset = a.InstallationFolderPathOffset,
                            LauncherFileName = a.LauncherFileName,
                            OptBackupGameFilesAfterEachSession = a.OptBackupGameFilesAfterEachSession,
                            OptOverlayWindowLocation = a.OptOverlayWindowLocation,
                            OptOverrideOverlayWindowLocation = a.OptOverrideOverlayWindowLocation,
                            OptShouldBeFinished = a.OptShouldBeFinished,
                            ProcessArchitecture = a.ProcessArchitecture,
                            ProductDescription = a.ProductDescription, ProductName = a.ProductName,
                            ProductVersion = a.ProductVersion, ReleaseDate = a.ReleaseDate,
                            StatFirstRunDateTimeOffset = a.StatFirstRunDateTimeOffset,
                            StatFirstRunDateTimeUtc = a.StatFirstRunDateTimeUtc,
                            StatLastFullRuntime = a.StatLastFullRuntime,
                            StatLastGameControllerButtonClicksPerMinuteCount =
                                a.StatLastGameControllerButtonClicksPerMinuteCount,
                            StatLastGameControllerButtonPressCount = a.StatLastGameControllerButtonPressCount,
                            StatLastInteractiveRuntime = a.StatLastInteractiveRuntime,
                            StatLastKeyboardKeyPressCount = a.StatLastKeyboardKeyPressCount,
                            StatLastKeyboardKeyPressesPerMinuteCount = a.StatLastKeyboardKeyPressesPerMinuteCount,
                            StatLastMouseButtonClickCount = a.StatLastMouseButtonClickCount,
                            StatLastMouseButtonClicksPerMinuteCount = a.StatLastMouseButtonClicksPerMinuteCount,
                            StatLastMousePointerMovementDistance = a.StatLastMousePointerMovementDistance,
                            StatLastMouseWheelRotation = a.StatLastMouseWheelRotation,
                            StatLastRunDateTimeOffset = a.StatLastRunDateTimeOffset,
                            StatLastRunDateTimeUtc = a.StatLastRunDateTimeUtc,
                            StatLongestFullRuntime = a.StatLongestFullRuntime,
                            StatLongestInteractiveRuntime = a.StatLongestInteractiveRuntime,
                            StatMaxGameControllerButtonClicksPerMinuteCount =
                                a.StatMaxGameControllerButtonClicksPerMinuteCount,
                            StatMaxKeyboardKeyPressesPerMinuteCount = a.StatMaxKeyboardKeyPressesPerMinuteCount,
                            StatMaxMouseButtonClicksPerMinuteCount = a.StatMaxMouseButtonClicksPerMinuteCount,
                            StatRunCount = a.StatRunCount, StatTotalFullRuntime = a.StatTotalFullRuntime,
                            StatTotalGameControllerButtonPressCount = a.StatTotalGameControllerButtonPressCount,
                            StatTotalInteractiveRuntime = a.StatTotalInteractiveRuntime,
                            StatTotalKeyboardKeyPressCount = a.StatTotalKeyboardKeyPressCount,
                            StatTotalMouseButtonClickCount = a.StatTotalMouseButtonClickCount,
                            StatTotalMousePointerMovementDistance = a.StatTotalMousePointerMovementDistance,
                            StatTotalMouseWheelRotation = a.StatTotalMouseWheelRotation, UserDataPath = a.UserDataPath,
                            UwpActivationLink = a.UwpActivationLink, UwpLargeImageFileName = a.UwpLargeImageFileName,
                            UwpPackageFamilyName = a.UwpPackageFamilyName, UwpPackageName = a.UwpPackageName
                        }
                    )
                )
                {
                    ApplicationType applicationType;

                    // A type string that does not parse as ApplicationType ends the whole load
                    // with false instead of skipping the row.
                    if (Enum.TryParse(applicationRecord.ApplicationType, out applicationType) == false)
                    {
                        return false;
                    }

                    Application application;

                    switch(applicationType)
                    {
                        // WinApiApplication
                        case ApplicationType.WinApi:
                            application = new WinApiApplication();
                            break;

                        // UwpApplication
                        case ApplicationType.Uwp:
                            // Uwp applications are built with the PackageDebugSettings held by the
                            // shared ApplicationCore instance.
                            application = new UwpApplication(ApplicationCore.Instance.PackageDebugSettings);
                            break;

                        // EmulatedApplication
                        case ApplicationType.Emulated:
                            application = new EmulatedApplication();
                            break;

                        // Records of type Unsupported are skipped without failing the load, while any
                        // other unhandled type ends it with false.
                        case ApplicationType.Unsupported:
                            continue;

                        default:
                            return false;
                    }

                    // The Id is copied first; RemoveApplication and LoadIcons later match database
                    // rows to this object by it.
                    application.Id = applicationRecord.Id;
                    application.Properties.CompanyName = applicationRecord.CompanyName;
                    application.Properties.ProductDescription = applicationRecord.ProductDescription;
                    application.Properties.ProductIconFileName = applicationRecord.IconFileName;
                    application.Properties.ProductName = applicationRecord.ProductName;
                    application.Properties.ProductVersion = applicationRecord.ProductVersion;

                    if (applicationRecord.StatFirstRunDateTimeUtc != null)
                    {
                        // The value is stored as the UTC time plus an offset in ticks. For example,
                        // 36,000,000,000 ticks is 1 hour, giving +01:00. SQLite reads the UTC time
                        // back as this machine's local time, which is then put at the offset;
                        // ToOffset throws ArgumentException if the offset is not whole minutes or
                        // lies beyond ±14 hours. When the column is null, FirstRunDateTime keeps
                        // whatever Statistics started with.
                        application.Statistics.FirstRunDateTime =
                            new DateTimeOffset(applicationRecord.StatFirstRunDateTimeUtc.Value)
                            .ToOffset(new TimeSpan(applicationRecord.StatFirstRunDateTimeOffset));
                    }

                    // Uses the same conversion as the first-run value. When the column is null,
                    // LastRunDateTime keeps its starting value, and that is the value
                    // GetRecentApplication compares.
                    if (applicationRecord.StatLastRunDateTimeUtc != null)
                    {
                        application.Statistics.LastRunDateTime =
                            new DateTimeOffset(applicationRecord.StatLastRunDateTimeUtc.Value)
                            .ToOffset(new TimeSpan(applicationRecord.StatLastRunDateTimeOffset));
                    }

                    // Runtimes are stored as tick counts. For example, 600,000,000 ticks becomes a
                    // TimeSpan of one minute.
                    application.Statistics.Runtime.Last.Full = new TimeSpan(applicationRecord.StatLastFullRuntime);
                    application.Statistics.Runtime.Last.Interactive = new TimeSpan(applicationRecord.StatLastInteractiveRuntime);
                    application.Statistics.Runtime.Longest.Full = new TimeSpan(applicationRecord.StatLongestFullRuntime);
                    application.Statistics.Runtime.Longest.Interactive = new TimeSpan(applicationRecord.StatLongestInteractiveRuntime);
                    application.Statistics.Runtime.Total.Full = new TimeSpan(applicationRecord.StatTotalFullRuntime);
                    application.Statistics.Runtime.Total.Interactive = new TimeSpan(applicationRecord.StatTotalInteractiveRuntime);

                    // The count columns are narrowed to int by explicit casts as they are copied
                    // into the statistics.
                    application.Statistics.GameController.LastButtonClicksPerMinuteCount =
                        (int)applicationRecord.StatLastGameControllerButtonClicksPerMinuteCount;
                    application.Statistics.GameController.LastButtonPressCount =
                        (int)applicationRecord.StatLastGameControllerButtonPressCount;
                    application.Statistics.Keyboard.LastKeyPressCount =
                        (int)applicationRecord.StatLastKeyboardKeyPressCount;
                    application.Statistics.Keyboard.LastKeyPressesPerMinuteCount =
                        (int)applicationRecord.StatLastKeyboardKeyPressesPerMinuteCount;
                    application.Statistics.Mouse.LastButtonClickCount = (int)applicationRecord.StatLastMouseButtonClickCount;
                    application.Statistics.Mouse.LastButtonClicksPerMinuteCount =
                        (int)applicationRecord.StatLastMouseButtonClicksPerMinuteCount;
                    // Pointer distances are assigned without a cast, unlike the surrounding
                    // counts.
                    application.Statistics.Mouse.LastPointerMovementDistance =
                        applicationRecord.StatLastMousePointerMovementDistance;
                    application.Statistics.Mouse.LastWheelRotation = (int)applicationRecord.StatLastMouseWheelRotation;

                    application.Statistics.GameController.MaxButtonClicksPerMinuteCount =
                        (int)applicationRecord.StatMaxGameControllerButtonClicksPerMinuteCount;
                    application.Statistics.Keyboard.MaxKeyPressesPerMinuteCount =
                        (int)applicationRecord.StatMaxKeyboardKeyPressesPerMinuteCount;
                    application.Statistics.Mouse.MaxButtonClicksPerMinuteCount =
                        (int)applicationRecord.StatMaxMouseButtonClicksPerMinuteCount;
                    application.Statistics.RunCount = (int)applicationRecord.StatRunCount;

                    application.Statistics.GameController.TotalButtonPressCount =
                        (int)applicationRecord.StatTotalGameControllerButtonPressCount;
                    application.Statistics.Keyboard.TotalKeyPressCount = (int)applicationRecord.StatTotalKeyboardKeyPressCount;
                    application.Statistics.Mouse.TotalButtonClickCount = (int)applicationRecord.StatTotalMouseButtonClickCount;
                    application.Statistics.Mouse.TotalPointerMovementDistance =
                        applicationRecord.StatTotalMousePointerMovementDistance;
                    application.Statistics.Mouse.TotalWheelRotation = (int)applicationRecord.StatTotalMouseWheelRotation;
                    application.Settings.ShouldBeFinished = applicationRecord.OptShouldBeFinished;
                    application.Settings.BackupGameFilesAfterEachSession = applicationRecord.OptBackupGameFilesAfterEachSession;
                    application.Settings.OverrideOverlayWindowLocation = applicationRecord.OptOverrideOverlayWindowLocation;

                    WindowLocation optOverlayWindowLocation;

                    // An unparseable overlay location leaves the setting at its current value and
                    // the load continues, unlike an unparseable application type.
                    if (Enum.TryParse(applicationRecord.OptOverlayWindowLocation, out optOverlayWindowLocation) == true)
                    {
                        application.Settings.OverlayWindowLocation = optOverlayWindowLocation;
                    }

                    application.Properties.Comment = applicationRecord.InfoComment;
                    application.Properties.Finished = applicationRecord.InfoFinished;

                    // Architecture, platform, paths and release date are copied only when the
                    // object is a WinApiApplication.
                    var winApiApplication = application as WinApiApplication;

                    if (winApiApplication != null)
                    {
                        ProcessArchitecture processArchitecture;

                        // As with the overlay location, unparseable architecture or platform
                        // strings leave those properties unchanged.
                        if (Enum.TryParse(applicationRecord.ProcessArchitecture, out processArchitecture) == true)
                        {
                            winApiApplication.Architecture = processArchitecture;
                        }

                        GraphicsPlatform graphicsPlatform;

                        if (Enum.TryParse(applicationRecord.GraphicsPlatform, out graphicsPlatform) == true)
                        {
                            winApiApplication.Platform = graphicsPlatform;
                        }

                        winApiApplication.ExecutableFileName = applicationRecord.ExecutableFileName;
                        winApiApplication.CommandLineArguments = applicationRecord.CommandLineArguments;
                        winApiApplication.GameDefinitionFileName = applicationRecord.GameDefinitionFileName;
                        winApiApplication.UserDataPath = applicationRecord.UserDataPath;
                        winApiApplication.LauncherFileName = applicationRecord.LauncherFileName;
                        winApiApplication.InstallationFolderPathOffset = (int)applicationRecord.InstallationFolderPathOffset;

                        // DateTime.MinValue in the column is treated as no release date, so
                        // ReleaseDate is then left as the object had it.
                        if (applicationRecord.ReleaseDate != DateTime.MinValue)
                        {
                            winApiApplication.ReleaseDate = applicationRecord.ReleaseDate;
                        }
                    }

                    // Checked separately from the WinApi block rather than as an else, so an
                    // object matching both types receives both sets of fields.
                    var uwpApplication = application as UwpApplication;

                    if (uwpApplication != null)
                    {
                        uwpApplication.PackageName = applicationRecord.UwpPackageName;
                        uwpApplication.PackageFamilyName = applicationRecord.UwpPackageFamilyName;
                        uwpApplication.ActivationLink = applicationRecord.UwpActivationLink;
                        uwpApplication.LargeImageFileName = applicationRecord.UwpLargeImageFileName;
                    }

                    // A null GroupId is looked up as group 0 in the shared group collection.
                    application.MoveToGroup(ApplicationCore.Instance.Entities.Groups.GetGroupById(applicationRecord.GroupId ?? 0));

                    // Added only after every field is set, so a row that ends the load with false
                    // is never listed.
                    items.Add(application);
                }

                // Reached only after every row is processed or skipped; a table with no rows also
                // gives true.
                return true;
            });
        }

        /// <summary>
        /// Returns at once when icons were already loaded. Otherwise it reads the four icon sizes
        /// for each row and copies them into the listed application with the same Id.
        /// </summary>
        public bool LoadIcons()
        {
            if (iconsLoaded == true)
            {
                return true;
            }

            // The flag takes the query's result, so a failed query leaves it false and the next
            // call tries again.
            iconsLoaded = MainEntities.ExecuteDatabaseQueries((context) =>
            {
                foreach (var applicationRecord in context.Applications
                    .Select(a => new EFModels.DtoApplicationIcons
                    {
                        Id = a.Id,
                        Icon16x16 = a.Icon16x16,
                        Icon256x256 = a.Icon256x256,
                        Icon32x32 = a.Icon32x32,
                        Icon48x48 = a.Icon48x48
                    }))
                {
                    // Searches the list linearly for each row. Rows whose Id matches no listed
                    // application, such as unsupported records skipped by Load, are ignored.
                    var application = items.FirstOrDefault(a => a.Id == applicationRecord.Id);

                    if (application != null)
                    {
                        // Each size is set from its own column on the matching application's icon
                        // holder.
                        application.ProductIcon16x16.SetByteArray(applicationRecord.Icon16x16);
                        application.ProductIcon32x32.SetByteArray(applicationRecord.Icon32x32);
                        application.ProductIcon48x48.SetByteArray(applicationRecord.Icon48x48);
                        application.ProductIcon256x256.SetByteArray(applicationRecord.Icon256x256);
                    }
                }

                return true;
            });

            return iconsLoaded;
        }

        /// <summary>
        /// Runs the managed cleanup, then tells the garbage collector that no finalizer run is
        /// needed for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, it only marks the object disposed and leaves the applications
        /// alone; with true, it disposes and clears them once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                ClearApplications();
            }

            disposed = true;
        }

        #endregion Public Methods

        #region Private Methods


        /// <summary>
        /// Returns the live read-only wrapper itself, not a snapshot.
        /// </summary>
        private IEnumerable<Application> GetAllApplications()
        {
            return Items;
        }

        /// <summary>
        /// Reads from the shared Unknown group rather than filtering this list, so the result
        /// depends on group membership set elsewhere.
        /// </summary>
        private IEnumerable<Application> GetUnknownApplications()
        {
            return ApplicationCore.Instance.Entities.Groups.UnknownGroup.Applications;
        }

        /// <summary>
        /// For a non-WinApi item the null-conditional call yields null, and ?? false turns that
        /// into false, so only WinApi items whose file exists are returned.
        /// </summary>
        private IEnumerable<Application> GetFoundApplications()
        {
            foreach (var item in Items)
            {
                if (((item as WinApiApplication)?.IsExecutableFileExist() ?? false) == true)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// For a non-WinApi item the call yields null, and null == false is false. Found and
        /// NotFound therefore both leave out non-WinApi items.
        /// </summary>
        private IEnumerable<Application> GetNotFoundApplications()
        {
            foreach (var item in Items)
            {
                if ((item as WinApiApplication)?.IsExecutableFileExist() == false)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// An item counts as finished only when it is both meant to be finished and marked
        /// finished; items not meant to be finished appear in neither this group nor the unfinished
        /// group.
        /// </summary>
        private IEnumerable<Application> GetFinishedApplications()
        {
            foreach (var item in Items)
            {
                if (item.Settings.ShouldBeFinished == true && item.Properties.Finished == true)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Mirrors the finished filter. It requires ShouldBeFinished to be true and Finished to be
        /// false.
        /// </summary>
        private IEnumerable<Application> GetUnfinishedApplications()
        {
            foreach (var item in Items)
            {
                if (item.Settings.ShouldBeFinished == true && item.Properties.Finished == false)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// The type check runs before the property read, so a null cast result is never
        /// dereferenced. Items with any other architecture value are left out.
        /// </summary>
        private IEnumerable<Application> Get64BitApplications()
        {
            foreach (var item in Items)
            {
                var application = item as WinApiApplication;

                if (item is WinApiApplication && application.Architecture == ProcessArchitecture.Is64Bit)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Same pattern as the 64-bit filter, keeping WinApi items whose architecture is 32-bit.
        /// </summary>
        private IEnumerable<Application> Get32BitApplications()
        {
            foreach (var item in Items)
            {
                var application = item as WinApiApplication;

                if (item is WinApiApplication && application.Architecture == ProcessArchitecture.Is32Bit)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Keeps WinApi items whose Platform is DirectX; the type check again guards the property
        /// read.
        /// </summary>
        private IEnumerable<Application> GetDirectXApplications()
        {
            foreach (var item in Items)
            {
                var application = item as WinApiApplication;

                if (item is WinApiApplication && application.Platform == GraphicsPlatform.DirectX)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Keeps WinApi items whose Platform is OpenGL, guarded the same way.
        /// </summary>
        private IEnumerable<Application> GetOpenGLApplications()
        {
            foreach (var item in Items)
            {
                var application = item as WinApiApplication;

                if (item is WinApiApplication && application.Platform == GraphicsPlatform.OpenGL)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Leaves out any item that is also a UwpApplication, even if it matches WinApiApplication.
        /// </summary>
        private IEnumerable<Application> GetStandaloneApplications()
        {
            foreach (var item in Items)
            {
                if (item is WinApiApplication && item is UwpApplication == false)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Keeps every item of type UwpApplication, whatever its other properties.
        /// </summary>
        private IEnumerable<Application> GetUwpApplications()
        {
            foreach (var item in Items)
            {
                if (item is UwpApplication)
                {
                    yield return item;
                }
            }
        }

        #endregion Private Methods
    }
}
