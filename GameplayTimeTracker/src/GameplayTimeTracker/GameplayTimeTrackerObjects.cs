/*
 * Defines a per-day statistics record, a user profile holding only a name, and the list of
 * profiles with the one currently selected. LoadFromDirectory turns each subdirectory of the
 * profiles folder into a profile, creating a default folder and profile when there are none. It
 * then picks the current one from the registry or falls back to the first entry, and passes it to
 * SetCurrentProfile. That method closes the main window, saves data, switches the current profile,
 * runs the data moves, backup and load, and finally writes the chosen name back to the registry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.Win32;

using GamePlayTimeTracker.Properties;

namespace GamePlayTimeTracker
{
    //******************************************************************************

    public class MyDailyStatistics
    {
        /// <summary>
        /// The constructor sets this to DateTime.MinValue.Date, so an unset record has the earliest
        /// possible date rather than today.
        /// </summary>
        internal DateTime Date;
        internal int RunCount;
        internal TimeSpan Runtime;
        internal TimeSpan InteractiveRuntime;

        /// <summary>
        /// These input counters and the two durations above all start at zero, so a record can be
        /// summed into without further setup.
        /// </summary>
        internal int MouseButtonClickCount;
        internal int MouseMovementDistance;
        internal int MouseWheelRotation;
        internal int KeyboardKeyPressCount;
        internal int GameControllerButtonPressCount;

        //------------------------------------------------------------------------------

        public MyDailyStatistics()
        {
            Date = DateTime.MinValue.Date;
            RunCount = 0;
            Runtime = new TimeSpan(0);
            InteractiveRuntime = new TimeSpan(0);
            MouseButtonClickCount = 0;
            MouseMovementDistance = 0;
            MouseWheelRotation = 0;
            KeyboardKeyPressCount = 0;
            GameControllerButtonPressCount = 0;
        }
    }

    //******************************************************************************

    public class MyUserProfile
    {
        internal string UserName;

        //------------------------------------------------------------------------------

        public MyUserProfile()
        {
            UserName = null;
        }
    }

    //******************************************************************************

    public class MyUserProfiles
    {
        internal List<MyUserProfile> Entries;
        /// <summary>
        /// Stays null until SetCurrentProfile or a successful registry lookup assigns it;
        /// GetCurrentProfilePath returns null while it is.
        /// </summary>
        MyUserProfile _CurrentProfile = null;

        //------------------------------------------------------------------------------

        public MyUserProfiles()
        {
            Entries = new List<MyUserProfile>();
        }

        //------------------------------------------------------------------------------

        public bool LoadFromDirectory(string Path, HiddenForm InterfaceForm)
        {
            // Only the immediate subfolders count, and each folder's own name becomes a profile
            // name; files in the folder are ignored.
            string[] RawList = System.IO.Directory.GetDirectories(Path, "*", SearchOption.TopDirectoryOnly);

            MyUserProfile Entry;

            foreach (string RecordPath in RawList)
            {
                Entry = new MyUserProfile();

                Entry.UserName = System.IO.Path.GetFileName(RecordPath);

                Entries.Add(Entry);
            }

            if (Entries.Count == 0)
            {
                Entry = new MyUserProfile();

                Entry.UserName = HiddenForm.GetLocalizedString("{DefaultUserProfileName}");
                // The name is appended straight to Path, so Path must already end with a directory
                // separator for the folder to land inside it.
                System.IO.Directory.CreateDirectory(Path + Entry.UserName);

                Entries.Add(Entry);

                _ = SetCurrentProfile(Entry, InterfaceForm);
            }
            else
            {
                // On success the lookup has already stored the match in _CurrentProfile, so that
                // field is handed back to SetCurrentProfile to run the full switch.
                if (LoadCurrentProfileFromRegistry() == false)
                {
                    _ = SetCurrentProfile(Entries[0], InterfaceForm);
                }
                else
                {
                    _ = SetCurrentProfile(_CurrentProfile, InterfaceForm);
                }
            }

            return true;
        }

        //------------------------------------------------------------------------------

        public MyUserProfile GetCurrentProfile()
        {
            return _CurrentProfile;
        }

        //------------------------------------------------------------------------------

        public bool SetCurrentProfile(MyUserProfile Profile, HiddenForm InterfaceForm)
        {
            if (MainForm.Instance != null)
            {
                MainForm.Instance.Close();
            }

            // This save runs before _CurrentProfile changes, so it happens while the outgoing
            // profile is still current.
            InterfaceForm.SaveAllData();

            _CurrentProfile = Profile;

            _ = HiddenForm.MoveUserDataFromVersionsPriorTo_1_2();
            _ = HiddenForm.MoveUserDataFromVersionsPriorTo_1_6();
            _ = InterfaceForm.BackupUserData();

            // Loading comes after the moves and the backup, so it reads the data in its moved
            // location.
            _ = InterfaceForm.LoadUserData();

            return SaveCurrentProfileFromRegistry();
        }

        //------------------------------------------------------------------------------

        public string GetCurrentProfilePath()
        {
            if (_CurrentProfile == null)
            {
                return null;
            }
            else
            {
                // For a profile named Default this gives UserProfilesPath + "Default" plus one
                // separator, ready for file names to be appended.
                return Program.UserProfilesPath + _CurrentProfile.UserName + Path.DirectorySeparatorChar;
            }
        }

        //------------------------------------------------------------------------------

        public bool LoadCurrentProfileFromRegistry()
        {
            try
            {
                // Opened read-only; a missing key returns null and is reported as false rather
                // than thrown.
                RegistryKey MyKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Pritatia\\" + Application.ProductName, false);
                if (MyKey == null)
                {
                    return false;
                }

                string LastProfile = (string)MyKey.GetValue("CurrentUserProfile");

                MyKey.Close();

                if (LastProfile != null)
                {
                    foreach (MyUserProfile Profile in Entries)
                    {
                        // Names are compared in lower case, so a stored "Player" matches a folder
                        // named "player".
                        if (Profile.UserName.ToLower() == LastProfile.ToLower())
                        {
                            _CurrentProfile = Profile;

                            return true;
                        }
                    }
                }

                return false;
            }
            catch
            {
                // Any exception while reading is treated as no saved profile, so the caller falls
                // back to the first entry.
                return false;
            }
        }

        //------------------------------------------------------------------------------

        public bool SaveCurrentProfileFromRegistry()
        {
            try
            {
                // CreateSubKey opens the key or creates it when absent, so the first save also
                // sets up the key.
                RegistryKey MyKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Pritatia\\" + Application.ProductName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (MyKey == null)
                {
                    return false;
                }

                MyKey.SetValue("CurrentUserProfile", _CurrentProfile.UserName, RegistryValueKind.String);

                MyKey.Flush();
                MyKey.Close();

                return true;
            }
            catch
            {
                // Any exception, including one while writing the value, is reported as false.
                return false;
            }
        }

        //------------------------------------------------------------------------------

        public MyUserProfile GetProfileByName(string ProfileName)
        {
            // Searches the list held by HiddenForm.Instance, not this object's own Entries, using
            // the same lower-case comparison; null is returned when no name matches.
            foreach (MyUserProfile Profile in HiddenForm.Instance.UserProfiles.Entries)
            {
                if (Profile.UserName.ToLower() == ProfileName.ToLower())
                {
                    return Profile;
                }
            }

            return null;
        }
    }
}
