extern alias Tracker;

using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using AchievementsUserControl = Tracker::GameplayTimeTracker.AchievementsUserControl;
using Core = Tracker::GameplayTimeTracker.ApplicationCore;
using DialogForm = Tracker::GameplayTimeTracker.DialogForm;
using GameDetectionUserControl = Tracker::GameplayTimeTracker.GameDetectionUserControl;
using HintsForm = Tracker::GameplayTimeTracker.HintsForm;
using MainEntities = Tracker::GameplayTimeTracker.MainEntities;
using PieChartForm = Tracker::GameplayTimeTracker.PieChartForm;
using RecentGameUserControl = Tracker::GameplayTimeTracker.RecentGameUserControl;
using SettingsUserControl = Tracker::GameplayTimeTracker.SettingsUserControl;
using StartupTipsForm = Tracker::GameplayTimeTracker.StartupTipsForm;
using StatisticsForDay = Tracker::GameplayTimeTracker.StatisticsForDay;
using StatisticsUserControl = Tracker::GameplayTimeTracker.StatisticsUserControl;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// One tracker run for the other main window pages; the main window is open.
    /// </summary>
    public sealed class PagesRun : IDisposable
    {
        public readonly TrackerRun Run;

        public PagesRun()
        {
            Run = TrackerRun.StartWithMainWindow();
        }

        public void Dispose()
        {
            Run.Dispose();
        }
    }

    /// <summary>
    /// Achievements, gameplay statistics, last played game, game detection and settings pages, and
    /// the help and tips windows, each job through the handler the page runs for it.
    /// </summary>
    [Collection("Tracker runs")]
    public class PagesTests : IClassFixture<PagesRun>
    {
        private readonly TrackerRun run;

        public PagesTests(PagesRun fixture)
        {
            run = fixture.Run;
        }

        private void Until(Func<bool> step) => run.Until(step);

        /// <summary>
        /// Opens the page through its start screen button.
        /// </summary>
        private static T Show<T>(string button) where T : Control
        {
            Page.Call(Core.Instance.MainFormInstance, button, null, EventArgs.Empty);
            return Page.Find<T>(Core.Instance.MainFormInstance, typeof(T) == typeof(RecentGameUserControl) ? "menuLastGameUserControl" : "menu" + typeof(T).Name);
        }

        /// <summary>
        /// Presses the button of the open message dialog whose text holds the given part.
        /// </summary>
        private static bool Answer(string textPart, DialogResult result)
        {
            DialogForm dialog = System.Windows.Forms.Application.OpenForms.OfType<DialogForm>().FirstOrDefault(f => f.Visible && f.DialogText.Contains(textPart));
            if (dialog == null)
            {
                return false;
            }

            (dialog.actionButton2.Visible && dialog.actionButton2.DialogResult == result ? dialog.actionButton2 : dialog.actionButton1).PerformClick();
            return true;
        }

        /// <summary>
        /// Reads the days again as the program has them: today first, then the stored days.
        /// </summary>
        private static void Reload()
        {
            Core.Instance.Entities.Statistics.ClearStatistics();
            Core.Instance.Entities.Statistics.LoadForToday();
            Core.Instance.Entities.Statistics.LoadForOtherDays();
        }

        [Fact]
        public void AchievementRanksAreReachedFromTheThresholdsUp()
        {
            string[] row = run.Do(() =>
            {
                var game = Page.AddGame("Marathon", null, 14);
                game.Statistics.Runtime.Longest.Full = TimeSpan.FromHours(13);
                game.SaveStatistics();
                var page = Show<AchievementsUserControl>("PieChartButton_Click");
                // The third row is the longest session: 6, 12 and 24 hours.
                Control nonstop = Page.Find<TableLayoutPanel>(page, "achievementsTableLayoutPanel").Controls[2];
                return new[] { Page.Find<Label>(nonstop, "statusLabel").Text }
                    .Concat(new[] { "rank1Label", "rank2Label", "rank3Label" }.Select(n => Page.Find<Label>(nonstop, n).Enabled.ToString())).ToArray();
            });

            Assert.Contains("13", row[0]);
            Assert.Equal(new[] { "True", "True", "False" }, row.Skip(1));
        }

        [Fact]
        public void GroupsChartSharesTheTimeOfTheGroups()
        {
            run.Do(() =>
            {
                Page.AddGame("Elite", null, 3).MoveToGroup(Page.AddGroup("Space"));
                return Page.Later(Show<AchievementsUserControl>("PieChartButton_Click"), "GroupsChartButton_Click");
            });

            Until(() => System.Windows.Forms.Application.OpenForms.OfType<PieChartForm>().Any(f => f.Visible));
            string[] chart = run.Do(() =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<PieChartForm>().First(f => f.Visible);
                var shown = form.PieChartControl.SectorNames.Concat(new[] { form.PieChartControl.SectorValues.Sum().ToString("0.000"), Page.Find<Label>(form, "groupNameLabel").Visible.ToString() }).ToArray();
                form.Close();
                return shown;
            });

            // The chart of all groups has no group name; its shares add up to the whole.
            Assert.Contains("Space", chart);
            Assert.Equal(new[] { 1.ToString("0.000"), "False" }, chart.Skip(chart.Length - 2));
        }

        [Fact]
        public void StatisticsRangesStepThroughMonthsAndYearsWithinTheRecordedDays()
        {
            string[] shown = run.Do(() =>
            {
                DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                foreach (DateTime day in new[] { month.AddMonths(-1), month.AddYears(-2) })
                {
                    new StatisticsForDay { Date = day, RunCount = 1 }.Save();
                }
                Reload();

                var page = Show<StatisticsUserControl>("Button9_Click");
                var range = Page.Find<ComboBox>(page, "rangeComboBox");
                var label = Page.Find<Label>(page, "currentIntervalLabel");
                Func<string, string> click = button => { Page.Find<Button>(page, button).PerformClick(); return label.Text; };
                range.SelectedIndex = 1;
                range.SelectedIndex = 0;
                var texts = new System.Collections.Generic.List<string> { label.Text, click("previousMonthButton") };
                // Stepping back stops at the month of the oldest day.
                for (int i = 0; i < 40; i++)
                {
                    click("previousMonthButton");
                }
                texts.Add(label.Text);
                range.SelectedIndex = 1;
                texts.Add(label.Text);
                texts.Add(click("previousMonthButton"));
                range.SelectedIndex = 2;
                texts.Add(label.Text);
                return texts.ToArray();
            });

            DateTime thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Func<DateTime, DateTime, string> interval = (from, to) => from.ToLongDateString() + " — " + to.ToLongDateString();
            Assert.Equal(new[]
            {
                interval(thisMonth, thisMonth.AddMonths(1).AddDays(-1)),
                interval(thisMonth.AddMonths(-1), thisMonth.AddDays(-1)),
                interval(thisMonth.AddYears(-2), thisMonth.AddYears(-2).AddMonths(1).AddDays(-1)),
                interval(new DateTime(thisMonth.Year, 1, 1), new DateTime(thisMonth.Year, 12, 31)),
                interval(new DateTime(thisMonth.Year - 1, 1, 1), new DateTime(thisMonth.Year - 1, 12, 31)),
                interval(new DateTime(thisMonth.Year - 2, 1, 1), new DateTime(thisMonth.Year, 12, 31)),
            }, shown);
        }

        [Fact]
        public void StatisticsTableListsEachDayWithTheChosenMeasure()
        {
            string[] rows = run.Do(() =>
            {
                new StatisticsForDay { Date = DateTime.Today.AddDays(-3), RunCount = 4 }.Save();
                Reload();

                var page = Show<StatisticsUserControl>("Button9_Click");
                var parameter = Page.Find<ComboBox>(page, "parameterComboBox");
                parameter.SelectedIndex = 0;
                parameter.SelectedIndex = 2;
                return Page.Find<DataGridView>(page, "statisticsDataGridView").Rows.Cast<DataGridViewRow>()
                    .Where(r => (DateTime)r.Cells[0].Value == DateTime.Today.AddDays(-3)).Select(r => r.Cells[1].Value.ToString()).ToArray();
            });

            // The number of sessions of that day; days without any are left out.
            Assert.Equal(new[] { "4" }, rows);
        }

        [Fact]
        public void LastPlayedGamePageShowsTheGamePlayedLast()
        {
            string[] shown = run.Do(() =>
            {
                foreach (var name in new[] { "Earlier", "Latest" })
                {
                    var game = Page.AddGame(name, null, 2);
                    game.Statistics.LastRunDateTime = DateTimeOffset.Now.AddDays(name == "Latest" ? 50 : 40);
                    game.Statistics.Runtime.Last.Full = TimeSpan.FromMinutes(name == "Latest" ? 90 : 30);
                    game.SaveStatistics();
                }

                var page = Show<RecentGameUserControl>("Button10_Click");
                Core.Instance.MainFormInstance.ShowLastApplication(Core.Instance.Entities.Applications.GetRecentApplication());
                var grid = Page.Find<DataGridView>(page, "sessionDataGridView");
                return new[] { Page.Find<Label>(page, "applicationNameLabel").Text, (string)grid.Rows[0].Cells[1].Value };
            });

            Assert.Equal("Latest", shown[0]);
            Assert.Contains("30", shown[1]);
        }

        [Fact]
        public void LastRunAtAnotherOffsetIsReadBackAtItsRealTime()
        {
            string[] shown = run.Do(() =>
            {
                var game = Page.AddGame("Far Cry", null, 1);
                game.Statistics.LastRunDateTime = new DateTimeOffset(2020, 5, 14, 19, 30, 0, TimeSpan.FromHours(1));
                game.SaveStatistics();
                Core.Instance.Entities.ClearUserData();
                Core.Instance.Entities.LoadUserData();

                var page = Show<RecentGameUserControl>("Button10_Click");
                Core.Instance.MainFormInstance.ShowLastApplication(Page.Game("Far Cry"));
                return new[] { Page.Find<Label>(page, "lastRunLabel").Text, new DateTimeOffset(2020, 5, 14, 18, 30, 0, TimeSpan.Zero).LocalDateTime.ToShortTimeString() };
            });

            Assert.Contains(shown[1], shown[0]);
        }

        [Fact]
        public void ForcedApplicationsAreAddedByFileAndFromRecentlyUsedAndRemoved()
        {
            foreach (string file in new[] { "/tmp/gtt-forced.exe", "/tmp/gtt-recent.exe" })
            {
                File.WriteAllText(file, string.Empty);
            }

            run.Do(() => Page.Later(Show<GameDetectionUserControl>("Button11_Click"), "AddForcedAppButton_Click"));
            Until(() => Page.AnswerFileDialog("/tmp/gtt-forced.exe"));

            string[] forced = run.Do(() =>
            {
                var page = Page.Find<GameDetectionUserControl>(Core.Instance.MainFormInstance, "menuGameDetectionUserControl");
                Core.Instance.Entities.RecentlyUsedWinApiApplications.AddWinApiApplication("/tmp/gtt-recent.exe");
                Page.Call(page, "ShowRecentlyUsedApplicationsMenu");
                var menu = (ContextMenuStrip)typeof(GameDetectionUserControl).GetField("recentApplicationsContextMenuStrip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
                menu.Items[0].PerformClick();
                menu.Close();

                var list = Page.Find<ListBox>(page, "forcedAppsListBox");
                list.SelectedItem = "/tmp/gtt-forced.exe";
                Page.Call(page, "RemoveForcedAppButton_Click", null, EventArgs.Empty);
                using (var context = new MainEntities())
                {
                    return new[]
                    {
                        string.Join(",", context.ForcedApplications.Select(a => a.ExecutableFileName).ToArray()),
                        string.Join(",", list.Items.Cast<string>()),
                        Core.Instance.Entities.RecentlyUsedWinApiApplications.Items.Contains("/tmp/gtt-recent.exe").ToString(),
                    };
                }
            });

            // Stored and listed; it left the recently used list.
            Assert.Equal(new[] { "/tmp/gtt-recent.exe", "/tmp/gtt-recent.exe", "False" }, forced);
        }

        [Fact]
        public void BlockedApplicationIsRestored()
        {
            bool stillBlocked = run.Do(() =>
            {
                Core.Instance.Entities.BlockedApplications.AddWinApiApplication("/tmp/gtt-blocked.exe");
                var page = Show<GameDetectionUserControl>("Button11_Click");
                page.ShowBlockedApplications();
                Page.Find<ListBox>(page, "blockedAppsListBox").SelectedItem = "/tmp/gtt-blocked.exe";
                Page.Call(page, "RestoreGameButton_Click", null, EventArgs.Empty);
                using (var context = new MainEntities())
                {
                    return context.BlockedApplications.Any() || Core.Instance.Entities.BlockedApplications.Items.Any();
                }
            });

            Assert.False(stillBlocked);
        }

        [Fact]
        public void SettingsPageSavesItsOptionsToTheDatabase()
        {
            string[] saved = run.Do(() =>
            {
                var page = Show<SettingsUserControl>("Button12_Click");
                Page.Find<CheckBox>(page, "displayTimeInHoursCheckBox").Checked = true;
                Page.Find<NumericUpDown>(page, "autosaveIntervalNumericUpDown").Value = 15;
                Page.Find<ComboBox>(page, "overlayWindowLocationComboBox").SelectedIndex = 3;
                Page.Find<ComboBox>(page, "newVersionCheckTimeoutComboBox").SelectedIndex = 2;
                var language = Page.Find<ComboBox>(page, "languageComboBox");
                language.SelectedIndex = language.Items.IndexOf("English (Canada)");
                using (var context = new MainEntities())
                {
                    return new[] { "DisplayTimeInHours", "AutosaveInterval", "OverlayWindowLocation", "NewVersionCheckTimeout", "InterfaceCulture" }
                        .Select(key => context.Settings.First(s => s.Key == key).Value).ToArray();
                }
            });

            Assert.Equal(new[] { "True", TimeSpan.FromMinutes(15).Ticks.ToString(), "UpperLeftCorner", TimeSpan.FromDays(7).Ticks.ToString(), "en-CA" }, saved);
        }

        /// <summary>
        /// The profile folders, by name.
        /// </summary>
        private static string Profiles()
        {
            return string.Join(",", Directory.GetDirectories(Core.Instance.UserProfilesPath).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void UserProfilesAreAddedRenamedAndDeletedButNotTwiceNorTheCurrentOne()
        {
            string current = run.Do(() => Core.Instance.UserProfiles.CurrentProfile.UserName);

            run.Do(() => Page.Later(Show<SettingsUserControl>("Button12_Click"), "addUserProfileButton_Click"));
            Until(() => Page.AnswerEntries("Second"));
            Until(() => Profiles().Contains("Second"));

            // A name taken already, in any letter case, is refused.
            run.Do(() => Page.Later(Page.Find<SettingsUserControl>(Core.Instance.MainFormInstance, "menuSettingsUserControl"), "addUserProfileButton_Click"));
            Until(() => Page.AnswerEntries("SECOND"));
            Until(() => Answer("already exists", DialogResult.OK));

            run.Do(() =>
            {
                var page = Page.Find<SettingsUserControl>(Core.Instance.MainFormInstance, "menuSettingsUserControl");
                Page.Find<ListBox>(page, "userProfilesListBox").SelectedItem = "Second";
                return Page.Later(page, "editUserProfileButton_Click");
            });
            Until(() => Page.AnswerEntries("Third"));
            Until(() => Profiles().Contains("Third") && !Profiles().Contains("Second"));

            run.Do(() =>
            {
                var page = Page.Find<SettingsUserControl>(Core.Instance.MainFormInstance, "menuSettingsUserControl");
                Page.Find<ListBox>(page, "userProfilesListBox").SelectedIndex = 0;
                return Page.Later(page, "removeUserProfileButton_Click");
            });
            Until(() => Answer("current user profile", DialogResult.OK));

            run.Do(() =>
            {
                var page = Page.Find<SettingsUserControl>(Core.Instance.MainFormInstance, "menuSettingsUserControl");
                Page.Find<ListBox>(page, "userProfilesListBox").SelectedItem = "Third";
                return Page.Later(page, "removeUserProfileButton_Click");
            });
            Until(() => Answer("[Third]", DialogResult.OK));
            Until(() => !Profiles().Contains("Third"));

            // With no profile selected, Edit and Delete do nothing.
            run.Do(() =>
            {
                var page = Page.Find<SettingsUserControl>(Core.Instance.MainFormInstance, "menuSettingsUserControl");
                Page.Find<ListBox>(page, "userProfilesListBox").SelectedIndex = -1;
                Page.Call(page, "editUserProfileButton_Click", null, EventArgs.Empty);
                return Page.Call(page, "removeUserProfileButton_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { current, current }, run.Do(() => new[] { Profiles() }.Concat(Core.Instance.UserProfiles.Items.Select(p => p.UserName)).ToArray()));
        }

        [Fact]
        public void HelpHintsAndStartupTipsShowTheirTexts()
        {
            run.Do(() => Page.Later(Show<AchievementsUserControl>("PieChartButton_Click"), "HelpButton_Click"));
            Until(() => System.Windows.Forms.Application.OpenForms.OfType<HintsForm>().Any(f => f.Visible));
            Assert.True(run.Do(() =>
            {
                var hints = System.Windows.Forms.Application.OpenForms.OfType<HintsForm>().First(f => f.Visible);
                string text = hints.HintsText;
                hints.Close();
                return text == Core.Instance.Localization.LocalizeString("{Hint_Achievements}");
            }));

            string[] shown = run.Do(() =>
            {
                Core.Instance.Entities.ConfigurationSettings.DisplayStartupTips = true;
                using (var tips = new StartupTipsForm())
                {
                    tips.Show();
                    Page.Find<Button>(tips, "previousTipButton").PerformClick();
                    string tip = Page.Find<Label>(tips, "tipTextLabel").Text;
                    Page.Find<CheckBox>(tips, "displayStartupTipsCheckBox").Checked = false;
                    tips.Close();
                    return new[] { tip, Core.Instance.Entities.ConfigurationSettings.DisplayStartupTips.ToString() };
                }
            });

            // Stepping back from the first tip shows the last one; clearing the box turns the tips off.
            Assert.Equal(run.Do(() => Core.Instance.Localization.LocalizeString("{Hint_GameDetection}")), shown[0]);
            Assert.Equal("False", shown[1]);
        }
    }
}
