/*
 * Holds the one shared instance that picks the data folders when constructed. After Initialize is
 * called, it builds localization, user profiles, entities, the game detector, the speech
 * synthesizer and the overlay and notification forms in a fixed order, then loads the current
 * profile's data. Other code reaches these objects through the Instance getters and calls the
 * Indicate, Speak and notification methods to show the running application through the tray icon,
 * overlay and voice. The form fields are set back to null when their forms close, and the
 * notification methods check for that. Dispose releases the forms first, then the detector,
 * synthesizer, icons, entities and localization.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Support;
using GameplayTimeTracker.Properties;
using System.Speech.Synthesis;

namespace GameplayTimeTracker
{
	// Singleton class that holds core application code.
	sealed class ApplicationCore : IDisposable
	{
		/// <summary>
		/// The static initializer runs the private constructor on first use of the class, so an
		/// exception from the constructor's directory creation surfaces as a
		/// TypeInitializationException on that first access.
		/// </summary>
		static readonly ApplicationCore SingletonInstance = new ApplicationCore();

		private readonly string userDataPath; // Contains user configuration files and runtime log files that grows with runtime.
		private readonly string appDataPath; // Contains executable files, resources and some updatable reference information.
		/// <summary>
		/// Always the Profiles subfolder of userDataPath, ending in a path delimiter; the
		/// constructor creates it.
		/// </summary>
		private readonly string userProfilesPath;
		/// <summary>
		/// Set at the end of the first Dispose call, so a later call returns at once.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Read once in the constructor and used to scale every group icon from a 48-pixel base.
		/// </summary>
		private float desktopDpi;
		private GameDetector gameDetector;
		private Entities entities;
		private MyLocalization localization;
		private UserProfiles userProfiles;
		private SpeechSynthesizer speechSynthesizer;

		/// <summary>
		/// Created in Initialize but left empty there; the GroupIcons getter fills it on first
		/// read.
		/// </summary>
		private ImageList groupIcons;
		private PackageDebugSettings packageDebugSettings;

		private HiddenForm hiddenFormInstance;
		private OverlayForm overlayFormInstance;
		private NotificationForm notificationFormInstance;
		private MainForm mainFormInstance;

		/// <summary>
		/// Becomes true only when Initialize reaches its end; any early return leaves it false.
		/// </summary>
		private bool initialized;

		//-----------------------------------------------------------------------------
		// Lifecycle
		//-----------------------------------------------------------------------------

		private ApplicationCore()
		{
			// Three outcomes: if the shared program data folder for the application exists, it is
			// used; otherwise the startup folder is used; and if its UserData subfolder cannot be
			// written to, the program data folder is used after all.
			var programDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			var gttProgramDataFolder = Path.Combine(programDataFolder, "Gameplay Time Tracker");
			if (Directory.Exists(gttProgramDataFolder)) {
				// Use ProgramData as a base path for application data if it exists.
				appDataPath = Files.AddTrailingPathDelimiter(gttProgramDataFolder);
				userDataPath = Files.AddTrailingPathDelimiter(Path.Combine(AppDataPath, "UserData"));
			} else {
				appDataPath = Files.AddTrailingPathDelimiter(System.Windows.Forms.Application.StartupPath);
				userDataPath = Files.AddTrailingPathDelimiter(Path.Combine(AppDataPath, "UserData"));
				// IsPathWritable also creates the UserData folder when it can, so this check has a
				// side effect.
				if (!IsPathWritable(UserDataPath)) {
					// If the main user data folder is not writable ...
					appDataPath = Files.AddTrailingPathDelimiter(Path.Combine(programDataFolder, "Gameplay Time Tracker"));
					userDataPath = Files.AddTrailingPathDelimiter(Path.Combine(AppDataPath, "UserData"));
				}
			}

			// Log files take the executable's name but sit in AppDataPath; for example, an
			// executable named Tracker.exe gives Tracker.log and Tracker.Exceptions.log.
			var exePath = Path.Combine(AppDataPath, Path.GetFileName(System.Windows.Forms.Application.ExecutablePath));
			Log.LogFileName = Path.ChangeExtension(exePath, ".log");
			Log.ExceptionLogFileName = Path.ChangeExtension(exePath, ".Exceptions.log");

			userProfilesPath = Files.AddTrailingPathDelimiter(Path.Combine(UserDataPath, "Profiles"));
			// May throw an exception.
			Directory.CreateDirectory(UserProfilesPath);

			desktopDpi = Support.Drawing.GetDesktopDpi();
		}

		public static ApplicationCore Instance {
			get {
				return SingletonInstance;
			}
		}

		public String UserDataPath {
			get {
				return userDataPath;
			}
		}

		public String AppDataPath {
			get {
				return appDataPath;
			}
		}

		public String UserProfilesPath {
			get {
				return userProfilesPath;
			}
		}

		public float DesktopDpi {
			get {
				return desktopDpi;
			}
		}

		public IGameDetector GameDetector {
			get {
				// Returns null until Initialize has created the detector.
				return gameDetector as IGameDetector;
			}
		}

		public PackageDebugSettings PackageDebugSettings {
			get {
				return packageDebugSettings;
			}
		}

		public ILocalization Localization {
			get {
				return localization as ILocalization;
			}
		}

		public Entities Entities {
			get {
				return entities;
			}
		}

		public UserProfiles UserProfiles {
			get {
				return userProfiles;
			}
		}

		public HiddenForm HiddenFormInstance {
			//OverlayForm uses this property, while OverlayForm is constructed before HiddenForm.
			get {
				// Created on first access so that it exists whether OverlayForm or Initialize
				// reaches it first.
				if (hiddenFormInstance == null) {
					hiddenFormInstance = new HiddenForm();
				}
				return hiddenFormInstance;
			}
		}

		public MainForm MainFormInstance {
			get {
				return mainFormInstance;
			}
		}

		public ImageList GroupIcons {
			get {
				// groupIcons is only created in Initialize, so this getter must not be read before
				// then; an empty list is filled once, on the first read.
				if (groupIcons.Images.Count == 0) {
					FillGroupIconsList();
				}
				return groupIcons;
			}
		}

		public bool Initialized {
			get {
				return initialized;
			}
		}

		//-----------------------------------------------------------------------------
		// Methods
		//-----------------------------------------------------------------------------

		public bool Initialize()
		{
			// The order below matters: the log file is reset first, localization must exist before
			// profiles and entities, and profile data must be loaded before statistics are checked
			// and the detector starts.
			Log.DeleteLogFile();
			Log.LogEventToFile("Program start");
			Log.LogEventToFile("OS version: " + Environment.OSVersion.VersionString);
			Log.LogEventToFile("Font smoothing: " + Support.Drawing.GetSystemTextRenderingHint());

			// This image list is sized and scaled according the sizes and scale of the main form tabs.
			int groupIconSize = Support.Drawing.ScaleToDesktopDpi(48, desktopDpi);
			// The size computed above is used again in FillGroupIconsList, so the prebuilt list
			// and the images added to it match.
			groupIcons = new ImageList();
			groupIcons.ImageSize = new Size(groupIconSize, groupIconSize);
			groupIcons.ColorDepth = ColorDepth.Depth32Bit;
			groupIcons.TransparentColor = Color.Transparent;

			// Localization of the application must be initialized before user profiles initialization.
			var resourcesPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources");
			// Returning here leaves localization, profiles, entities and the forms unset, and
			// Initialized stays false.
			if (!File.Exists(Path.Combine(resourcesPath, "GameplayTimeTracker.resources"))) {
				Log.LogEventToFile("Main localization file is not available!");
				return false;
			}
			localization = new MyLocalization(resourcesPath);

			userProfiles = new UserProfiles();
			entities = new Entities();
			gameDetector = new GameDetector();

			// The unknown group's icon is set here so it is ready before FillGroupIconsList copies
			// group icons into the list.
			entities.Groups.UnknownGroup.Icon.Bitmap = Support.Drawing.GetScaledImage(Resources.group_unknown, groupIconSize, groupIconSize);

			// A missing or failing synthesizer is only logged; SpeakText and SetVoiceMesagesVolume
			// check for null. The volume uses the synthesizer's 0 to 100 scale.
			try {
				speechSynthesizer = new SpeechSynthesizer();
				speechSynthesizer.SetOutputToDefaultAudioDevice();
				speechSynthesizer.Volume = 50;
				speechSynthesizer.SelectVoiceByHints(VoiceGender.Female, VoiceAge.Teen, 0, new System.Globalization.CultureInfo("en-US"));
				Log.LogEventToFile("Voice synthesizer: " + speechSynthesizer.Voice.Name);
			} catch (Exception exception) when (exception.GetType() != typeof(OutOfMemoryException)) {
				Log.LogExceptionToFile(exception);
				Log.LogEventToFile("Voice synthesizer is not available!");
				// Voice messages are not available, anyway.
			}

			// When UWP support is absent, packageDebugSettings stays null and PackageDebugSettings
			// returns null.
			if (Helper.UwpApplicationsSupported) {
				// Package debug settings are required for UWP application execution statistics only.
				packageDebugSettings = new PackageDebugSettings();
			}

			overlayFormInstance = new OverlayForm();
			overlayFormInstance.FormClosed += OverlayFormInstance_FormClosed;

			notificationFormInstance = new NotificationForm();
			notificationFormInstance.FormClosed += NotificationFormInstance_FormClosed;

			// EnterDebugMode grants SeDebugPrivilege to this process; if that fails, the error is
			// logged and startup continues.
			if (SupportSecurity.CurrentUserIsAdministrator()) {
				Log.LogEventToFile("Current user has administrator rights");
				try {
					// Allow to debug and kill ALL processes, including running under the LocalSystem Account.
					System.Diagnostics.Process.EnterDebugMode();
					Log.LogEventToFile("Enabled SeDebugPrivilege");
				} catch (Exception exception) when (exception.GetType() != typeof(OutOfMemoryException)) {
					Log.LogExceptionToFile(exception);
				}
			} else {
				Log.LogEventToFile("Current user has restricted rights");
			}

			// Profiles must be loaded before ApplyCurrentUserProfile, which loads the current
			// profile's data and saves it to the registry.
			userProfiles.LoadFromDirectory(UserProfilesPath);

			if (!ApplyCurrentUserProfile()) {
				return false;
			}

			entities.CheckLastApplicationStatistics();

			// Reading HiddenFormInstance creates the hidden form here if OverlayForm has not
			// already done so.
			gameDetector.Initialize(HiddenFormInstance);

			entities.ConfigurationSettings.Apply();

			// The message joins the profile name, a status line and the total runtime, separated
			// by CRLF line breaks.
			if (entities.ConfigurationSettings.DisplayBalloonTooltips) {
				var message = Localization.LocalizeString("User profile") + ":\r\n" + userProfiles.CurrentProfile.UserName + "\r\n\n"
					+ Localization.LocalizeString("Your gameplay statistics are being collected...") + "\r\n\n"
					+ Localization.LocalizeString("Total runtime") + "\r\n" + entities.Applications.TotalRuntime.ToString();
				ShowNotificationWindow(System.Windows.Forms.Application.ProductName, message);
			}

			initialized = true;
			return true;
		}

		public void DisplayMainForm()
		{
			// hiddenFormInstance is only read directly here, so this method relies on the hidden
			// form having been created during Initialize.
			if (hiddenFormInstance.DialogBoxDisplayed) {
				// Prevent main form display if a dialog box is currently displayed.
				return;
			}

			// The form is created and shown only once; later calls just restore, raise and
			// activate the existing one until it closes and its handler clears the field.
			if (mainFormInstance == null) {
				mainFormInstance = new MainForm();
				mainFormInstance.FormClosed += MainFormInstance_FormClosed;
				mainFormInstance.Show();
			}

			mainFormInstance.Visible = true;
			mainFormInstance.WindowState = FormWindowState.Normal;
			mainFormInstance.BringToFront();
			mainFormInstance.Activate();
		}

		public void SetVoiceMesagesVolume(int volume)
		{
			// No-op when the synthesizer was never created.
			if (speechSynthesizer == null) {
				return;
			}
			speechSynthesizer.Volume = volume;
		}

		public void IndicateApplicationStart(Application application)
		{
			// The tray icon is switched on before the overlay shows the start indicator.
			HiddenFormInstance.SetTrayIconActive();
			// Display large indicator for some time.
			overlayFormInstance.ShowIndicator(application);
		}

		public void IndicateApplicationExecution(bool active)
		{
			// Nothing is shown when no tracked application is running.
			Application runningApplication = Entities.Applications.GetRunningApplication();
			if (runningApplication == null) {
				return;
			}
			// The tray icon is set active only while the overlay is hidden.
			if (!overlayFormInstance.Visible) {
				HiddenFormInstance.SetTrayIconActive();
			}
			// Change indicator appearance according the execution state.
			overlayFormInstance.UpdateIndicator(runningApplication, active);
		}

		public void IndicateApplicationStop()
		{
			// Reverses IndicateApplicationStart by setting the tray icon inactive and hiding the
			// overlay.
			HiddenFormInstance.SetTrayIconInactive();
			overlayFormInstance.Hide();
		}

		public void SpeakElapsedTimeOfRunningApplication()
		{
			Application runningApplication = Entities.Applications.GetRunningApplication();
			if (runningApplication == null) {
				return;
			}
			// The elapsed time of the current session is spoken only when the application says
			// voice indication is required.
			if (runningApplication.IsVoiceIndicationRequired()) {
				SpeakTimeInterval(new CustomTimeSpan(runningApplication.CurrentSessionRuntime));
			}
		}

		public void SpeakTimeInterval(CustomTimeSpan interval)
		{
			// For an interval whose text reads "1 hour", the queued text is "You have played for 1
			// hour. You have played for 1 hour."
			string speakStatement = "You have played for " + interval.GetElapsedTimeString() + ".";
			// Speak statement two times.
			SpeakText(speakStatement + " " + speakStatement);
		}

		public void SpeakText(string text)
		{
			if (Entities.ConfigurationSettings.UseVoiceMessages && speechSynthesizer != null) {
				// SpeakAsync queues the text and returns without waiting for speech to finish;
				// nothing is spoken when voice messages are turned off in the settings.
				speechSynthesizer.SpeakAsync(text);
			}
		}

		//-----------------------------------------------------------------------------
		// Notify window
		//-----------------------------------------------------------------------------

		public void ShowNotificationWindow(string caption, string text, int interval, NotificationMessageType notificationType)
		{
			// The field is null after the form closes, so the call is skipped rather than made on
			// a closed form.
			if (notificationFormInstance == null) {
				return;
			}
			notificationFormInstance.ShowNotificationWindow(caption, text, interval, notificationType);
		}

		public void ShowNotificationWindow(string caption, string text)
		{
			if (notificationFormInstance == null) {
				return;
			}
			// Short form that passes an interval of 5 and the Information message type.
			notificationFormInstance.ShowNotificationWindow(caption, text, 5, NotificationMessageType.Information);
		}

		public void HideNotificationWindow()
		{
			if (notificationFormInstance == null) {
				return;
			}
			notificationFormInstance.HideNotificationWindow();
		}

		//-----------------------------------------------------------------------------
		// Hint window
		//-----------------------------------------------------------------------------

		public void DisplayHelpForm(Form parentForm, string text)
		{
			// Help is shown only while the main form exists.
			if (mainFormInstance == null) {
				return;
			}

			try {
				// The form returned by FormDisable becomes the dialog's owner; the finally block
				// re-enables parentForm even if the dialog throws.
				var lockingForm = FXClass.FormDisable(parentForm) as Form;
				using (var hintsForm = new HintsForm()) {
					hintsForm.HintsText = text;
					hintsForm.ShowDialog(lockingForm);
				}
			} finally {
				FXClass.FormEnable(parentForm);
			}
		}

		//-----------------------------------------------------------------------------
		// Data management
		//-----------------------------------------------------------------------------

		public bool ApplyCurrentUserProfile()
		{
			// Closing the main form raises MainFormInstance_FormClosed, which clears
			// mainFormInstance before the data is reloaded.
			if (mainFormInstance != null) {
				// When switching to another user profile from the user settings form
				// the most recent log numbers must be saved during closing this form.
				mainFormInstance.Close();
			}

			// Older-version data is migrated and the current data cleared before loading; a backup
			// is made only after a successful load, and the profile is saved to the registry last.
			entities.MoveUserDataFromOlderVersions();
			entities.ClearUserData();

			if (!entities.LoadUserData()) {
				// The program data can't be reloaded from the new user's data files.
				return false;
			}

			entities.BackupUserData();

			return userProfiles.SaveCurrentProfileToRegistry();
		}

		//-----------------------------------------------------------------------------
		// IDisposable
		//-----------------------------------------------------------------------------

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private static bool IsPathWritable(string path)
		{
			// Writability is tested by creating and then deleting an empty Test.txt file; any
			// exception counts as not writable.
			var filePath = Path.Combine(path, "Test.txt");
			try {
				if (!Directory.Exists(path)) {
					Directory.CreateDirectory(path);
				}
				using (File.Create(filePath)) {
				}
				return true;
			} catch {
				return false;
			} finally {
				// The delete runs whether or not creation worked, and its own failure is ignored
				// so it cannot change the result.
				try {
					File.Delete(filePath);
				} catch {
					// Ignore
				}
			}
		}

		/// <summary>
		/// Forms are released before the detector, synthesizer, icons, entities and localization;
		/// each field is set to null after disposal.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed) {
				return;
			}
			if (disposing) {
				if (overlayFormInstance != null) {
					overlayFormInstance.Dispose();
					overlayFormInstance = null;
				}
				if (notificationFormInstance != null) {
					notificationFormInstance.Dispose();
					notificationFormInstance = null;
				}
				if (mainFormInstance != null) {
					mainFormInstance.Dispose();
					mainFormInstance = null;
				}
				if (hiddenFormInstance != null) {
					hiddenFormInstance.Dispose();
					hiddenFormInstance = null;
				}
				if (gameDetector != null) {
					gameDetector.Dispose();
					gameDetector = null;
				}
				if (speechSynthesizer != null) {
					speechSynthesizer.Dispose();
					speechSynthesizer = null;
				}
				if (groupIcons != null) {
					// Each image is disposed separately before the list itself is disposed.
					for (int i = 0; i < groupIcons.Images.Count; i++) {
						groupIcons.Images[i].Dispose();
					}
					groupIcons.Dispose();
					groupIcons = null;
				}
				if (entities != null) {
					entities.Dispose();
					entities = null;
				}
				if (localization != null) {
					localization.Dispose();
					localization = null;
				}
			}
			disposed = true;
		}

		//-----------------------------------------------------------------------------
		// Internal implementation
		//-----------------------------------------------------------------------------

		private void FillGroupIconsList()
		{
			// Thirteen fixed keyed icons are added first, then one icon for each group that has
			// one, keyed by the group's Id text.
			int groupIconSize = Support.Drawing.ScaleToDesktopDpi(48, desktopDpi);
			groupIcons.Images.Add("all", Support.Drawing.GetScaledImage(Resources.group_all, groupIconSize, groupIconSize));
			groupIcons.Images.Add("filtered", Support.Drawing.GetScaledImage(Resources.group_filtered, groupIconSize, groupIconSize));
			groupIcons.Images.Add("unknown", Support.Drawing.GetScaledImage(Resources.group_unknown, groupIconSize, groupIconSize));
			groupIcons.Images.Add("not found", Support.Drawing.GetScaledImage(Resources.group_not_found, groupIconSize, groupIconSize));
			groupIcons.Images.Add("found", Support.Drawing.GetScaledImage(Resources.group_found, groupIconSize, groupIconSize));
			groupIcons.Images.Add("standalone", Support.Drawing.GetScaledImage(Resources.group_standalone, groupIconSize, groupIconSize));
			groupIcons.Images.Add("uwp", Support.Drawing.GetScaledImage(Resources.group_uwp, groupIconSize, groupIconSize));
			groupIcons.Images.Add("32 bit", Support.Drawing.GetScaledImage(Resources.group_32_bit, groupIconSize, groupIconSize));
			groupIcons.Images.Add("64 bit", Support.Drawing.GetScaledImage(Resources.group_64_bit, groupIconSize, groupIconSize));
			groupIcons.Images.Add("unfinished", Support.Drawing.GetScaledImage(Resources.group_unfinished, groupIconSize, groupIconSize));
			groupIcons.Images.Add("finished", Support.Drawing.GetScaledImage(Resources.group_finished, groupIconSize, groupIconSize));
			groupIcons.Images.Add("opengl", Support.Drawing.GetScaledImage(Resources.group_opengl, groupIconSize, groupIconSize));
			groupIcons.Images.Add("directx", Support.Drawing.GetScaledImage(Resources.group_directx, groupIconSize, groupIconSize));
			// Groups that have their own icon are added under their identifier.
			foreach (var group in entities.Groups.Items) {
				if (group.Icon != null) {
					groupIcons.Images.Add(group.Id.ToString(), Support.Drawing.GetScaledImage(group.Icon.Bitmap, groupIconSize, groupIconSize));
				}
			}
		}

		private void OverlayFormInstance_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The handler is removed and the field cleared so the notification methods and Dispose
			// see the form as gone.
			overlayFormInstance.FormClosed -= OverlayFormInstance_FormClosed;
			overlayFormInstance = null;
		}

		private void NotificationFormInstance_FormClosed(object sender, FormClosedEventArgs e)
		{
			notificationFormInstance.FormClosed -= NotificationFormInstance_FormClosed;
			notificationFormInstance = null;
		}

		private void MainFormInstance_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Clearing the field lets the next DisplayMainForm call build a new main form.
			mainFormInstance.FormClosed -= MainFormInstance_FormClosed;
			mainFormInstance = null;
		}
	}
}
