using System;
using System.Collections.Generic;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Represents the control groups or games list.
    /// </summary>
    internal partial class ApplicationsUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationsUserControl"/> class.
        /// </summary>
        public ApplicationsUserControl()
        {
            // InitializeComponent creates both child controls, so the event handlers can be
            // attached only after it has run.
            InitializeComponent();

            applicationsList.NavigatedToGroups += ApplicationsList_NavigatedToGroups;
            applicationGroupsList.GroupOpened += ApplicationGroupsList_GroupOpened;
        }

        /// <summary>
        /// Hides a list of game and controls to displays a list of groups.
        /// </summary>
        public void BackToApplicationGroups()
        {
            // Both child controls are docked to fill the same area, so only one of them is kept
            // visible at a time.
            applicationsList.Visible = false;
            applicationGroupsList.Visible = true;
            // Focus is moved so the group list takes keyboard input straight away.
            applicationGroupsList.SetFocusToListView();
        }

        /// <summary>
        /// Selects all applications group and send request to the <b>applicationGroupsListView.ItemActivate</b> event.
        /// </summary>
        public void ShowAllApplications()
        {
            applicationGroupsList.ShowAllApplications();
        }

        /// <summary>
        /// Displays a list of games in the specified games group.
        /// </summary>
        /// <param name="applicationsList">Applications group to displays.</param>
        public void ShowApplications(IEnumerable<Application> applicationsList)
        {
            // "this." is needed because the parameter has the same name as the child control
            // field.
            this.applicationsList.ShowApplications(applicationsList);
        }

        /// <summary>
        /// Shows the games properties.
        /// </summary>
        /// <param name="myApp">Selected game.</param>
        public void ShowApplicationProperties(Application myApp)
        {
            applicationsList.ShowApplicationProperties(myApp);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ApplicationsUserControl"/>
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources;
        /// <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles <b>GroupOpened</b> event of the <b>applicationGroupsList</b> control.
        /// </summary>
        private void ApplicationGroupsList_GroupOpened(object sender, EventArgs e)
        {
            applicationsList.Visible = true;
            // The sender is always the selected ListViewItem, as raised by
            // ApplicationGroupsListUserControl. Raising GroupOpened with any other sender makes
            // this cast throw InvalidCastException.
            applicationsList.ApplyGroup((System.Windows.Forms.ListViewItem)sender);
            applicationGroupsList.Visible = false;
        }

        /// <summary>
        /// Handles <b>NavigatedToGroups</b> event of the <b>applicationsList</b> control.
        /// Changes to displays the control groups list.
        /// </summary>
        private void ApplicationsList_NavigatedToGroups(object sender, EventArgs e)
        {
            BackToApplicationGroups();
        }
    }
}
