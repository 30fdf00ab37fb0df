/*
 * Lists the installed packages that PackageManager.FindPackagesForUser returns, or finds one by
 * family name, copying each into a UwpPackage with a dotted four-part version and the architecture
 * as text. EnumeratePackages yields lazily and skips framework packages, packages under a
 * SystemApps folder and packages whose location can't be read. FindPackage does none of this
 * filtering and returns null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Windows.Management.Deployment;

namespace SupportWinRT
{
    public class UwpPackageManager
    {
        private readonly PackageManager packageManager;

        public UwpPackageManager()
        {
            packageManager = new PackageManager();
        }

        public IEnumerable<UwpPackage> EnumeratePackages()
        {
            // Enumeration is deferred, so each pass over the result runs this query again.
            foreach (var package in packageManager.FindPackagesForUser(""))
            {
                #region sometimes InstalledLocation throws an exception due to invalid information

                string location = null;
                // Only these three exceptions skip the package; any other exception ends the
                // enumeration and reaches the caller.
                try
                {
                    location = package.InstalledLocation?.Path;
                }
                catch (FileNotFoundException ex)
                {
                    // neglect the error
                    location = ex.ToString();
                    continue;
                }
                catch (DirectoryNotFoundException ex)
                {
                    // neglect the error
                    location = ex.ToString();
                    continue;
                }
                catch (DriveNotFoundException ex)
                {
                    // neglect the error
                    location = ex.ToString();
                    continue;
                }

                #endregion

                // A location such as X\SystemApps\App gives the directory X\SystemApps, whose last
                // segment is SystemApps, so the package is skipped. A null location yields null
                // here, which isn't equal, so the package is kept with a null Path.
                var isInSystemApps =
                    string.Equals(Path.GetFileName(Path.GetDirectoryName(location)), "SystemApps",
                        StringComparison.InvariantCultureIgnoreCase);

                if (package.IsFramework || isInSystemApps)
                    continue;

                var package1 = new UwpPackage
                {
                    Name = package.Id.Name,
                    FullName = package.Id.FullName,
                    FamilyName = package.Id.FamilyName,
                    Path = location,
                    Version =
                        package.Id.Version.Major + "." + package.Id.Version.Minor + "." + package.Id.Version.Build + "." +
                        package.Id.Version.Revision,
                    Architecture = package.Id.Architecture.ToString()
                };

                yield return package1;
            }
        }

        public UwpPackage FindPackage(string packageFamilyName)
        {
            foreach (var package in packageManager.FindPackagesForUser(""))
            {
                // The first package whose family name matches, ignoring case by current culture,
                // is returned.
                if (String.Compare(package.Id.FamilyName, packageFamilyName, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    // InstalledLocation isn't guarded here, so an exception it throws reaches the
                    // caller.
                    var package1 = new UwpPackage
                    {
                        Name = package.Id.Name,
                        FullName = package.Id.FullName,
                        FamilyName = package.Id.FamilyName,
                        Path = package.InstalledLocation?.Path,
                        Version = package.Id.Version.Major + "." + package.Id.Version.Minor + "." + package.Id.Version.Build + "." + package.Id.Version.Revision,
                        Architecture = package.Id.Architecture.ToString()
                    };

                    return package1;
                }
            }

            return null;
        }
    }
}
