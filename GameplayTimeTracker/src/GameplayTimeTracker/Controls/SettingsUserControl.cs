using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;
using Support;

namespace GameplayTimeTracker
{
	#region UserControl class

	/// <summary>
	/// This class represents a user control with application settings
	/// </summary>
    internal class SettingsUserControl : UserControl
	{
		#region Class constructor

		/// <summary>
		/// This constructor initializes all components in the control
		/// </summary>
		public SettingsUserControl()
		{
			// Initialize components in the control
			this.InitializeComponent();
		}
		
		#endregion

		#region Properties

		internal Label LastVersionCheckTimeLabel
		{
			get { return this.lastVersionCheckTimeLabel; }
		}

		internal ListBox GamingDevicesListBox
		{
			get { return this.gamingDevicesListBox; }
		}

		#endregion
		
		#region Class support methods

		/// <summary>
		/// This method redisplays list of registered user profiles
		/// </summary>
		private void ShowUserProfilesList()
		{
			// List items are the profile names in Entries order, so a list index equals the index
			// in Entries. If the current profile is not found in Entries, the selection stays at
			// -1.
			this.userProfilesListBox.Items.Clear();
			
			// Iterate through all registered user profiles
			foreach (UserProfile userProfile in ApplicationCore.Instance.UserProfiles.Items)
			{
				this.userProfilesListBox.Items.Add(userProfile.UserName);
			}
			
			// Display current user profile
			this.userProfilesListBox.SelectedIndex = ApplicationCore.Instance.UserProfiles.Items.IndexOf(ApplicationCore.Instance.UserProfiles.CurrentProfile);
		}
		
		#endregion
		
		#region User control event handlers
		
		/// <summary>
		/// This event is raised when user changes interface culture in UI
		/// </summary>
		private void languageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Load leaves the selection at -1 when the stored culture is not in the list. Without
			// this guard the -1 would be used as an index into InterfaceCultureItems and throw.
			if (this.languageComboBox.SelectedIndex == -1) return;

			// Remember current interface culture; the setter also changes the calling thread's
			// cultures. Text already shown is not rebuilt, and the restart button says a restart
			// is needed for the change to take effect.
			ApplicationCore.Instance.Entities.ConfigurationSettings.InterfaceCulture = ApplicationCore.Instance.Entities.ConfigurationSettings.InterfaceCultureItems[this.languageComboBox.SelectedIndex].Value;

			// Item names of the other lists follow the new culture.
			ApplicationCore.Instance.Entities.ConfigurationSettings.ApplyCulture();
		}
		
		/// <summary>
		/// This event is raised when user clicks on 'Restart application' button
		/// </summary>
        private void restartApplicationButton_Click(object sender, System.EventArgs e)
		{
            // Close settings window
            this.ParentForm.Close();

            // Remember restart flag; the program restarts after its data is saved
            Program.RequireRestart();
            ApplicationCore.Instance.HiddenFormInstance.Tag = (int)1;
            
            // Close current application
            ApplicationCore.Instance.HiddenFormInstance.Close();
		}

