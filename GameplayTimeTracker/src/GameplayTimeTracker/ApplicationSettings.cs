/*
 * Holds user settings with their defaults: finishing and backing up game files after each session
 * are on, and the overlay window location stays at Default and is not overridden. It also builds a
 * bindable list with one item per WindowLocation value.
 */
using System;
using System.ComponentModel;

namespace GameplayTimeTracker
{
    public class ApplicationSettings
    {
        private readonly BindingList<WindowLocationItem> windowLocationItems;

        public ApplicationSettings()
        {
            // One WindowLocationItem per enum value, in the order Enum.GetValues returns them,
            // which is by numeric value.
            windowLocationItems = new BindingList<WindowLocationItem>();
            foreach (WindowLocation item in Enum.GetValues(typeof(WindowLocation)))
            {
                windowLocationItems.Add(new WindowLocationItem(item));
            }

            ShouldBeFinished = true;
            BackupGameFilesAfterEachSession = true;

            OverrideOverlayWindowLocation = false;
            OverlayWindowLocation = WindowLocation.Default;
        }

        #region Public properties

        public bool ShouldBeFinished { get; set; }
        public bool BackupGameFilesAfterEachSession { get; set; }
        public bool OverrideOverlayWindowLocation { get; set; }
        public WindowLocation OverlayWindowLocation { get; set; }

        #endregion

        #region Private properties

        internal BindingList<WindowLocationItem> WindowLocationItems { get { return windowLocationItems; } }

        #endregion
    }
}
