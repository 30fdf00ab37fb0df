extern alias Tracker;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Core = Tracker::GameplayTimeTracker.ApplicationCore;
using EmulatedApplication = Tracker::GameplayTimeTracker.EmulatedApplication;
using Emulator = Tracker::GameplayTimeTracker.Emulator;
using EmulatorPlatform = Tracker::GameplayTimeTracker.EmulatorPlatform;
using EmulatorPlatformFileNamePattern = Tracker::GameplayTimeTracker.EmulatorPlatformFileNamePattern;
using Game = Tracker::GameplayTimeTracker.WinApiApplication;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// Game detection and play sessions, through the tracker's own detector: a tracker run calls
    /// GameDetector.DoWork as its refresh timer does, while the desktop file of the native
    /// stand-ins (GTT_DESKTOP_FILE) names the window in front. The programs in front are copies of
    /// /bin/sleep; a "DirectX game" has a library loaded under the name d3d9.dll. Values for the
    /// run's domain go through GTT_TEST_* variables (calls into it capture nothing).
    /// </summary>
    [Collection("Tracker runs")]
    public class DetectionTests : IDisposable
    {
        private const string LastApplicationKey = @"SOFTWARE\garrotra\GameplayTimeTracker\LastApplication";

        // Lower case: the tracker keeps game paths in lower case, and Linux paths are case-sensitive.
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gtt-detection-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> processes = new List<Process>();

        public DetectionTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("GTT_DESKTOP_FILE", Path.Combine(folder, "desktop.txt"));
            TrackerRun.DeleteUserData();
            Registry.CurrentUser.DeleteSubKeyTree(LastApplicationKey, false);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GTT_DESKTOP_FILE", null);
            foreach (Process process in processes)
            {
                if (!process.HasExited)
                {
                    process.Kill();
                }
            }

            Directory.Delete(folder, true);
        }

        [Fact]
        public void FullscreenProgramUsingTheGpuBecomesAGameWhoseSessionFollowsTheForegroundAndItsProcess()
        {
            Process game = StartProgram("supergame", "d3d9.dll");
            Process notepad = StartProgram("notepad");
            Process otherGame = StartProgram("othergame", "opengl32.dll");
            using (TrackerRun run = TrackerRun.Start())
            {
                Front(game, "Super Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Assert.Equal("Super Game|DirectX|Unknown group|running", run.Do(() =>
                {
                    var detected = (Game)Core.Instance.Entities.Applications.Items.Single();
                    return detected.Properties.ProductName + "|" + detected.Platform + "|" +
                        (Core.Instance.Entities.Groups.UnknownGroup.Applications.Contains(detected) ? "Unknown group" : "other group") + "|" + (detected.IsRunning ? "running" : "not running");
                }));

                // Another window in front suspends the session; it goes on when the game is back.
                Thread.Sleep(300);
                Front(notepad, "notes.txt - Notepad", fullscreen: false, gpuMemoryPercent: 0);
                Detect(run);
                TimeSpan suspended = run.Do(() => Core.Instance.Entities.Applications.Items[0].CurrentSessionRuntime);
                Thread.Sleep(300);
                Detect(run);
                Assert.Equal(suspended, run.Do(() => Core.Instance.Entities.Applications.Items[0].CurrentSessionRuntime));
                Assert.Single(run.Do(() => Core.Instance.Entities.Applications.Items.Select(a => a.Properties.ProductName).ToArray()));

                Front(game, "Super Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Thread.Sleep(300);
                Assert.True(run.Do(() => Core.Instance.Entities.Applications.Items[0].CurrentSessionRuntime) > suspended);

                // Another game ends the session: counted and saved, for the game and for today.
                Front(otherGame, "Other Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Assert.Equal("1|False|True|OpenGL|1|True", run.Do(() =>
                {
                    var first = (Game)Core.Instance.Entities.Applications.Items[0];
                    var second = (Game)Core.Instance.Entities.Applications.Items[1];
                    var today = Core.Instance.Entities.Statistics.TodayStatistics;
                    return first.Statistics.RunCount + "|" + first.IsRunning + "|" + second.IsRunning + "|" + second.Platform + "|" + today.RunCount + "|" +
                        (today.Runtime.Full == first.Statistics.Runtime.Last.Full);
                }));
                Assert.InRange(run.Do(() => Core.Instance.Entities.Applications.Items[0].Statistics.Runtime.Total.Full), suspended + TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(60));

                // The game's process ending ends its session too: counted and saved within seconds.
                Thread.Sleep(1000);
                otherGame.Kill();
                run.Until(() => !Core.Instance.Entities.Applications.Items[1].IsRunning);
                Assert.Equal("1|2|True", run.Do(() =>
                {
                    var second = Core.Instance.Entities.Applications.Items[1];
                    var today = Core.Instance.Entities.Statistics.TodayStatistics;
                    return second.Statistics.RunCount + "|" + today.RunCount + "|" +
                        (today.Runtime.Full == Core.Instance.Entities.Applications.Items[0].Statistics.Runtime.Total.Full + second.Statistics.Runtime.Total.Full);
                }));
                Assert.InRange(run.Do(() => Core.Instance.Entities.Applications.Items[1].Statistics.Runtime.Total.Full), TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(4));
            }
        }

        [Fact]
        public void FullscreenProgramHoldingTheDisplayExclusivelyIsAGameWithoutTheGpuChecks()
        {
            Process game = StartProgram("supergame", "d3d9.dll");
            using (TrackerRun run = TrackerRun.Start())
            {
                run.Do(() =>
                {
                    Core.Instance.Entities.ConfigurationSettings.DetectExclusiveFullscreenMode = true;
                    Core.Instance.Entities.ConfigurationSettings.DetectVideoMemoryUsage = false;
                    Core.Instance.Entities.ConfigurationSettings.DetectGpuPowerUsage = false;
                    return true;
                });

                Front(game, "Super Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Assert.Empty(run.Do(() => Core.Instance.Entities.Applications.Items.Select(a => a.Properties.ProductName).ToArray()));

                File.AppendAllText(Path.Combine(folder, "desktop.txt"), "exclusive = 1\n");
                Detect(run);
                Assert.Equal("Super Game", run.Do(() => Core.Instance.Entities.Applications.Items.Single().Properties.ProductName));
            }
        }

        [Fact]
        public void ExitEndsTheSessionAndTheTotalsAndTheDayAreReadBackAfterARestart()
        {
            Process game = StartProgram("supergame", "d3d9.dll");
            using (TrackerRun run = TrackerRun.Start())
            {
                Front(game, "Super Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Thread.Sleep(300);
                Assert.True(run.Exit(DialogResult.OK));
            }

            File.Delete(Path.Combine(folder, "desktop.txt"));
            using (TrackerRun run = TrackerRun.Start())
            {
                TimeSpan total = run.Do(() => Core.Instance.Entities.Applications.Items.Single().Statistics.Runtime.Total.Full);
                Assert.InRange(total, TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(60));
                Assert.Equal(1, run.Do(() => Core.Instance.Entities.Applications.Items[0].Statistics.RunCount));
                Assert.Equal(1, run.Do(() => Core.Instance.Entities.Statistics.TodayStatistics.RunCount));
                Assert.Equal(total, run.Do(() => Core.Instance.Entities.Statistics.TodayStatistics.Runtime.Full));
            }
        }

        [Fact]
        public void ForcedProgramIsDetectedWithoutGpuUseAndBlockedProgramNeverIs()
        {
            Process tool = StartProgram("tool");
            Process blocked = StartProgram("blockedgame", "d3d9.dll");
            Environment.SetEnvironmentVariable("GTT_TEST_FORCED", ExecutableFileName("tool"));
            Environment.SetEnvironmentVariable("GTT_TEST_BLOCKED", ExecutableFileName("blockedgame"));
            using (TrackerRun run = TrackerRun.Start())
            {
                run.Do(() =>
                {
                    Core.Instance.Entities.ForcedApplications.AddWinApiApplication(Environment.GetEnvironmentVariable("GTT_TEST_FORCED"));
                    Core.Instance.Entities.BlockedApplications.AddWinApiApplication(Environment.GetEnvironmentVariable("GTT_TEST_BLOCKED"));
                    return true;
                });

                Front(blocked, "Blocked Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Assert.Empty(run.Do(() => Core.Instance.Entities.Applications.Items.Select(a => a.Properties.ProductName).ToArray()));

                Front(tool, "Tool", fullscreen: false, gpuMemoryPercent: 0);
                Detect(run);
                Assert.Equal("Tool|True", run.Do(() => Core.Instance.Entities.Applications.Items.Single().Properties.ProductName + "|" + Core.Instance.Entities.Applications.Items[0].IsRunning));
            }
        }

        [Fact]
        public void SessionAutosavedBeforeACrashIsCountedAtTheNextStart()
        {
            using (TrackerRun run = TrackerRun.Start())
            {
                run.Do(() => Core.Instance.Entities.ConfigurationSettings.AutosaveInterval = TimeSpan.FromSeconds(1));
                Assert.True(run.Exit(DialogResult.OK));
            }

            // The tracker as its own process, ended by a kill once it has autosaved the running session.
            Front(StartProgram("supergame", "d3d9.dll"), "Super Game", fullscreen: true, gpuMemoryPercent: 75);
            string logFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameplayTimeTracker.log");
            File.Delete(logFileName);
            using (Process tracker = Process.Start(new ProcessStartInfo("mono", "GameplayTimeTracker.exe") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                DateTime end = DateTime.Now.AddSeconds(60);
                while (DateTime.Now < end && !(File.Exists(logFileName) && File.ReadAllText(logFileName).Contains("auto-saved")))
                {
                    Thread.Sleep(200);
                }

                tracker.Kill();
                tracker.WaitForExit();
            }

            File.Delete(Path.Combine(folder, "desktop.txt"));
            using (TrackerRun run = TrackerRun.Start())
            {
                Assert.Equal(1, run.Do(() => Core.Instance.Entities.Applications.Items.Single().Statistics.RunCount));
                Assert.InRange(run.Do(() => Core.Instance.Entities.Applications.Items[0].Statistics.Runtime.Total.Full), TimeSpan.FromTicks(1), TimeSpan.FromSeconds(60));
                Assert.Equal(1, run.Do(() => Core.Instance.Entities.Statistics.TodayStatistics.RunCount));
            }
        }

        [Fact]
        public void UserDataIsZippedDailyAndAGamesSavesAfterItsSession()
        {
            string saves = Path.Combine(folder, "saves");
            Directory.CreateDirectory(Path.Combine(saves, "slot1"));
            File.WriteAllText(Path.Combine(saves, "slot1", "game.sav"), "level 3");
            Environment.SetEnvironmentVariable("GTT_TEST_SAVES", saves);
            Environment.SetEnvironmentVariable("GTT_TEST_BACKUPS", Path.Combine(folder, "backups"));
            Directory.CreateDirectory(Path.Combine(folder, "backups"));
            Process game = StartProgram("supergame", "d3d9.dll");
            using (TrackerRun run = TrackerRun.Start())
            {
                Assert.True(run.Do(() => File.Exists(Path.Combine(Core.Instance.UserProfiles.CurrentProfile.Path, "Backup", "GameplayTimeTracker-Backup-(" + DateTime.Now.ToString("yyyy-MM-dd") + ").zip"))));

                run.Do(() =>
                {
                    Core.Instance.Entities.ConfigurationSettings.BackupFolderPath = Environment.GetEnvironmentVariable("GTT_TEST_BACKUPS");
                    Core.Instance.Entities.ConfigurationSettings.BackupGameFilesAfterEachSession = true;
                    return true;
                });
                Front(game, "Super Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                run.Do(() => ((Game)Core.Instance.Entities.Applications.Items[0]).UserDataPath = Environment.GetEnvironmentVariable("GTT_TEST_SAVES"));
                Process otherGame = StartProgram("othergame", "d3d9.dll");
                Front(otherGame, "Other Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);

                // The backup runs in the background.
                string savesFolder = Path.Combine(folder, "backups", run.Do(() => Core.Instance.UserProfiles.CurrentProfile.UserName), "Saved games", "Super Game");
                Func<string[]> backedUp = () => Directory.Exists(savesFolder)
                    ? Directory.GetFiles(savesFolder, "Backup *.zip").SelectMany(archive => { using (ZipArchive zip = ZipFile.OpenRead(archive)) return zip.Entries.Select(entry => entry.FullName).ToArray(); }).OrderBy(name => name).ToArray()
                    : new string[0];
                DateTime end = DateTime.Now.AddSeconds(90);
                while (DateTime.Now < end && backedUp().Length == 0)
                {
                    Thread.Sleep(200);
                }

                Assert.Equal(new[] { "slot1/game.sav" }, backedUp());

                // A second session in the same minute adds its new save to that minute's archive.
                File.WriteAllText(Path.Combine(saves, "slot2.sav"), "level 4");
                Front(game, "Super Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Front(otherGame, "Other Game", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                end = DateTime.Now.AddSeconds(90);
                while (DateTime.Now < end && !backedUp().Contains("slot2.sav"))
                {
                    Thread.Sleep(200);
                }

                Assert.Equal(new[] { "slot1/game.sav", "slot2.sav" }, backedUp());
            }
        }

        [Fact]
        public void RomThatTheEmulatorInFrontHoldsOpenBecomesTheGameAndAnEmulatorWithoutOneAddsNothing()
        {
            string rom = Path.Combine(folder, "mario.sfc");
            File.WriteAllText(rom, "rom");
            Process snes9x = StartProgram("snes9x", "d3d9.dll", rom);
            Process zsnes = StartProgram("zsnes", "d3d9.dll");
            using (TrackerRun run = TrackerRun.Start())
            {
                run.Do(() =>
                {
                    foreach (string executableFileName in new[] { "snes9x.exe", "zsnes.exe" })
                    {
                        var emulator = new Emulator { ProductName = executableFileName, ExecutableFileName = executableFileName };
                        var platform = new EmulatorPlatform { PlatformName = "SNES" };
                        platform.AddFileNamePattern(new EmulatorPlatformFileNamePattern { Pattern = "*.sfc" });
                        emulator.AddPlatform(platform);
                        Core.Instance.Entities.Emulators.AddEmulator(emulator);
                    }

                    return true;
                });

                Front(zsnes, "ZSNES", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Assert.Empty(run.Do(() => Core.Instance.Entities.Applications.Items.Select(a => a.Properties.ProductName).ToArray()));

                Front(snes9x, "Snes9x", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Assert.Equal(rom + "|SNES|True", run.Do(() =>
                {
                    var detected = (EmulatedApplication)Core.Instance.Entities.Applications.Items.Single();
                    return detected.ExecutableFileName + "|" + detected.Properties.CompanyName + "|" + detected.IsRunning;
                }));

                // The emulator without a game in front ends the session.
                Front(zsnes, "ZSNES", fullscreen: true, gpuMemoryPercent: 75);
                Detect(run);
                Assert.Equal("1|False", run.Do(() => Core.Instance.Entities.Applications.Items.Single().Statistics.RunCount + "|" + Core.Instance.Entities.Applications.Items[0].IsRunning));
            }
        }

        /// <summary>
        /// Lets the detector look at the window in front once, as each tick of the refresh timer does.
        /// </summary>
        private static void Detect(TrackerRun run)
        {
            run.Do(() =>
            {
                Core.Instance.GameDetector.DoWork();
                return true;
            });
        }

        private string ExecutableFileName(string name)
        {
            return Path.Combine(folder, name, name + ".exe");
        }

        /// <summary>
        /// Starts a copy of /bin/sleep as folder/name/name.exe, with a library loaded under the
        /// given module name, and with the given file open, where given.
        /// </summary>
        private Process StartProgram(string name, string moduleName = null, string openFileName = null)
        {
            Directory.CreateDirectory(Path.Combine(folder, name));
            File.Copy("/bin/sleep", ExecutableFileName(name));
            var startInfo = new ProcessStartInfo("/bin/sh", "-c 'exec 3<\"$0\"; exec \"$1\" 1000' \"" + (openFileName ?? "/dev/null") + "\" \"" + ExecutableFileName(name) + "\"") { UseShellExecute = false };
            if (moduleName != null)
            {
                string module = Path.Combine(folder, name, moduleName);
                File.Copy(new[] { "/lib/x86_64-linux-gnu/libm.so.6", "/lib/aarch64-linux-gnu/libm.so.6" }.First(File.Exists), module);
                startInfo.EnvironmentVariables["LD_PRELOAD"] = module;
            }

            Process process = Process.Start(startInfo);
            processes.Add(process);

            // Until the shell has made way for the program, the process is the shell.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end && !File.ReadAllText("/proc/" + process.Id + "/cmdline").StartsWith(ExecutableFileName(name)))
            {
                Thread.Sleep(20);
            }

            return process;
        }

        /// <summary>
        /// Puts the program's window in front: a window covering the screen or not, with the
        /// program's share of the video memory.
        /// </summary>
        private void Front(Process process, string title, bool fullscreen, int gpuMemoryPercent, string windowClass = "GameWindow")
        {
            File.WriteAllText(Path.Combine(folder, "desktop.txt"),
                "pid = " + process.Id + "\n" +
                "class = " + windowClass + "\n" +
                "title = " + title + "\n" +
                "rect = " + (fullscreen ? "0 0 10000 10000" : "100 100 600 500") + "\n" +
                "gpu_memory = 8589934592 " + (8589934592L / 100 * gpuMemoryPercent) + "\n" +
                "gpu_time = 50000000 0\n");
        }
    }
}
