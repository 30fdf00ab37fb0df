/*
 * Builds a list of game groups and lets the user open, add, edit or remove them. When the control
 * loads and the application core is ready, it assigns the group icon list, fills the list view,
 * sets icon spacing and then asks the applications to load their icons. The list holds one item
 * per user group under the first header, and fixed built-in items under the second. Each item gets
 * a count tooltip and is grayed when its count is zero. The Tag type tells the two kinds apart: a
 * Group for user groups, a VirtualGroup value for built-in ones. Activating an item raises
 * GroupOpened with that ListViewItem as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Support;

using ListViewItem = System.Windows.Forms.ListViewItem;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Represents the control to to show games groups.
    /// </summary>
    internal partial class ApplicationGroupsListUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationGroupsListUserControl"/> class.
        /// </summary>
        public ApplicationGroupsListUserControl()
        {
            // Must run first, because the help button, list view and menu fields used below are
            // only created here.
            InitializeComponent();

            // whether to hide help button or not.
            if (ApplicationCore.Instance.Entities?.ConfigurationSettings.HideHelpButtons == true)
                helpButton.Hide();

            // The designer sets Sorting to Ascending, so with this comparer installed the items
            // are ordered by it rather than by the order ShowGroups adds them.
            applicationGroupsListView.ListViewItemSorter = new VirtualGroupComparer();
        }

        /// <summary>
        /// Occurs when a group has been opened.
        /// </summary>
        public event EventHandler GroupOpened;

        /// <summary>
        /// Selects all applications group and send request to the <b>applicationGroupsListView.ItemActivate</b> event.
        /// </summary>
        public void ShowAllApplications()
        {
            // Looks for the built-in item by its ImageKey "all", set in AddBuiltInGroups. If the
            // list was never built, nothing matches and any existing selection stays.
            foreach (ListViewItem item in applicationGroupsListView.Items)
            {
                if (item.ImageKey == "all")
                {
                    // MultiSelect is off, so selecting this item drops any other selection.
                    item.Selected = true;
                    // Only one "all" item is added per rebuild, so the search can stop here.
                    break;
                }
            }

            // Gives the list input focus so the selection is active before the open request is
            // raised.
            applicationGroupsListView.Select();
            // The handler ignores its sender and arguments, so nulls are fine. It raises
            // GroupOpened only if an item is selected.
            ApplicationGroupsListView_ItemActivate(null, null);
        }

        /// <summary>
        /// Sets focus to the list of applications.
        /// </summary>
        public void SetFocusToListView()
        {
            // Focus alone does not always make the list the active control of its container;
            // Select below handles that.
            applicationGroupsListView.Focus();
            applicationGroupsListView.Select();
        }

        /// <summary>
        /// Shows properties of specified game group.
        /// </summary>
        /// <param name="myGroup">Object of game to be shown.</param>
        public void ShowGroupProperties(Group myGroup)
        {
            // The try/finally re-enables the parent form whether the dialog closes normally or
            // throws.
            try
            {
                // The value returned here is used as the dialog owner, while ParentForm itself is
                // what gets re-enabled afterwards.
                var parentForm = FXClass.FormDisable(ParentForm);

                // The group is passed to the form both as a constructor argument and as its Tag.
                // The using block disposes the form once the dialog closes.
                using (var form = new GroupForm(myGroup) { Tag = myGroup })
                {
                    // Only an OK result rebuilds the list; Cancel leaves the shown items as they
                    // were.
                    if (form.ShowDialog(parentForm) == System.Windows.Forms.DialogResult.OK)
                        ShowGroups();
                }
            }
            finally
            {
                // Runs even when ShowDialog throws, so the parent form is not left disabled.
                FXClass.FormEnable(ParentForm);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ApplicationGroupsListUserControl"/>
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources;
        /// <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer
            // path.
            if (disposing)
            {
                // The container owns the context menu strip created in InitializeComponent.
                components?.Dispose();
            }

            // The base call must still run so the control's own handle and child controls are
            // released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the list of groups.
        /// </summary>
        private void ShowGroups()
        {
            // Before the core is initialized, Entities and Localization are not used, and the list
            // keeps its current items.
            if (!ApplicationCore.Instance.Initialized)
                return;

            // Suspends redrawing while the list is cleared and refilled; it is paired with
            // EndUpdate at the end of this method.
            applicationGroupsListView.BeginUpdate();
            // Every rebuild starts from empty, so each item below is added exactly once per call.
            applicationGroupsListView.Items.Clear();

            // One item variable and one count variable are reused for each user group in the loop.
            ListViewItem item;
            int count;

            // shows user groups
            foreach (var group in ApplicationCore.Instance.Entities.Groups.Items)
            {
                item = new ListViewItem();
                // Groups[0] is the "Groups" header defined by the designer; built-in items use
                // Groups[1] instead.
                item.Group = applicationGroupsListView.Groups[0];
                item.Text = ApplicationCore.Instance.Localization.LocalizeString(group.Name);
                // The group Id string is the image key into the group icon list. Deleting a group
                // removes its icon by this same key.
                item.ImageKey = group.Id.ToString();
                // The context menu handlers rely on this Tag being a Group to allow editing and
                // deletion.
                item.Tag = group;

                // Empty groups are grayed. The tooltip joins the localized label with the count,
                // so three games give the label followed by ": 3".
                count = group.Applications.Count;
                if (count == 0) item.ForeColor = Color.Gray;
                item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                    ": " + count.ToString();
                // Items are added one at a time; their final order comes from the comparer set in
                // the constructor.
                applicationGroupsListView.Items.Add(item);
            }

            // shows built-in groups
            AddBuiltInGroups();

            // Ends the update begun at the start of the method, so the rebuilt list is drawn once.
            applicationGroupsListView.EndUpdate();
        }

        /// <summary>
        /// Adds to the list the built-in groups.
        /// </summary>
        private void AddBuiltInGroups()
        {
            // Groups[1] is the "Categories" header; all built-in items go under it.
            ListViewItem item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_All}");
            item.ImageKey = "all";
            // The Tag is a VirtualGroup value, not a Group, which keeps edit and delete disabled
            // for this item.
            item.Tag = VirtualGroup.All;
            // The "all" count is the size of the whole application collection, not a filtered
            // query.
            int count = ApplicationCore.Instance.Entities.Applications.Items.Count;
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);

            item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_Unknown}");
            item.ImageKey = "unknown";
            item.Tag = VirtualGroup.Unknown;
            // The unknown count comes from the Groups collection's UnknownGroup, not from a
            // GetApplications query.
            count = ApplicationCore.Instance.Entities.Groups.UnknownGroup.Applications.Count;
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);

            // Each helper below adds two built-in items in the same way; their shown order still
            // follows the list's comparer.
            AddFoundGroups();
            AddFinishedGroups();
            AddBitnessGroups();
            AddGraphicPlatformGroups();
            AddApiGroups();
        }

        /// <summary>
        /// Adds to the list the "found" and "not found" groups.
        /// </summary>
        private void AddFoundGroups()
        {
            ListViewItem item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_Found}");
            item.ImageKey = "found";
            item.Tag = VirtualGroup.Found;
            // GetApplications returns a sequence that LINQ Count enumerates in full each time it
            // is called.
            int count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Found).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);

            item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_NotFound}");
            item.ImageKey = "not found";
            item.Tag = VirtualGroup.NotFound;
            // The same query with the opposite virtual group supplies the second item's count.
            count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.NotFound).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);
        }
        
        /// <summary>
        /// Adds to the list the "finished" and "unfinished" groups.
        /// </summary>
        private void AddFinishedGroups()
        {
            ListViewItem item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_Finished}");
            item.ImageKey = "finished";
            item.Tag = VirtualGroup.Finished;
            // Counts come from a fresh query on each rebuild, so they reflect the current
            // application data.
            int count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Finished).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);

            item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_Unfinished}");
            item.ImageKey = "unfinished";
            item.Tag = VirtualGroup.Unfinished;
            count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Unfinished).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);
        }

        /// <summary>
        /// Adds to the list the "64 bit" and "32 bit" groups.
        /// </summary>
        private void AddBitnessGroups()
        {
            ListViewItem item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_64bit}");
            item.ImageKey = "64 bit";
            item.Tag = VirtualGroup.Architecture64Bit;
            // The image keys here, such as "64 bit", must match keys in the group icon list for an
            // icon to be shown.
            int count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Architecture64Bit).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);

            item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_32bit}");
            item.ImageKey = "32 bit";
            item.Tag = VirtualGroup.Architecture32Bit;
            count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.Architecture32Bit).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);
        }

        /// <summary>
        /// Adds to the list the graphical platform groups.
        /// </summary>
        private void AddGraphicPlatformGroups()
        {
            ListViewItem item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            // The platform names are set as literal text and are not passed through localization.
            item.Text = @"DirectX";
            item.ImageKey = "directx";
            item.Tag = VirtualGroup.PlatformDirectX;
            // The DirectX and OpenGL counts come from their own separate GetApplications queries.
            int count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.PlatformDirectX).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);

            item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = @"OpenGL";
            item.ImageKey = "opengl";
            item.Tag = VirtualGroup.PlatformOpenGL;
            count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.PlatformOpenGL).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);
        }

        /// <summary>
        /// Adds to the list the "Standalone" and "UWP" groups.
        /// </summary>
        private void AddApiGroups()
        {
            ListViewItem item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_Standalone}");
            item.ImageKey = "standalone";
            item.Tag = VirtualGroup.WinApi;
            // The tooltip and graying rules are the same as for every other built-in item.
            int count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.WinApi).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);

            item = new ListViewItem();
            item.Group = applicationGroupsListView.Groups[1];
            item.Text = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_UniversalWindowsPlatform}");
            item.ImageKey = "uwp";
            item.Tag = VirtualGroup.UniversalWindowsPlatform;
            // This is the last built-in item added; ShowGroups calls EndUpdate after this method
            // returns.
            count = ApplicationCore.Instance.Entities.Applications.GetApplications(VirtualGroup.UniversalWindowsPlatform).Count();
            if (count == 0) item.ForeColor = Color.Gray;
            item.ToolTipText = ApplicationCore.Instance.Localization.LocalizeString(@"{GameGroup_ToolTip_Count}") +
                ": " + count.ToString();
            applicationGroupsListView.Items.Add(item);
        }

        /// <summary>
        /// Handles <b>ItemActivate</b> event of the <b>applicationGroupsListView</b> control.
        /// Shows the list of games in a specified group.
        /// </summary>
        private void ApplicationGroupsListView_ItemActivate(object sender, EventArgs e)
        {
            // Activation can arrive with no selection, for example from ShowAllApplications, so
            // this guard is needed.
            if (applicationGroupsListView.SelectedItems.Count == 0) return;

            // The selected ListViewItem is passed as sender. ApplicationsUserControl casts the
            // sender back to a ListViewItem, so this argument must stay an item.
            GroupOpened?.Invoke(applicationGroupsListView.SelectedItems[0], EventArgs.Empty);
        }

        /// <summary>
        /// Handles <b>Load</b> event of the <b>ApplicationGroupsListUserControl</b> control.
        /// </summary>
        private void ApplicationsUserControl_Load(object sender, EventArgs e)
        {
            // If the core is not initialized, the control shows an empty list with no icons.
            if (!ApplicationCore.Instance.Initialized)
                return;

            // shows the list of groups
            applicationGroupsListView.LargeImageList = ApplicationCore.Instance.GroupIcons;
            // Runs after the image list is assigned, so each item's ImageKey can resolve to an
            // icon.
            ShowGroups();
            // Spacing is the icon size plus a DPI-scaled margin. With 48-pixel icons and a scaled
            // margin of 72, spacingX is 120.
            var spacingX = ApplicationCore.Instance.GroupIcons.ImageSize.Width + Support.Drawing.ScaleToDesktopDpi(72, ApplicationCore.Instance.DesktopDpi);
            var spacingY = ApplicationCore.Instance.GroupIcons.ImageSize.Height + Support.Drawing.ScaleToDesktopDpi(48, ApplicationCore.Instance.DesktopDpi);
            // The values are narrowed to short to fit the spacing call.
            applicationGroupsListView.ListView_SetSpacing((short)spacingX, (short)spacingY);

            // Application icons are loaded only after the group list is built and shown.
            ApplicationCore.Instance.Entities.Applications.LoadIcons();
        }

        /// <summary>
        /// Handles <b>Opening</b> event of the <b>groupContextMenuStrip</b> control.
        /// </summary>
        private void GroupContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Only a selected item whose Tag is a Group enables edit and delete; add stays enabled
            // for any selection.
            bool notEmpty = false;
            if (applicationGroupsListView.SelectedItems.Count > 0 &&
                applicationGroupsListView.SelectedItems[0].Tag != null &&
                applicationGroupsListView.SelectedItems[0].Tag is Group)
            {
                notEmpty = true;
            }

            // Both items are set on every opening, so a state left from an earlier selection is
            // not carried over.
            editGroupToolStripMenuItem.Enabled = notEmpty;
            deleteGroupToolStripMenuItem.Enabled = notEmpty;
        }

        /// <summary>
        /// Handles <b>Click</b> event of the <b>editGroupToolStripMenuItem</b> control.
        /// </summary>
        private void EditGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same checks as in the menu Opening handler are repeated here, so editing still
            // requires a selected Group.
            if (applicationGroupsListView.SelectedItems.Count == 0) return;
            if (applicationGroupsListView.SelectedItems[0].Tag == null) return;
            // The as cast yields null for built-in items, whose Tag is a VirtualGroup, and the
            // method then returns.
            Group group = applicationGroupsListView.SelectedItems[0].Tag as Group;
            if (group == null) return;

            ShowGroupProperties(group);
        }

        /// <summary>
        /// Handles <b>Click</b> event of the <b>deleteGroupToolStripMenuItem</b> control.
        /// </summary>
        private void DeleteGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same guards as editing make sure built-in items can never be deleted.
            if (applicationGroupsListView.SelectedItems.Count == 0) return;
            if (applicationGroupsListView.SelectedItems[0].Tag == null) return;
            Group group = applicationGroupsListView.SelectedItems[0].Tag as Group;
            if (group == null) return;

            // The removal runs only if the warning returns true. The localized group name is put
            // between line breaks and quotes and passed into the message template.
            if (SupportMessages.ShowWarningMessage(ParentForm, string.Format(
                ApplicationCore.Instance.Localization.LocalizeString("{WarningMessage_RemoveGroup}"),
                $"\r\n\n\"{ApplicationCore.Instance.Localization.LocalizeString(group.Name)}\"\r\n\n")))
            {
                // The group's applications are handled first, before its icon and the group itself
                // are removed.
                group.RemoveApplications();
                // The same Id string used as ImageKey in ShowGroups removes this group's icon from
                // the shared icon list.
                ApplicationCore.Instance.GroupIcons.Images.RemoveByKey(group.Id.ToString());
                ApplicationCore.Instance.Entities.Groups.RemoveGroup(group);
                // The list is rebuilt so the removed group's item disappears and the built-in
                // counts are refreshed.
                ShowGroups();
            }
        }

        /// <summary>
        /// Handles <b>Click</b> event of the <b>addGroupToolStripMenuItem</b> control.
        /// </summary>
        private void AddGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The new Group is passed to the same properties dialog used for editing; the list is
            // rebuilt only if the dialog returns OK.
            Group group = new Group();
            ShowGroupProperties(group);
        }

        /// <summary>
        /// Handles Click event of the <b>helpButton</b> control.
        /// Shows a help message window.
        /// </summary>
        private void HelpButton_Click(object sender, EventArgs e)
        {
            // The help form opens with the parent form as owner and the localized hint text for
            // the groups list.
            ApplicationCore.Instance.DisplayHelpForm(ParentForm,
                ApplicationCore.Instance.Localization.LocalizeString("{Hint_ListOfGroups}"));
        }
    }
}
