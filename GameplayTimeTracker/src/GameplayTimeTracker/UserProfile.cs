/*
 * Keeps the list of user profiles, one per subdirectory of the application's profiles folder, and
 * which profile is current. LoadFromDirectory builds the list from those folders. When none exist
 * it creates a default one; otherwise it restores the last current profile by name from a value
 * under HKEY_CURRENT_USER, falling back to the first profile. SaveCurrentProfileToRegistry writes
 * that name back. Profile names are matched case-insensitively.
 */
namespace GameplayTimeTracker
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;

    using Microsoft.Win32;

    internal class UserProfile
    {
        public string UserName { get; set; }

        /// <summary>
        /// Computed on each read from the folder name, so changing UserName moves Path with it.
        /// </summary>
        public string Path
        {
            get { return System.IO.Path.Combine(ApplicationCore.Instance.UserProfilesPath, UserName); }
        }
    }

    internal class UserProfiles
    {
        private readonly List<UserProfile> items;
        /// <summary>
        /// A read-only view over items rather than a copy, so later additions and removals show up
        /// through Items.
        /// </summary>
        private readonly ReadOnlyCollection<UserProfile> itemsReadOnlyCollection;
        private UserProfile currentProfile;

        public UserProfiles()
        {
            this.items = new List<UserProfile>();
            this.itemsReadOnlyCollection = new ReadOnlyCollection<UserProfile>(this.items);
        }
        
        public ReadOnlyCollection<UserProfile> Items
        {
            get { return this.itemsReadOnlyCollection; }
        }

        public UserProfile CurrentProfile
        {
            get { return this.currentProfile; }
            // The setter does not check that the profile is in Items; SaveCurrentProfileToRegistry
            // stores whatever name it holds.
            set { this.currentProfile = value; }
        }

        public void LoadFromDirectory(string path)
        {
            // Each immediate subdirectory becomes a profile named after its last path segment. The
            // profiles are appended to the current list, which is not cleared first.
            foreach (string directory in Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly))
            {
                var profile = new UserProfile();
                profile.UserName = System.IO.Path.GetFileName(directory);
                this.items.Add(profile);
            }

            // Create and load default profile if there were no other profiles
            if (this.Items.Count == 0)
            {
                var profile = new UserProfile();
                // The default name comes from localization, so its folder name depends on the
                // language active at first start. The directory is created before the profile is
                // added so Path exists.
                profile.UserName = ApplicationCore.Instance.Localization.LocalizeString("{DefaultUserProfileName}");
                Directory.CreateDirectory(profile.Path);
                this.items.Add(profile);
                this.currentProfile = profile;
            }
            else
            {
                // Try to load registry value
                if (!this.LoadCurrentProfileFromRegistry())
                {
                    // If last used profile could not be loaded, use first profile
                    this.currentProfile = this.Items[0];
                }
            }
        }

        /// <summary>
        /// Only changes the in-memory list; no directory is created or deleted, and CurrentProfile
        /// is left as it is.
        /// </summary>
        public void AddUserProfile(UserProfile profile)
        {
            this.items.Add(profile);
        }

        public void RemoveUserProfile(UserProfile profile)
        {
            this.items.Remove(profile);
        }

        public UserProfile GetProfileByName(string profileName)
        {
            foreach (var profile in this.items)
            {
                // The third argument makes the comparison ignore case, and the first match in list
                // order is returned.
                if (string.Compare(profile.UserName, profileName, true) == 0)
                    return profile;
            }

            return null;
        }

        public bool SaveCurrentProfileToRegistry()
        {
            try
            {
                // CreateSubKey opens the key, or makes it if missing, for writing. The profile
                // name is stored as a string value that LoadCurrentProfileFromRegistry reads back.
                RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\garrotra\\GameplayTimeTracker", RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (key == null)
                    return false;

                key.SetValue("CurrentUserProfile", this.currentProfile.UserName, RegistryValueKind.String);
                key.Flush();
                key.Close();

                return true;
            }
            catch
            {
                // Any exception returns false, including one from a null currentProfile.
                return false;
            }
        }
        
        /// <summary>
        /// Tries to load current profile from registry
        /// Returns true if loaded, false otherwise
        /// </summary>
        private bool LoadCurrentProfileFromRegistry()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\garrotra\\GameplayTimeTracker", false);
                if (key == null)
                    return false;

                // The "as string" cast gives null for a missing value or one of another type, and
                // both cases fall through to false.
                string lastUsedProfile = key.GetValue("CurrentUserProfile") as string;
                key.Close();

                if (lastUsedProfile != null)
                {
                    foreach (var item in this.Items)
                    {
                        // Both names are lower-cased before comparing, so a stored "Player"
                        // matches a folder "player". A name with no matching folder returns false,
                        // and the caller then picks the first profile.
                        if (item.UserName.ToLower() == lastUsedProfile.ToLower())
                        {
                            this.currentProfile = item;
                            return true;
                        }
                    }
                }
                
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
