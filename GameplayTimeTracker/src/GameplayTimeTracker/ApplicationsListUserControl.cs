/*
 * A WinForms user control that shows the games of one group, or a set of search results, in a
 * sortable grid and offers actions on the selected game and on the whole list. ApplyGroup stores
 * the chosen group item in the group box Tag. ShowApplications reads that item when it gets null,
 * rebuilds the binding list of ApplicationRow objects, fills the runtime and count labels, and
 * gives each progress column factories for the largest value in the list. The grid's column set is
 * a four-slot array whose last two slots UpdateApplicationListColumns fills from two configuration
 * settings. Each action reads the Application of the single selected row, and each modal dialog is
 * bracketed by FormDisable and FormEnable on the parent form. Most actions that change data end
 * with ShowApplications(null) to rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EFModels.Models;
using GameplayTimeTracker.Properties;
using Newtonsoft.Json;
using Serializers;
using Support;

namespace GameplayTimeTracker
{
    /// <summary>
    ///     Represents a user control that displays list of applications.
    /// </summary>
    internal partial class ApplicationsListUserControl : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Binding list that backs the grid. The same instance stays the DataSource;
        /// ShowApplications clears and refills it on every refresh rather than creating a new list.
        /// </summary>
        private readonly SortableBindingList<ApplicationRow> applicationRows;
        /// <summary>
        /// Four slots in display order: icon, name, then two slots that
        /// UpdateApplicationListColumns fills from the configuration settings before the whole
        /// array is added to the grid with AddRange.
        /// </summary>
        private readonly DataGridViewColumn[] columns;
        /// <summary>
        /// Each statistic column is built once in the constructor and reused. GetGridViewColumn
        /// maps a settings value to one of these instances, and ShowApplications sets the
        /// maximum-value factories on their Tag objects.
        /// </summary>
        private readonly DataGridViewTextBoxColumn totalRuntimeColumn;
        private readonly DataGridViewTextBoxColumn totalInteractiveRuntimeColumn;
        private readonly DataGridViewTextBoxColumn totalIdleRuntimeColumn;
        private readonly DataGridViewTextBoxColumn lastRuntimeColumn;
        private readonly DataGridViewTextBoxColumn lastInteractiveRuntimeColumn;
        private readonly DataGridViewTextBoxColumn runCountColumn;
        private readonly DataGridViewTextBoxColumn firstRunDateColumn;
        private readonly DataGridViewTextBoxColumn lastRunDateColumn;
        private readonly DataGridViewTextBoxColumn folderSizeColumn;
        /// <summary>
        /// Used only by UpdateApplicationListColumns, for the fourth slot when the second column
        /// setting equals the first.
        /// </summary>
        private readonly DataGridViewTextBoxColumn dummyColumn;
        /// <summary>
        /// Fallback icon for rows whose application has no scaled 32x32 icon. It is created in the
        /// constructor, owned by this control and disposed in Dispose.
        /// </summary>
        private Bitmap defaultApplicationIcon;
        /// <summary>
        /// The sequence last passed through ShowApplications, kept so the chart action draws
        /// exactly the games now listed, whether a group or search results. Null until the first
        /// refresh.
        /// </summary>
        private IEnumerable<Application> displayedApplications;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ApplicationsListUserControl" /> class.
        /// </summary>
        public ApplicationsListUserControl()
        {
            applicationRows = new SortableBindingList<ApplicationRow>();
            InitializeComponent();
            // Filter strings use the FileDialog "description|pattern" format. With a null
            // localization the description part is empty and only the pattern remains, giving "
            // (*.exe)|*.exe".
            openExecutableFileDialog.Filter =
                $"{ApplicationCore.Instance.Localization?.LocalizeString("{FileFormat_Executables}")} (*.exe)|*.exe";
            openJsonFileDialog.Filter =
                $"{ApplicationCore.Instance.Localization?.LocalizeString("{FileFormat_JSON}")} (*.json)|*.json";
            // Null-conditional with a false default, so the help button stays visible when the
            // entities are not available.
            if (ApplicationCore.Instance.Entities?.ConfigurationSettings.HideHelpButtons ?? false)
            {
                helpButton2.Hide();
            }
            // Icon column bound to ApplicationRow.Icon, with a fixed DPI-scaled width, no resizing
            // and a blank header.
            var applicationIconColumn = new DataGridViewImageColumn
            {
                DataPropertyName = nameof(ApplicationRow.Icon),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                FillWeight = Drawing.ScaleToDesktopDpi(40, ApplicationCore.Instance.DesktopDpi),
                HeaderText = string.Empty,
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(40, ApplicationCore.Instance.DesktopDpi),
            };
            // The name column is the only one in Fill mode, so it takes the width that the
            // fixed-width columns leave over, but never less than its scaled minimum.
            var applicationNameColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.Name),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Product name"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
            };
            // All nine statistic columns are created up front; which two of them appear is decided
            // later by the configuration settings.
            totalRuntimeColumn = CreateTotalRuntimeColumn();
            totalInteractiveRuntimeColumn = CreateTotalInteractiveRuntimeColumn();
            totalIdleRuntimeColumn = CreateTotalIdleRuntimeColumn();
            lastRuntimeColumn = CreateLastRuntimeColumn();
            lastInteractiveRuntimeColumn = CreateLastInteractiveRuntimeColumn();
            runCountColumn = CreateRunCountColumn();
            firstRunDateColumn = CreateFirstRunDateColumn();
            lastRunDateColumn = CreateLastRunDateColumn();
            folderSizeColumn = CreateFolderSizeColumn();
            dummyColumn = CreateDummyColumn();
            // The two null entries are the configurable slots at indexes 2 and 3. They stay null
            // if UpdateApplicationListColumns returns early because the core is not initialized.
            columns = new DataGridViewColumn[]
            {
                applicationIconColumn, applicationNameColumn, null, null
            };
            // The row height from the designer is rescaled for the desktop DPI, in line with the
            // DPI-scaled column widths and icons.
            applicationsDataGridView.RowTemplate.Height = Drawing.ScaleToDesktopDpi(applicationsDataGridView.RowTemplate.Height,
                ApplicationCore.Instance.DesktopDpi);
            applicationsDataGridView.DoubleBuffered(true);
            // Builds the grid columns now, so a group can be shown as soon as ApplyGroup is
            // called.
            UpdateApplicationListColumns();
            // The fallback icon is scaled once to the same DPI-scaled 32-pixel square that
            // ShowApplications uses for the group icon.
            defaultApplicationIcon = Drawing.GetScaledImage(Resources.cd,
                Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi),
                Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi));
            displayedApplications = null;
        }

        #endregion

        #region Events

        /// <summary>
        ///     Occurs when the user has clicked the button that navigates back to groups.
        /// </summary>
        public event EventHandler NavigatedToGroups;

        #endregion

        #region Public Methods

        /// <summary>
        ///     Applies the specified group.
        /// </summary>
        /// <param name="listViewItem">The group represented by a list item.</param>
        public void ApplyGroup(ListViewItem listViewItem)
        {
            // The group box Tag is the shared state that ShowApplications reads when called with
            // null, so it has to be set before that call. Until ApplyGroup has run,
            // ShowApplications does nothing.
            applicationsListGroupBox.Tag = listViewItem;
            ShowApplications(null);
            // The caption is set after the refresh. It replaces any search-results caption that
            // FilterApplicationsList left behind.
            applicationsListGroupBox.Text = listViewItem.Text.Trim();
            // Focus and selection move to the grid so the shortcuts in
            // ApplicationsDataGridView_KeyDown work without a click.
            applicationsDataGridView.Focus();
            applicationsDataGridView.Select();
        }

        /// <summary>
        ///     Shows the properties of the selected application.
        /// </summary>
        public void ShowApplicationPropertiesForStatistics()
        {
            // Both guards return quietly: an empty list or no selected row means there is no
            // application to open. The other row actions below use the same pair of checks.
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so at most one row is selected. DataBoundItem is the
            // ApplicationRow built in ShowApplications, and it carries the Application itself.
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            var application = row.Application;
            ShowApplicationProperties(application);
        }

        /// <summary>
        ///     Shows the properties of the specified application.
        /// </summary>
        /// <param name="myApp">The application.</param>
        public void ShowApplicationProperties(Application myApp)
        {
            // The using block disposes the dialog whether it is accepted or cancelled.
            using (var applicationForm = new ApplicationForm(myApp))
            {
                try
                {
                    // FormDisable returns the form used as the dialog owner. The matching
                    // FormEnable sits in the finally block, so the parent form is re-enabled even
                    // if the dialog throws.
                    var ownerForm = this.ParentForm.FormDisable();
                    // -1 stands for no selection; SelectApplicationGridRow ignores it.
                    var rowIndex = -1;
                    if (applicationsDataGridView.SelectedRows.Count > 0)
                    {
                        // The position is remembered, not the application. After the refresh the
                        // list is sorted again, so the row at this index may show another game if
                        // the edit changed its value in the sort column.
                        rowIndex = applicationsDataGridView.SelectedRows[0].Index;
                    }
                    if (applicationForm.ShowDialog(ownerForm) == DialogResult.OK)
                    {
                        // Only an OK result rebuilds the list and updates the main form's most
                        // recent game display. Cancel leaves the grid as it was.
                        ShowApplications(null);
                        SelectApplicationGridRow(rowIndex);
                        ApplicationCore.Instance.MainFormInstance.ShowLastApplication(ApplicationCore.Instance.Entities.Applications
                            .GetRecentApplication());
                    }
                }
                finally
                {
                    this.ParentForm.FormEnable();
                }
            }
        }

        /// <summary>
        ///     Shows applications in the specified list or in list of applications within selected group.
        /// </summary>
        /// <param name="applicationsList">The list of applications.</param>
        public void ShowApplications(IEnumerable<Application> applicationsList)
        {
            // With no group applied there is nothing to show. Search results also depend on this
            // Tag, because the check runs before the passed list is looked at.
            if (applicationsListGroupBox.Tag == null)
            {
                return;
            }
            // Grid rows are cleared before the binding list is rebuilt.
            applicationsDataGridView.Rows.Clear();
            // The picture box owns its scaled image. The previous image is disposed before a new
            // one is assigned, and Dispose does the same at teardown.
            if (iconPictureBox.Image != null)
            {
                iconPictureBox.Image.Dispose();
                iconPictureBox.Image = null;
            }
            // Null means the applied group is shown. Any other sequence, such as search results,
            // is shown as given, under the "filtered" icon.
            if (applicationsList == null)
            {
                var listViewItem = applicationsListGroupBox.Tag as ListViewItem;
                // The list item Tag holds either a Group, whose own Applications collection is
                // used, or a VirtualGroup, which the applications collection resolves into a list.
                // Any other Tag type makes the cast below throw.
                var group = listViewItem.Tag as Group;
                if (group != null)
                {
                    applicationsList = group.Applications;
                }
                else
                {
                    var virtualGroup = (VirtualGroup)listViewItem.Tag;
                    applicationsList = ApplicationCore.Instance.Entities.Applications.GetApplications(virtualGroup);
                }
                // The group's icon is looked up by the list item's ImageKey and scaled to the
                // DPI-scaled 32-pixel square.
                iconPictureBox.Image = Drawing.GetScaledImage(ApplicationCore.Instance.GroupIcons.Images[listViewItem.ImageKey],
                    Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi),
                    Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi));
            }
            else
            {
                iconPictureBox.Image = Drawing.GetScaledImage(ApplicationCore.Instance.GroupIcons.Images["filtered"],
                    Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi),
                    Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi));
            }
            // Remembered for the chart action.
            displayedApplications = applicationsList;
            applicationRows.Clear();
            // Running sum of full runtime over all listed games for the total label: three games
            // with 2h, 1h30m and 45m give 4h15m.
            var totalRuntime = new TimeSpan();
            foreach (var entry in applicationsList)
            {
                // A game without its own scaled icon gets the one shared default bitmap.
                var icon = entry.ScaledProductIcon32x32 ?? defaultApplicationIcon;
                // Folder size is passed as a delegate, not a value, so the row reads
                // InstallationFolderSize when it asks for it rather than here. Idle time is full
                // minus interactive: 2h full with 1h30m interactive gives 30m idle.
                var row = new ApplicationRow(() => entry.InstallationFolderSize)
                {
                    Application = entry,
                    Icon = icon,
                    Name = entry.Properties.ProductName,
                    TotalRuntime = new CustomTimeSpan(entry.Statistics.Runtime.Total.Full),
                    TotalInteractiveRuntime = new CustomTimeSpan(entry.Statistics.Runtime.Total.Interactive),
                    TotalIdleRuntime = new CustomTimeSpan(entry.Statistics.Runtime.Total.Full - entry.Statistics.Runtime.Total.Interactive),
                    LastRuntime = new CustomTimeSpan(entry.Statistics.Runtime.Last.Full),
                    LastInteractiveRuntime = new CustomTimeSpan(entry.Statistics.Runtime.Last.Interactive),
                    RunCount = entry.Statistics.RunCount,
                    FirstRunDate = entry.Statistics.FirstRunDateTime,
                    LastRunDate = entry.Statistics.LastRunDateTime,
                };
                applicationRows.Add(row);
                totalRuntime += entry.Statistics.Runtime.Total.Full;
            }
            // Auto-generation is off so the grid keeps the four columns from
            // UpdateApplicationListColumns instead of adding one per ApplicationRow property.
            applicationsDataGridView.AutoGenerateColumns = false;
            // Assigning the same binding list again keeps the grid bound to it after the clear and
            // refill above.
            applicationsDataGridView.DataSource = applicationRows;
            // Selects the first row if there is one. On an empty list the index check in
            // SelectApplicationGridRow skips it.
            SelectApplicationGridRow(0);
            // Each progress column's Tag gets a factory for the largest value in the listed games.
            // The Tag object is what CellPainting passes to the progress painter. The factories
            // capture applicationsList, so each call enumerates it again, and a lazy query such as
            // the one from FilterApplicationsList runs again each time.
            var totalRuntimeGridColumnProperties = (GridColumnProperties)totalRuntimeColumn.Tag;
            // DefaultIfEmpty makes an empty list give a maximum of TimeSpan.Zero instead of
            // letting Max throw.
            totalRuntimeGridColumnProperties.MaxTimeSpanValueFactory = () => applicationsList.Select(a => a.Statistics.Runtime.Total.Full)
                .DefaultIfEmpty().Max();
            var totalInteractiveRuntimeGridColumnProperties = (GridColumnProperties)totalInteractiveRuntimeColumn.Tag;
            totalInteractiveRuntimeGridColumnProperties.MaxTimeSpanValueFactory = () => applicationsList.Select(a =>
                    a.Statistics.Runtime.Total.Interactive)
                .DefaultIfEmpty().Max();
            var totalIdleRuntimeGridColumnProperties = (GridColumnProperties)totalIdleRuntimeColumn.Tag;
            // The idle maximum uses the same full-minus-interactive difference as the
            // TotalIdleRuntime cell.
            totalIdleRuntimeGridColumnProperties.MaxTimeSpanValueFactory = () => applicationsList
                .Select(a => a.Statistics.Runtime.Total.Full - a.Statistics.Runtime.Total.Interactive).DefaultIfEmpty().Max();
            var lastRuntimeGridColumnProperties = (GridColumnProperties)lastRuntimeColumn.Tag;
            lastRuntimeGridColumnProperties.MaxTimeSpanValueFactory = () => applicationsList.Select(a => a.Statistics.Runtime.Last.Full)
                .DefaultIfEmpty().Max();
            var lastInteractiveRuntimeGridColumnProperties = (GridColumnProperties)lastInteractiveRuntimeColumn.Tag;
            lastInteractiveRuntimeGridColumnProperties.MaxTimeSpanValueFactory = () => applicationsList.Select(a =>
                    a.Statistics.Runtime.Last.Interactive)
                .DefaultIfEmpty().Max();
            var runCountGridColumnProperties = (GridColumnProperties)runCountColumn.Tag;
            // Integral columns use MaxIntegralValueFactory. An empty list gives 0 through
            // DefaultIfEmpty.
            runCountGridColumnProperties.MaxIntegralValueFactory = () => applicationsList.Select(a => a.Statistics.RunCount).DefaultIfEmpty()
                .Max();
            // The folder size maximum reads InstallationFolderSize of every listed game each time
            // the factory runs.
            var folderSizeGridColumnProperties = (GridColumnProperties)folderSizeColumn.Tag;
            folderSizeGridColumnProperties.MaxIntegralValueFactory = () => applicationsList.Select(a => a.InstallationFolderSize)
                .DefaultIfEmpty().Max();
            // CustomTimeSpan formats the summed runtime for the header label. The two date columns
            // get no factory, since they are not painted with progress.
            totalRuntimeLabel.Text = new CustomTimeSpan(totalRuntime).ToString();
            // Count enumerates applicationsList once more.
            gamesCountLabel.Text = applicationsList.Count().ToString();
            // Sorted descending by column index 2, the first configurable column, so the game with
            // the largest value of that statistic is listed first.
            applicationsDataGridView.Sort(applicationsDataGridView.Columns[2], ListSortDirection.Descending);
        }

        /// <summary>
        ///     Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl" /> and its child controls
        ///     and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     true to release both managed and unmanaged resources; false to release only unmanaged
        ///     resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Besides the designer components, the control disposes the two bitmaps it owns: the
            // picture box image from ShowApplications and the default icon. Each is set to null
            // after disposal. This only happens when disposing and when components is not null.
            if (disposing && (components != null))
            {
                if (iconPictureBox.Image != null)
                {
                    iconPictureBox.Image.Dispose();
                    iconPictureBox.Image = null;
                }
                if (defaultApplicationIcon != null)
                {
                    defaultApplicationIcon.Dispose();
                    defaultApplicationIcon = null;
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Creates the total runtime column of application list.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateTotalRuntimeColumn()
        {
            // Right-aligned, fixed at a DPI-scaled 200 pixels and not resizable, like the other
            // runtime columns. The Tag carries the DisplayProgress flag and this column's
            // parameter, and ShowApplications later adds the maximum factory to that same object.
            var totalRuntimeColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.TotalRuntime),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Total runtime"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Flags = ListViewColumnFlag.DisplayProgress,
                    Parameter = ListViewColumnParameter.TotalRuntime,
                },
            };
            return totalRuntimeColumn;
        }

        /// <summary>
        ///     Creates the total interactive runtime column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateTotalInteractiveRuntimeColumn()
        {
            // Same layout as the total runtime column, bound to the interactive total.
            var totalInteractiveRuntimeColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.TotalInteractiveRuntime),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Total interactive runtime"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Flags = ListViewColumnFlag.DisplayProgress,
                    Parameter = ListViewColumnParameter.TotalInteractiveRuntime,
                },
            };
            return totalInteractiveRuntimeColumn;
        }

        /// <summary>
        ///     Creates the total idle runtime column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateTotalIdleRuntimeColumn()
        {
            // Bound to TotalIdleRuntime, the full-minus-interactive value computed in
            // ShowApplications.
            var totalIdleRuntimeColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.TotalIdleRuntime),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Total idle runtime"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Flags = ListViewColumnFlag.DisplayProgress,
                    Parameter = ListViewColumnParameter.TotalIdleRuntime,
                },
            };
            return totalIdleRuntimeColumn;
        }

        /// <summary>
        ///     Creates the last runtime column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateLastRuntimeColumn()
        {
            // Bound to the full length of the most recent session.
            var lastRuntimeColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.LastRuntime),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Last runtime"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Flags = ListViewColumnFlag.DisplayProgress,
                    Parameter = ListViewColumnParameter.LastRuntime,
                },
            };
            return lastRuntimeColumn;
        }

        /// <summary>
        ///     Creates the last interactive runtime column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateLastInteractiveRuntimeColumn()
        {
            // Bound to the interactive part of the most recent session.
            var lastInteractiveRuntimeColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.LastInteractiveRuntime),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Last interactive runtime"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(200, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Flags = ListViewColumnFlag.DisplayProgress,
                    Parameter = ListViewColumnParameter.LastInteractiveRuntime,
                },
            };
            return lastInteractiveRuntimeColumn;
        }

        /// <summary>
        ///     Creates the run count column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateRunCountColumn()
        {
            // Narrower column at a DPI-scaled 100 pixels. ShowApplications sets its integral
            // maximum factory.
            var runCountColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.RunCount),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Number of sessions"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(100, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(100, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Flags = ListViewColumnFlag.DisplayProgress,
                    Parameter = ListViewColumnParameter.RunCount,
                },
            };
            return runCountColumn;
        }

        /// <summary>
        ///     Creates the first run date column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateFirstRunDateColumn()
        {
            // Formatted with the current culture's short date pattern. Its Tag has no
            // DisplayProgress flag, so CellPainting does not pass its cells to the progress
            // painter, and ShowApplications sets no maximum for it.
            var firstRunDateColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.FirstRunDate),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Date of the first session"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(120, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(120, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Parameter = ListViewColumnParameter.FirstRunDate,
                },
            };
            return firstRunDateColumn;
        }

        /// <summary>
        ///     Creates the last run date column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateLastRunDateColumn()
        {
            // Same as the first-date column but bound to LastRunDate.
            var lastRunDateColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.LastRunDate),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Date of the last session"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(120, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(120, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Parameter = ListViewColumnParameter.LastRunDate,
                },
            };
            return lastRunDateColumn;
        }

        /// <summary>
        ///     Creates the installation folder size column.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateFolderSizeColumn()
        {
            // The Tag adds the "Mb" unit string for the size values. ApplicationCatalogueSize is
            // the value that GetGridViewColumn and the column picker use for this column.
            var folderSizeColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = nameof(ApplicationRow.FolderSize),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DefaultCellStyle =
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                FillWeight = 1,
                HeaderText = ApplicationCore.Instance.Localization?.LocalizeString("Disk space used"),
                MinimumWidth = Drawing.ScaleToDesktopDpi(100, ApplicationCore.Instance.DesktopDpi),
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
                Width = Drawing.ScaleToDesktopDpi(100, ApplicationCore.Instance.DesktopDpi),
                Tag = new GridColumnProperties
                {
                    Flags = ListViewColumnFlag.DisplayProgress,
                    Parameter = ListViewColumnParameter.ApplicationCatalogueSize,
                    UnitOfMeasurement = "Mb",
                },
            };
            return folderSizeColumn;
        }

        /// <summary>
        ///     Creates the dummy.
        /// </summary>
        /// <returns>The text box column</returns>
        private DataGridViewTextBoxColumn CreateDummyColumn()
        {
            // This column is hidden and is bound to no property. It only fills a slot in the grid.
            // (A width below MinimumWidth is refused, so it keeps the default width.)
            var dummyColumn = new DataGridViewTextBoxColumn
            {
                DataPropertyName = string.Empty,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                Visible = false,
                ReadOnly = true,
                Resizable = DataGridViewTriState.False,
            };
            return dummyColumn;
        }

        /// <summary>
        ///     Removes currently selected application depending on the user's confirmation.
        /// </summary>
        private void RemoveSelectedApplication()
        {
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            var application = row.Application;
            // A running game is refused with an error before any question is asked.
            if (application.IsRunning)
            {
                this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{WarningMessage_UnableToRemoveGame}"));
                return;
            }
            // First question: remove at all. The product name is put into the localized message in
            // quotes, between blank lines. Declining ends here with nothing changed.
            if (!this.ParentForm.ShowWarningMessage(string.Format(ApplicationCore.Instance.Localization.LocalizeString("{WarningMessage_RemoveGame}"),
                    "\r\n\n\"" + application.Properties.ProductName + "\"\r\n\n")))
            {
                return;
            }
            // Second, separate question: also block the game. Declining still removes it below,
            // only without adding it to the blocked list.
            if (this.ParentForm.ShowConfirmationMessage(ApplicationCore.Instance.Localization.LocalizeString("{ConfirmationMessage_BlockApplication}")))
            {
                // UWP games are blocked by package family name and desktop games by executable
                // path. Any other Application subtype is not added to the blocked list.
                var uwpApplication = application as UwpApplication;
                if (uwpApplication != null)
                {
                    ApplicationCore.Instance.Entities.BlockedApplications.AddUwpApplication(uwpApplication.PackageFamilyName);
                }
                else
                {
                    var winApiApplication = application as WinApiApplication;
                    if (winApiApplication != null)
                    {
                        ApplicationCore.Instance.Entities.BlockedApplications.AddWinApiApplication(winApiApplication.ExecutableFileName);
                    }
                }
                // Refreshes the main form's blocked list after the change.
                ApplicationCore.Instance.MainFormInstance.ShowBlockedApplications();
            }
            // A desktop game's executable is also taken off the forced list, whether or not
            // blocking was chosen, and the main form's forced list is refreshed.
            if (application is WinApiApplication)
            {
                ApplicationCore.Instance.Entities.ForcedApplications.RemoveWinApiApplication((application as WinApiApplication)
                    .ExecutableFileName);
                ApplicationCore.Instance.MainFormInstance.ShowForcedApplications();
            }
            // Removal from the collection and the groups comes after the blocked-list and
            // forced-list updates, which read the application's identifiers. The grid and the most
            // recent game display are rebuilt afterwards.
            ApplicationCore.Instance.Entities.Applications.RemoveApplication(application);
            ApplicationCore.Instance.Entities.Groups.RemoveApplication(application);
            ShowApplications(null);
            ApplicationCore.Instance.MainFormInstance.ShowLastApplication(ApplicationCore.Instance.Entities.Applications
                .GetRecentApplication());
        }

        /// <summary>
        ///     Updates the columns of the application list grid view.
        /// </summary>
        private void UpdateApplicationListColumns()
        {
            // Without an initialized core there are no configuration settings to read, so the grid
            // gets no columns and both configurable slots stay null.
            if (!ApplicationCore.Instance.Initialized)
            {
                return;
            }
            // All columns are removed and the whole four-slot array is added again, so a changed
            // setting swaps one column instance for another in place.
            applicationsDataGridView.Columns.Clear();
            const int applicationNameColumnIndex = 1;
            // Slot index 2, right after the name column.
            var i = applicationNameColumnIndex + 1;
            // With settings TotalRuntime and RunCount the grid shows icon, name, total runtime and
            // number of sessions.
            columns[i] = GetGridViewColumn(ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn1);
            // Each column object is reused and is re-added after Columns.Clear, so its display
            // index is reset to -1 before AddRange places it again by its slot in the columns
            // array. (Mono keeps a cleared column tied to the grid, refuses -1 for it and places
            // it by its slot anyway.)
            if (columns[i].DataGridView == null)
            {
                columns[i].DisplayIndex = -1;
            }
            i++;
            // One column object cannot sit in the grid twice. When both settings name the same
            // parameter, the hidden dummy column fills slot 3 instead.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn2 !=
                ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn1)
            {
                columns[i] = GetGridViewColumn(ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn2);
                if (columns[i].DataGridView == null)
                {
                    columns[i].DisplayIndex = -1;
                }
            }
            else
            {
                columns[i] = dummyColumn;
                if (columns[i].DataGridView == null)
                {
                    columns[i].DisplayIndex = -1;
                }
            }
            // AddRange adds the columns in array order, so display order follows the slots.
            applicationsDataGridView.Columns.AddRange(columns);
            // The grid is sorted descending on the first configurable column, as ShowApplications
            // also does after each refresh.
            applicationsDataGridView.Sort(applicationsDataGridView.Columns[applicationNameColumnIndex + 1],
                ListSortDirection.Descending);
        }

        /// <summary>
        ///     Gets the grid view column associated with the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The column.</returns>
        private DataGridViewColumn GetGridViewColumn(ListViewColumnParameter parameter)
        {
            // Maps each of the nine settings values to its single shared column instance, so every
            // call returns the same object for the same value. Any other value gives null.
            switch (parameter)
            {
                case ListViewColumnParameter.TotalRuntime:
                {
                    return totalRuntimeColumn;
                }
                case ListViewColumnParameter.TotalInteractiveRuntime:
                {
                    return totalInteractiveRuntimeColumn;
                }
                case ListViewColumnParameter.TotalIdleRuntime:
                {
                    return totalIdleRuntimeColumn;
                }
                case ListViewColumnParameter.LastRuntime:
                {
                    return lastRuntimeColumn;
                }
                case ListViewColumnParameter.LastInteractiveRuntime:
                {
                    return lastInteractiveRuntimeColumn;
                }
                case ListViewColumnParameter.FirstRunDate:
                {
                    return firstRunDateColumn;
                }
                case ListViewColumnParameter.LastRunDate:
                {
                    return lastRunDateColumn;
                }
                case ListViewColumnParameter.RunCount:
                {
                    return runCountColumn;
                }
                case ListViewColumnParameter.ApplicationCatalogueSize:
                {
                    return folderSizeColumn;
                }
            }
            return null;
        }

        /// <summary>
        ///     Handles the Click event of the BackToGroupsButton button.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
        private void BackToGroupsButton_Click(object sender, EventArgs e)
        {
            BackToApplicationGroups();
        }

        /// <summary>
        ///     Navigates back to groups.
        /// </summary>
        private void BackToApplicationGroups()
        {
            // Raises NavigatedToGroups if there is a subscriber. The control does not switch views
            // itself; that is left to the subscriber.
            NavigatedToGroups?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Handles the Click event of the EditApplicationButton control.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
        private void EditApplicationButton_Click(object sender, EventArgs e)
        {
            // Same path as a double-click or Enter: opens the dialog for the selected row.
            ShowApplicationPropertiesForStatistics();
        }

        /// <summary>
        ///     Handles the CellDoubleClick event of the ApplicationsDataGridView control.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">A <see cref="DataGridViewCellEventArgs" /> that contains the event data.</param>
        private void ApplicationsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the column header, so a double-click on a header does not open the
            // dialog.
            if (e.RowIndex == -1)
            {
                return;
            }
            ShowApplicationPropertiesForStatistics();
        }

        /// <summary>
        ///     Handles the CellPainting event of the ApplicationsDataGridView control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">
        ///     The <see cref="System.Windows.Forms.DataGridViewCellPaintingEventArgs" />
        ///     instance containing the event data.
        /// </param>
        private void ApplicationsDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells are skipped.
            if (e.RowIndex == -1)
            {
                return;
            }
            // Only columns that have a GridColumnProperties Tag with the DisplayProgress flag go
            // to the progress painter: the five runtime columns, run count and folder size. Icon,
            // name and the dummy column have no Tag, and the two date columns lack the flag.
            if (applicationsDataGridView.Columns[e.ColumnIndex].Tag != null)
            {
                var gridColumnProperties = (GridColumnProperties)applicationsDataGridView.Columns[e.ColumnIndex].Tag;
                if (gridColumnProperties.Flags.HasFlag(ListViewColumnFlag.DisplayProgress))
                {
                    Helper.PaintDataGridViewCellWithProgress(applicationsDataGridView, gridColumnProperties, e);
                }
            }
        }

        /// <summary>
        ///     Handles the KeyDown event of the ApplicationsDataGridView control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs" /> instance containing the event data.</param>
        private void ApplicationsDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Each handled key sets e.Handled so the grid does not also act on it, for example by
            // moving to the next row on Enter.
            switch (e.KeyCode)
            {
                // Escape and Backspace both go back to the group list.
                case Keys.Escape:
                case Keys.Back:
                {
                    e.Handled = true;
                    BackToApplicationGroups();
                    break;
                }
                case Keys.Return:
                {
                    e.Handled = true;
                    ShowApplicationPropertiesForStatistics();
                    break;
                }
                // Delete starts the same confirmed removal as the context menu item.
                case Keys.Delete:
                {
                    e.Handled = true;
                    RemoveSelectedApplication();
                    break;
                }
            }
        }

        /// <summary>
        ///     Handles the Load event of the ApplicationsUserControl control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ApplicationsUserControl_Load(object sender, EventArgs e)
        {
            // Icons are loaded only once the core is initialized, the same guard as in
            // UpdateApplicationListColumns.
            if (!ApplicationCore.Instance.Initialized)
            {
                return;
            }
            ApplicationCore.Instance.Entities.Applications.LoadIcons();
        }

        /// <summary>
        ///     Handles the Click event of the RemoveAndorBlockGameToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void RemoveAndorBlockGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveSelectedApplication();
        }

        /// <summary>
        ///     Handles the Click event of the ChangeLocationOfExecutableFileToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ChangeLocationOfExecutableFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            var application = row.Application;
            // Changing the executable is refused for UWP games.
            if (application is UwpApplication)
            {
                this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_OperationNotSupported}"));
                return;
            }
            var winApiApplication = application as WinApiApplication;
            if (winApiApplication != null)
            {
                try
                {
                    var ownerForm = this.ParentForm.FormDisable();
                    // The dialog opens in the current executable's folder with that file
                    // preselected.
                    openExecutableFileDialog.InitialDirectory = Path.GetDirectoryName(winApiApplication.ExecutableFileName);
                    openExecutableFileDialog.FileName = winApiApplication.ExecutableFileName;
                    if (openExecutableFileDialog.ShowDialog(ownerForm) == DialogResult.OK)
                    {
                        // The chosen path is stored in lower case and saved. Cancel leaves the
                        // path unchanged.
                        winApiApplication.ExecutableFileName = openExecutableFileDialog.FileName.ToLower();
                        winApiApplication.SaveProperties();
                    }
                }
                finally
                {   
                    this.ParentForm.FormEnable();
                }
            }
        }

        /// <summary>
        ///     Handles the Click event of the AddGameplayTimeManuallyToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AddGameplayTimeManuallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            var application = row.Application;
            AddApplicationGameplayTime(application);
        }

        /// <summary>
        ///     Adds gameplay time of the specified application.
        /// </summary>
        /// <param name="myApplication">The application.</param>
        private void AddApplicationGameplayTime(Application myApplication)
        {
            // Four required integer fields, each starting at 0: days, hours, minutes and seconds,
            // read back by index in that order.
            var dataEntries = new[]
            {
                new DataEntry
                {
                    DataFormat = DataFormat.IntegerData,
                    IsRequired = true,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("{InputField_Days}"),
                    Result = 0,
                },
                new DataEntry
                {
                    DataFormat = DataFormat.IntegerData,
                    IsRequired = true,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("{InputField_Hours}"),
                    Result = 0,
                },
                new DataEntry
                {
                    DataFormat = DataFormat.IntegerData,
                    IsRequired = true,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("{InputField_Minutes}"),
                    Result = 0,
                },
                new DataEntry
                {
                    DataFormat = DataFormat.IntegerData,
                    IsRequired = true,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("{InputField_Seconds}"),
                    Result = 0,
                },
            };
            try
            {
                // The return value of FormDisable is the dialog owner. The finally block
                // re-enables the parent form whatever the dialog returns.
                if (CustomForms.ShowDataEntryForm(this.ParentForm.FormDisable(), ApplicationCore.Instance.DesktopDpi,
                    ApplicationCore.Instance.Localization.LocalizeString("Manual addition of gameplay time"),
                    ApplicationCore.Instance.Localization.LocalizeString("Gameplay time"),
                    ApplicationCore.Instance.Localization.LocalizeString("OK"),
                    ApplicationCore.Instance.Localization.LocalizeString("Cancel"),
                    ref dataEntries))
                {
                    // TimeSpan(days, hours, minutes, seconds): entries 1, 2, 30 and 0 give
                    // 1.02:30:00, that is 26 hours 30 minutes.
                    var timeToAdd = new TimeSpan((int)dataEntries[0].Result, (int)dataEntries[1].Result, (int)dataEntries[2].Result,
                        (int)dataEntries[3].Result);
                    // The same amount goes to the full and the interactive totals, so the idle
                    // total (full minus interactive) does not change.
                    myApplication.Statistics.Runtime.Total.Full += timeToAdd;
                    myApplication.Statistics.Runtime.Total.Interactive += timeToAdd;
                    // Statistics are saved, then the list is rebuilt to show the new totals.
                    myApplication.SaveStatistics();
                    ShowApplications(null);
                }
            }
            finally
            {   
                this.ParentForm.FormEnable();
            }
        }

        /// <summary>
        ///     Merges statistics of the specified application with another application.
        /// </summary>
        /// <param name="fromApplication">From application.</param>
        private void MergeWithAnotherApplication(Application fromApplication)
        {
            // A single list field offering every application, ordered by name and then by total
            // runtime, largest first, so games with the same name show the most played one first.
            var dataEntries = new[]
            {
                new DataEntry
                {
                    // The preselected entry is the most played application whose name starts with
                    // the source's name. The source itself qualifies, since every name starts with
                    // itself.
                    DataFormat = DataFormat.ListItemData,
                    IsRequired = true,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("Game"),
                    DataValues = ApplicationCore.Instance.Entities.Applications.Items
                        .OrderBy(a => a.Properties.ProductName)
                        .ThenByDescending(a => a.Statistics.Runtime.Total.Full)
                        .ToArray(),
                    Result = ApplicationCore.Instance.Entities.Applications.Items
                        .Where(a => a.Properties.ProductName.StartsWith(fromApplication.Properties.ProductName))
                        .OrderByDescending(a => a.Statistics.Runtime.Total.Full)
                        .FirstOrDefault(),
                },
            };
            try
            {
                // Goes ahead only on OK with a non-null selection.
                if (CustomForms.ShowDataEntryForm(this.ParentForm.FormDisable(), ApplicationCore.Instance.DesktopDpi,
                    ApplicationCore.Instance.Localization.LocalizeString("Select destination"),
                    ApplicationCore.Instance.Localization.LocalizeString("Destination"),
                    ApplicationCore.Instance.Localization.LocalizeString("OK"),
                    ApplicationCore.Instance.Localization.LocalizeString("Cancel"),
                    ref dataEntries) && dataEntries[0].Result != null)
                {
                    var toApplication = (Application)dataEntries[0].DataValues[(int)dataEntries[0].Result];
                    // Choosing the source itself does nothing.
                    if (toApplication != fromApplication)
                    {
                        // The source's statistics are added into the destination and saved. The
                        // source is then removed from the collection and the groups, and the list
                        // is rebuilt. The destination keeps its own properties.
                        toApplication.Statistics.AddStatistics(fromApplication.Statistics);
                        toApplication.SaveStatistics();
                        ApplicationCore.Instance.Entities.Applications.RemoveApplication(fromApplication);
                        ApplicationCore.Instance.Entities.Groups.RemoveApplication(fromApplication);
                        ShowApplications(null);
                    }
                }
            }
            finally
            {   
                this.ParentForm.FormEnable();
            }
        }

        /// <summary>
        ///     Handles the Opening event of the ApplicationContextMenuStrip control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
        private void ApplicationContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // The menu is disabled rather than cancelled when no row is selected, so it still
            // opens but none of its items can be used.
            applicationContextMenuStrip.Enabled = (applicationsDataGridView.Rows.Count > 0) &&
                                                  (applicationsDataGridView.SelectedRows.Count > 0);
        }

        /// <summary>
        ///     Handles the Click event of the ResetGameDescriptionToDefaultsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ResetGameDescriptionToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            var application = row.Application;
            // UWP and desktop games go through the same steps: refuse if not installed, regenerate
            // the description, save properties and icons, rebuild the list. Any other subtype
            // falls through with no action.
            var uwpApplication = application as UwpApplication;
            if (uwpApplication != null)
            {
                if (!uwpApplication.IsExecutableFileExist())
                {
                    this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_ApplicationIsNotInstalled}"));
                    return;
                }
                // Properties are regenerated in memory, then properties and icons are saved before
                // the list is rebuilt, so the new rows read the regenerated values.
                uwpApplication.GenerateDescription(null);
                uwpApplication.SaveProperties();
                uwpApplication.SaveIcons();
                ShowApplications(null);
                return;
            }
            var winApiApplication = application as WinApiApplication;
            if (winApiApplication != null)
            {
                if (!winApiApplication.IsExecutableFileExist())
                {
                    this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_ApplicationIsNotInstalled}"));
                    return;
                }
                winApiApplication.GenerateDescription(null);
                winApiApplication.SaveProperties();
                winApiApplication.SaveIcons();
                ShowApplications(null);
                return;
            }
        }

        /// <summary>
        ///     Handles the Click event of the RunApplicationToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void RunApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            // Starts the selected game through its Application object.
            row.Application.Run();
        }

        /// <summary>
        ///     Handles the Click event of the ShowMoreActionsButton control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ShowMoreActionsButton_Click(object sender, EventArgs e)
        {
            ShowMoreActionsMenu();
        }

        /// <summary>
        ///     Handles the Click event of the SelectColumnsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SelectColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Two list fields, one per configurable slot, each offering the same nine options. The
            // options match the nine cases in GetGridViewColumn.
            var dataEntries = new DataEntry[2];
            for (var i = 0; i < dataEntries.Length; i++)
            {
                dataEntries[i] = new DataEntry
                {
                    DataFormat = DataFormat.ListItemData,
                    IsRequired = true,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("Column"),
                    DataValues = new []
                    {
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Total runtime"),
                            Parameter = ListViewColumnParameter.TotalRuntime,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Total interactive runtime"),
                            Parameter = ListViewColumnParameter.TotalInteractiveRuntime,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Total idle runtime"),
                            Parameter = ListViewColumnParameter.TotalIdleRuntime,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Last runtime"),
                            Parameter = ListViewColumnParameter.LastRuntime,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Last interactive runtime"),
                            Parameter = ListViewColumnParameter.LastInteractiveRuntime,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Date of the first session"),
                            Parameter = ListViewColumnParameter.FirstRunDate,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Date of the last session"),
                            Parameter = ListViewColumnParameter.LastRunDate,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Number of sessions"),
                            Parameter = ListViewColumnParameter.RunCount,
                        },
                        new GridColumnItem
                        {
                            Name = ApplicationCore.Instance.Localization.LocalizeString("Disk space used"),
                            Parameter = ListViewColumnParameter.ApplicationCatalogueSize,
                        },
                    },
                };
            }
            // Each field starts on the option that matches its current setting.
            foreach (GridColumnItem item in dataEntries[0].DataValues)
            {
                if (item.Parameter == ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn1)
                {
                    dataEntries[0].Result = item;
                }
            }
            foreach (GridColumnItem item in dataEntries[1].DataValues)
            {
                if (item.Parameter == ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn2)
                {
                    dataEntries[1].Result = item;
                }
            }
            try
            {
                if (CustomForms.ShowDataEntryForm(this.ParentForm.FormDisable(),
                    ApplicationCore.Instance.DesktopDpi,
                    ApplicationCore.Instance.Localization.LocalizeString("Select columns"), null,
                    ApplicationCore.Instance.Localization.LocalizeString("OK"),
                    ApplicationCore.Instance.Localization.LocalizeString("Cancel"),
                    ref dataEntries))
                {
                    // On OK each non-null choice is written to its setting, and then the columns
                    // are rebuilt from those settings. Picking the same option twice is allowed;
                    // UpdateApplicationListColumns then puts the hidden dummy column in the second
                    // slot.
                    if (dataEntries[0].Result != null)
                    {
                        ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn1 =
                            ((GridColumnItem)dataEntries[0].DataValues[(int)dataEntries[0].Result]).Parameter;
                    }
                    if (dataEntries[1].Result != null)
                    {
                        ApplicationCore.Instance.Entities.ConfigurationSettings.ApplicationListColumn2 =
                            ((GridColumnItem)dataEntries[1].DataValues[(int)dataEntries[1].Result]).Parameter;
                    }
                    UpdateApplicationListColumns();
                }
            }
            finally
            {   
                this.ParentForm.FormEnable();
            }
        }

        /// <summary>
        ///     Shows the more actions context menu.
        /// </summary>
        private void ShowMoreActionsMenu()
        {
            // The parent form is disabled while the menu is open. ActionsContextMenuStrip_Closed
            // re-enables it, so these two must stay paired.
            this.ParentForm.FormDisable();
            // Shown at offset (0, 0) from the button, which is its top-left corner.
            actionsContextMenuStrip.Show(showMoreActionsButton, 0, 0);
        }

        /// <summary>
        ///     Handles the Closed event of the ActionsContextMenuStrip control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">
        ///     The <see cref="System.Windows.Forms.ToolStripDropDownClosedEventArgs" /> instance containing the
        ///     event data.
        /// </param>
        private void ActionsContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Runs on every close, whether an item was clicked or the menu was dismissed.
            this.ParentForm.FormEnable();
        }

        /// <summary>
        ///     Handles the Click event of the DisplayPieChartGraphToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void DisplayPieChartGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the current caption and the remembered sequence, so the chart matches what
            // the grid shows, including search results.
            var form = this.ParentForm as MainForm;
            form.ShowGamesChart(applicationsListGroupBox.Text, displayedApplications);
        }

        /// <summary>
        ///     Handles the Click event of the AddNotInstalledGameToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AddNotInstalledGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new desktop game object is filled in through the same properties dialog that is
            // used for editing.
            var winApiApplication = new WinApiApplication();
            // A game that is not installed gets a placeholder executable path on the root of the
            // system drive (the drive of %WINDIR%), for example "C:\not found.exe".
            winApiApplication.ExecutableFileName = Path.Combine(Path.GetPathRoot(Environment.GetEnvironmentVariable("WINDIR")), "not found.exe");
            using (var applicationForm = new ApplicationForm(winApiApplication))
            {
                try
                {
                    var ownerForm = this.ParentForm.FormDisable();
                    if (applicationForm.ShowDialog(ownerForm) == DialogResult.OK)
                    {
                        // The game goes into the unknown group and the collection, and is stored,
                        // before time is added by hand (that dialog saves the statistics of a
                        // stored game). The rest is saved after that dialog, whichever way that
                        // dialog ends.
                        winApiApplication.MoveToGroup(ApplicationCore.Instance.Entities.Groups.UnknownGroup);
                        ApplicationCore.Instance.Entities.Applications.AddApplication(winApiApplication);
                        winApiApplication.SaveProperties();
                        ShowApplications(null);
                        AddApplicationGameplayTime(winApiApplication);
                        winApiApplication.SaveStatistics();
                        winApiApplication.SaveIcons();
                    }
                    else
                    {
                        // On cancel the unsaved object is disposed. It was never added to any
                        // collection.
                        winApiApplication.Dispose();
                    }
                }
                finally
                {
                    this.ParentForm.FormEnable();
                }
            }
        }

        /// <summary>
        ///     Handles the Click event of the ImportStatisticsFromRaptrToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ImportStatisticsFromRaptrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var ownerForm = this.ParentForm.FormDisable();
                // File name suggested when the dialog opens.
                openJsonFileDialog.FileName = "my_playtime.json";
                if (openJsonFileDialog.ShowDialog(ownerForm) == DialogResult.OK)
                {
                    var gamesCount = ImportStatisticsFromRaptr(openJsonFileDialog.FileName);
                    // A count of 0 covers both a failed read and a file without any qualifying
                    // entries, and both show the same error.
                    if (gamesCount > 0)
                    {
                        this.ParentForm.ShowInformationMessage(ApplicationCore.Instance.Localization.LocalizeString("File was imported successfully.")
                                                               + "\r\n" + ApplicationCore.Instance.Localization.LocalizeString("Number of imported games") + ": " + gamesCount);
                    }
                    else
                    {
                        this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_UnableToImportFile}"));
                    }
                }
            }
            finally
            {   
                this.ParentForm.FormEnable();
            }
        }

        /// <summary>
        ///     Imports Raptr statistics from the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>The number of games</returns>
        private int ImportStatisticsFromRaptr(string fileName)
        {
            try
            {
                // The whole file is read and deserialized as an array of RaptrGameData.
                var raptrItems = JsonConvert.DeserializeObject<RaptrGameData[]>(File.ReadAllText(fileName));
                var gamesCount = 0;
                foreach (var raptrItem in raptrItems)
                {
                    // Only titles ending in " (PC)" are imported, and that suffix is cut off:
                    // "Chess (PC)" becomes "Chess".
                    if (raptrItem.Title.EndsWith(" (PC)"))
                    {
                        var winApiApplication = new WinApiApplication();
                        // Same executable path on the system drive root as for a game added
                        // without installation.
                        winApiApplication.ExecutableFileName = Path.Combine(Path.GetPathRoot(Environment.GetEnvironmentVariable("WINDIR")), "not found.exe");
                        winApiApplication.Properties.ProductName = raptrItem.Title.Substring(0, raptrItem.Title.Length - " (PC)".Length);
                        winApiApplication.Properties.Comment = "Statistics were imported from Raptr.com";
                        // Total seconds become both the full and the interactive total, so 5400
                        // becomes 1:30:00 and idle time is zero.
                        winApiApplication.Statistics.Runtime.Total.Full = new TimeSpan(0, 0, 0, raptrItem.Total_playtime_seconds);
                        winApiApplication.Statistics.Runtime.Total.Interactive = winApiApplication.Statistics.Runtime.Total.Full;
                        // The last-played string is parsed by DateTime.Parse under the current
                        // culture. The first run date gets the same value, since each entry has
                        // only one date.
                        winApiApplication.Statistics.LastRunDateTime = DateTime.Parse(raptrItem.Last_played_date);
                        winApiApplication.Statistics.FirstRunDateTime = winApiApplication.Statistics.LastRunDateTime;
                        // Each entry is placed in the unknown group, added to the collection and
                        // saved at once, one entry at a time.
                        winApiApplication.MoveToGroup(ApplicationCore.Instance.Entities.Groups.UnknownGroup);
                        ApplicationCore.Instance.Entities.Applications.AddApplication(winApiApplication);
                        winApiApplication.SaveProperties();
                        winApiApplication.SaveStatistics();
                        winApiApplication.SaveIcons();
                        gamesCount++;
                    }
                }
                // One rebuild after the loop.
                ShowApplications(null);
                return gamesCount;
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // Any exception except OutOfMemoryException is logged and 0 is returned. Entries
                // added and saved before the exception stay in place, and the list is not rebuilt.
                Log.LogExceptionToFile(ex);
            }
            return 0;
        }

        /// <summary>
        ///     Handles the Click event of the FindGamesToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void FindGamesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Five optional text fields read back by index: any field, name, description,
            // developer and comments.
            var dataEntries = new[]
            {
                new DataEntry
                {
                    DataFormat = DataFormat.StringData,
                    IsRequired = false,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("{InputField_SearchAnyField}"),
                },
                new DataEntry
                {
                    DataFormat = DataFormat.StringData,
                    IsRequired = false,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("Product name"),
                },
                new DataEntry
                {
                    DataFormat = DataFormat.StringData,
                    IsRequired = false,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("Product description"),
                },
                new DataEntry
                {
                    DataFormat = DataFormat.StringData,
                    IsRequired = false,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("Product developer"),
                },
                new DataEntry
                {
                    DataFormat = DataFormat.StringData,
                    IsRequired = false,
                    Label = ApplicationCore.Instance.Localization.LocalizeString("User comments"),
                },
            };
            try
            {
                string searchPattern = null;
                string productName = null;
                string productDescription = null;
                string companyName = null;
                string userComments = null;
                // Cancel returns before filtering; the finally block still re-enables the parent
                // form.
                if (CustomForms.ShowDataEntryForm(this.ParentForm.FormDisable(), ApplicationCore.Instance.DesktopDpi,
                    ApplicationCore.Instance.Localization.LocalizeString("Enter search criteria"), null,
                    ApplicationCore.Instance.Localization.LocalizeString("OK"),
                    ApplicationCore.Instance.Localization.LocalizeString("Cancel"),
                    ref dataEntries))
                {
                    searchPattern = (string)dataEntries[0].Result;
                    productName = (string)dataEntries[1].Result;
                    productDescription = (string)dataEntries[2].Result;
                    companyName = (string)dataEntries[3].Result;
                    userComments = (string)dataEntries[4].Result;
                }
                else
                {
                    return;
                }
                FilterApplicationsList(searchPattern, productName, productDescription, companyName, userComments);
            }
            finally
            {   
                this.ParentForm.FormEnable();
            }
        }

        /// <summary>
        ///     Filters the applications list by specifying values of the search fields.
        /// </summary>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="productDescription">The product description.</param>
        /// <param name="companyName">Name of the company.</param>
        /// <param name="userComments">The user comments.</param>
        private void FilterApplicationsList(string searchPattern, string productName, string productDescription, string companyName,
            string userComments)
        {
            // All criteria are upper-cased once here, and each property is upper-cased when
            // compared, so matching ignores case.
            searchPattern = searchPattern.ToUpper();
            productName = productName.ToUpper();
            productDescription = productDescription.ToUpper();
            companyName = companyName.ToUpper();
            userComments = userComments.ToUpper();
            // The caption lists the criteria through SupportStrings.Join. ApplyGroup sets it back
            // when a group is chosen again.
            applicationsListGroupBox.Text = ApplicationCore.Instance.Localization.LocalizeString("Search results for criteria") + ": " +
                                            SupportStrings.Join(", ", searchPattern, productName, productDescription, companyName,
                                                userComments);
            // With every criterion empty, an empty list is shown rather than all games.
            if (string.IsNullOrEmpty(searchPattern) && string.IsNullOrEmpty(productName) && string.IsNullOrEmpty(productDescription) &&
                string.IsNullOrEmpty(companyName) && string.IsNullOrEmpty(userComments))
            {
                ShowApplications(new List<Application>());
                return;
            }
            // The search covers every application, not just the applied group.
            IEnumerable<Application> filteredApplications = ApplicationCore.Instance.Entities.Applications.Items;
            // A non-empty any-field pattern decides alone, and the per-field criteria are then
            // ignored. Otherwise each non-empty field adds a Where, so all of them must match:
            // name "WAR" with developer "SOFT" keeps only games whose name contains WAR and whose
            // company name contains SOFT.
            if (string.IsNullOrEmpty(searchPattern))
            {
                if (!string.IsNullOrEmpty(productName))
                {
                    filteredApplications = filteredApplications
                        .Where(s => !string.IsNullOrEmpty(s.Properties.ProductName) && s.Properties.ProductName.ToUpper().Contains(productName));
                }
                if (!string.IsNullOrEmpty(productDescription))
                {
                    filteredApplications = filteredApplications.Where(s =>
                        !string.IsNullOrEmpty(s.Properties.ProductDescription) &&
                        s.Properties.ProductDescription.ToUpper().Contains(productDescription));
                }
                if (!string.IsNullOrEmpty(companyName))
                {
                    filteredApplications = filteredApplications
                        .Where(s => !string.IsNullOrEmpty(s.Properties.CompanyName) && s.Properties.CompanyName.ToUpper().Contains(companyName));
                }
                if (!string.IsNullOrEmpty(userComments))
                {
                    filteredApplications = filteredApplications
                        .Where(s => !string.IsNullOrEmpty(s.Properties.Comment) && s.Properties.Comment.ToUpper().Contains(userComments));
                }
            }
            else
            {
                // Any-field match: the pattern may appear in any one of name, description, company
                // name or comment. An empty property never matches.
                filteredApplications = filteredApplications.Where(s =>
                    (!string.IsNullOrEmpty(s.Properties.ProductName) && s.Properties.ProductName.ToUpper().Contains(searchPattern)) ||
                    (!string.IsNullOrEmpty(s.Properties.ProductDescription) &&
                     s.Properties.ProductDescription.ToUpper().Contains(searchPattern)) ||
                    (!string.IsNullOrEmpty(s.Properties.CompanyName) && s.Properties.CompanyName.ToUpper().Contains(searchPattern)) ||
                    (!string.IsNullOrEmpty(s.Properties.Comment) && s.Properties.Comment.ToUpper().Contains(searchPattern)));
            }
            // The lazy query is handed over unevaluated. ShowApplications enumerates it and shows
            // the "filtered" icon, because the argument is not null.
            ShowApplications(filteredApplications);
        }

        /// <summary>
        ///     Selects the application grid row.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        private void SelectApplicationGridRow(int rowIndex)
        {
            // Out-of-range indexes are ignored, including -1 and any index on an empty grid.
            if (rowIndex >= 0 && rowIndex < applicationsDataGridView.Rows.Count)
            {
                applicationsDataGridView.ClearSelection();
                applicationsDataGridView.Rows[rowIndex].Selected = true;
                // The current cell goes to column 2, the first configurable column, which holds a
                // visible column once columns are built, while slot 3 may be the hidden dummy.
                // Setting the current cell also moves the grid's keyboard position to this row.
                applicationsDataGridView.CurrentCell = applicationsDataGridView.Rows[rowIndex].Cells[2];
            }
        }

        /// <summary>
        ///     Handles the Click event of the MergeWithAnotherEntryToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void MergeWithAnotherEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            var application = row.Application;
            // The selected game is the source of the transfer.
            MergeWithAnotherApplication(application);
        }

        /// <summary>
        ///     Handles the Click event of the CreateDesktopShortcut control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void CreateDesktopShortcut_Click(object sender, EventArgs e)
        {
            if (applicationsDataGridView.Rows.Count == 0)
            {
                return;
            }
            if (applicationsDataGridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = (ApplicationRow)applicationsDataGridView.SelectedRows[0].DataBoundItem;
            // The call is left to the application object, and the list is not rebuilt afterwards.
            row.Application.CreateDesktopShortcut();
        }

        /// <summary>
        ///     Handles the Click event of the HelpButton2 control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void HelpButton2_Click(object sender, EventArgs e)
        {
            // Shows the localized hint for this list in the help form, with the parent form passed
            // in.
            ApplicationCore.Instance.DisplayHelpForm(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{Hint_ListOfApplications}"));
        }

        /// <summary>
        ///     Handles the Click event of the ExportStatisticsToCSVFilesToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ExportStatisticsToCSVFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var ownerForm = this.ParentForm.FormDisable();
                // Files go to an Export folder under the application data path. CreateDirectory
                // does nothing if the folder already exists.
                var userDataFolder = Path.Combine(ApplicationCore.Instance.AppDataPath, "Export");
                Directory.CreateDirectory(userDataFolder);
                var fileName = Path.Combine(userDataFolder, "Statistics.csv");
                // Each file is written inside its own ExecuteDatabaseQueries callback. A false
                // result shows the export error and stops, so Applications.csv is not written when
                // Statistics.csv fails.
                if (!MainEntities.ExecuteDatabaseQueries(context => 
                {
                    // Daily statistics rows, oldest first. Nine headers, matching the nine values
                    // written per row.
                    var q = context.Statistics.OrderBy(s => s.Date);
                    var headersList = new[] { "Date", "Sessions", "Full time, sec", "Interactive time, sec", "Mouse button clicks", "Mouse pointer movement distance, px", "Mouse wheel rotation, rev", "Keyboard key presses", "Game controller button presses" };
                    using (var fileWriter = new CsvFileWriter(fileName, headersList))
                    {
                        foreach (var item in q)
                        {
                            // Durations are stored as ticks and turned into whole seconds by new
                            // TimeSpan(ticks).TotalSeconds rounded through Convert.ToInt32:
                            // 36,000,000,000 ticks give 3600. Dates use the fixed dd.MM.yyyy
                            // format, not the current culture.
                            fileWriter.WriteRow(item.Date.ToString("dd.MM.yyyy"), item.RunCount.ToString(), Convert.ToInt32(new TimeSpan(item.FullRuntime).TotalSeconds).ToString(), Convert.ToInt32(new TimeSpan(item.InteractiveRuntime).TotalSeconds).ToString(), item.MouseButtonClickCount.ToString(), item.MouseMovementDistance.ToString(), item.MouseWheelRotation.ToString(), item.KeyboardKeyPressCount.ToString(), item.GameControllerButtonPressCount.ToString());
                        }
                    }
                    return true;
                }))
                {
                    this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_UnableToExportFile}"));
                    return;
                }
                fileName = Path.Combine(userDataFolder, "Applications.csv");
                if (!MainEntities.ExecuteDatabaseQueries(context => 
                {
                    // Applications ordered by product name. 31 headers, matching the 31 values
                    // written per row.
                    var q = context.Applications.OrderBy(a => a.ProductName);
                    var headersList = new[] { "Product name", "Product description", "Company name", "Saved games path", "Comment", "Finished", "Sessions", "First run", "Last run", "Total full time, sec", "Total interactive time, sec", "Longest full time, sec", "Longest interactive time, sec", "Last full time, sec", "Last interactive time, sec", "Total mouse button clicks", "Total mouse pointer movement distance, px", "Total mouse wheel rotation, rev", "Total keyboard key presses", "Total game controller button presses", "Last mouse button clicks", "Last mouse pointer movement distance, px", "Last mouse wheel rotation, rev", "Last keyboard key presses", "Last game controller button presses", "Max mouse button clicks per minute", "Max keyboard key presses per minute", "Max game controller button presses per minute", "Last mouse button clicks per minute", "Last keyboard key presses per minute", "Last game controller button presses per minute" };
                    using (var fileWriter = new CsvFileWriter(fileName, headersList))
                    {
                        // Finished is written as Y or N. Durations are converted from ticks to
                        // whole seconds in the same way as in Statistics.csv.
                        foreach (var item in q)
                        {
                            // First and last run times are stored as a UTC value plus an offset in
                            // ticks. SQLite reads the UTC value back as local time, which is how
                            // they are written.
                            fileWriter.WriteRow(item.ProductName, item.ProductDescription, item.CompanyName, item.UserDataPath, item.InfoComment, item.InfoFinished ? "Y" : "N", item.StatRunCount.ToString(), new DateTimeOffset(item.StatFirstRunDateTimeUtc.Value).ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss"), new DateTimeOffset(item.StatLastRunDateTimeUtc.Value).ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss"), Convert.ToInt32(new TimeSpan(item.StatTotalFullRuntime).TotalSeconds).ToString(), Convert.ToInt32(new TimeSpan(item.StatTotalInteractiveRuntime).TotalSeconds).ToString(), Convert.ToInt32(new TimeSpan(item.StatLongestFullRuntime).TotalSeconds).ToString(), Convert.ToInt32(new TimeSpan(item.StatLongestInteractiveRuntime).TotalSeconds).ToString(), Convert.ToInt32(new TimeSpan(item.StatLastFullRuntime).TotalSeconds).ToString(), Convert.ToInt32(new TimeSpan(item.StatLastInteractiveRuntime).TotalSeconds).ToString(), item.StatTotalMouseButtonClickCount.ToString(), item.StatTotalMousePointerMovementDistance.ToString(), item.StatTotalMouseWheelRotation.ToString(), item.StatTotalKeyboardKeyPressCount.ToString(), item.StatTotalGameControllerButtonPressCount.ToString(), item.StatLastMouseButtonClickCount.ToString(), item.StatLastMousePointerMovementDistance.ToString(), item.StatLastMouseWheelRotation.ToString(), item.StatLastKeyboardKeyPressCount.ToString(), item.StatLastGameControllerButtonPressCount.ToString(), item.StatMaxMouseButtonClicksPerMinuteCount.ToString(), item.StatMaxKeyboardKeyPressesPerMinuteCount.ToString(), item.StatMaxGameControllerButtonClicksPerMinuteCount.ToString(), item.StatLastMouseButtonClicksPerMinuteCount.ToString(), item.StatLastKeyboardKeyPressesPerMinuteCount.ToString(), item.StatLastGameControllerButtonClicksPerMinuteCount.ToString());
                        }
                    }
                    return true;
                }))
                {
                    this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_UnableToExportFile}"));
                    return;
                }
                // Success is reported only after both files are written, with the folder path in
                // quotes.
                this.ParentForm.ShowInformationMessage(ApplicationCore.Instance.Localization.LocalizeString("CSV files were exported successfully to") + "\r\n\"" + userDataFolder + "\"");
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // Exceptions other than OutOfMemoryException, such as a failure to create the
                // folder, are logged and reported with the same export error. The finally block
                // re-enables the parent form in every case.
                Log.LogExceptionToFile(ex);
                this.ParentForm.ShowErrorMessage(ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_UnableToExportFile}"));
            }
            finally
            {   
                this.ParentForm.FormEnable();
            }
        }

        #endregion
    }
}
