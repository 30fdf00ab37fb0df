/*
 * Lets the user edit two application lists held on ApplicationCore.Instance.Entities: forced
 * applications, always detected as games, and blocked applications, kept from detection. After
 * every change, ShowForcedApplications or ShowBlockedApplications clears and refills its list box
 * from the entity collection, so each list box only mirrors that collection. New forced entries
 * come from the executable file dialog or from a context menu built from recently used desktop and
 * UWP applications. While the dialog or menu is open the parent form is disabled, and it is
 * re-enabled in a finally block or when the menu closes.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using Support;

namespace GameplayTimeTracker
{
    internal partial class GameDetectionUserControl : UserControl
    {
        public GameDetectionUserControl()
        {
            this.InitializeComponent();

            // The localized label goes in front of a fixed "*.exe" pattern; for example, a label
            // "Executables" gives "Executables (*.exe)|*.exe". If Localization is null, the label
            // is empty but the pattern still filters.
            this.openExecutableFileDialog.Filter = String.Format("{0} (*.exe)|*.exe", ApplicationCore.Instance.Localization?.LocalizeString("{FileFormat_Executables}"));

            // The buttons are hidden only when the setting is exactly true; a null Entities leaves
            // them visible.
            if(ApplicationCore.Instance.Entities?.ConfigurationSettings.HideHelpButtons == true)
            {
                this.helpButton.Hide();
                this.helpButton2.Hide();
            }
        }

        public void ShowForcedApplications()
        {
            // Both lists are Sorted, so entries show alphabetically whatever order the entity
            // collection has.
            this.forcedAppsListBox.Items.Clear();

            foreach(String application in ApplicationCore.Instance.Entities.ForcedApplications.Items)
            {
                this.forcedAppsListBox.Items.Add(application);
            }
        }

        public void ShowBlockedApplications()
        {
            this.blockedAppsListBox.Items.Clear();

            foreach(String application in ApplicationCore.Instance.Entities.BlockedApplications.Items)
            {
                this.blockedAppsListBox.Items.Add(application);
            }
        }

        private void AddForcedAppButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The returned form owns the dialog; the finally block re-enables the parent even
                // if the dialog or AddWinApiApplication throws.
                Form parentForm = this.ParentForm.FormDisable();

                if(this.openExecutableFileDialog.ShowDialog(parentForm) == DialogResult.OK)
                {
                    ApplicationCore.Instance.Entities.ForcedApplications.AddWinApiApplication(this.openExecutableFileDialog.FileName);

                    ShowForcedApplications();
                }
            }
            finally
            {
                this.ParentForm.FormEnable();
            }
        }

        private void RemoveForcedAppButton_Click(object sender, EventArgs e)
        {
            // Nothing to act on with an empty list or no selection.
            if(this.forcedAppsListBox.Items.Count == 0)
            {
                return;
            }

            if(this.forcedAppsListBox.SelectedItem == null)
            {
                return;
            }

            // The entry is removed by its displayed text, which works because the list box holds
            // the entity strings themselves.
            ApplicationCore.Instance.Entities.ForcedApplications.RemoveWinApiApplication(this.forcedAppsListBox.SelectedItem.ToString());

            ShowForcedApplications();

            this.forcedAppsListBox.Refresh();
        }  

        private void RestoreGameButton_Click(object sender, EventArgs e)
        {
            if(this.blockedAppsListBox.Items.Count == 0)
            {
                return;
            }

            if(this.blockedAppsListBox.SelectedItem == null)
            {
                return;
            }

            // Taking an entry off the blocked list lets that application be detected as a game
            // again.
            ApplicationCore.Instance.Entities.BlockedApplications.RemoveWinApiApplication(this.blockedAppsListBox.SelectedItem.ToString());

            ShowBlockedApplications();

            this.blockedAppsListBox.Refresh();
        }

        private void GameDetectionUserControl_Load(object sender, EventArgs e)
        {
            // Entities may not be ready before initialization, and both Show methods dereference
            // it without a null check.
            if(!ApplicationCore.Instance.Initialized)
            {
                return;
            }

            ShowForcedApplications();

            ShowBlockedApplications();
        }

        private void BlockedAppsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the button is usable only with a
            // selection.
            this.restoreGameButton.Enabled = (this.blockedAppsListBox.SelectedIndex != -1);
        }

        private void ForcedAppsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.removeForcedAppButton.Enabled = (this.forcedAppsListBox.SelectedIndex != -1);
        }

        private void AddRecentAppButton_Click(object sender, EventArgs e)
        {
            this.ShowRecentlyUsedApplicationsMenu();
        }

        private void ShowRecentlyUsedApplicationsMenu()
        {
            // The menu is rebuilt on every opening, so it reflects the current recent lists.
            this.recentApplicationsContextMenuStrip.Items.Clear();

            foreach(String applicationExecutableFileName in ApplicationCore.Instance.Entities.RecentlyUsedWinApiApplications.Items)
            {
                // A false result means the path was not found; the same path is tried once more
                // inside a Wow64FileSystemRedirector scope, which is disposed after that single
                // attempt.
                if(!this.AddRecentlyUsedWinApiApplication(applicationExecutableFileName))
                {
                    // Maybe it's a 32 bit app and should be extracted outside the Wow64FileSystemRedirector.
                    using(new Wow64FileSystemRedirector(true))
                    {
                        this.AddRecentlyUsedWinApiApplication(applicationExecutableFileName);
                    }
                }
            }

            foreach(String applicationPackageFamilyName in ApplicationCore.Instance.Entities.RecentlyUsedUwpApplications.Items)
            {
                this.AddRecentlyUsedUwpApplication(applicationPackageFamilyName);
            }

            // Returning before FormDisable matters: with no items the menu is never shown, so
            // Closed never fires to re-enable the form.
            if(this.recentApplicationsContextMenuStrip.Items.Count == 0)
            {
                return;
            }

            this.ParentForm.FormDisable();

            this.recentApplicationsContextMenuStrip.Show(this.addRecentAppButton, 0, 0);
        }

        private bool AddRecentlyUsedWinApiApplication(String applicationExecutableFileName)
        {
            // The false result here is what makes the caller retry under the redirector.
            if(!File.Exists(applicationExecutableFileName))
            {
                return false;
            }

            String description = null;

            try
            {
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(applicationExecutableFileName);
                description = version.ProductName;

                // When the product name mentions both "microsoft" and "windows", ignoring case,
                // the file description is shown instead. Any failure reading version info is
                // swallowed and leads to the file-name fallback below.
                if(!String.IsNullOrEmpty(description) && description.ToLower().Contains("microsoft") && description.ToLower().Contains("windows"))
                {
                    description = version.FileDescription;
                }
            }
            catch
            {
            }

            if(String.IsNullOrEmpty(description))
            {
                description = Path.GetFileName(applicationExecutableFileName);
            }
            else
            {
                // For example, product name "Foo Game" with path C:\Games\foo.exe gives "Foo Game
                // (foo.exe)".
                description = description + " (" + Path.GetFileName(applicationExecutableFileName) + ")";
            }

            ToolStripItem applicationMenuItem = new ToolStripMenuItem(description);
            applicationMenuItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            // A 32-pixel icon scaled to the desktop DPI; the cd resource is used when no icon can
            // be extracted.
            int iconSize = Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi);
            Bitmap applicationIcon = Icons.ExtractIconFromModuleFile(applicationExecutableFileName, iconSize);

            if(applicationIcon == null)
            {
                applicationIcon = Properties.Resources.cd;
            }

            applicationMenuItem.Image = Drawing.GetScaledImage(applicationIcon, iconSize, iconSize);
            applicationMenuItem.ImageScaling = ToolStripItemImageScaling.None;

            // The Tag carries the path to WinApiApplicationMenuItem_Click.
            applicationMenuItem.Tag = applicationExecutableFileName;
            applicationMenuItem.Click += new EventHandler(this.WinApiApplicationMenuItem_Click);

            // Inserting at index 0 lists entries in reverse order of the collections, with UWP
            // entries, added last, above the desktop ones.
            this.recentApplicationsContextMenuStrip.Items.Insert(0, applicationMenuItem);

            return true;
        }

        private bool AddRecentlyUsedUwpApplication(String packageFamilyName)
        {
            // The label is the package name that GameDetector finds for the family name; this
            // method always returns true.
            ToolStripItem applicationMenuItem = new ToolStripMenuItem(ApplicationCore.Instance.GameDetector.FindPackage(packageFamilyName).Name);
            applicationMenuItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            applicationMenuItem.Image = Drawing.GetScaledImage(Properties.Resources.box_tall, Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi),
                                                               Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi));
            applicationMenuItem.ImageScaling = ToolStripItemImageScaling.None;

            applicationMenuItem.Tag = packageFamilyName;
            applicationMenuItem.Click += new EventHandler(this.UwpApplicationMenuItem_Click);

            this.recentApplicationsContextMenuStrip.Items.Insert(0, applicationMenuItem);

            return true;
        }

        /// <summary>
        /// Adding to the forced list and removing from the recent list keeps the chosen application
        /// out of the next menu; only the forced list box is refreshed.
        /// </summary>
        private void WinApiApplicationMenuItem_Click(object sender, EventArgs e)
        {
            String applicationExecutableFileName = (sender as ToolStripMenuItem).Tag as String;

            ApplicationCore.Instance.Entities.ForcedApplications.AddWinApiApplication(applicationExecutableFileName);
            ApplicationCore.Instance.Entities.RecentlyUsedWinApiApplications.RemoveWinApiApplication(applicationExecutableFileName);

            this.ShowForcedApplications();
        }

        private void UwpApplicationMenuItem_Click(object sender, EventArgs e)
        {
            String packageFamilyName = (sender as ToolStripMenuItem).Tag as String;

            ApplicationCore.Instance.Entities.ForcedApplications.AddUwpApplication(packageFamilyName);
            ApplicationCore.Instance.Entities.RecentlyUsedUwpApplications.RemoveUwpApplication(packageFamilyName);

            this.ShowForcedApplications();
        }

        /// <summary>
        /// Runs after any menu close, whether or not an item was chosen.
        /// </summary>
        private void RecentApplicationsContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            foreach(ToolStripMenuItem item in this.recentApplicationsContextMenuStrip.Items)
            {
                if(item.Image != null)
                {
                    // Each item's image comes from GetScaledImage when its item is built, so
                    // disposing it here frees the bitmaps of this menu instance; the items stay
                    // until the next Clear.
                    item.Image.Dispose();
                    item.Image = null;
                }
            }

            // This pairs with the FormDisable call made just before the menu is shown.
            this.ParentForm.FormEnable();
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            ApplicationCore.Instance.DisplayHelpForm(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{Hint_GameDetection}"));
        }

        /// <summary>
        /// Both help buttons show the same hint text.
        /// </summary>
        private void HelpButton2_Click(object sender, EventArgs e)
        {
            ApplicationCore.Instance.DisplayHelpForm(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{Hint_GameDetection}"));
        }
    }
}