		/// <summary>
		/// This event is raised when user clicks on 'Add new user profile' button
		/// </summary>
		private void addUserProfileButton_Click(object sender, System.EventArgs e)
		{
			// Get user input
			DataEntry[] dataEntries = new DataEntry[1];

			DataEntry userNameEntry = new DataEntry();
			userNameEntry.DataFormat = DataFormat.StringData;
			userNameEntry.IsRequired = true;
			userNameEntry.Label = ApplicationCore.Instance.Localization.LocalizeString("User name");
			// The name field is required and starts with the localized default profile name.
			userNameEntry.Result = ApplicationCore.Instance.Localization.LocalizeString("{DefaultUserProfileName}");
			dataEntries[0] = userNameEntry;

			FXClass.FormDisable(this.ParentForm);

			if (CustomForms.ShowDataEntryForm(this.ParentForm, ApplicationCore.Instance.DesktopDpi, ApplicationCore.Instance.Localization.LocalizeString("Add new user profile"), ApplicationCore.Instance.Localization.LocalizeString("User profile details"), ApplicationCore.Instance.Localization.LocalizeString("OK"), ApplicationCore.Instance.Localization.LocalizeString("Cancel"), ref dataEntries))
			{
				// Get user name
				string userName = dataEntries[0].Result.ToString();
				
				// Get all user profiles
				bool foundProfile = false;
				foreach (UserProfile userProfile in ApplicationCore.Instance.UserProfiles.Items)
				{
					// Names are compared ignoring letter case, so "PLAYER" is rejected when
					// "Player" exists. Every match shows the message.
					if (userProfile.UserName.ToLower() == userName.ToLower())
					{
						foundProfile = true;
						SupportMessages.ShowErrorMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("User profile already exists!"));
					}
				}
				
				if (foundProfile == false)
				{
					// Add new user profile
					UserProfile newUserProfile = new UserProfile();
					newUserProfile.UserName = userName;
					ApplicationCore.Instance.UserProfiles.AddUserProfile(newUserProfile);
					
					// Create new user profile directory
					Directory.CreateDirectory(ApplicationCore.Instance.UserProfilesPath + userName);
					
					// Redisplay list of user profiles
					this.ShowUserProfilesList();
				}
				
				// Both branches re-enable the parent form that was disabled before the dialog
				// opened.
				FXClass.FormEnable(this.ParentForm);
			}
			else
			{
				FXClass.FormEnable(this.ParentForm);
			}
		}

		/// <summary>
		/// This event is raised when user clicks on 'Edit selected profile' button
		/// </summary>
		private void editUserProfileButton_Click(object sender, System.EventArgs e)
		{
			// Get selected user profile; with none selected there is nothing to do
			if (this.userProfilesListBox.SelectedIndex == -1) return;
			string userName = this.userProfilesListBox.Items[this.userProfilesListBox.SelectedIndex].ToString();

			// Get user input
			DataEntry[] dataEntries = new DataEntry[1];

			DataEntry userNameEntry = new DataEntry();
			userNameEntry.DataFormat = DataFormat.StringData;
			userNameEntry.IsRequired = true;
			userNameEntry.Label = ApplicationCore.Instance.Localization.LocalizeString("User name");
			// Starts with the current name, which is used below as the old folder name.
			userNameEntry.Result = userName;
			dataEntries[0] = userNameEntry;

			FXClass.FormDisable(this.ParentForm);

			if (CustomForms.ShowDataEntryForm(this.ParentForm, ApplicationCore.Instance.DesktopDpi, ApplicationCore.Instance.Localization.LocalizeString("Edit user profile"), ApplicationCore.Instance.Localization.LocalizeString("User profile details"), ApplicationCore.Instance.Localization.LocalizeString("OK"), ApplicationCore.Instance.Localization.LocalizeString("Cancel"), ref dataEntries))
			{
				// Get new user name
				string userNameNow = dataEntries[0].Result.ToString();
				
				// Get all user profiles
				bool foundProfile = false;
				foreach (UserProfile userProfile in ApplicationCore.Instance.UserProfiles.Items)
				{
					// The profile being edited is part of this check. Keeping the same name, or
					// only changing its letter case, is reported as "already exists".
					if (userProfile.UserName.ToLower() == userNameNow.ToLower())
					{
						foundProfile = true;
						SupportMessages.ShowErrorMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("User profile already exists!"));
					}
				}
				
				if (foundProfile == false)
				{
					// Rename user profile
					try
					{
						// The folder is moved before the in-memory name changes. If Move throws,
						// for example because the target folder exists, the profile keeps its old
						// name and folder.
						Directory.Move(ApplicationCore.Instance.UserProfilesPath + userName, ApplicationCore.Instance.UserProfilesPath + userNameNow);
						UserProfile userProfile = ApplicationCore.Instance.UserProfiles.GetProfileByName(userName);
						userProfile.UserName = userNameNow;
					}
					catch
					{
						SupportMessages.ShowErrorMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("Unable to rename user profile!"));
					}
					
					// Redisplay list of user profiles
					this.ShowUserProfilesList();
				}
				
				FXClass.FormEnable(this.ParentForm);
			}
			else
			{
				FXClass.FormEnable(this.ParentForm);
			}
		}

		/// <summary>
		/// This event is raised when user clicks on 'Delete selected profile' button
		/// </summary>
		private void removeUserProfileButton_Click(object sender, System.EventArgs e)
		{
			// Get selected user profile; with none selected there is nothing to do
			if (this.userProfilesListBox.SelectedIndex == -1) return;
			string userName = this.userProfilesListBox.Items[this.userProfilesListBox.SelectedIndex].ToString();
			
			// The current profile cannot be removed. The comparison here is case-sensitive.
			if (userName == ApplicationCore.Instance.UserProfiles.CurrentProfile.UserName)
			{
				SupportMessages.ShowErrorMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("You may not delete current user profile!"));
			}
			else
			{
				// Ask user for confirmation
				if (SupportMessages.ShowWarningMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{WarningMessage_RemoveUserProfile1}") + "\r\n\n[" + userName + "]\r\n\n" + ApplicationCore.Instance.Localization.LocalizeString("{WarningMessage_RemoveUserProfile2}")))
				{
					// Delete user profile
					try
					{
						// Files are deleted before the entry is removed. If the deletion throws,
						// the profile stays listed even if some files are already gone.
						Files.DeleteDirectoryWithFiles(ApplicationCore.Instance.UserProfilesPath + userName);
						UserProfile userProfile = ApplicationCore.Instance.UserProfiles.GetProfileByName(userName);
						ApplicationCore.Instance.UserProfiles.RemoveUserProfile(userProfile);
					}
					catch
					{
						SupportMessages.ShowErrorMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("Unable to delete user profile!"));
					}
					
					// Redisplay list of user profiles
					this.ShowUserProfilesList();
				}
			}
		}
		
		/// <summary>
		/// This event is raised when user clicks on 'Display folder' button
		/// </summary>
		private void openUserDataFolderButton_Click(object sender, System.EventArgs e)
		{
            // With /select, Explorer opens the parent folder and highlights UserProfilesPath. The
            // quotes keep a path with spaces as a single argument.
            Process.Start("explorer.exe", "/select,\"" + ApplicationCore.Instance.UserProfilesPath + "\"");
		}

		/// <summary>
		/// This event is raised when user changes value of displayBalloonTooltipsCheckBox
		/// </summary>
		private void displayBalloonTooltipsCheckBox_Click(object sender, System.EventArgs e)
		{
			// This is wired to Click, not CheckedChanged, so setting Checked from Load does not
			// call it. By the time Click is raised, Checked already holds the toggled value.
			ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayBalloonTooltips = this.displayBalloonTooltipsCheckBox.Checked;
		}

		/// <summary>
		/// This event is raised when user changes value of displayGameLauncherCheckBox
		/// </summary>
		private void displayGameLauncherCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayGameLauncherIcon = this.displayGameLauncherCheckBox.Checked;
			// Unlike most handlers here, this one calls Apply() so the change takes effect at
			// once. The other handlers only write the value to Configuration.
			ApplicationCore.Instance.Entities.ConfigurationSettings.Apply();
		}
		
		/// <summary>
		/// This event is raised when user changes value of displayTimeInHoursCheckBox
		/// </summary>
		private void displayTimeInHoursCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayTimeInHours = this.displayTimeInHoursCheckBox.Checked;
		}
		
		/// <summary>
		/// This event is raised when user changes value of displayStartupTipsCheckBox
		/// </summary>
		private void displayStartupTipsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayStartupTips = this.displayStartupTipsCheckBox.Checked;
		}
		
		/// <summary>
		/// This event is raised when user changes value of voiceMessagesCheckBox
		/// </summary>
		private void voiceMessagesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.UseVoiceMessages = this.voiceMessagesCheckBox.Checked;
		}

		/// <summary>
		/// This event is raised when user changes value of overlayWindowLocationComboBox
		/// </summary>
		private void overlayWindowLocationComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The items are the WindowLocationItem entries of WindowLocationItems.
			ApplicationCore.Instance.Entities.ConfigurationSettings.OverlayWindowLocation = ((WindowLocationItem)this.overlayWindowLocationComboBox.SelectedItem).Value;
		}

		/// <summary>
		/// This event is raised when user changes value of enableAutosaveCheckBox
		/// </summary>
		private void enableAutosaveCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.EnableAutosave = this.enableAutosaveCheckBox.Checked;
		}
		
		/// <summary>
		/// This event is raised when user changes value of autosaveIntervalNumericUpDown
		/// </summary>
		private void autosaveIntervalNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// The NumericUpDown holds whole minutes, 1 to 360. For example, 90 becomes TimeSpan(0,
			// 90, 0), which is 1 h 30 min.
			ApplicationCore.Instance.Entities.ConfigurationSettings.AutosaveInterval = new TimeSpan(0, Convert.ToInt32(this.autosaveIntervalNumericUpDown.Value), 0);
		}

		/// <summary>
		/// This event is raised when user changes value of autorunCheckBox
		/// </summary>
		private void autorunCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.EnableAutorun = this.autorunCheckBox.Checked;
			ApplicationCore.Instance.Entities.ConfigurationSettings.Apply();
		}
		
		/// <summary>
		/// This event is raised when user clicks on 'Disable key' button
		/// </summary>
		private void disableWindowsKeyButton_Click(object sender, System.EventArgs e)
		{
			// This array is written unchanged as the binary "Scancode Map" value. Deleting that
			// value is the counterpart in enableWindowsKeyButton_Click. Per label34, either change
			// needs an operating system restart.
			Byte[] scancode = new Byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x03, 0x00, 0x00, 0x00, 0x00, 0x00, 0x5B, 0xE0, 0x00, 0x00, 0x5C, 0xE0, 0x00, 0x00, 0x00, 0x00};
			if (ApplicationCore.Instance.GameDetector.SetRegistryKeyValue(Environment.Is64BitOperatingSystem, true, @"SYSTEM\CurrentControlSet\Control\Keyboard Layout", "Scancode Map", scancode, RegistryValueKind.Binary) == true)
			{
				// The parent form is disabled only while the result message is open, and both
				// branches re-enable it.
				FXClass.FormDisable(this.ParentForm);
				SupportMessages.ShowInformationMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{InfoMessage_OperationSuccess}"));
				FXClass.FormEnable(this.ParentForm);
			}
			else
			{
				FXClass.FormDisable(this.ParentForm);
				SupportMessages.ShowErrorMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{InfoMessage_OperationError}"));
				FXClass.FormEnable(this.ParentForm);
			}
		}

		/// <summary>
		/// This event is raised when user clicks on 'Enable key' button
		/// </summary>
		private void enableWindowsKeyButton_Click(object sender, System.EventArgs e)
		{
			// Succeeds or fails as reported by the wrapper. The message pattern matches the
			// Disable button.
			if (ApplicationCore.Instance.GameDetector.DeleteRegistryKeyValue(Environment.Is64BitOperatingSystem, true, @"SYSTEM\CurrentControlSet\Control\Keyboard Layout", "Scancode Map") == true)
			{
				FXClass.FormDisable(this.ParentForm);
				SupportMessages.ShowInformationMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{InfoMessage_OperationSuccess}"));
				FXClass.FormEnable(this.ParentForm);
			}
			else
			{
				FXClass.FormDisable(this.ParentForm);
				SupportMessages.ShowErrorMessage(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{InfoMessage_OperationError}"));
				FXClass.FormEnable(this.ParentForm);
			}
		}

		/// <summary>
		/// This event is raised when user changes value of newVersionCheckTimeoutComboBox
		/// </summary>
		private void newVersionCheckTimeoutComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The items are the NumberItem entries of NewVersionCheckTimeoutItems (0, 1, 7 and 30
			// days). For example, "every week" stores 7 days. No selection stores a zero TimeSpan.
			var timeoutItem = this.newVersionCheckTimeoutComboBox.SelectedItem as NumberItem;
			ApplicationCore.Instance.Entities.ConfigurationSettings.NewVersionCheckTimeoutInDays = (timeoutItem != null) ? timeoutItem.Value : 0;
		}
		
		/// <summary>
		/// This event is raised when user changes value of requireRenderLibraryReferenceCheckBox
		/// </summary>
		private void requireRenderLibraryReferenceCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.RequireRenderLibraryReference = this.requireRenderLibraryReferenceCheckBox.Checked;
		}
		
		/// <summary>
		/// This event is raised when user changes value of requireExclusiveFullscreenModeCheckBox
		/// </summary>
		private void requireExclusiveFullscreenModeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.DetectExclusiveFullscreenMode = this.requireExclusiveFullscreenModeCheckBox.Checked;
		}

		/// <summary>
		/// This event is raised when user changes value of detectUserActivityCheckBox
		/// </summary>
		private void detectUserActivityCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.DetectUserActivity = this.detectUserActivityCheckBox.Checked;
		}

		/// <summary>
		/// This event is raised when user changes value of userInactivityTimeoutNumericUpDown
		/// </summary>
		private void userInactivityTimeoutNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// The range is 1 to 60 minutes. The setter also passes the new timeout to the game
			// detector.
			ApplicationCore.Instance.Entities.ConfigurationSettings.UserInactivityTimeout = new TimeSpan(0, Convert.ToInt32(this.userInactivityTimeoutNumericUpDown.Value), 0);
		}

		/// <summary>
		/// This event is raised when user changes value of collectControllerUsageStatsCheckBox
		/// </summary>
		private void collectControllerUsageStatsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ApplicationCore.Instance.Entities.ConfigurationSettings.CollectControllerUsageStats = this.collectControllerUsageStatsCheckBox.Checked;
		}
		
		/// <summary>
		/// This event is raised when user control is loaded for the first time
		/// </summary>
		private void SettingsUserControl_Load(object sender, System.EventArgs e)
		{
			// Assigning Checked, Value or the selection below raises the control's change handler
			// whenever the new value differs from the designer default. That writes the value back
			// to Configuration, and for the launcher icon and autorun it also calls Apply(). Those
			// two checkboxes and the balloon checkbox have a designer default of Checked. When
			// Configuration is null, nothing is filled in.
			if (ApplicationCore.Instance.Entities?.ConfigurationSettings == null)
			{
				// No user settings are loaded
			}
			else
			{
				// Fill the lists of interface cultures, window locations and version check
				// intervals with names in the current culture
				ApplicationCore.Instance.Entities.ConfigurationSettings.ApplyCulture();

				// Combo index N points at InterfaceCultureItems[N], which the
				// SelectedIndexChanged handler relies on.
				foreach (CultureItem cultureItem in ApplicationCore.Instance.Entities.ConfigurationSettings.InterfaceCultureItems)
				{
					this.languageComboBox.Items.Add(cultureItem.Name);
				}

				// Redisplay list of user profiles
				this.ShowUserProfilesList();
				
				// Display current interface culture
				this.languageComboBox.SelectedIndex = ApplicationCore.Instance.Entities.ConfigurationSettings.InterfaceCultureItems.ToList().FindIndex(c => c.Value.Equals(ApplicationCore.Instance.Entities.ConfigurationSettings.InterfaceCulture));
				
				// Display current value of displayBalloonTooltipsCheckBox
				this.displayBalloonTooltipsCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayBalloonTooltips;
				
				// Display current value of displayGameLauncherCheckBox
				this.displayGameLauncherCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayGameLauncherIcon;
				
				// Display current value of displayTimeInHoursCheckBox
				this.displayTimeInHoursCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayTimeInHours;
				
				// Display current value of displayStartupTipsCheckBox
				this.displayStartupTipsCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayStartupTips;
				
				// Display current value of voiceMessagesCheckBox
				this.voiceMessagesCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.UseVoiceMessages;
				
				// Items show their localized Name
				this.overlayWindowLocationComboBox.DisplayMember = "Name";
				
				// Redisplay list of available window locations
				foreach (WindowLocationItem windowLocationItem in ApplicationCore.Instance.Entities.ConfigurationSettings.WindowLocationItems)
				{
					this.overlayWindowLocationComboBox.Items.Add(windowLocationItem);
				}
				
				// Display current value of overlayWindowLocationComboBox
				this.overlayWindowLocationComboBox.SelectedItem = ApplicationCore.Instance.Entities.ConfigurationSettings.WindowLocationItems.FirstOrDefault(w => w.Value == ApplicationCore.Instance.Entities.ConfigurationSettings.OverlayWindowLocation);

				// Display current value of the newVersionCheckTimeoutComboBox
				this.newVersionCheckTimeoutComboBox.DisplayMember = "Name";
				this.newVersionCheckTimeoutComboBox.Items.Clear();
				foreach (NumberItem numberItem in ApplicationCore.Instance.Entities.ConfigurationSettings.NewVersionCheckTimeoutItems)
				{
					this.newVersionCheckTimeoutComboBox.Items.Add(numberItem);
				}

				// Only whole days are compared: 1 day 12 hours shows "every day", and the handler
				// then stores exactly 1 day. Any other value falls to the first item ("never").
				// Because the initial index is -1, that raises the handler, which stores a zero
				// TimeSpan.
				this.newVersionCheckTimeoutComboBox.SelectedIndex = System.Math.Max(0, ApplicationCore.Instance.Entities.ConfigurationSettings.NewVersionCheckTimeoutItems.ToList().FindIndex(n => n.Value == ApplicationCore.Instance.Entities.ConfigurationSettings.NewVersionCheckTimeout.Days));
				
				// Display current value of lastVersionCheckTimeLabel
				if (ApplicationCore.Instance.Entities.ConfigurationSettings.LastVersionCheckTime != DateTimeOffset.MinValue) 
				{
					// DateTimeOffset.MinValue marks "never checked". The label then keeps its
					// designer text.
					this.lastVersionCheckTimeLabel.Text = Helper.DateTimeToString(ApplicationCore.Instance.Entities.ConfigurationSettings.LastVersionCheckTime.LocalDateTime);
				}
				
				// Display current value of autorunCheckBox
				this.autorunCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.EnableAutorun;
				
				// Display current value of enableAutosaveCheckBox
				this.enableAutosaveCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.EnableAutosave;

				// Display current value of autosaveIntervalNumericUpDown
				try
				{
					// Value throws outside 1..360. The empty catch then keeps the designer default
					// of 60 on screen without raising ValueChanged, so Configuration keeps its
					// stored value, e.g. 0 minutes.
					this.autosaveIntervalNumericUpDown.Value = Convert.ToDecimal(ApplicationCore.Instance.Entities.ConfigurationSettings.AutosaveInterval.TotalMinutes);
				}
				catch
				{
				}

				// Display current value of lastAutosaveTimeLabel
				if (ApplicationCore.Instance.Entities.ConfigurationSettings.LastAutosaveTime != DateTime.MinValue) 
				{
					// As above, DateTime.MinValue leaves the designer text "Never".
					this.lastAutosaveTimeLabel.Text = Helper.DateTimeToString(ApplicationCore.Instance.Entities.ConfigurationSettings.LastAutosaveTime);
				}

				// Display current value of requireRenderLibraryReferenceCheckBox
				this.requireRenderLibraryReferenceCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.RequireRenderLibraryReference;
				
				// Display current value of requireExclusiveFullscreenModeCheckBox
				this.requireExclusiveFullscreenModeCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DetectExclusiveFullscreenMode;
				
				// Display primary video adapter
				if (ApplicationCore.Instance.GameDetector != null)
				{
					// The adapter name is shown only when the detector exists; otherwise the box
					// stays empty.
					this.primaryVideoAdapterTextBox.Text = ApplicationCore.Instance.GameDetector.GetPrimaryVideoAdapterName();
				}
				
				// Display current value of detectUserActivityCheckBox
				this.detectUserActivityCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DetectUserActivity;

				// Display current value of userInactivityTimeoutNumericUpDown
				try
				{
					// Same pattern with the range 1..60 and a designer default of 1. An
					// out-of-range stored timeout is kept in Configuration but not shown.
					this.userInactivityTimeoutNumericUpDown.Value = Convert.ToDecimal(ApplicationCore.Instance.Entities.ConfigurationSettings.UserInactivityTimeout.TotalMinutes);
				}
				catch
				{
				}

				// Display current value of collectControllerUsageStatsCheckBox
				this.collectControllerUsageStatsCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.CollectControllerUsageStats;

				// Display user data location
				this.userDataLocationTextBox.Text = ApplicationCore.Instance.UserProfilesPath;
				
				// Display current value of displayStartupTipsCheckBox
				this.displayStartupTipsCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayStartupTips;
			}
		}

		#endregion

		#region Component Designer generated code

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox userActivityGroupBox;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.CheckBox collectControllerUsageStatsCheckBox;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown userInactivityTimeoutNumericUpDown;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox detectUserActivityCheckBox;
		private System.Windows.Forms.GroupBox gameDetectionGroupBox;
		private System.Windows.Forms.TextBox primaryVideoAdapterTextBox;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.CheckBox requireExclusiveFullscreenModeCheckBox;
		private System.Windows.Forms.CheckBox requireRenderLibraryReferenceCheckBox;
		private System.Windows.Forms.GroupBox operatingSystemGroupBox;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.ComboBox newVersionCheckTimeoutComboBox;
		/// <summary>
		/// Internal rather than private, so other code in the assembly can reach this label; the
		/// same holds for lastAutosaveTimeLabel and gamingDevicesListBox.
		/// </summary>
		internal System.Windows.Forms.Label lastVersionCheckTimeLabel;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.Button disableWindowsKeyButton;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Button enableWindowsKeyButton;
		private System.Windows.Forms.CheckBox autorunCheckBox;
		private System.Windows.Forms.GroupBox autosaveGroupBox;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.CheckBox enableAutosaveCheckBox;
		private System.Windows.Forms.NumericUpDown autosaveIntervalNumericUpDown;
		private System.Windows.Forms.Label label43;
		internal System.Windows.Forms.Label lastAutosaveTimeLabel;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.GroupBox interfaceGroupBox;
		private System.Windows.Forms.CheckBox voiceMessagesCheckBox;
		private System.Windows.Forms.CheckBox displayStartupTipsCheckBox;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.CheckBox displayTimeInHoursCheckBox;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.ComboBox overlayWindowLocationComboBox;
		private System.Windows.Forms.CheckBox displayGameLauncherCheckBox;
		private System.Windows.Forms.CheckBox displayBalloonTooltipsCheckBox;
		private System.Windows.Forms.GroupBox userProfilesGroupBox;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.GroupBox groupBox23;
		private System.Windows.Forms.Button addUserProfileButton;
		private System.Windows.Forms.ListBox userProfilesListBox;
		private System.Windows.Forms.Button editUserProfileButton;
		private System.Windows.Forms.Button removeUserProfileButton;
		private System.Windows.Forms.TextBox userDataLocationTextBox;
		private System.Windows.Forms.Button openUserDataFolderButton;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.GroupBox interfaceLanguageGroupBox;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button restartApplicationButton;
		private System.Windows.Forms.ComboBox languageComboBox;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.ListBox gamingDevicesListBox;

		/// <summary>
		/// Required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Standard dispose pattern: components are released only on an explicit Dispose, and
			// the base class is always called.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.userActivityGroupBox = new System.Windows.Forms.GroupBox();
			this.panel8 = new System.Windows.Forms.Panel();
			this.collectControllerUsageStatsCheckBox = new System.Windows.Forms.CheckBox();
			this.gamingDevicesListBox = new System.Windows.Forms.ListBox();
			this.label11 = new System.Windows.Forms.Label();
			this.userInactivityTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.detectUserActivityCheckBox = new System.Windows.Forms.CheckBox();
			this.gameDetectionGroupBox = new System.Windows.Forms.GroupBox();
			this.primaryVideoAdapterTextBox = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.panel6 = new System.Windows.Forms.Panel();
			this.requireExclusiveFullscreenModeCheckBox = new System.Windows.Forms.CheckBox();
			this.requireRenderLibraryReferenceCheckBox = new System.Windows.Forms.CheckBox();
			this.operatingSystemGroupBox = new System.Windows.Forms.GroupBox();
			this.panel7 = new System.Windows.Forms.Panel();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.label30 = new System.Windows.Forms.Label();
			this.newVersionCheckTimeoutComboBox = new System.Windows.Forms.ComboBox();
			this.lastVersionCheckTimeLabel = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.disableWindowsKeyButton = new System.Windows.Forms.Button();
			this.label34 = new System.Windows.Forms.Label();
			this.enableWindowsKeyButton = new System.Windows.Forms.Button();
			this.autorunCheckBox = new System.Windows.Forms.CheckBox();
			this.autosaveGroupBox = new System.Windows.Forms.GroupBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.enableAutosaveCheckBox = new System.Windows.Forms.CheckBox();
			this.autosaveIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label43 = new System.Windows.Forms.Label();
			this.lastAutosaveTimeLabel = new System.Windows.Forms.Label();
			this.label46 = new System.Windows.Forms.Label();
			this.interfaceGroupBox = new System.Windows.Forms.GroupBox();
			this.voiceMessagesCheckBox = new System.Windows.Forms.CheckBox();
			this.displayStartupTipsCheckBox = new System.Windows.Forms.CheckBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.displayTimeInHoursCheckBox = new System.Windows.Forms.CheckBox();
			this.label35 = new System.Windows.Forms.Label();
			this.overlayWindowLocationComboBox = new System.Windows.Forms.ComboBox();
			this.displayGameLauncherCheckBox = new System.Windows.Forms.CheckBox();
			this.displayBalloonTooltipsCheckBox = new System.Windows.Forms.CheckBox();
			this.userProfilesGroupBox = new System.Windows.Forms.GroupBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.groupBox23 = new System.Windows.Forms.GroupBox();
			this.addUserProfileButton = new System.Windows.Forms.Button();
			this.userProfilesListBox = new System.Windows.Forms.ListBox();
			this.editUserProfileButton = new System.Windows.Forms.Button();
			this.removeUserProfileButton = new System.Windows.Forms.Button();
			this.userDataLocationTextBox = new System.Windows.Forms.TextBox();
			this.openUserDataFolderButton = new System.Windows.Forms.Button();
			this.label36 = new System.Windows.Forms.Label();
			this.interfaceLanguageGroupBox = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.restartApplicationButton = new System.Windows.Forms.Button();
			this.languageComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.userActivityGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.userInactivityTimeoutNumericUpDown)).BeginInit();
			this.gameDetectionGroupBox.SuspendLayout();
			this.operatingSystemGroupBox.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.autosaveGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.autosaveIntervalNumericUpDown)).BeginInit();
			this.interfaceGroupBox.SuspendLayout();
			this.userProfilesGroupBox.SuspendLayout();
			this.groupBox23.SuspendLayout();
			this.interfaceLanguageGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.userActivityGroupBox);
			this.panel1.Controls.Add(this.gameDetectionGroupBox);
			this.panel1.Controls.Add(this.operatingSystemGroupBox);
			this.panel1.Controls.Add(this.autosaveGroupBox);
			this.panel1.Controls.Add(this.interfaceGroupBox);
			this.panel1.Controls.Add(this.userProfilesGroupBox);
			this.panel1.Controls.Add(this.interfaceLanguageGroupBox);
			this.panel1.Location = new System.Drawing.Point(3, 19);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(794, 578);
			this.panel1.TabIndex = 13;
			// 
			// userActivityGroupBox
			// 
			this.userActivityGroupBox.Controls.Add(this.panel8);
			this.userActivityGroupBox.Controls.Add(this.collectControllerUsageStatsCheckBox);
			this.userActivityGroupBox.Controls.Add(this.gamingDevicesListBox);
			this.userActivityGroupBox.Controls.Add(this.label11);
			this.userActivityGroupBox.Controls.Add(this.userInactivityTimeoutNumericUpDown);
			this.userActivityGroupBox.Controls.Add(this.label6);
			this.userActivityGroupBox.Controls.Add(this.detectUserActivityCheckBox);
			this.userActivityGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.userActivityGroupBox.ForeColor = System.Drawing.Color.SteelBlue;
			this.userActivityGroupBox.Location = new System.Drawing.Point(0, 1085);
			this.userActivityGroupBox.Name = "userActivityGroupBox";
			this.userActivityGroupBox.Size = new System.Drawing.Size(775, 250);
			this.userActivityGroupBox.TabIndex = 11;
			this.userActivityGroupBox.TabStop = false;
			this.userActivityGroupBox.Text = "User activity detection";
			// 
			// panel8
			// 
			this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel8.BackColor = System.Drawing.Color.DarkGray;
			this.panel8.Location = new System.Drawing.Point(6, 319);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(763, 15);
			this.panel8.TabIndex = 11;
			// 
			// collectControllerUsageStatsCheckBox
			// 
			this.collectControllerUsageStatsCheckBox.AutoSize = true;
			this.collectControllerUsageStatsCheckBox.Checked = true;
			this.collectControllerUsageStatsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.collectControllerUsageStatsCheckBox.ForeColor = System.Drawing.Color.Black;
			this.collectControllerUsageStatsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.collectControllerUsageStatsCheckBox.Location = new System.Drawing.Point(6, 93);
			this.collectControllerUsageStatsCheckBox.Name = "collectControllerUsageStatsCheckBox";
			this.collectControllerUsageStatsCheckBox.Size = new System.Drawing.Size(249, 20);
			this.collectControllerUsageStatsCheckBox.TabIndex = 6;
			this.collectControllerUsageStatsCheckBox.Text = "Collect controller usage statistics";
			this.collectControllerUsageStatsCheckBox.UseVisualStyleBackColor = true;
			this.collectControllerUsageStatsCheckBox.CheckedChanged += new System.EventHandler(this.collectControllerUsageStatsCheckBox_CheckedChanged);
			// 
			// gamingDevicesListBox
			// 
			this.gamingDevicesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gamingDevicesListBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gamingDevicesListBox.FormattingEnabled = true;
			this.gamingDevicesListBox.ItemHeight = 16;
			this.gamingDevicesListBox.Location = new System.Drawing.Point(6, 135);
			this.gamingDevicesListBox.Name = "gamingDevicesListBox";
			this.gamingDevicesListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.gamingDevicesListBox.Size = new System.Drawing.Size(763, 84);
			this.gamingDevicesListBox.TabIndex = 5;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.ForeColor = System.Drawing.Color.Black;
			this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label11.Location = new System.Drawing.Point(3, 116);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(199, 16);
			this.label11.TabIndex = 4;
			this.label11.Text = "Detected gaming devices list";
			// 
			// userInactivityTimeoutNumericUpDown
			// 
			this.userInactivityTimeoutNumericUpDown.Location = new System.Drawing.Point(6, 64);
			this.userInactivityTimeoutNumericUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
			this.userInactivityTimeoutNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.userInactivityTimeoutNumericUpDown.Name = "userInactivityTimeoutNumericUpDown";
			this.userInactivityTimeoutNumericUpDown.Size = new System.Drawing.Size(50, 23);
			this.userInactivityTimeoutNumericUpDown.TabIndex = 2;
			this.userInactivityTimeoutNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.userInactivityTimeoutNumericUpDown.ValueChanged += new System.EventHandler(this.userInactivityTimeoutNumericUpDown_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label6.Location = new System.Drawing.Point(3, 45);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(487, 16);
			this.label6.TabIndex = 1;
			this.label6.Text = "User is inactive if not present for the following time interval (in minutes)";
			// 
			// detectUserActivityCheckBox
			// 
			this.detectUserActivityCheckBox.AutoSize = true;
			this.detectUserActivityCheckBox.Checked = true;
			this.detectUserActivityCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.detectUserActivityCheckBox.ForeColor = System.Drawing.Color.Black;
			this.detectUserActivityCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.detectUserActivityCheckBox.Location = new System.Drawing.Point(6, 22);
			this.detectUserActivityCheckBox.Name = "detectUserActivityCheckBox";
			this.detectUserActivityCheckBox.Size = new System.Drawing.Size(490, 20);
			this.detectUserActivityCheckBox.TabIndex = 0;
			this.detectUserActivityCheckBox.Text = "Detect user activity (use of mouse, keyboard, joysticks, wheels etc.)";
			this.detectUserActivityCheckBox.UseVisualStyleBackColor = true;
			this.detectUserActivityCheckBox.CheckedChanged += new System.EventHandler(this.detectUserActivityCheckBox_CheckedChanged);
			// 
			// gameDetectionGroupBox
			// 
			this.gameDetectionGroupBox.Controls.Add(this.primaryVideoAdapterTextBox);
			this.gameDetectionGroupBox.Controls.Add(this.label20);
			this.gameDetectionGroupBox.Controls.Add(this.panel6);
			this.gameDetectionGroupBox.Controls.Add(this.requireExclusiveFullscreenModeCheckBox);
			this.gameDetectionGroupBox.Controls.Add(this.requireRenderLibraryReferenceCheckBox);
			this.gameDetectionGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.gameDetectionGroupBox.ForeColor = System.Drawing.Color.SteelBlue;
			this.gameDetectionGroupBox.Location = new System.Drawing.Point(0, 945);
			this.gameDetectionGroupBox.Name = "gameDetectionGroupBox";
			this.gameDetectionGroupBox.Size = new System.Drawing.Size(775, 140);
			this.gameDetectionGroupBox.TabIndex = 9;
			this.gameDetectionGroupBox.TabStop = false;
			this.gameDetectionGroupBox.Text = "Game detection algorithm";
			// 
			// primaryVideoAdapterTextBox
			// 
			this.primaryVideoAdapterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.primaryVideoAdapterTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.primaryVideoAdapterTextBox.Location = new System.Drawing.Point(6, 90);
			this.primaryVideoAdapterTextBox.Name = "primaryVideoAdapterTextBox";
			this.primaryVideoAdapterTextBox.ReadOnly = true;
			this.primaryVideoAdapterTextBox.Size = new System.Drawing.Size(763, 23);
			this.primaryVideoAdapterTextBox.TabIndex = 12;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.ForeColor = System.Drawing.Color.Black;
			this.label20.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label20.Location = new System.Drawing.Point(3, 71);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(152, 16);
			this.label20.TabIndex = 11;
			this.label20.Text = "Primary video adapter";
			// 
			// panel6
			// 
			this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel6.BackColor = System.Drawing.Color.DarkGray;
			this.panel6.Location = new System.Drawing.Point(6, 119);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(763, 15);
			this.panel6.TabIndex = 10;
			// 
			// requireExclusiveFullscreenModeCheckBox
			// 
			this.requireExclusiveFullscreenModeCheckBox.AutoSize = true;
			this.requireExclusiveFullscreenModeCheckBox.Checked = true;
			this.requireExclusiveFullscreenModeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.requireExclusiveFullscreenModeCheckBox.ForeColor = System.Drawing.Color.Black;
			this.requireExclusiveFullscreenModeCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.requireExclusiveFullscreenModeCheckBox.Location = new System.Drawing.Point(6, 48);
			this.requireExclusiveFullscreenModeCheckBox.Name = "requireExclusiveFullscreenModeCheckBox";
			this.requireExclusiveFullscreenModeCheckBox.Size = new System.Drawing.Size(298, 20);
			this.requireExclusiveFullscreenModeCheckBox.TabIndex = 9;
			this.requireExclusiveFullscreenModeCheckBox.Text = "Require DirectX exclusive fulscreen mode";
			this.requireExclusiveFullscreenModeCheckBox.UseVisualStyleBackColor = true;
			this.requireExclusiveFullscreenModeCheckBox.CheckedChanged += new System.EventHandler(this.requireExclusiveFullscreenModeCheckBox_CheckedChanged);
			// 
			// requireRenderLibraryReferenceCheckBox
			// 
			this.requireRenderLibraryReferenceCheckBox.AutoSize = true;
			this.requireRenderLibraryReferenceCheckBox.Checked = true;
			this.requireRenderLibraryReferenceCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.requireRenderLibraryReferenceCheckBox.ForeColor = System.Drawing.Color.Black;
			this.requireRenderLibraryReferenceCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.requireRenderLibraryReferenceCheckBox.Location = new System.Drawing.Point(6, 22);
			this.requireRenderLibraryReferenceCheckBox.Name = "requireRenderLibraryReferenceCheckBox";
			this.requireRenderLibraryReferenceCheckBox.Size = new System.Drawing.Size(314, 20);
			this.requireRenderLibraryReferenceCheckBox.TabIndex = 8;
			this.requireRenderLibraryReferenceCheckBox.Text = "Require DirectX or OpenGL library reference";
			this.requireRenderLibraryReferenceCheckBox.UseVisualStyleBackColor = true;
			this.requireRenderLibraryReferenceCheckBox.CheckedChanged += new System.EventHandler(this.requireRenderLibraryReferenceCheckBox_CheckedChanged);
			// 
			// operatingSystemGroupBox
			// 
			this.operatingSystemGroupBox.Controls.Add(this.panel7);
			this.operatingSystemGroupBox.Controls.Add(this.groupBox11);
			this.operatingSystemGroupBox.Controls.Add(this.groupBox10);
			this.operatingSystemGroupBox.Controls.Add(this.autorunCheckBox);
			this.operatingSystemGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.operatingSystemGroupBox.ForeColor = System.Drawing.Color.SteelBlue;
			this.operatingSystemGroupBox.Location = new System.Drawing.Point(0, 655);
			this.operatingSystemGroupBox.Name = "operatingSystemGroupBox";
			this.operatingSystemGroupBox.Size = new System.Drawing.Size(775, 235);
			this.operatingSystemGroupBox.TabIndex = 7;
			this.operatingSystemGroupBox.TabStop = false;
			this.operatingSystemGroupBox.Text = "Operating system";
			// 
			// panel7
			// 
			this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel7.BackColor = System.Drawing.Color.DarkGray;
			this.panel7.Location = new System.Drawing.Point(6, 214);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(763, 15);
			this.panel7.TabIndex = 18;
			// 
			// groupBox11
			// 
			this.groupBox11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox11.Controls.Add(this.label30);
			this.groupBox11.Controls.Add(this.newVersionCheckTimeoutComboBox);
			this.groupBox11.Controls.Add(this.lastVersionCheckTimeLabel);
			this.groupBox11.Controls.Add(this.label31);
			this.groupBox11.ForeColor = System.Drawing.Color.SteelBlue;
			this.groupBox11.Location = new System.Drawing.Point(6, 109);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(763, 100);
			this.groupBox11.TabIndex = 17;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Application update";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.ForeColor = System.Drawing.Color.Black;
			this.label30.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label30.Location = new System.Drawing.Point(3, 19);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(293, 16);
			this.label30.TabIndex = 9;
			this.label30.Text = "Check for new available application version";
			// 
			// newVersionCheckTimeoutComboBox
			// 
			this.newVersionCheckTimeoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newVersionCheckTimeoutComboBox.FormattingEnabled = true;
			this.newVersionCheckTimeoutComboBox.Items.AddRange(new object[] {
			"{Application_UpdateCheck_Interval_Never}",
			"{Application_UpdateCheck_Interval_EveryDay}",
			"{Application_UpdateCheck_Interval_EveryWeek}",
			"{Application_UpdateCheck_Interval_EveryMonth}"});
			this.newVersionCheckTimeoutComboBox.Location = new System.Drawing.Point(6, 38);
			this.newVersionCheckTimeoutComboBox.Name = "newVersionCheckTimeoutComboBox";
			this.newVersionCheckTimeoutComboBox.Size = new System.Drawing.Size(150, 24);
			this.newVersionCheckTimeoutComboBox.TabIndex = 10;
			this.newVersionCheckTimeoutComboBox.SelectedIndexChanged += new System.EventHandler(this.newVersionCheckTimeoutComboBox_SelectedIndexChanged);
			// 
			// lastVersionCheckTimeLabel
			// 
			this.lastVersionCheckTimeLabel.AutoSize = true;
			this.lastVersionCheckTimeLabel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
			this.lastVersionCheckTimeLabel.ForeColor = System.Drawing.Color.Black;
			this.lastVersionCheckTimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lastVersionCheckTimeLabel.Location = new System.Drawing.Point(3, 81);
			this.lastVersionCheckTimeLabel.Name = "lastVersionCheckTimeLabel";
			this.lastVersionCheckTimeLabel.Size = new System.Drawing.Size(51, 16);
			this.lastVersionCheckTimeLabel.TabIndex = 12;
			this.lastVersionCheckTimeLabel.Text = "Never";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.ForeColor = System.Drawing.Color.Black;
			this.label31.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label31.Location = new System.Drawing.Point(3, 65);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(222, 16);
			this.label31.TabIndex = 11;
			this.label31.Text = "Last version check performed at";
			// 
			// groupBox10
			// 
			this.groupBox10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox10.Controls.Add(this.disableWindowsKeyButton);
			this.groupBox10.Controls.Add(this.label34);
			this.groupBox10.Controls.Add(this.enableWindowsKeyButton);
			this.groupBox10.ForeColor = System.Drawing.Color.SteelBlue;
			this.groupBox10.Location = new System.Drawing.Point(6, 48);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(763, 55);
			this.groupBox10.TabIndex = 16;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Keyboard - «Windows Logo» key";
			// 
			// disableWindowsKeyButton
			// 
			this.disableWindowsKeyButton.ForeColor = System.Drawing.Color.Black;
			this.disableWindowsKeyButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.disableWindowsKeyButton.Location = new System.Drawing.Point(6, 22);
			this.disableWindowsKeyButton.Name = "disableWindowsKeyButton";
			this.disableWindowsKeyButton.Size = new System.Drawing.Size(100, 25);
			this.disableWindowsKeyButton.TabIndex = 13;
			this.disableWindowsKeyButton.Text = "Disable key";
			this.disableWindowsKeyButton.UseVisualStyleBackColor = true;
			this.disableWindowsKeyButton.Click += new System.EventHandler(this.disableWindowsKeyButton_Click);
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.ForeColor = System.Drawing.Color.Green;
			this.label34.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label34.Location = new System.Drawing.Point(218, 25);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(385, 16);
			this.label34.TabIndex = 15;
			this.label34.Text = "(restart operating system for this setting to take effect)";
			// 
			// enableWindowsKeyButton
			// 
			this.enableWindowsKeyButton.ForeColor = System.Drawing.Color.Black;
			this.enableWindowsKeyButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.enableWindowsKeyButton.Location = new System.Drawing.Point(112, 22);
			this.enableWindowsKeyButton.Name = "enableWindowsKeyButton";
			this.enableWindowsKeyButton.Size = new System.Drawing.Size(100, 25);
			this.enableWindowsKeyButton.TabIndex = 14;
			this.enableWindowsKeyButton.Text = "Enable key";
			this.enableWindowsKeyButton.UseVisualStyleBackColor = true;
			this.enableWindowsKeyButton.Click += new System.EventHandler(this.enableWindowsKeyButton_Click);
			// 
			// autorunCheckBox
			// 
			this.autorunCheckBox.AutoSize = true;
			this.autorunCheckBox.Checked = true;
			this.autorunCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autorunCheckBox.ForeColor = System.Drawing.Color.Black;
			this.autorunCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.autorunCheckBox.Location = new System.Drawing.Point(6, 22);
			this.autorunCheckBox.Name = "autorunCheckBox";
			this.autorunCheckBox.Size = new System.Drawing.Size(338, 20);
			this.autorunCheckBox.TabIndex = 7;
			this.autorunCheckBox.Text = "Start application automatically on system boot";
			this.autorunCheckBox.UseVisualStyleBackColor = true;
			this.autorunCheckBox.CheckedChanged += new System.EventHandler(this.autorunCheckBox_CheckedChanged);
			// 
			// autosaveGroupBox
			// 
			this.autosaveGroupBox.Controls.Add(this.panel5);
			this.autosaveGroupBox.Controls.Add(this.enableAutosaveCheckBox);
			this.autosaveGroupBox.Controls.Add(this.autosaveIntervalNumericUpDown);
			this.autosaveGroupBox.Controls.Add(this.label43);
			this.autosaveGroupBox.Controls.Add(this.lastAutosaveTimeLabel);
			this.autosaveGroupBox.Controls.Add(this.label46);
			this.autosaveGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.autosaveGroupBox.ForeColor = System.Drawing.Color.SteelBlue;
			this.autosaveGroupBox.Location = new System.Drawing.Point(0, 505);
			this.autosaveGroupBox.Name = "autosaveGroupBox";
			this.autosaveGroupBox.Size = new System.Drawing.Size(775, 150);
			this.autosaveGroupBox.TabIndex = 18;
			this.autosaveGroupBox.TabStop = false;
			this.autosaveGroupBox.Text = "Autosave feature";
			// 
			// panel5
			// 
			this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel5.BackColor = System.Drawing.Color.DarkGray;
			this.panel5.Location = new System.Drawing.Point(6, 129);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(763, 15);
			this.panel5.TabIndex = 15;
			// 
			// enableAutosaveCheckBox
			// 
			this.enableAutosaveCheckBox.AutoSize = true;
			this.enableAutosaveCheckBox.Checked = true;
			this.enableAutosaveCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.enableAutosaveCheckBox.ForeColor = System.Drawing.Color.Black;
			this.enableAutosaveCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.enableAutosaveCheckBox.Location = new System.Drawing.Point(6, 22);
			this.enableAutosaveCheckBox.Name = "enableAutosaveCheckBox";
			this.enableAutosaveCheckBox.Size = new System.Drawing.Size(189, 20);
			this.enableAutosaveCheckBox.TabIndex = 14;
			this.enableAutosaveCheckBox.Text = "Enable autosave feature";
			this.enableAutosaveCheckBox.UseVisualStyleBackColor = true;
			this.enableAutosaveCheckBox.CheckedChanged += new System.EventHandler(this.enableAutosaveCheckBox_CheckedChanged);
			// 
			// autosaveIntervalNumericUpDown
			// 
			this.autosaveIntervalNumericUpDown.Location = new System.Drawing.Point(6, 64);
			this.autosaveIntervalNumericUpDown.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
			this.autosaveIntervalNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.autosaveIntervalNumericUpDown.Name = "autosaveIntervalNumericUpDown";
			this.autosaveIntervalNumericUpDown.Size = new System.Drawing.Size(50, 23);
			this.autosaveIntervalNumericUpDown.TabIndex = 13;
			this.autosaveIntervalNumericUpDown.Value = new decimal(new int[] { 60, 0, 0, 0 });
			this.autosaveIntervalNumericUpDown.ValueChanged += new System.EventHandler(this.autosaveIntervalNumericUpDown_ValueChanged);
			// 
			// label43
			// 
			this.label43.AutoSize = true;
			this.label43.ForeColor = System.Drawing.Color.Black;
			this.label43.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label43.Location = new System.Drawing.Point(3, 45);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(427, 16);
			this.label43.TabIndex = 9;
			this.label43.Text = "Interval of automatic saving of all application data (in minutes)";
			// 
			// lastAutosaveTimeLabel
			// 
			this.lastAutosaveTimeLabel.AutoSize = true;
			this.lastAutosaveTimeLabel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
			this.lastAutosaveTimeLabel.ForeColor = System.Drawing.Color.Black;
			this.lastAutosaveTimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lastAutosaveTimeLabel.Location = new System.Drawing.Point(3, 107);
			this.lastAutosaveTimeLabel.Name = "lastAutosaveTimeLabel";
			this.lastAutosaveTimeLabel.Size = new System.Drawing.Size(51, 16);
			this.lastAutosaveTimeLabel.TabIndex = 12;
			this.lastAutosaveTimeLabel.Text = "Never";
			// 
			// label46
			// 
			this.label46.AutoSize = true;
			this.label46.ForeColor = System.Drawing.Color.Black;
			this.label46.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label46.Location = new System.Drawing.Point(3, 91);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(233, 16);
			this.label46.TabIndex = 11;
			this.label46.Text = "Last automatic save performed at";
			// 
			// interfaceGroupBox
			// 
			this.interfaceGroupBox.Controls.Add(this.voiceMessagesCheckBox);
			this.interfaceGroupBox.Controls.Add(this.displayStartupTipsCheckBox);
			this.interfaceGroupBox.Controls.Add(this.panel4);
			this.interfaceGroupBox.Controls.Add(this.displayTimeInHoursCheckBox);
			this.interfaceGroupBox.Controls.Add(this.label35);
			this.interfaceGroupBox.Controls.Add(this.overlayWindowLocationComboBox);
			this.interfaceGroupBox.Controls.Add(this.displayGameLauncherCheckBox);
			this.interfaceGroupBox.Controls.Add(this.displayBalloonTooltipsCheckBox);
			this.interfaceGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.interfaceGroupBox.ForeColor = System.Drawing.Color.SteelBlue;
			this.interfaceGroupBox.Location = new System.Drawing.Point(0, 285);
			this.interfaceGroupBox.Name = "interfaceGroupBox";
			this.interfaceGroupBox.Size = new System.Drawing.Size(775, 220);
			this.interfaceGroupBox.TabIndex = 10;
			this.interfaceGroupBox.TabStop = false;
			this.interfaceGroupBox.Text = "Interface";
			// 
			// voiceMessagesCheckBox
			// 
			this.voiceMessagesCheckBox.AutoSize = true;
			this.voiceMessagesCheckBox.ForeColor = System.Drawing.Color.Black;
			this.voiceMessagesCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.voiceMessagesCheckBox.Location = new System.Drawing.Point(6, 126);
			this.voiceMessagesCheckBox.Name = "voiceMessagesCheckBox";
			this.voiceMessagesCheckBox.Size = new System.Drawing.Size(160, 20);
			this.voiceMessagesCheckBox.TabIndex = 15;
			this.voiceMessagesCheckBox.Text = "Use voice messages";
			this.voiceMessagesCheckBox.UseVisualStyleBackColor = true;
			this.voiceMessagesCheckBox.CheckedChanged += new System.EventHandler(this.voiceMessagesCheckBox_CheckedChanged);
			// 
			// displayStartupTipsCheckBox
			// 
			this.displayStartupTipsCheckBox.AutoSize = true;
			this.displayStartupTipsCheckBox.Checked = true;
			this.displayStartupTipsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.displayStartupTipsCheckBox.ForeColor = System.Drawing.Color.Black;
			this.displayStartupTipsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.displayStartupTipsCheckBox.Location = new System.Drawing.Point(6, 100);
			this.displayStartupTipsCheckBox.Name = "displayStartupTipsCheckBox";
			this.displayStartupTipsCheckBox.Size = new System.Drawing.Size(174, 20);
			this.displayStartupTipsCheckBox.TabIndex = 14;
			this.displayStartupTipsCheckBox.Text = "Display tips at startup";
			this.displayStartupTipsCheckBox.UseVisualStyleBackColor = true;
			this.displayStartupTipsCheckBox.CheckedChanged += new System.EventHandler(this.displayStartupTipsCheckBox_CheckedChanged);
			// 
			// panel4
			// 
			this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel4.BackColor = System.Drawing.Color.DarkGray;
			this.panel4.Location = new System.Drawing.Point(6, 199);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(763, 15);
			this.panel4.TabIndex = 13;
			// 
			// displayTimeInHoursCheckBox
			// 
			this.displayTimeInHoursCheckBox.AutoSize = true;
			this.displayTimeInHoursCheckBox.ForeColor = System.Drawing.Color.Black;
			this.displayTimeInHoursCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.displayTimeInHoursCheckBox.Location = new System.Drawing.Point(6, 74);
			this.displayTimeInHoursCheckBox.Name = "displayTimeInHoursCheckBox";
			this.displayTimeInHoursCheckBox.Size = new System.Drawing.Size(163, 20);
			this.displayTimeInHoursCheckBox.TabIndex = 12;
			this.displayTimeInHoursCheckBox.Text = "Display time in hours";
			this.displayTimeInHoursCheckBox.UseVisualStyleBackColor = true;
			this.displayTimeInHoursCheckBox.CheckedChanged += new System.EventHandler(this.displayTimeInHoursCheckBox_CheckedChanged);
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.ForeColor = System.Drawing.Color.Black;
			this.label35.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label35.Location = new System.Drawing.Point(3, 149);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(327, 16);
			this.label35.TabIndex = 10;
			this.label35.Text = "Location of overlay window with gameplay timer";
			// 
			// overlayWindowLocationComboBox
			// 
			this.overlayWindowLocationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.overlayWindowLocationComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.overlayWindowLocationComboBox.FormattingEnabled = true;
			this.overlayWindowLocationComboBox.Location = new System.Drawing.Point(6, 168);
			this.overlayWindowLocationComboBox.Name = "overlayWindowLocationComboBox";
			this.overlayWindowLocationComboBox.Size = new System.Drawing.Size(150, 24);
			this.overlayWindowLocationComboBox.TabIndex = 9;
			this.overlayWindowLocationComboBox.SelectedIndexChanged += new System.EventHandler(this.overlayWindowLocationComboBox_SelectedIndexChanged);
			// 
			// displayGameLauncherCheckBox
			// 
			this.displayGameLauncherCheckBox.AutoSize = true;
			this.displayGameLauncherCheckBox.Checked = true;
			this.displayGameLauncherCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.displayGameLauncherCheckBox.ForeColor = System.Drawing.Color.Black;
			this.displayGameLauncherCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.displayGameLauncherCheckBox.Location = new System.Drawing.Point(6, 48);
			this.displayGameLauncherCheckBox.Name = "displayGameLauncherCheckBox";
			this.displayGameLauncherCheckBox.Size = new System.Drawing.Size(306, 20);
			this.displayGameLauncherCheckBox.TabIndex = 8;
			this.displayGameLauncherCheckBox.Text = "Display game launcher icon in system tray";
			this.displayGameLauncherCheckBox.UseVisualStyleBackColor = true;
			this.displayGameLauncherCheckBox.CheckedChanged += new System.EventHandler(this.displayGameLauncherCheckBox_CheckedChanged);
			// 
			// displayBalloonTooltipsCheckBox
			// 
			this.displayBalloonTooltipsCheckBox.AutoSize = true;
			this.displayBalloonTooltipsCheckBox.Checked = true;
			this.displayBalloonTooltipsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.displayBalloonTooltipsCheckBox.ForeColor = System.Drawing.Color.Black;
			this.displayBalloonTooltipsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.displayBalloonTooltipsCheckBox.Location = new System.Drawing.Point(6, 22);
			this.displayBalloonTooltipsCheckBox.Name = "displayBalloonTooltipsCheckBox";
			this.displayBalloonTooltipsCheckBox.Size = new System.Drawing.Size(278, 20);
			this.displayBalloonTooltipsCheckBox.TabIndex = 1;
			this.displayBalloonTooltipsCheckBox.Text = "Display balloon tooltips in system tray";
			this.displayBalloonTooltipsCheckBox.UseVisualStyleBackColor = true;
			this.displayBalloonTooltipsCheckBox.Click += new System.EventHandler(this.displayBalloonTooltipsCheckBox_Click);
			// 
			// userProfilesGroupBox
			// 
			this.userProfilesGroupBox.Controls.Add(this.panel3);
			this.userProfilesGroupBox.Controls.Add(this.groupBox23);
			this.userProfilesGroupBox.Controls.Add(this.userDataLocationTextBox);
			this.userProfilesGroupBox.Controls.Add(this.openUserDataFolderButton);
			this.userProfilesGroupBox.Controls.Add(this.label36);
			this.userProfilesGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.userProfilesGroupBox.ForeColor = System.Drawing.Color.SteelBlue;
			this.userProfilesGroupBox.Location = new System.Drawing.Point(0, 75);
			this.userProfilesGroupBox.Name = "userProfilesGroupBox";
			this.userProfilesGroupBox.Size = new System.Drawing.Size(775, 210);
			this.userProfilesGroupBox.TabIndex = 19;
			this.userProfilesGroupBox.TabStop = false;
			this.userProfilesGroupBox.Text = "User profiles";
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.BackColor = System.Drawing.Color.DarkGray;
			this.panel3.Location = new System.Drawing.Point(6, 189);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(763, 15);
			this.panel3.TabIndex = 24;
			// 
			// groupBox23
			// 
			this.groupBox23.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox23.Controls.Add(this.addUserProfileButton);
			this.groupBox23.Controls.Add(this.userProfilesListBox);
			this.groupBox23.Controls.Add(this.editUserProfileButton);
			this.groupBox23.Controls.Add(this.removeUserProfileButton);
			this.groupBox23.ForeColor = System.Drawing.Color.SteelBlue;
			this.groupBox23.Location = new System.Drawing.Point(6, 22);
			this.groupBox23.Name = "groupBox23";
			this.groupBox23.Size = new System.Drawing.Size(763, 116);
			this.groupBox23.TabIndex = 21;
			this.groupBox23.TabStop = false;
			this.groupBox23.Text = "Profile management";
			// 
			// addUserProfileButton
			// 
			this.addUserProfileButton.ForeColor = System.Drawing.Color.Black;
			this.addUserProfileButton.Location = new System.Drawing.Point(6, 19);
			this.addUserProfileButton.Name = "addUserProfileButton";
			this.addUserProfileButton.Size = new System.Drawing.Size(300, 25);
			this.addUserProfileButton.TabIndex = 9;
			this.addUserProfileButton.Text = "Add new profile";
			this.addUserProfileButton.UseVisualStyleBackColor = true;
			this.addUserProfileButton.Click += new System.EventHandler(this.addUserProfileButton_Click);
			// 
			// userProfilesListBox
			// 
			this.userProfilesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.userProfilesListBox.FormattingEnabled = true;
			this.userProfilesListBox.ItemHeight = 16;
			this.userProfilesListBox.Location = new System.Drawing.Point(312, 19);
			this.userProfilesListBox.Name = "userProfilesListBox";
			this.userProfilesListBox.Size = new System.Drawing.Size(445, 84);
			this.userProfilesListBox.TabIndex = 8;
			// 
			// editUserProfileButton
			// 
			this.editUserProfileButton.ForeColor = System.Drawing.Color.Black;
			this.editUserProfileButton.Location = new System.Drawing.Point(6, 50);
			this.editUserProfileButton.Name = "editUserProfileButton";
			this.editUserProfileButton.Size = new System.Drawing.Size(300, 25);
			this.editUserProfileButton.TabIndex = 10;
			this.editUserProfileButton.Text = "Edit selected profile";
			this.editUserProfileButton.UseVisualStyleBackColor = true;
			this.editUserProfileButton.Click += new System.EventHandler(this.editUserProfileButton_Click);
			// 
			// removeUserProfileButton
			// 
			this.removeUserProfileButton.ForeColor = System.Drawing.Color.Black;
			this.removeUserProfileButton.Location = new System.Drawing.Point(6, 81);
			this.removeUserProfileButton.Name = "removeUserProfileButton";
			this.removeUserProfileButton.Size = new System.Drawing.Size(300, 25);
			this.removeUserProfileButton.TabIndex = 11;
			this.removeUserProfileButton.Text = "Delete selected profile";
			this.removeUserProfileButton.UseVisualStyleBackColor = true;
			this.removeUserProfileButton.Click += new System.EventHandler(this.removeUserProfileButton_Click);
			// 
			// userDataLocationTextBox
			// 
			this.userDataLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.userDataLocationTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.userDataLocationTextBox.Location = new System.Drawing.Point(6, 160);
			this.userDataLocationTextBox.Name = "userDataLocationTextBox";
			this.userDataLocationTextBox.ReadOnly = true;
			this.userDataLocationTextBox.Size = new System.Drawing.Size(607, 23);
			this.userDataLocationTextBox.TabIndex = 6;
			// 
			// openUserDataFolderButton
			// 
			this.openUserDataFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.openUserDataFolderButton.ForeColor = System.Drawing.Color.Black;
			this.openUserDataFolderButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.openUserDataFolderButton.Location = new System.Drawing.Point(619, 160);
			this.openUserDataFolderButton.Name = "openUserDataFolderButton";
			this.openUserDataFolderButton.Size = new System.Drawing.Size(150, 25);
			this.openUserDataFolderButton.TabIndex = 7;
			this.openUserDataFolderButton.Text = "Display folder";
			this.openUserDataFolderButton.UseVisualStyleBackColor = true;
			this.openUserDataFolderButton.Click += new System.EventHandler(this.openUserDataFolderButton_Click);
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.ForeColor = System.Drawing.Color.Black;
			this.label36.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label36.Location = new System.Drawing.Point(6, 141);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(129, 16);
			this.label36.TabIndex = 5;
			this.label36.Text = "User data location";
			// 
			// interfaceLanguageGroupBox
			// 
			this.interfaceLanguageGroupBox.Controls.Add(this.panel2);
			this.interfaceLanguageGroupBox.Controls.Add(this.restartApplicationButton);
			this.interfaceLanguageGroupBox.Controls.Add(this.languageComboBox);
			this.interfaceLanguageGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.interfaceLanguageGroupBox.ForeColor = System.Drawing.Color.SteelBlue;
			this.interfaceLanguageGroupBox.Location = new System.Drawing.Point(0, 0);
			this.interfaceLanguageGroupBox.Name = "interfaceLanguageGroupBox";
			this.interfaceLanguageGroupBox.Size = new System.Drawing.Size(775, 75);
			this.interfaceLanguageGroupBox.TabIndex = 5;
			this.interfaceLanguageGroupBox.TabStop = false;
			this.interfaceLanguageGroupBox.Text = "Interface language";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.BackColor = System.Drawing.Color.DarkGray;
			this.panel2.Location = new System.Drawing.Point(6, 54);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(763, 15);
			this.panel2.TabIndex = 9;
			// 
			// restartApplicationButton
			// 
			this.restartApplicationButton.ForeColor = System.Drawing.Color.Black;
			this.restartApplicationButton.Location = new System.Drawing.Point(262, 21);
			this.restartApplicationButton.Name = "restartApplicationButton";
			this.restartApplicationButton.Size = new System.Drawing.Size(450, 25);
			this.restartApplicationButton.TabIndex = 8;
			this.restartApplicationButton.Text = "Restart apllication for this setting to take effect";
			this.restartApplicationButton.UseVisualStyleBackColor = true;
			this.restartApplicationButton.Click += new System.EventHandler(this.restartApplicationButton_Click);
			// 
			// languageComboBox
			// 
			this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.languageComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.languageComboBox.FormattingEnabled = true;
			this.languageComboBox.Location = new System.Drawing.Point(6, 22);
			this.languageComboBox.Name = "languageComboBox";
			this.languageComboBox.Size = new System.Drawing.Size(250, 24);
			this.languageComboBox.TabIndex = 2;
			this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.languageComboBox_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.Green;
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(357, 16);
			this.label2.TabIndex = 14;
			this.label2.Text = "Settings are saved automatically on application exit.";
			// 
			// SettingsUserControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "SettingsUserControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.Load += new System.EventHandler(this.SettingsUserControl_Load);
			this.panel1.ResumeLayout(false);
			this.userActivityGroupBox.ResumeLayout(false);
			this.userActivityGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.userInactivityTimeoutNumericUpDown)).EndInit();
			this.gameDetectionGroupBox.ResumeLayout(false);
			this.gameDetectionGroupBox.PerformLayout();
			this.operatingSystemGroupBox.ResumeLayout(false);
			this.operatingSystemGroupBox.PerformLayout();
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.autosaveGroupBox.ResumeLayout(false);
			this.autosaveGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.autosaveIntervalNumericUpDown)).EndInit();
			this.interfaceGroupBox.ResumeLayout(false);
			this.interfaceGroupBox.PerformLayout();
			this.userProfilesGroupBox.ResumeLayout(false);
			this.userProfilesGroupBox.PerformLayout();
			this.groupBox23.ResumeLayout(false);
			this.interfaceLanguageGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}

	#endregion
}
