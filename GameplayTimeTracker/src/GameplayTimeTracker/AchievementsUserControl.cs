/*
 * Builds the achievements view and the gameplay-time pie charts from the data held by the
 * `ApplicationCore.Instance` singleton. A refresh walks a fixed list of achievements, computes
 * each raw score from applications, groups or daily statistics, and hands it to a row control that
 * maps the score to a level from 0 to 3 against three thresholds. Rows are reused by position, so
 * the same achievement always lands in the same row. The two chart methods turn runtimes into
 * fractions of a total, cut the list to the ten largest sectors plus one "other" sector, and show
 * the chart as a modal dialog over a disabled parent form.
 */
namespace GameplayTimeTracker
{
    using Support;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the achievements and the gameplay time charts.
    /// </summary>
    internal partial class AchievementsUserControl : UserControl
    {
        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="AchievementsUserControl"/> class.
        /// </summary>
        public AchievementsUserControl()
        {
            this.InitializeComponent();

            // When `Entities` is null the null-conditional yields null, the comparison with true
            // is false, and the help button stays visible.
            if (ApplicationCore.Instance.Entities?.ConfigurationSettings.HideHelpButtons == true)
            {
                this.helpButton.Hide();
            }
        }

        /// <summary>
        /// Keeps the table's layout suspended for the whole refresh, so the rows added or updated
        /// by the worker do not each trigger their own layout pass; the worker itself runs as the
        /// delegate passed to `SuspendControlDrawing`.
        /// </summary>
        public void RefreshAchievements()
        {
            this.achievementsTableLayoutPanel.SuspendLayout();

            // Stops .SuspendLayout() from redrawing, leading to heavy flickering.
            // Section's based off this:
            // https://stackoverflow.com/questions/487661/how-do-i-suspend-painting-for-a-control-and-its-children
            SupportControls.SuspendControlDrawing(this.achievementsTableLayoutPanel, ()
                =>
                {
                    this.RefreshAchievementsWorker();
                });

            this.achievementsTableLayoutPanel.ResumeLayout();
        }

        public void ShowGamesChart(string groupName, IEnumerable<Application> applications)
        {
            using (PieChartForm pieChartForm = new PieChartForm())
            {
                // Each sector value is the application's share of this total as a fraction, e.g.
                // runtimes of 3 h and 1 h give 0.75 and 0.25. The division is done in float, so a
                // zero total produces NaN shares rather than an exception. `applications` is
                // enumerated twice, once here and once in the loop.
                CustomTimeSpan totalRuntime = new CustomTimeSpan(new TimeSpan(applications.Sum(a => a.Statistics.Runtime.Total.Full.Ticks)));

                pieChartForm.GroupName = groupName;
                pieChartForm.TotalRuntimeText = totalRuntime.ToString();

                List<Tuple<string, float>> sectors = new List<Tuple<string, float>>();
                foreach (Application application in applications)
                {
                    long applicationRuntimeTicks = application.Statistics.Runtime.Total.Full.Ticks;
                    sectors.Add(new Tuple<string, float>(application.Properties.ProductName, ((float)(applicationRuntimeTicks * 1.0F) / totalRuntime.Value.Ticks)));
                }

                List<Tuple<string, float>> slices = this.GetSectorsForPieChart(sectors, ApplicationCore.Instance.Localization.LocalizeString("Other games"));
                pieChartForm.PieChartControl.SectorNames = slices.Select(s => s.Item1).ToArray();
                pieChartForm.PieChartControl.SectorValues = slices.Select(s => s.Item2).ToArray();

                try
                {
                    // The `finally` re-enables the parent form even when the dialog throws, and
                    // the `using` disposes the chart form afterwards.
                    Form disabledParent = this.ParentForm.FormDisable();
                    pieChartForm.ShowDialog(disabledParent);
                }
                finally
                {
                    this.ParentForm.FormEnable();
                }
            }
        }

