extern alias Tracker;

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ApplicationForm = Tracker::GameplayTimeTracker.ApplicationForm;
using ApplicationRow = Tracker::GameplayTimeTracker.ApplicationRow;
using ApplicationsListUserControl = Tracker::GameplayTimeTracker.ApplicationsListUserControl;
using Core = Tracker::GameplayTimeTracker.ApplicationCore;
using CustomTimeSpan = Tracker::GameplayTimeTracker.CustomTimeSpan;
using Game = Tracker::GameplayTimeTracker.WinApiApplication;
using Group = Tracker::GameplayTimeTracker.Group;
using GroupForm = Tracker::GameplayTimeTracker.GroupForm;
using LauncherGroupsForm = Tracker::GameplayTimeTracker.LauncherGroupsForm;
using MainEntities = Tracker::GameplayTimeTracker.MainEntities;
using PieChartForm = Tracker::GameplayTimeTracker.PieChartForm;
using VirtualGroup = Tracker::GameplayTimeTracker.VirtualGroup;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// One tracker run for the "My games" page tests; the main window is open on that page.
    /// </summary>
    public sealed class GamesPageRun : IDisposable
    {
        public readonly TrackerRun Run;

        public GamesPageRun()
        {
            Run = TrackerRun.StartWithMainWindow();
            Run.Do(() =>
            {
                Page.Find<Button>(Core.Instance.MainFormInstance, "myGamesButton").PerformClick();
                return true;
            });
        }

        public void Dispose()
        {
            Run.Dispose();
        }
    }

    /// <summary>
    /// The "My games" page (groups, list of games and its menus, the game dialog) and the launcher
    /// window, each job through the handler the page runs for it.
    /// </summary>
    [Collection("Tracker runs")]
    public class GamesPageTests : IClassFixture<GamesPageRun>
    {
        private readonly TrackerRun run;

        public GamesPageTests(GamesPageRun fixture)
        {
            run = fixture.Run;
        }

        private void Until(Func<bool> step) => run.Until(step);

        [Fact]
        public void GroupListShowsUserGroupsAndTheBuiltInCategoriesInOrder()
        {
            string[] items = run.Do(() =>
            {
                Page.AddGroup("Arcade");
                Page.Call(Page.Groups, "ShowGroups");
                return Page.Find<ListView>(Page.Groups, "applicationGroupsListView").Items.Cast<ListViewItem>()
                    .Select(i => i.Group.Header + ":" + i.Tag).ToArray();
            });

            Assert.Contains("Groups:Arcade", items);
            Assert.Equal(Enum.GetNames(typeof(VirtualGroup)).Select(n => "Categories:" + n), items.Where(i => i.StartsWith("Categories:")));
        }

        [Fact]
        public void GroupFormAddsAndEditsAGroupAndTheListRemovesIt()
        {
            Assert.True(run.Do(() =>
            {
                Page.AddGame("Gran Turismo", null, 1);
                var group = new Group();
                string icon = Path.Combine(Path.GetTempPath(), "gtt-group.png");
                using (var bitmap = new Bitmap(64, 64))
                {
                    bitmap.Save(icon);
                }

                using (var form = new GroupForm(group) { Tag = group })
                {
                    Page.Find<TextBox>(form, "groupNameTextBox").Text = "Racing";
                    Page.Find<TextBox>(form, "groupIconFileNameTextBox").Text = icon;
                    Page.Call(form, "Button3_Click", form, EventArgs.Empty);
                }

                using (var form = new GroupForm(group) { Tag = group })
                {
                    Page.Find<TextBox>(form, "groupNameTextBox").Text = "Racing games";
                    Page.Call(form, "Button3_Click", form, EventArgs.Empty);
                }

                return Page.GroupRow("Racing games") != null && Core.Instance.GroupIcons.Images.ContainsKey(group.Id.ToString());
            }));

            run.Do(() =>
            {
                Page.Game("Gran Turismo").MoveToGroup(Core.Instance.Entities.Groups.Items.First(g => g.Name == "Racing games"));
                Page.Call(Page.Groups, "ShowGroups");
                Page.Find<ListView>(Page.Groups, "applicationGroupsListView").Items.Cast<ListViewItem>().First(i => i.Text == "Racing games").Selected = true;
                return Page.Later(Page.Groups, "DeleteGroupToolStripMenuItem_Click");
            });

            // The warning is answered with OK.
            Assert.True(run.WaitFor(() => Page.GroupRow("Racing games") == null, DialogResult.OK));
            Assert.True(run.Do(() => Page.Game("Gran Turismo").ParentGroup == Core.Instance.Entities.Groups.UnknownGroup));
        }

        [Fact]
        public void OpeningAGroupListsItsGames()
        {
            string[] shown = run.Do(() =>
            {
                Group group = Page.AddGroup("Puzzle");
                Page.AddGame("Tetris", null, 1).MoveToGroup(group);
                Page.AddGame("Lemmings", null, 2).MoveToGroup(group);
                Page.Call(Page.List.Parent, "BackToApplicationGroups");
                Page.Call(Page.Groups, "ShowGroups");
                Page.Find<ListView>(Page.Groups, "applicationGroupsListView").Items.Cast<ListViewItem>().First(i => i.Text == "Puzzle").Selected = true;
                Page.Call(Page.Groups, "ApplicationGroupsListView_ItemActivate", null, EventArgs.Empty);
                return Page.Rows().Concat(new[] { Page.Find<Label>(Page.List, "gamesCountLabel").Text }).ToArray();
            });

            Assert.Equal(new[] { "Lemmings", "Tetris", "2" }, shown);
        }

        [Fact]
        public void ApplicationFormSavesPropertiesSettingsAndNotes()
        {
            Assert.True(run.Do(() =>
            {
                Game game = Page.AddGame("Doom", null, 1);
                Group group = Page.AddGroup("Shooters");
                using (var form = new ApplicationForm(game))
                {
                    form.Show();
                    Page.Find<TextBox>(form, "productNameTextBox").Text = "Doom II";
                    Page.Find<ComboBox>(form, "groupComboBox").SelectedItem = group;
                    Page.Find<CheckBox>(form, "overrideOverlayWindowLocationCheckBox").Checked = true;
                    Page.Find<ComboBox>(form, "overlayWindowLocationComboBox").SelectedValue = WindowLocation.UpperLeftCorner;
                    Page.Find<TextBox>(form, "commentTextBox").Text = "Hell on Earth";
                    Page.Call(form, "ApplyButton_Click", form, EventArgs.Empty);
                }

                var row = Page.Row("Doom II");
                return row.GroupId == group.Id && row.InfoComment == "Hell on Earth" && row.OptOverrideOverlayWindowLocation
                    && row.OptOverlayWindowLocation == "UpperLeftCorner" && game.ParentGroup == group;
            }));
        }

        [Fact]
        public void RunStartsTheGame()
        {
            string marker = Page.Script("gtt-run.sh") + ".ran";
            File.Delete(marker);

            run.Do(() =>
            {
                Page.AddGame("Pong", Page.Script("gtt-run.sh"), 1);
                return Page.Menu("Pong", "RunApplicationToolStripMenuItem_Click");
            });

            Assert.True(SpinWait.SpinUntil(() => File.Exists(marker), 10000));
        }

        [Fact]
        public void GameplayTimeAddedByHandCountsInTheTotal()
        {
            run.Do(() =>
            {
                Page.AddGame("Portal", null, 1);
                return Page.Menu("Portal", "AddGameplayTimeManuallyToolStripMenuItem_Click");
            });
            // days, hours, minutes, seconds
            Until(() => Page.AnswerEntries("1", "2", "30", "0"));

            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Row("Portal").StatTotalFullRuntime == TimeSpan.FromHours(27.5).Ticks), 10000));
        }

        [Fact]
        public void ChangedExecutableIsSaved()
        {
            run.Do(() =>
            {
                Page.AddGame("Prince", null, 1);
                return Page.Menu("Prince", "ChangeLocationOfExecutableFileToolStripMenuItem_Click");
            });
            Until(() => Page.AnswerFileDialog(Page.Script("gtt-prince.sh")));

            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Row("Prince").ExecutableFileName == Page.Script("gtt-prince.sh").ToLower()), 10000));
        }

        [Fact]
        public void MergedEntryAddsItsTimeToTheOtherAndIsRemoved()
        {
            run.Do(() =>
            {
                // Half-Life's time was only added by hand; Half-Life Source was run.
                Page.AddGame("Half-Life", null, 10);
                Page.AddGame("Half-Life Source", null, 5).Statistics.FirstRunDateTime = new DateTimeOffset(2020, 5, 1, 20, 0, 0, TimeSpan.Zero);
                return Page.Menu("Half-Life Source", "MergeWithAnotherEntryToolStripMenuItem_Click");
            });
            Until(() => Page.AnswerEntries("@Half-Life"));

            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Row("Half-Life Source") == null), 10000));
            Assert.Equal(TimeSpan.FromHours(15).Ticks, run.Do(() => Page.Row("Half-Life").StatTotalFullRuntime));
            Assert.Equal(new DateTimeOffset(2020, 5, 1, 20, 0, 0, TimeSpan.Zero), run.Do(() => Page.Game("Half-Life").Statistics.FirstRunDateTime));
        }

        [Fact]
        public void ResetDescriptionReadsTheExecutableAgain()
        {
            run.Do(() =>
            {
                Game game = Page.AddGame("Snake", Page.Script("gtt-snake.sh"), 1);
                game.Properties.ProductIconFileName = null;
                game.SaveProperties();
                return Page.Menu("Snake", "ResetGameDescriptionToDefaultsToolStripMenuItem_Click");
            });

            // Nothing describes the script, so the name falls back to the file name.
            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Row("gtt-snake")?.IconFileName == Page.Script("gtt-snake.sh")), 10000));
        }

        [Fact]
        public void DesktopShortcutIsCreated()
        {
            // The desktop folder is there, as on Windows.
            string shortcut = Path.Combine(Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)).FullName, "Pac-Man.lnk");
            File.Delete(shortcut);

            run.Do(() =>
            {
                Page.AddGame("Pac-Man", Page.Script("gtt-pacman.sh"), 1);
                return Page.Menu("Pac-Man", "CreateDesktopShortcut_Click");
            });

            Assert.True(SpinWait.SpinUntil(() => File.Exists(shortcut), 10000));
            Assert.Contains("TargetPath=" + Page.Script("gtt-pacman.sh"), File.ReadAllLines(shortcut));
            File.Delete(shortcut);
        }

        [Fact]
        public void RemovedGameLeavesTheDatabase()
        {
            run.Do(() =>
            {
                Page.AddGame("Frogger", Page.Script("gtt-frogger.sh"), 1);
                return Page.Menu("Frogger", "RemoveAndorBlockGameToolStripMenuItem_Click");
            });

            // The warning is answered with OK, the question whether to block it with No.
            Assert.True(run.WaitFor(() => Page.Row("Frogger") == null, DialogResult.OK));
            Assert.False(run.Do(() => Core.Instance.Entities.BlockedApplications.IsWinApiApplicationSelected(Page.Script("gtt-frogger.sh"))));
        }

        [Fact]
        public void FindListsTheGamesThatMatch()
        {
            run.Do(() =>
            {
                Page.AddGame("Speedball", null, 1).Properties.Comment = "best with a friend";
                Page.AddGame("Xenon", null, 1);
                return Page.Later(Page.List, "FindGamesToolStripMenuItem_Click");
            });
            Until(() => Page.AnswerEntries("FRIEND", "", "", "", ""));

            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Rows().SequenceEqual(new[] { "Speedball" })), 10000));
        }

        [Fact]
        public void ChosenColumnsAreSavedAndShown()
        {
            run.Do(() =>
            {
                Page.Open(VirtualGroup.All);
                return Page.Later(Page.List, "SelectColumnsToolStripMenuItem_Click");
            });
            // Number of sessions, total interactive runtime
            Until(() => Page.AnswerEntries("#7", "#1"));
            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Columns() == "RunCount,TotalInteractiveRuntime"), 10000));

            // Chosen again the other way round: the columns shown are put back in new places.
            run.Do(() => Page.Later(Page.List, "SelectColumnsToolStripMenuItem_Click"));
            Until(() => Page.AnswerEntries("#1", "#7"));
            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Columns() == "TotalInteractiveRuntime,RunCount"), 10000));
            Assert.Equal(ListViewColumnParameter.RunCount, run.Do(() => Core.Instance.Entities.ConfigurationSettings.ApplicationListColumn2));
        }

        [Fact]
        public void GameThatIsNotInstalledIsAddedWithItsTime()
        {
            run.Do(() =>
            {
                Page.Open(VirtualGroup.All);
                return Page.Later(Page.List, "AddNotInstalledGameToolStripMenuItem_Click");
            });
            Until(() => Page.AnswerApplicationForm("Myst"));
            Until(() => Page.AnswerEntries("0", "3", "0", "0"));

            Assert.True(SpinWait.SpinUntil(() => run.Do(() => Page.Row("Myst")?.StatTotalFullRuntime == TimeSpan.FromHours(3).Ticks), 10000));
            Assert.Equal("not found.exe", Path.GetFileName(run.Do(() => Page.Row("Myst").ExecutableFileName)));
        }

        [Fact]
        public void RaptrFileImportsThePcTitles()
        {
            int count = run.Do(() =>
            {
                string file = Path.Combine(Path.GetTempPath(), "gtt-raptr.json");
                File.WriteAllText(file, "[{\"title\":\"Braid (PC)\",\"total_playtime_seconds\":5400,\"last_played_date\":\"2016-05-14\"}," +
                    "{\"title\":\"Halo 3 (Xbox 360)\",\"total_playtime_seconds\":9000,\"last_played_date\":\"2015-01-10\"}]");
                return (int)Page.Call(Page.List, "ImportStatisticsFromRaptr", file);
            });

            Assert.Equal(1, count);
            Assert.Equal(TimeSpan.FromMinutes(90).Ticks, run.Do(() => Page.Row("Braid").StatTotalFullRuntime));
            Assert.Null(run.Do(() => Page.Row("Halo 3")));
        }

        [Fact]
        public void StatisticsAreExportedToCsvFiles()
        {
            string applicationsFile = run.Do(() => Path.Combine(Core.Instance.AppDataPath, "Export", "Applications.csv"));
            File.Delete(applicationsFile);
            run.Do(() =>
            {
                Game game = Page.AddGame("Elite", null, 4);
                game.Statistics.LastRunDateTime = new DateTimeOffset(2020, 5, 14, 19, 30, 0, TimeSpan.FromHours(1));
                game.SaveStatistics();
                return Page.Later(Page.List, "ExportStatisticsToCSVFilesToolStripMenuItem_Click");
            });

            // The message that tells where the files are is answered with OK. The last run is written in local time.
            Assert.True(run.WaitFor(() =>
            {
                string file = Path.Combine(Core.Instance.AppDataPath, "Export", "Applications.csv");
                return File.Exists(file) && File.ReadAllLines(file).Any(l => l.StartsWith("\"Elite\",")
                    && l.Contains(new DateTime(2020, 5, 14, 18, 30, 0, DateTimeKind.Utc).ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss")));
            }, DialogResult.OK));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(applicationsFile), "Statistics.csv")));
        }

        [Fact]
        public void GamesChartShowsTheListedGames()
        {
            run.Do(() =>
            {
                Page.AddGame("Lotus", null, 3);
                Page.Open(VirtualGroup.All);
                return Page.Later(Page.List, "DisplayPieChartGraphToolStripMenuItem_Click");
            });

            Until(() =>
            {
                var chart = System.Windows.Forms.Application.OpenForms.OfType<PieChartForm>().FirstOrDefault(f => f.Visible);
                if (chart == null || !chart.PieChartControl.SectorNames.Contains("Lotus"))
                {
                    return false;
                }
                chart.Close();
                return true;
            });
        }

        [Fact]
        public void LauncherShowsGroupsOfInstalledGamesAndStartsOne()
        {
            string marker = Page.Script("gtt-launch.sh") + ".ran";
            File.Delete(marker);

            Assert.True(run.Do(() =>
            {
                Group group = Page.AddGroup("Classics");
                Page.AddGame("Lode Runner", Page.Script("gtt-launch.sh"), 1).MoveToGroup(group);
                Page.AddGame("Not here", null, 1).MoveToGroup(group);
                using (var form = new LauncherGroupsForm())
                {
                    form.Show();
                    PictureBox groupIcon = Page.Find<Panel>(form, "groupsPanel").Controls.OfType<PictureBox>().First(p => p.Tag == group);
                    Page.Call(form, "ApplicationGroupIcon_Click", groupIcon, EventArgs.Empty);
                    PictureBox[] games = Page.Find<Panel>(form, "applicationsPanel").Controls.OfType<PictureBox>().ToArray();
                    Page.Call(form, "ApplicationIcon_Click", games[0], EventArgs.Empty);
                    return games.Length == 1;
                }
            }));

            Assert.True(SpinWait.SpinUntil(() => File.Exists(marker), 10000));
        }

        [Fact]
        public void GridSortsRowsByTheValueOfAColumn()
        {
            var rows = new Tracker::GameplayTimeTracker.SortableBindingList<ApplicationRow>();
            foreach (int hours in new[] { 2, 30, 5 })
            {
                rows.Add(new ApplicationRow(() => 0) { Name = hours.ToString(), TotalRuntime = new CustomTimeSpan(TimeSpan.FromHours(hours)) });
            }

            ((IBindingList)rows).ApplySort(TypeDescriptor.GetProperties(typeof(ApplicationRow))["TotalRuntime"], ListSortDirection.Descending);

            Assert.Equal(new[] { "30", "5", "2" }, rows.Select(r => r.Name));
        }
    }

    /// <summary>
    /// What the tests do on the program's UI thread (in the run's domain).
    /// </summary>
    internal static class Page
    {
        public static ApplicationsListUserControl List => Find<ApplicationsListUserControl>(Core.Instance.MainFormInstance, "applicationsList");

        public static Control Groups => Find<Control>(Core.Instance.MainFormInstance, "applicationGroupsList");

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static object Call(object target, string method, params object[] arguments)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, arguments);
        }

        /// <summary>
        /// Runs the handler after the current call returns, so that the dialogs it opens can be answered.
        /// </summary>
        public static bool Later(object target, string handler)
        {
            Core.Instance.HiddenFormInstance.BeginInvoke((Action)(() => Call(target, handler, null, EventArgs.Empty)));
            return true;
        }

        /// <summary>
        /// An executable script that leaves a ".ran" file beside itself when it runs.
        /// </summary>
        public static string Script(string name)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(file, "#!/bin/sh\ntouch \"$0.ran\"\n");
            Process.Start("chmod", "+x " + file).WaitForExit();
            return file;
        }

        public static Group AddGroup(string name)
        {
            var group = new Group { Name = name };
            group.Save();
            Core.Instance.Entities.Groups.AddGroup(group);
            return group;
        }

        /// <summary>
        /// A stored game in the unknown group, as the Raptr import adds one.
        /// </summary>
        public static Game AddGame(string name, string executableFileName, int hours)
        {
            var game = new Game { ExecutableFileName = executableFileName ?? "/not found.exe" };
            game.Properties.ProductName = name;
            game.Statistics.Runtime.Total.Full = game.Statistics.Runtime.Total.Interactive = TimeSpan.FromHours(hours);
            game.MoveToGroup(Core.Instance.Entities.Groups.UnknownGroup);
            Core.Instance.Entities.Applications.AddApplication(game);
            game.SaveProperties();
            game.SaveStatistics();
            return game;
        }

        public static Game Game(string name)
        {
            return (Game)Core.Instance.Entities.Applications.Items.First(a => a.Properties.ProductName == name);
        }

        public static EFModels.Models.Applications Row(string productName)
        {
            using (var context = new MainEntities())
            {
                return context.Applications.FirstOrDefault(a => a.ProductName == productName);
            }
        }

        public static EFModels.Models.Groups GroupRow(string name)
        {
            using (var context = new MainEntities())
            {
                return context.Groups.FirstOrDefault(g => g.Name == name);
            }
        }

        public static void Open(VirtualGroup group)
        {
            List.ApplyGroup(new ListViewItem(group.ToString()) { Tag = group, ImageKey = "all" });
        }

        /// <summary>
        /// The two chosen columns of the grid, in the order shown.
        /// </summary>
        public static string Columns()
        {
            return string.Join(",", Find<DataGridView>(List, "applicationsDataGridView").Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Skip(2).Select(c => c.DataPropertyName));
        }

        public static string[] Rows()
        {
            return Find<DataGridView>(List, "applicationsDataGridView").Rows.Cast<DataGridViewRow>()
                .Select(r => ((ApplicationRow)r.DataBoundItem).Name).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// Selects the game in the list of all games and runs the handler of the list's menu item
        /// (after the current call returns).
        /// </summary>
        public static bool Menu(string name, string handler)
        {
            Open(VirtualGroup.All);
            var grid = Find<DataGridView>(List, "applicationsDataGridView");
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().First(r => ((ApplicationRow)r.DataBoundItem).Name == name).Selected = true;
            return Later(List, handler);
        }

        private static Form OpenDialog(Func<Form, bool> match)
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && match(f));
        }

        /// <summary>
        /// Fills the entries of the open data entry form in order and presses its OK button: text as
        /// given, "#n" selects list item n, "@name" the game of that name.
        /// </summary>
        public static bool AnswerEntries(params string[] values)
        {
            Form form = OpenDialog(f => f.GetType() == typeof(Form));
            if (form == null)
            {
                return false;
            }

            Control[] entries = form.Controls.OfType<GroupBox>().Single().Controls.Cast<Control>().Where(c => !(c is Label) && !(c is Button)).ToArray();
            for (int i = 0; i < values.Length; i++)
            {
                var comboBox = entries[i] as ComboBox;
                if (values[i].StartsWith("#"))
                {
                    comboBox.SelectedIndex = int.Parse(values[i].Substring(1));
                }
                else if (values[i].StartsWith("@"))
                {
                    comboBox.SelectedItem = comboBox.Items.Cast<Tracker::GameplayTimeTracker.Application>().First(a => a.Properties.ProductName == values[i].Substring(1));
                }
                else
                {
                    entries[i].Text = values[i];
                }
            }

            form.Controls.OfType<Button>().First(b => b != form.CancelButton).PerformClick();
            return true;
        }

        public static bool AnswerApplicationForm(string productName)
        {
            var form = (ApplicationForm)OpenDialog(f => f is ApplicationForm);
            if (form == null)
            {
                return false;
            }

            Find<TextBox>(form, "productNameTextBox").Text = productName;
            Find<Button>(form, "applyButton").PerformClick();
            return true;
        }

        /// <summary>
        /// Types the file name into the open file dialog and presses its Open button.
        /// </summary>
        public static bool AnswerFileDialog(string fileName)
        {
            Form form = OpenDialog(f => f.GetType().FullName.Contains("CommonDialog"));
            if (form == null)
            {
                return false;
            }

            Control[] controls = form.Controls.Cast<Control>().SelectMany(All).ToArray();
            controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
            controls.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
            return true;
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));
        }
    }
}
