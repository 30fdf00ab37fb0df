using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Serializers;
using Support;
using SupportWinRT;

namespace GameplayTimeTracker
{
    /// <summary>
    /// UWP package details read from the package folder and its AppxManifest.xml.
    /// </summary>
    public partial class GameDetector
    {
        /// <summary>
        /// Queries file name, package family and version for a known (running) UWP package.
        /// </summary>
        /// <param name="runningPackage">Running package.</param>
        /// <param name="processArchitecture">[Output] Process architecture.</param>
        /// <param name="packageExecutableFileName">[Output] File name.</param>
        /// <param name="packagePath">[Output] Package path.</param>
        /// <param name="packageFamilyName">[Output] Package family name.</param>
        /// <param name="packageName">[Output] Package name.</param>
        /// <param name="packageVersion">[Output] Package version.</param>
        /// <returns>True if successful.</returns>
        private bool QueryKnownUwpPackage(UwpPackage runningPackage, out ProcessArchitecture processArchitecture, out string packageExecutableFileName, out string packagePath,
            out string packageFamilyName, out string packageName, out string packageVersion)
        {
            // The package architecture is a WinRT ProcessorArchitecture name (X86, X64, Arm, Arm64, Neutral).
            processArchitecture = (string.Equals(runningPackage.Architecture, "X64", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(runningPackage.Architecture, "Arm64", StringComparison.OrdinalIgnoreCase)) ? ProcessArchitecture.Is64Bit : ProcessArchitecture.Is32Bit;

            packagePath = runningPackage.Path;
            packageFamilyName = runningPackage.FamilyName;
            packageName = runningPackage.Name;
            packageVersion = runningPackage.Version;
            packageExecutableFileName = null;

            // The package object does not name the executable; the manifest's first application does.
            AppxManifestSerializer manifest = LoadUwpManifest(packagePath);
            AppxApplication application = manifest?.OutputApplications.FirstOrDefault();
            if (application == null || string.IsNullOrEmpty(application.Executable))
            {
                VerboseLog.LogEventToFile("Unable to get executable of package: " + runningPackage.FullName);
                return false;
            }

            packageExecutableFileName = Path.Combine(packagePath, application.Executable);

            VerboseLog.SetUwpFileName(packageExecutableFileName);
            VerboseLog.LogEventToFile("UWP package executable file name: " + packageExecutableFileName);

            return true;
        }

        /// <summary>
        /// Creates a new UWP application from its package manifest, puts it into the Unknown group and saves it.
        /// </summary>
        /// <param name="processArchitecture">Process architecture.</param>
        /// <param name="packageExecutableFileName">Executable file name.</param>
        /// <param name="packagePath">Package path.</param>
        /// <param name="packageFamilyName">Package family name.</param>
        /// <param name="packageName">Package name.</param>
        /// <param name="packageVersion">Package version.</param>
        /// <param name="uwpApplication">[Output] New application, or null.</param>
        /// <returns>True if successful.</returns>
        private bool AddNewUwpApplication(ProcessArchitecture processArchitecture, string packageExecutableFileName, string packagePath, string packageFamilyName,
            string packageName, string packageVersion, out UwpApplication uwpApplication)
        {
            uwpApplication = null;

            AppxManifestSerializer manifest = LoadUwpManifest(packagePath);
            if (manifest == null)
            {
                Log.LogEventToFile("Unable to read manifest of package: " + packageFamilyName);
                return false;
            }

            // The application whose executable is running, or the first one.
            string executableName = Path.GetFileName(packageExecutableFileName);
            AppxApplication application = manifest.OutputApplications.FirstOrDefault(a => string.Equals(Path.GetFileName(a.Executable ?? string.Empty), executableName, StringComparison.OrdinalIgnoreCase)) ??
                manifest.OutputApplications.FirstOrDefault();

            UwpApplication myUwpApp = new UwpApplication(ApplicationCore.Instance.PackageDebugSettings);

            myUwpApp.ExecutableFileName = packageExecutableFileName;
            myUwpApp.Architecture = processArchitecture;
            myUwpApp.PackageName = packageName;
            myUwpApp.PackageFamilyName = packageFamilyName;

            myUwpApp.Properties.ProductName = Helper.ExtractStringFromUwpResources(packagePath, packageName, manifest.OutputDisplayName);
            myUwpApp.Properties.ProductDescription = Helper.ExtractStringFromUwpResources(packagePath, packageName, manifest.OutputDescription);
            myUwpApp.Properties.CompanyName = Helper.ExtractStringFromUwpResources(packagePath, packageName, manifest.OutputPublisherDisplayName);
            myUwpApp.Properties.ProductVersion = packageVersion;

            // Image paths in the manifest are relative to the package folder, without the scale suffix.
            if (!string.IsNullOrEmpty(manifest.OutputLogo))
            {
                myUwpApp.Properties.ProductIconFileName = Helper.DecodeUwpImageFileName(Path.Combine(packagePath, manifest.OutputLogo));
            }

            if (application != null)
            {
                // Application user model id: <package family name>!<application id>
                myUwpApp.ActivationLink = packageFamilyName + "!" + application.Id;

                if (!string.IsNullOrEmpty(application.ImageFileName))
                {
                    myUwpApp.LargeImageFileName = Helper.DecodeUwpImageFileName(Path.Combine(packagePath, application.ImageFileName));
                }
            }

            if (string.IsNullOrEmpty(myUwpApp.Properties.ProductName))
            {
                myUwpApp.Properties.ProductName = packageName;
            }

            myUwpApp.Statistics.FirstRunDateTime = DateTime.Now;

            myUwpApp.MoveToGroup(ApplicationCore.Instance.Entities.Groups.UnknownGroup);
            ApplicationCore.Instance.Entities.Applications.AddApplication(myUwpApp);

            myUwpApp.SaveProperties();
            myUwpApp.SaveIcons();

            uwpApplication = myUwpApp;
            return true;
        }

        /// <summary>
        /// Reads AppxManifest.xml of a package folder in the schema it is written in (2015 or 2010).
        /// </summary>
        /// <param name="packagePath">Package folder.</param>
        /// <returns>Manifest, or null.</returns>
        private static AppxManifestSerializer LoadUwpManifest(string packagePath)
        {
            if (string.IsNullOrEmpty(packagePath))
            {
                return null;
            }

            string fileName = Path.Combine(packagePath, "AppxManifest.xml");
            if (!File.Exists(fileName))
            {
                VerboseLog.LogEventToFile("Package manifest not found: " + fileName);
                return null;
            }

            try
            {
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    // The schema is the one whose root namespace the manifest's root element has.
                    reader.MoveToContent();
                    Type manifestType = new[] { typeof(AppxManifestSerializer2015), typeof(AppxManifestSerializer2010) }
                        .FirstOrDefault(t => ((XmlRootAttribute)Attribute.GetCustomAttribute(t, typeof(XmlRootAttribute))).Namespace == reader.NamespaceURI);
                    if (manifestType != null)
                    {
                        return (AppxManifestSerializer)new XmlSerializer(manifestType).Deserialize(reader);
                    }

                    VerboseLog.LogEventToFile("Unknown package manifest schema: " + reader.NamespaceURI);
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogExceptionToFile(ex);
            }

            return null;
        }
    }
}
