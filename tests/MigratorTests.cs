extern alias Migrate;
extern alias Tracker;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Core = Tracker::GameplayTimeTracker.ApplicationCore;
using MainEntities = Migrate::MigrateXmlToSqlite.MainEntities;
using Migrator = Migrate::MigrateXmlToSqlite.Migrator;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// MigrateXmlToSqlite: an XML user data set moved into a database made from the template, and
    /// the runs the program refuses.
    /// </summary>
    [Collection("Tracker runs")]
    public class MigratorTests : IDisposable
    {
        readonly string xmlPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly string databaseFileName;

        public MigratorTests()
        {
            Directory.CreateDirectory(xmlPath);
            databaseFileName = Path.Combine(xmlPath, MainEntities.DatabaseFileName);
        }

        public void Dispose()
        {
            Directory.Delete(xmlPath, true);
        }

        void WriteXml(string fileName, string rootElement, string serializerNamespace, int schemaVersion, string items)
        {
            File.WriteAllText(Path.Combine(xmlPath, fileName),
                $"<?xml version=\"1.0\" encoding=\"utf-8\"?><{rootElement} xmlns=\"urn:{serializerNamespace}\" SchemaVersion=\"{schemaVersion}\">{items}</{rootElement}>");
        }

        void WriteXmlSet()
        {
            WriteXml("Groups.xml", "Groups", "GroupsSerializer", 4, "<Group><Id>3</Id><Name>Shooters</Name></Group>");
            WriteXml("GroupIconCache.xml", "Groups", "GroupsIconCacheSerializer", 5, "<Group><GroupId>3</GroupId><Icon Size=\"16\" BinaryEncoding=\"Hex\">0AFF</Icon></Group>");
            WriteXml("Applications.xml", "Applications", "ApplicationsSerializer", 4,
                "<Application><Information><Type>standalone</Type><GroupId>3</GroupId><ProductName>Doom</ProductName><ExecutableFileName>doom.exe</ExecutableFileName><Platform>DirectX</Platform><Architecture>Is32Bit</Architecture></Information>" +
                "<Statistics><RunCount>4</RunCount><TotalFullRuntime>1.02:00:00</TotalFullRuntime></Statistics>" +
                "<Settings><OverrideOverlayWindowLocation>true</OverrideOverlayWindowLocation><OverlayWindowLocation>BottomRightCorner</OverlayWindowLocation></Settings><Notes><Finished>1</Finished></Notes></Application>" +
                "<Application><Information><Type>UWP</Type><ProductName>Solitaire</ProductName><UwpPackageFamilyName>Solitaire_8wekyb3d8bbwe</UwpPackageFamilyName></Information><Statistics /></Application>" +
                "<Application><Information><Type>Emulated</Type><ProductName>Mario</ProductName><ExecutableFileName>snes9x.exe</ExecutableFileName></Information><Statistics /></Application>" +
                "<Application><Information><Type>BrowserBased</Type><ProductName>Web game</ProductName></Information><Statistics /></Application>");
            WriteXml("ApplicationIconCache.xml", "Applications", "ApplicationsIconCacheSerializer", 3,
                "<Application><ExecutableFileName>doom.exe</ExecutableFileName><Icon16x16 Size=\"16\" BinaryEncoding=\"Base64\">AQID</Icon16x16></Application>");
            WriteXml("BlockedApplications.xml", "Applications", "SelectedApplicationsSerializer", 2,
                "<Application><ExecutableFileName>explorer.exe</ExecutableFileName></Application><Application><ExecutableFileName>Explorer.EXE</ExecutableFileName></Application>");
            WriteXml("ForcedApplications.xml", "Applications", "SelectedApplicationsSerializer", 2, "<Application><ExecutableFileName>mines.exe</ExecutableFileName></Application>");
            WriteXml("DailyStatistics.xml", "Days", "StatisticsSerializer", 3, "<Day><Date>2020.01.05</Date><RunCount>2</RunCount><FullRuntime>01:30:00</FullRuntime></Day>");
            WriteXml("Emulators.xml", "Emulators", "EmulatorsSerializer", 1,
                "<Emulator><ProductName>Snes9x</ProductName><ExecutableFileName>snes9x.exe</ExecutableFileName><Platforms><Platform><PlatformName>SNES</PlatformName><FileNamePatterns><FileNamePattern>*.sfc</FileNamePattern></FileNamePatterns></Platform></Platforms></Emulator>");
            WriteXml("Config.xml", "Configuration", "ConfigurationSettingsSerializer", 3,
                "<DisplayBalloonTooltips>true</DisplayBalloonTooltips><OverlayWindowLocation>UpperRightCorner</OverlayWindowLocation><ApplicationListColumn1>RunCount</ApplicationListColumn1>");
        }

        [Fact]
        public void XmlSetFillsEveryTable()
        {
            WriteXmlSet();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB", MainEntities.DatabaseTemplateFileName), databaseFileName);

            Assert.True(new Migrator().MigrateUserDataToDatabase(xmlPath, databaseFileName));

            using (var entities = new MainEntities(databaseFileName))
            {
                var group = entities.Groups.Single();
                Assert.Equal(3, group.Id);
                Assert.Equal(new byte[] { 0x0A, 0xFF }, group.Icon);

                // The browser-based application is left out; the texts are those the tracker parses back.
                var applications = entities.Applications.OrderBy(a => a.Id).ToList();
                Assert.Equal(new[] { "WinApi", "Uwp", "Emulated" }, applications.Select(a => a.ApplicationType));
                Assert.Equal(3, applications[0].GroupId);
                Assert.Equal(new byte[] { 1, 2, 3 }, applications[0].Icon16x16);
                Assert.Equal(TimeSpan.Parse("1.02:00:00").Ticks, applications[0].StatTotalFullRuntime);
                Assert.Equal("Is32Bit", applications[0].ProcessArchitecture);
                Assert.Equal("DirectX", applications[0].GraphicsPlatform);
                Assert.Equal("BottomRightCorner", applications[0].OptOverlayWindowLocation);
                Assert.Equal("Solitaire_8wekyb3d8bbwe", applications[1].UwpPackageFamilyName);

                // Blocked names differing only in letter case are one entry.
                Assert.Equal("explorer.exe", entities.BlockedApplications.Single().ExecutableFileName);
                Assert.Equal("mines.exe", entities.ForcedApplications.Single().ExecutableFileName);
                Assert.Equal(2, entities.Statistics.Single(s => s.Date == new DateTime(2020, 1, 5)).RunCount);
                var pattern = entities.EmulatorPlatformFileNamePatterns.Include("EmulatorPlatforms.Emulators").Single();
                Assert.Equal("*.sfc", pattern.FileNamePattern);
                Assert.Equal("SNES", pattern.EmulatorPlatforms.PlatformName);
                Assert.Equal("Snes9x", pattern.EmulatorPlatforms.Emulators.ProductName);
                Assert.Equal("UpperRightCorner", entities.Settings.Single(s => s.Key == "OverlayWindowLocation").Value);
                Assert.Equal("True", entities.Settings.Single(s => s.Key == "DisplayBalloonTooltips").Value);
                Assert.Equal("RunCount", entities.Settings.Single(s => s.Key == "ApplicationListColumn1").Value);
            }

            Assert.Empty(Directory.GetFiles(xmlPath, "*.xml"));
        }

        /// <summary>
        /// Runs the program on a terminal (script), typing the given keys, and returns its output.
        /// </summary>
        string RunProgram(string path, string keys)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MigrateXmlToSqlite.exe");
            var startInfo = new ProcessStartInfo("script", $"-qec \"mono '{exe}' '{path}'\" /dev/null")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(startInfo))
            {
                process.StandardInput.Write(keys);
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        [Fact]
        public void PathThatDoesNotExistIsRefused()
        {
            var path = Path.Combine(xmlPath, "missing");

            Assert.Contains("Path to XML files does not exist", RunProgram(path, ""));
            Assert.False(Directory.Exists(path));
        }

        [Fact]
        public void FolderWithoutXmlFilesIsRefused()
        {
            Assert.Contains("No XML file found", RunProgram(xmlPath, ""));
            Assert.False(File.Exists(databaseFileName));
        }

        [Fact]
        public void ExistingDatabaseIsKeptWhenOverwriteIsAnsweredNo()
        {
            WriteXmlSet();
            File.WriteAllText(databaseFileName, "existing");

            Assert.Contains("Data migration was cancelled by user!", RunProgram(xmlPath, "N"));
            Assert.Equal("existing", File.ReadAllText(databaseFileName));
            Assert.True(File.Exists(Path.Combine(xmlPath, "Applications.xml")));
        }

        [Fact]
        public void TrackerFindingXmlFilesInItsProfileMigratesThemAndGoesOnWithTheDatabase()
        {
            WriteXmlSet();
            TrackerRun.DeleteUserData();
            string profilePath = Path.Combine(TrackerRun.UserDataPath, "Profiles", "Player");
            Directory.CreateDirectory(profilePath);
            foreach (string file in Directory.GetFiles(xmlPath))
            {
                File.Copy(file, Path.Combine(profilePath, Path.GetFileName(file)));
            }

            // No question about a missing database: the migration made it.
            using (TrackerRun run = TrackerRun.Start(DialogResult.Cancel))
            {
                Assert.True(run.Do(() => Core.Instance.Initialized));
                Assert.Equal("Doom|Mario|Solitaire", run.Do(() => string.Join("|", Core.Instance.Entities.Applications.Items.Select(a => a.Properties.ProductName).OrderBy(n => n))));
                Assert.Empty(Directory.GetFiles(profilePath, "*.xml"));
            }
        }
    }
}
