using System;
using System.Linq;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Dialog that edits the properties, settings and notes of one game. An entry that is already
    /// stored is saved on OK; a new entry (Id 0) is only filled in and is stored by its caller.
    /// </summary>
    internal partial class ApplicationForm : Form
    {
        private readonly Application application;

        public ApplicationForm(Application application)
        {
            this.application = application;

            InitializeComponent();

            ApplicationCore.Instance.Localization.LocalizeForm(this);
            SupportControls.ScaleImagesInControl(this, ApplicationCore.Instance.DesktopDpi / 2.0f);

            openIconFileDialog.Filter =
                string.Format("{0} (*.png;*.bmp;*.jpg)|*.png;*.bmp;*.jpg|{1} (*.ico)|*.ico|{2} (*.exe;*.dll)|*.exe;*.dll",
                    ApplicationCore.Instance.Localization.LocalizeString("{FileFormat_Images}"),
                    ApplicationCore.Instance.Localization.LocalizeString("{FileFormat_Icons}"),
                    ApplicationCore.Instance.Localization.LocalizeString("{FileFormat_Executables}"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (iconPictureBox.Image != null)
                {
                    iconPictureBox.Image.Dispose();
                    iconPictureBox.Image = null;
                }

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void ShowIconFile(string iconFileName)
        {
            if (iconPictureBox.Image != null)
            {
                iconPictureBox.Image.Dispose();
                iconPictureBox.Image = null;
            }

            var icon = Icons.ExtractIconFromFile(iconFileName, 32);
            if (icon != null)
            {
                iconPictureBox.Image = Drawing.GetScaledImage(icon,
                    Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi),
                    Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi));
            }
        }

        private void ApplicationForm_Load(object sender, EventArgs e)
        {
            productNameTextBox.Text = application.Properties.ProductName;
            productDescriptionTextBox.Text = application.Properties.ProductDescription;
            companyNameTextBox.Text = application.Properties.CompanyName;
            productVersionTextBox.Text = application.Properties.ProductVersion;
            iconFileNameTextBox.Text = application.Properties.ProductIconFileName;
            finishedCheckBox.Checked = application.Properties.Finished;
            commentTextBox.Text = application.Properties.Comment;

            // The unknown group comes first; Group.ToString gives the localized name of the others.
            groupComboBox.Items.Add(ApplicationCore.Instance.Entities.Groups.UnknownGroup);
            groupComboBox.Items.AddRange(ApplicationCore.Instance.Entities.Groups.Items.ToArray());
            groupComboBox.SelectedItem = application.ParentGroup ?? ApplicationCore.Instance.Entities.Groups.UnknownGroup;
            // A new entry is put into the unknown group by the code that stores it.
            groupComboBox.Enabled = application.Id != 0;

            // Executable, launcher, arguments and saved games folder belong to standalone games.
            var winApiApplication = application as WinApiApplication;
            executableFileNameTextBox.Text = winApiApplication?.ExecutableFileName;
            launcherFileNameTextBox.Text = winApiApplication?.LauncherFileName;
            commandLineArgumentsTextBox.Text = winApiApplication?.CommandLineArguments;
            userDataPathTextBox.Text = winApiApplication?.UserDataPath;
            launcherFileNameTextBox.Enabled = commandLineArgumentsTextBox.Enabled =
                (winApiApplication != null) && !(application is UwpApplication);
            userDataPathTextBox.Enabled = winApiApplication != null;

            shouldBeFinishedCheckBox.Checked = application.Settings.ShouldBeFinished;
            backupGameFilesCheckBox.Checked = application.Settings.BackupGameFilesAfterEachSession;
            overrideOverlayWindowLocationCheckBox.Checked = application.Settings.OverrideOverlayWindowLocation;

            foreach (var windowLocationItem in application.Settings.WindowLocationItems)
            {
                windowLocationItem.Name = ApplicationCore.Instance.Localization.LocalizeString("{MyWindowLocationEnum_" + windowLocationItem.Value.ToString() + "}");
            }
            overlayWindowLocationComboBox.DisplayMember = nameof(WindowLocationItem.Name);
            overlayWindowLocationComboBox.ValueMember = nameof(WindowLocationItem.Value);
            overlayWindowLocationComboBox.DataSource = application.Settings.WindowLocationItems;
            overlayWindowLocationComboBox.SelectedValue = application.Settings.OverlayWindowLocation;
            overlayWindowLocationComboBox.Enabled = overrideOverlayWindowLocationCheckBox.Checked;

            ShowIconFile(iconFileNameTextBox.Text);
        }

        private void GroupComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            // The unknown group has no name of its own.
            if (e.ListItem == ApplicationCore.Instance.Entities.Groups.UnknownGroup)
            {
                e.Value = ApplicationCore.Instance.Localization.LocalizeString("{GameGroup_Unknown}");
            }
        }

        private void OverrideOverlayWindowLocationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            overlayWindowLocationComboBox.Enabled = overrideOverlayWindowLocationCheckBox.Checked;
        }

        private void SelectIconFileButton_Click(object sender, EventArgs e)
        {
            try
            {
                var parent = FXClass.FormDisable(this);

                if (openIconFileDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    iconFileNameTextBox.Text = openIconFileDialog.FileName;
                    ShowIconFile(iconFileNameTextBox.Text);
                }
            }
            finally
            {
                FXClass.FormEnable(this);
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(productNameTextBox.Text))
            {
                SupportMessages.ShowErrorMessage(this, string.Format("{0}:\r\n\n\"{1}\"",
                    ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_FormFieldIsRequired}"),
                    ApplicationCore.Instance.Localization.LocalizeString(productNameLabel.Text)));
                tabControl.SelectedTab = propertiesTabPage;
                productNameTextBox.Focus();
                return;
            }

            // Empty fields are stored as null, as the detection leaves unknown values.
            application.Properties.ProductName = productNameTextBox.Text.Trim();
            application.Properties.ProductDescription = SupportStrings.NullIfWhiteSpace(productDescriptionTextBox.Text);
            application.Properties.CompanyName = SupportStrings.NullIfWhiteSpace(companyNameTextBox.Text);
            application.Properties.ProductVersion = SupportStrings.NullIfWhiteSpace(productVersionTextBox.Text);
            application.Properties.Finished = finishedCheckBox.Checked;
            application.Properties.Comment = SupportStrings.NullIfWhiteSpace(commentTextBox.Text);

            var iconChanged = !string.Equals(application.Properties.ProductIconFileName ?? string.Empty, iconFileNameTextBox.Text);
            if (iconChanged)
            {
                application.Properties.ProductIconFileName = SupportStrings.NullIfWhiteSpace(iconFileNameTextBox.Text);
                application.ResetProductIcon();
            }

            var winApiApplication = application as WinApiApplication;
            if (winApiApplication != null)
            {
                winApiApplication.LauncherFileName = SupportStrings.NullIfWhiteSpace(launcherFileNameTextBox.Text);
                winApiApplication.CommandLineArguments = SupportStrings.NullIfWhiteSpace(commandLineArgumentsTextBox.Text);
                winApiApplication.UserDataPath = SupportStrings.NullIfWhiteSpace(userDataPathTextBox.Text);
            }

            application.Settings.ShouldBeFinished = shouldBeFinishedCheckBox.Checked;
            application.Settings.BackupGameFilesAfterEachSession = backupGameFilesCheckBox.Checked;
            application.Settings.OverrideOverlayWindowLocation = overrideOverlayWindowLocationCheckBox.Checked;
            if (overlayWindowLocationComboBox.SelectedValue != null)
            {
                application.Settings.OverlayWindowLocation = (WindowLocation)overlayWindowLocationComboBox.SelectedValue;
            }

            if (application.Id != 0)
            {
                application.MoveToGroup((Group)groupComboBox.SelectedItem);

                if (!application.SaveProperties())
                {
                    return;
                }

                if (iconChanged)
                {
                    application.SaveIcons();
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
