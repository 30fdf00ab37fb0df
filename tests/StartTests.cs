extern alias Tracker;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Core = Tracker::GameplayTimeTracker.ApplicationCore;
using HiddenForm = Tracker::GameplayTimeTracker.HiddenForm;
using MainEntities = Tracker::GameplayTimeTracker.MainEntities;
using SettingsUserControl = Tracker::GameplayTimeTracker.SettingsUserControl;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// The start path: Program → ApplicationCore → HiddenForm (tray) → MainForm.
    /// </summary>
    [Collection("Tracker runs")]
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheProfileDatabaseAndTheNextStartReadsIt()
        {
            TrackerRun.DeleteUserData();
            using (TrackerRun run = TrackerRun.Start(DialogResult.Yes))
            {
                Assert.True(run.Do(() => Core.Instance.Initialized));
                Assert.True(run.Do(() => File.Exists(Path.Combine(Core.Instance.UserProfiles.CurrentProfile.Path, "GameplayTimeTracker.sqlite"))));
                Assert.True(run.Do(() => HiddenFormField<NotifyIcon>("trayIcon").Visible));
                Assert.True(run.WaitFor(() => ((Form)typeof(Core).GetField("notificationFormInstance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Core.Instance)).Visible, DialogResult.OK));

                run.Do(() => Core.Instance.Entities.ConfigurationSettings.DisplayStartupTips = false);
                Assert.True(run.Exit(DialogResult.OK));
            }

            // The database is there now: no question is asked, and the setting saved before exit is read back.
            using (TrackerRun run = TrackerRun.Start(DialogResult.Cancel))
            {
                Assert.True(run.Do(() => Core.Instance.Initialized));
                Assert.False(run.Do(() => Core.Instance.Entities.ConfigurationSettings.DisplayStartupTips));
            }
        }

        [Fact]
        public void RefusingToCreateTheDatabaseEndsTheProgram()
        {
            TrackerRun.DeleteUserData();
            using (TrackerRun run = TrackerRun.Start(DialogResult.No))
            {
                Assert.False(run.Running);
                Assert.Empty(Directory.GetFiles(TrackerRun.UserDataPath, "*.sqlite", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void SecondInstanceOpensTheMainWindowOfTheFirstAndExitAsksFirst()
        {
            using (TrackerRun run = TrackerRun.Start(DialogResult.Yes))
            {
                using (Process second = Process.Start(new ProcessStartInfo("mono", "GameplayTimeTracker.exe") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
                {
                    Assert.True(second.WaitForExit(120000));
                }

                // The start-up tips the main window opens with are closed on the way.
                Assert.True(run.WaitFor(() => Core.Instance.MainFormInstance != null && Core.Instance.MainFormInstance.Visible, DialogResult.OK));

                // Exit answered with Cancel keeps the program running.
                Assert.False(run.Exit(DialogResult.Cancel));
                Assert.True(run.Do(() => HiddenFormField<NotifyIcon>("trayIcon").Visible));

                // Pausing data collection from the tray menu stops the periodic work.
                run.Do(() =>
                {
                    HiddenFormField<ToolStripMenuItem>("dataAcqusitionToolStripMenuItem").PerformClick();
                    return true;
                });
                Assert.False(run.Do(() => HiddenFormField<Timer>("refreshTimer").Enabled));

                Assert.True(run.Exit(DialogResult.OK));
            }
        }

        [Fact]
        public void ProfileChosenFromTheTrayWithTheMainWindowOpenGetsItsOwnDatabase()
        {
            using (TrackerRun run = TrackerRun.StartWithMainWindow())
            {
                run.Do(() =>
                {
                    // Player has played today.
                    Core.Instance.Entities.Statistics.TodayStatistics.RunCount = 2;
                    Page.Call(Core.Instance.MainFormInstance, "Button12_Click", null, EventArgs.Empty);
                    return Page.Later(Page.Find<SettingsUserControl>(Core.Instance.MainFormInstance, "menuSettingsUserControl"), "addUserProfileButton_Click");
                });
                run.Until(() => Page.AnswerEntries("Alice"));

                run.Until(() =>
                {
                    Page.Call(Core.Instance.HiddenFormInstance, "ShowUserProfilesMenu");
                    ToolStripItem item = HiddenFormField<ToolStripMenuItem>("userProfilesToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == "Alice");
                    return item != null && Core.Instance.HiddenFormInstance.BeginInvoke((Action)item.PerformClick) != null;
                });

                // The question whether to create Alice's database is answered with Yes.
                Assert.True(run.WaitFor(() => Core.Instance.UserProfiles.CurrentProfile.UserName == "Alice" && File.Exists(Path.Combine(Core.Instance.UserProfiles.CurrentProfile.Path, "GameplayTimeTracker.sqlite")), DialogResult.Yes));
                bool[] sizeSaved = run.Do(() => Core.Instance.UserProfiles.Items.OrderBy(p => p != Core.Instance.UserProfiles.CurrentProfile).Select(p =>
                {
                    using (var context = new MainEntities(Path.Combine(p.Path, "GameplayTimeTracker.sqlite")))
                    {
                        return context.Settings.Any(s => s.Key == "MainFormWidth");
                    }
                }).ToArray());

                // Alice's database is there and has no window size; the main window's closing saved it in the profile left.
                Assert.Equal(new[] { false, true }, sizeSaved);
                // Alice's today starts empty, in her list of days.
                Assert.True(run.Do(() => Core.Instance.Entities.Statistics.TodayStatistics.RunCount == 0 && Core.Instance.Entities.Statistics.Items.Contains(Core.Instance.Entities.Statistics.TodayStatistics)));
            }
        }

        private static T HiddenFormField<T>(string name)
        {
            return (T)typeof(HiddenForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Core.Instance.HiddenFormInstance);
        }
    }
}