        public void ShowGroupsChart()
        {
            using (PieChartForm pieChartForm = new PieChartForm())
            {
                // The total is taken over all applications, not over the groups, so each group's
                // share is measured against overall runtime.
                CustomTimeSpan totalRuntime = new CustomTimeSpan(new TimeSpan(ApplicationCore.Instance.Entities.Applications.Items.Sum(a => a.Statistics.Runtime.Total.Full.Ticks)));

                pieChartForm.GroupName = null;
                pieChartForm.TotalRuntimeText = totalRuntime.ToString();

                List<Tuple<string, float>> sectors = new List<Tuple<string, float>>();
                foreach (Group group in ApplicationCore.Instance.Entities.Groups.Items)
                {
                    // Groups with no applications get no sector at all, rather than a zero-sized
                    // one.
                    if (group.Applications.Count == 0)
                    {
                        continue;
                    }

                    long groupRuntimeTicks = group.Applications.Sum(a => a.Statistics.Runtime.Total.Full.Ticks);
                    sectors.Add(new Tuple<string, float>(ApplicationCore.Instance.Localization.LocalizeString(group.Name), ((float)(groupRuntimeTicks * 1.0F) / totalRuntime.Value.Ticks)));
                }

                // The unknown group is handled outside the `Groups.Items` loop, and its name is
                // used as is, without passing through localization.
                if (ApplicationCore.Instance.Entities.Groups.UnknownGroup.Applications.Count > 0)
                {
                    long groupRuntimeTicks = ApplicationCore.Instance.Entities.Groups.UnknownGroup.Applications.Sum(a => a.Statistics.Runtime.Total.Full.Ticks);
                    sectors.Add(new Tuple<string, float>(ApplicationCore.Instance.Entities.Groups.UnknownGroup.Name, ((float)(groupRuntimeTicks * 1.0F) / totalRuntime.Value.Ticks)));
                }

                List<Tuple<string, float>> slices = this.GetSectorsForPieChart(sectors, ApplicationCore.Instance.Localization.LocalizeString("Other games"));
                pieChartForm.PieChartControl.SectorNames = slices.Select(s => s.Item1).ToArray();
                pieChartForm.PieChartControl.SectorValues = slices.Select(s => s.Item2).ToArray();

                try
                {
                    Form disabledParent = this.ParentForm.FormDisable();
                    pieChartForm.ShowDialog(disabledParent);
                }
                finally
                {
                    this.ParentForm.FormEnable();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Counts the anniversaries of `fromDate` that fall strictly before `toDate`, comparing
        /// dates only. For example, a span of exactly two years returns 1, because the second
        /// anniversary equals the end date and fails the `&lt;` test. A `toDate` before `fromDate`
        /// returns 0.
        /// </summary>
        private static int GetTimespanInCompleteYears(DateTime fromDate, DateTime toDate)
        {
            int result = 0;

            fromDate = fromDate.Date.AddYears(1);
            while (fromDate.Date < toDate.Date)
            {
                result++;
                fromDate = fromDate.Date.AddYears(1);
            }

            return result;
        }

        /// <summary>
        /// Reuses the row control at `index` when one exists and appends a new one otherwise.
        /// Callers must therefore pass consecutive indexes starting at 0, so that repeated
        /// refreshes update rows in place instead of piling up new ones.
        /// </summary>
        private void AddAchievement(int index, string localizedStringName, long rank, long threshold1, long threshold2, long threshold3)
        {
            SingleAchievementUserControl achievementUserControl;
            if (index < this.achievementsTableLayoutPanel.Controls.Count)
            {
                achievementUserControl = (SingleAchievementUserControl)this.achievementsTableLayoutPanel.Controls[index];
            }
            else
            {
                achievementUserControl = new SingleAchievementUserControl();
                this.achievementsTableLayoutPanel.Controls.Add(achievementUserControl);
            }

            // The doubled braces in the format string produce literal braces, so the lookup key
            // has the form `{Achievement_<name>_RankTemplate}`; the title, status and rank texts
            // use the same pattern.
            string thresholdTemplateText = ApplicationCore.Instance.Localization.LocalizeString(string.Format("{{Achievement_{0}_RankTemplate}}", localizedStringName));

            achievementUserControl.Dock = DockStyle.Fill;

            achievementUserControl.SetTitle(ApplicationCore.Instance.Localization.LocalizeString(string.Format("{{Achievement_{0}_Title}}", localizedStringName)));
            achievementUserControl.SetStatus(string.Format(ApplicationCore.Instance.Localization.LocalizeString(string.Format("{{Achievement_{0}_StatusTemplate}}", localizedStringName)), rank.ToString("n0")));

            achievementUserControl.SetRank1(ApplicationCore.Instance.Localization.LocalizeString(string.Format("{{Achievement_{0}_Rank1}}", localizedStringName)), string.Format(thresholdTemplateText, threshold1.ToString("n0")));
            achievementUserControl.SetRank2(ApplicationCore.Instance.Localization.LocalizeString(string.Format("{{Achievement_{0}_Rank2}}", localizedStringName)), string.Format(thresholdTemplateText, threshold2.ToString("n0")));
            achievementUserControl.SetRank3(ApplicationCore.Instance.Localization.LocalizeString(string.Format("{{Achievement_{0}_Rank3}}", localizedStringName)), string.Format(thresholdTemplateText, threshold3.ToString("n0")));

            // Converts the raw score into a level by testing the thresholds in order, which only
            // works if they ascend. For example, a score of 60 against 25, 50 and 75 passes the
            // first two tests and yields level 2.
            if (rank >= threshold1)
            {
                if (rank >= threshold2)
                {
                    if (rank >= threshold3)
                    {
                        rank = 3;
                    }
                    else
                    {
                        rank = 2;
                    }
                }
                else
                {
                    rank = 1;
                }
            }
            else
            {
                rank = 0;
            }

            achievementUserControl.EnableRank((int)rank);
        }

        /// <summary>
        /// Exits early when no entities are loaded or when loading statistics for other days fails;
        /// only on success does focus move to the table. Nothing here refreshes the rows.
        /// </summary>
        private void AchievementsUserControl_Load(object sender, EventArgs e)
        {
            if (ApplicationCore.Instance.Entities == null)
            {
                return;
            }

            if (!ApplicationCore.Instance.Entities.Statistics.LoadForOtherDays())
            {
                return;
            }

            this.achievementsTableLayoutPanel.Focus();
        }

        private void GamesChartButton_Click(object sender, EventArgs e)
        {
            this.ShowGamesChart(ApplicationCore.Instance.Localization.LocalizeString("{GameGroup_All}"), ApplicationCore.Instance.Entities.Applications.Items);
        }

        private void GroupsChartButton_Click(object sender, EventArgs e)
        {
            this.ShowGroupsChart();
        }

        /// <summary>
        /// The order of the `AddAchievement` calls fixes the row order, since `i` is the row index.
        /// The `Count &gt; 0` guards set the score to 0 for empty collections. They are needed
        /// before `Max`, which throws on an empty sequence.
        /// </summary>
        private void RefreshAchievementsWorker()
        {
            int i = 0;
            long rank;

            // Despite its name, `totalGamesCount` holds the number of finished applications.
            // `knownGamesCount` adds the unfinished ones to it.
            int totalGamesCount = (ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Finished)).Count();
            int knownGamesCount = totalGamesCount + (ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Unfinished)).Count();
            if (knownGamesCount > 0)
            {
                // This is an integer percentage that truncates. For example, 3 finished and 5
                // unfinished give 300 / 8 = 37.
                rank = totalGamesCount * 100 / knownGamesCount;
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "CompletedGames", rank, 25, 50, 75);

            if (ApplicationCore.Instance.Entities.Applications.Items.Count > 0)
            {
                // Whole days of total runtime across all applications, with the fraction dropped,
                // e.g. 10.9 days scores 10.
                rank = Convert.ToInt32(System.Math.Truncate(ApplicationCore.Instance.Entities.Applications.Items.Sum(a => a.Statistics.Runtime.Total.Full.TotalDays)));
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "GameplayDays", rank, 10, 100, 500);

            if (ApplicationCore.Instance.Entities.Applications.Items.Count > 0)
            {
                // `Convert.ToInt32` on a double rounds to the nearest integer and sends ties to
                // even, so a longest session of 5.5 h scores 6, while 6.5 h also scores 6.
                rank = Convert.ToInt32(ApplicationCore.Instance.Entities.Applications.Items.Max(a => a.Statistics.Runtime.Longest.Full.TotalHours));
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "NonstopSession", rank, 6, 12, 24);

            if (ApplicationCore.Instance.Entities.Statistics.Items.Count > 0)
            {
                // Counts the complete years between the earliest and latest dates found in the
                // daily statistics.
                rank = GetTimespanInCompleteYears(ApplicationCore.Instance.Entities.Statistics.Items.Min(s => s.Date), ApplicationCore.Instance.Entities.Statistics.Items.Max(s => s.Date));
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "GameplayYears", rank, 1, 5, 10);

            if (ApplicationCore.Instance.Entities.Applications.Items.Count > 0)
            {
                rank = ApplicationCore.Instance.Entities.Applications.Items.Max(a => a.Statistics.GameController.MaxButtonClicksPerMinuteCount);
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "GamepadButtonsPerMinute", rank, 100, 500, 1000);

            if (ApplicationCore.Instance.Entities.Applications.Items.Count > 0)
            {
                rank = ApplicationCore.Instance.Entities.Applications.Items.Max(a => a.Statistics.Keyboard.MaxKeyPressesPerMinuteCount);
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "KeyboardKeysPerMinute", rank, 100, 500, 1000);

            if (ApplicationCore.Instance.Entities.Applications.Items.Count > 0)
            {
                rank = ApplicationCore.Instance.Entities.Applications.Items.Max(a => a.Statistics.Mouse.MaxButtonClicksPerMinuteCount);
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "MouseButtonsPerMinute", rank, 100, 500, 1000);

            if (ApplicationCore.Instance.Entities.Statistics.Items.Count > 0)
            {
                rank = ApplicationCore.Instance.Entities.Statistics.Items.Sum(s => s.GameControllerButtonPressCount);
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "GamepadButtonsTotal", rank, 100000, 1000000, 10000000);

            if (ApplicationCore.Instance.Entities.Statistics.Items.Count > 0)
            {
                rank = ApplicationCore.Instance.Entities.Statistics.Items.Sum(s => s.KeyboardKeyPressCount);
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "KeyboardKeysTotal", rank, 100000, 1000000, 10000000);

            if (ApplicationCore.Instance.Entities.Statistics.Items.Count > 0)
            {
                rank = ApplicationCore.Instance.Entities.Statistics.Items.Sum(s => s.MouseButtonClickCount);
            }
            else
            {
                rank = 0;
            }

            this.AddAchievement(i++, "MouseButtonsTotal", rank, 100000, 1000000, 10000000);

            if (ApplicationCore.Instance.Entities.Statistics.Items.Count > 0)
            {
                rank = ApplicationCore.Instance.Entities.Statistics.Items.Sum(s => s.MouseMovementDistance);
            }
            else
            {
                rank = 0;
            }

            // The top threshold is beyond the `int` range, which is why the score and the
            // thresholds are `long`.
            this.AddAchievement(i++, "MouseDistanceTotal", rank, 100000000, 1000000000, 10000000000);

            rank = ApplicationCore.Instance.Entities.Applications.Items.Count;

            this.AddAchievement(i++, "GamesPlayed", rank, 10, 100, 500);

            rank = (ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Found)).Count();

            this.AddAchievement(i++, "GamesInstalled", rank, 10, 50, 100);

            // A genre counts as played when its group holds at least one application.
            rank = ApplicationCore.Instance.Entities.Groups.Items.Count(g => g.Applications.Count > 0);

            this.AddAchievement(i++, "GenresPlayed", rank, 5, 10, 15);
        }

        /// <summary>
        /// Sorts the sectors by value in descending order. When there are more than ten, it keeps
        /// the ten largest and appends one sector named `otherName` carrying the sum of the rest,
        /// so the result never has more than eleven sectors. For example, 13 sectors become the top
        /// 10 plus one sector summing the three smallest. With ten or fewer, only the sort is
        /// applied.
        /// </summary>
        private List<Tuple<string, float>> GetSectorsForPieChart(List<Tuple<string, float>> sectors, string otherName)
        {
            List<Tuple<string, float>> list = sectors.OrderByDescending(s => s.Item2).ToList();
            if (list.Count() > 10)
            {
                float totalValue = 0.0F;

                // The tail is summed before the loop below removes it from the list.
                for (int i = 10; i < list.Count(); i++)
                {
                    totalValue += list.ElementAt(i).Item2;
                }

                while (list.Count() > 10)
                {
                    list.RemoveAt(list.Count() - 1);
                }

                list.Add(new Tuple<string, float>(otherName, totalValue));
            }

            return list;
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            // The hint text is looked up by key and shown with the parent form as owner.
            ApplicationCore.Instance.DisplayHelpForm(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{Hint_Achievements}"));
        }
        #endregion Private Methods
    }
}
