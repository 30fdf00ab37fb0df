namespace Support
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Resources;
	using System.Threading;
	using System.Windows.Forms;
	using GameplayTimeTracker;

	/// <summary>
	/// Localization class for resource based approach.
	/// </summary>
	internal class MyLocalization : ILocalization, IDisposable
	{
		#region Constants

		/// <summary>
		/// Base name constant for resources file.
		/// </summary>
		private const string BaseNameForResources = "GameplayTimeTracker";

		#endregion

		#region Fields

		/// <summary>
		/// Object to manage retrieval of culture-specific resources.
		/// </summary>
		private readonly ResourceManager resourceManager;

		/// <summary>
		/// Set of all languages for resources and English
		/// </summary>
		private readonly List<string> cultureNames;

		/// <summary>
		/// Flag that Dispose method has been called.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Display placeholders instead of real text.
		/// </summary>
		private bool useMask;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="resourcesPath">Full path to folder with resources files.</param>
		public MyLocalization(string resourcesPath)
		{
			string[] resourceFilePathes = Directory.GetFiles(resourcesPath, "GameplayTimeTracker.*.resources");

			this.cultureNames = new List<string>();
			// "en" is always listed first, even with no file for it. A file named for "en" would
			// add a second entry.
			this.cultureNames.Add("en");
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
			foreach (var resourceFilePath in resourceFilePathes)
			{
				string fileName = Path.GetFileNameWithoutExtension(resourceFilePath);
				// Keeps the text after the last dot, so "GameplayTimeTracker.pt-BR" gives "pt-BR".
				// Names that are not a known culture are skipped.
				int startOfCultureIndex = fileName.LastIndexOf('.');
				fileName = fileName.Substring(startOfCultureIndex + 1);
				// Matching ignores case, but the stored name is the culture's own spelling, so a
				// file named with "DE" is listed as "de".
				var culture = cultures.FirstOrDefault(c => c.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase));
				if (culture != null)
				{
					this.cultureNames.Add(culture.Name);
				}
			}

			this.resourceManager = ResourceManager.CreateFileBasedResourceManager(BaseNameForResources, resourcesPath, null);
			// Keys are matched by exact case, so "Save" and "save" are different entries.
			this.resourceManager.IgnoreCase = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Display placeholders instead of real text.
		/// </summary>
		private bool UseMask
		{
			get
			{
				return this.useMask;
			}

			set
			{
				this.useMask = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Checks what text is exist in resource file.
		/// </summary>
		/// <param name="text">Text that will be checked.</param>
		/// <returns><b>true</b> if text is exist in resource file.</returns>
		public bool Exists(string text)
		{
			// This checks the invariant culture, which is the neutral resource file. A key found
			// only in a culture-specific file, or one mapped to an empty value, returns false.
			return !string.IsNullOrEmpty(this.resourceManager.GetString(text, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Returns the value of the string resource localized for the UI language
		/// </summary>
		/// <param name="text">The name of the string resource to retrieve.</param>
		/// <returns>The localized value of the resource for the current UI culture,
		/// or the original text if no localized value is found.
		/// </returns>
		public string LocalizeString(string text)
		{
			return this.LocalizeString(text, Thread.CurrentThread.CurrentUICulture);
		}

		/// <summary>
		/// Returns the value of the string resource localized for the specific CultureInfo object.
		/// </summary>
		/// <param name="text">The name of the string resource to retrieve.</param>
		/// <param name="culture">CultureInfo</param>
		/// <returns>The localized value of the resource for the given culture,
		/// or the original text if no localized value is found.</returns>
		public string LocalizeString(string text, CultureInfo culture)
		{
			// Null or empty text is returned as is, because GetString throws on a null key.
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			// For a missing key, GetString falls back through parent cultures to the neutral file
			// and then returns null.
			string localizedString = this.resourceManager.GetString(text, culture);

			// An empty translation counts as missing, so the original text is kept.
			if (!string.IsNullOrEmpty(localizedString))
			{
				return localizedString;
			}

			// When set, untranslated text shows as "***" so gaps are easy to see.
			if (this.UseMask)
			{
				return "***";
			}

			return text;
		}

		/// <summary>
		/// Localize all strings in form (with all additional controls).
		/// </summary>
		/// <param name="targetForm">Target form for localization.</param>
		public void LocalizeForm(Form targetForm)
		{
			this.LocalizeControl(targetForm);
		}

		/// <summary>
		/// Get all available cultures.
		/// </summary>
		/// <returns>List of cultures.</returns>
		public IList<string> GetCultures()
		{
			// Returns the internal list itself, so changes made by callers affect this instance.
			return this.cultureNames;
		}

		/// <summary>
		/// Dispose class.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose resources.
		/// </summary>
		/// <param name="disposing">Flag that dispose is in progress.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls do nothing.
			if (this.disposed)
			{
				return;
			}

			if (disposing && (this.resourceManager != null))
			{
				this.resourceManager.ReleaseAllResources();
			}

			this.disposed = true;
		}

		/// <summary>
		/// Localize strings in current control and in all child controls recursively.
		/// </summary>
		/// <param name="targetControl">Current control for localization.</param>
		private void LocalizeControl(Control targetControl)
		{
			targetControl.Text = this.LocalizeString(targetControl.Text);

			if (targetControl is ComboBox)
			{
				var targetComboBox = targetControl as ComboBox;
				for (int i = 0; i < targetComboBox.Items.Count; i++)
				{
					// Only string items are translated; other item objects are left alone.
					string comboBoxItemString = targetComboBox.Items[i] as string;
					if (!string.IsNullOrEmpty(comboBoxItemString))
					{
						targetComboBox.Items[i] = this.LocalizeString(comboBoxItemString);
					}
				}
			}

			if (targetControl is DataGridView)
			{
				var dataGridView = targetControl as DataGridView;
				for (int i = 0; i < dataGridView.Columns.Count; i++)
				{
					dataGridView.Columns[i].HeaderText = this.LocalizeString(dataGridView.Columns[i].HeaderText);
				}
			}

			if (targetControl is ListView)
			{
				var listView = targetControl as ListView;
				for (int i = 0; i < listView.Groups.Count; i++)
				{
					listView.Groups[i].Header = this.LocalizeString(listView.Groups[i].Header);
				}
			}

			foreach (Control control in targetControl.Controls)
			{
				this.LocalizeControl(control);
			}

			// Dialogs, menu items, tray icons and status strips are components, not child
			// controls, so they are found through the instance fields declared on the control's
			// own type. Matching is by exact type, so subclasses are skipped. Each matching field
			// must hold an instance by now, or the property access throws.
			foreach (FieldInfo fieldInfo in targetControl.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (fieldInfo.FieldType.Equals(typeof(OpenFileDialog)))
				{
					OpenFileDialog openFileDialog = (OpenFileDialog)fieldInfo.GetValue(targetControl);
					openFileDialog.Title = this.LocalizeString(openFileDialog.Title);
				}
				else if (fieldInfo.FieldType.Equals(typeof(SaveFileDialog)))
				{
					SaveFileDialog saveFileDialog = (SaveFileDialog)fieldInfo.GetValue(targetControl);
					saveFileDialog.Title = this.LocalizeString(saveFileDialog.Title);
				}
				else if (fieldInfo.FieldType.Equals(typeof(FolderBrowserDialog)))
				{
					FolderBrowserDialog folderBrowserDialog = (FolderBrowserDialog)fieldInfo.GetValue(targetControl);
					folderBrowserDialog.Description = this.LocalizeString(folderBrowserDialog.Description);
				}
				else if (fieldInfo.FieldType.Equals(typeof(ToolStripMenuItem)))
				{
					ToolStripMenuItem toolStrip = (ToolStripMenuItem)fieldInfo.GetValue(targetControl);
					toolStrip.Text = this.LocalizeString(toolStrip.Text);
				}
				else if (fieldInfo.FieldType.Equals(typeof(NotifyIcon)))
				{
					NotifyIcon notifyIcon = (NotifyIcon)fieldInfo.GetValue(targetControl);
					notifyIcon.Text = this.LocalizeString(notifyIcon.Text);
				}
				else if (fieldInfo.FieldType.Equals(typeof(StatusStrip)))
				{
					StatusStrip statusStrip = (StatusStrip)fieldInfo.GetValue(targetControl);
					for (int i = 0; i < statusStrip.Items.Count; i++)
					{
						statusStrip.Items[i].Text = this.LocalizeString(statusStrip.Items[i].Text);
					}
				}
			}
		}

		#endregion
	}
}
