// Stand-in for the WinRT package manager (Windows.Management.Deployment.PackageManager and the
// Windows.ApplicationModel.Package it returns, from Windows.winmd). This host registers no
// packages for any user, so every query answers none.
using System;
using System.Collections.Generic;
using Windows.ApplicationModel;

namespace Windows.Management.Deployment
{
    public sealed class PackageManager
    {
        readonly List<Package> registeredPackages = new List<Package>();

        /// <summary>
        /// Packages installed for the user; an empty security identifier means the current user.
        /// </summary>
        public IEnumerable<Package> FindPackagesForUser(string userSecurityId)
        {
            if (userSecurityId == null)
            {
                throw new ArgumentNullException(nameof(userSecurityId));
            }

            return this.registeredPackages.AsReadOnly();
        }
    }
}

namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        public PackageId Id { get; internal set; }

        public Windows.Storage.StorageFolder InstalledLocation { get; internal set; }

        public bool IsFramework { get; internal set; }
    }

    public sealed class PackageId
    {
        public string Name { get; internal set; }

        public string FullName { get; internal set; }

        public string FamilyName { get; internal set; }

        public PackageVersion Version { get; internal set; }

        public Windows.System.ProcessorArchitecture Architecture { get; internal set; }
    }

    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
        public ushort Revision;
    }
}

namespace Windows.Storage
{
    public sealed class StorageFolder
    {
        public string Path { get; internal set; }
    }
}

namespace Windows.System
{
    public enum ProcessorArchitecture
    {
        X86 = 0,
        Arm = 5,
        X64 = 9,
        Neutral = 11,
        Arm64 = 12,
        X86OnArm64 = 14,
        Unknown = 65535,
    }
}
