/*
 * A plain data holder with the same property names and types as Applications, minus the four icon
 * arrays and the Groups navigation. It lets an application's text, statistics and options be
 * carried without any image data. It has no behaviour, keys or mappings of its own, and nothing in
 * it ties it to the MainEntities context.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using GameplayTimeTracker;

namespace EFModels
{
    public class DtoApplicationProperties
    {
        public long Id { get; set; }
        /// <summary>
        /// Nullable, matching Applications.GroupId; null stands for an application with no group.
        /// </summary>
        public long? GroupId { get; set; }
        /// <summary>
        /// Held as text, not as the GameplayTimeTracker.ApplicationType enum, so nothing here
        /// limits it to WinApi, Uwp, Emulated or Unsupported. GraphicsPlatform and
        /// ProcessArchitecture are plain strings in the same way.
        /// </summary>
        public string ApplicationType { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        public string CompanyName { get; set; }
        public string ProductVersion { get; set; }
        public string ExecutableFileName { get; set; }
        public string LauncherFileName { get; set; }
        public string CommandLineArguments { get; set; }
        public long InstallationFolderPathOffset { get; set; }
        public string UwpPackageName { get; set; }
        public string UwpPackageFamilyName { get; set; }
        public string UwpActivationLink { get; set; }
        public string UwpLargeImageFileName { get; set; }
        public string IconFileName { get; set; }
        /// <summary>
        /// Nullable, so a release date may be absent; the non-nullable long and bool members
        /// default to 0 and false instead.
        /// </summary>
        public DateTime? ReleaseDate { get; set; }
        public string UserDataPath { get; set; }
        public string GameDefinitionFileName { get; set; }
        public string GraphicsPlatform { get; set; }
        public string ProcessArchitecture { get; set; }
        public long StatRunCount { get; set; }
        public long StatLastFullRuntime { get; set; }
        public long StatLastInteractiveRuntime { get; set; }
        public long StatTotalFullRuntime { get; set; }
        public long StatTotalInteractiveRuntime { get; set; }
        public long StatLongestFullRuntime { get; set; }
        public long StatLongestInteractiveRuntime { get; set; }
        /// <summary>
        /// The first and last run timestamps are nullable while their paired offsets are plain
        /// longs, so a new instance has a null date with an offset of 0.
        /// </summary>
        public DateTime? StatFirstRunDateTimeUtc { get; set; }
        public long StatFirstRunDateTimeOffset { get; set; }
        public DateTime? StatLastRunDateTimeUtc { get; set; }
        public long StatLastRunDateTimeOffset { get; set; }
        public long StatLastMouseButtonClickCount { get; set; }
        public long StatTotalMouseButtonClickCount { get; set; }
        public long StatLastMouseButtonClicksPerMinuteCount { get; set; }
        public long StatMaxMouseButtonClicksPerMinuteCount { get; set; }
        public long StatLastMousePointerMovementDistance { get; set; }
        public long StatTotalMousePointerMovementDistance { get; set; }
        public long StatLastMouseWheelRotation { get; set; }
        public long StatTotalMouseWheelRotation { get; set; }
        public long StatLastKeyboardKeyPressCount { get; set; }
        public long StatTotalKeyboardKeyPressCount { get; set; }
        public long StatLastKeyboardKeyPressesPerMinuteCount { get; set; }
        public long StatMaxKeyboardKeyPressesPerMinuteCount { get; set; }
        public long StatLastGameControllerButtonPressCount { get; set; }
        public long StatTotalGameControllerButtonPressCount { get; set; }
        public long StatLastGameControllerButtonClicksPerMinuteCount { get; set; }
        public long StatMaxGameControllerButtonClicksPerMinuteCount { get; set; }
        /// <summary>
        /// The Opt flags and Info members are kept per application next to the statistics, and all
        /// of them start as false or null on a new instance.
        /// </summary>
        public bool OptShouldBeFinished { get; set; }
        public bool OptBackupGameFilesAfterEachSession { get; set; }
        public bool OptOverrideOverlayWindowLocation { get; set; }
        public string OptOverlayWindowLocation { get; set; }
        public bool InfoFinished { get; set; }
        public string InfoComment { get; set; }
    }
}
