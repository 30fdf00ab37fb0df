/*
 * Runs a console migration of user data. It sets the two log file paths beside the executable and
 * prints a boxed banner. It takes the XML folder from the first argument or from a folder dialog,
 * then copies a SQLite template into that folder, asking before overwriting an existing database.
 * It hands both paths to a Migrator whose log events go to the same coloured handlers that write
 * each line to the log file and the console. On failure the new database is deleted and the
 * program waits for a key; on success it returns at once.
 */
using Serializers;
using Support;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MigrateXmlToSqlite
{
	static class Program
	{
		/// <summary>
		/// FolderBrowserDialog is a Windows Forms dialog, which needs a single-threaded apartment,
		/// so Main must keep this attribute.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Both paths derive from the executable path, so "Tool.exe" gives "Tool.log" and
			// "Tool.exception.log"; they are set before any handler runs, because every handler
			// except the interaction one writes to LogFileName.
			Log.LogFileName = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".log");
			Log.ExceptionLogFileName = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".exception.log");

			// Each banner line is padded to 64 characters, so the empty top line becomes "╔", 62
			// '═' and "╗".
			FileProcessor_LogMessage(null, new LogEventArgs(EncloseStringWithSymbols(string.Empty, "╔", "╗", '═', 64)));
			FileProcessor_LogMessage(null, new LogEventArgs(EncloseStringWithSymbols(" Gameplay Time Tracker", "║", "║", ' ', 64)));
			FileProcessor_LogMessage(null, new LogEventArgs(EncloseStringWithSymbols(" Migrating user data from XML files to SQLite database...", "║", "║", ' ', 64)));
			FileProcessor_LogMessage(null, new LogEventArgs(EncloseStringWithSymbols(string.Empty, "╚", "╝", '═', 64)));
			// A null message prints an empty console line and writes an entry with no text.
			FileProcessor_LogMessage(null, new LogEventArgs(null));

			string xmlPath;
			// Only the first argument is used; a missing folder ends the program without the key
			// prompt.
			if (args.Length != 0)
			{
				xmlPath = null;
				xmlPath = args[0];
				if (!Directory.Exists(xmlPath))
				{
					FileProcessor_LogError(null, new LogEventArgs("Path to XML files does not exist:"));
					FileProcessor_LogError(null, new LogEventArgs(xmlPath));
					return;
				}
			}
			else
			{
				// Cancelling the dialog ends the program silently.
				using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
				{
					FileProcessor_LogMessage(null, new LogEventArgs("Finding path to XML files..."));
					folderBrowserDialog.Description = "Select path to your XML files";
					folderBrowserDialog.ShowNewFolderButton = false;
					if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
						return;
					xmlPath = folderBrowserDialog.SelectedPath;
				}
			}

			FileProcessor_LogDebugInfo(null, new LogEventArgs("Path to XML files:"));
			FileProcessor_LogDebugInfo(null, new LogEventArgs(xmlPath));

			// Only *.xml files directly in the folder count; subfolders are not searched.
			if (Directory.GetFiles(xmlPath, "*.xml", SearchOption.TopDirectoryOnly).Length == 0)
			{
				FileProcessor_LogMessage(null, new LogEventArgs("No XML file found"));
				return;
			}

			var templateFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "DB", "GameplayTimeTrackerTemplate.sqlite");
			FileProcessor_LogDebugInfo(null, new LogEventArgs("Path to database template file:"));
			FileProcessor_LogDebugInfo(null, new LogEventArgs(templateFileName));

			// The database is created inside the XML folder itself, beside the source files.
			var newFileName = Path.Combine(xmlPath, "GameplayTimeTracker.sqlite");
			FileProcessor_LogDebugInfo(null, new LogEventArgs("Path to new database file:"));
			FileProcessor_LogDebugInfo(null, new LogEventArgs(newFileName));

			FileProcessor_LogMessage(null, new LogEventArgs("Copying database template file..."));
			if (File.Exists(newFileName))
			{
				Console.WriteLine();
				FileProcessor_DisplayInteractionMessage(null, new LogEventArgs("Database file exists! Overwrite (Y/N)?"));
				// The prompt leaves the console yellow, so the colour is reset before ReadKey
				// echoes the key.
				Console.ForegroundColor = ConsoleColor.White;
				var key = Console.ReadKey();
				Console.WriteLine();
				// Keys other than Y or N re-prompt indefinitely; only these two can leave the
				// loop.
				while (key.Key != ConsoleKey.Y && key.Key != ConsoleKey.N)
				{
					FileProcessor_DisplayInteractionMessage(null, new LogEventArgs("Press Y for [Yes] or N for [No]!"));
					FileProcessor_DisplayInteractionMessage(null, new LogEventArgs("Database file exists! Overwrite (Y/N)?"));
					Console.ForegroundColor = ConsoleColor.White;
					key = Console.ReadKey();
					Console.WriteLine();
				}

				if (key.Key == ConsoleKey.N)
				{
					FileProcessor_LogError(null, new LogEventArgs("Data migration was cancelled by user!"));
					WaitForKeyboardInput();
					return;
				}
			}
			// Overwrite is allowed because the file is either absent or the user has just answered
			// Y.
			File.Copy(templateFileName, newFileName, true);
			FileProcessor_LogMessage(null, new LogEventArgs("Database template file was copied"));

			// Handlers are attached before MigrateUserDataToDatabase runs so its progress is
			// logged and coloured like the messages here.
			Migrator migrator = new Migrator();
			migrator.LogMessage += FileProcessor_LogMessage;
			migrator.LogError += FileProcessor_LogError;
			migrator.LogSuccess += FileProcessor_LogSuccess;

			if (migrator.MigrateUserDataToDatabase(xmlPath, newFileName))
			{
				Console.WriteLine();
				FileProcessor_LogSuccess(null, new LogEventArgs("User data have been converted successfully"));
				return;
			}
			else
			{
				Console.WriteLine();
				FileProcessor_LogError(null, new LogEventArgs("User data have not been converted due to unexpected error"));
				// A failed delete is only written to the exception log, so the key prompt still
				// appears.
				try
				{
					File.Delete(newFileName);
				}
				catch (Exception ex)
				{
					Log.LogExceptionToFile(ex);
				}
				WaitForKeyboardInput();
			}
		}

		static void WaitForKeyboardInput()
		{
			Console.WriteLine();
			FileProcessor_DisplayInteractionMessage(null, new LogEventArgs("Press any key to exit..."));
			Console.ReadKey();
		}

		/// <summary>
		/// The sender is ignored, so Main calls each handler directly with null; the file entry is
		/// written before the console output.
		/// </summary>
		static void FileProcessor_LogSuccess(object sender, LogEventArgs e)
		{
			Log.LogEventToFile(e.Message);
			Console.ForegroundColor = ConsoleColor.Green;
			Console.WriteLine(e.Message);
		}

		static void FileProcessor_LogError(object sender, LogEventArgs e)
		{
			Log.LogEventToFile(e.Message);
			Console.ForegroundColor = ConsoleColor.Red;
			Console.WriteLine(e.Message);
		}

		static void FileProcessor_LogMessage(object sender, LogEventArgs e)
		{
			Log.LogEventToFile(e.Message);
			Console.ForegroundColor = ConsoleColor.White;
			Console.WriteLine(e.Message);
		}

		static void FileProcessor_LogDebugInfo(object sender, LogEventArgs e)
		{
			Log.LogEventToFile(e.Message);
			Console.ForegroundColor = ConsoleColor.DarkGray;
			Console.WriteLine(e.Message);
		}

		/// <summary>
		/// Interaction prompts go only to the console and are never written to the log file.
		/// </summary>
		static void FileProcessor_DisplayInteractionMessage(object sender, LogEventArgs e)
		{
			Console.ForegroundColor = ConsoleColor.Yellow;
			Console.WriteLine(e.Message);
		}

		/// <summary>
		/// Pads text on the right only when the total is shorter than length; longer text is
		/// returned neither padded nor cut. For " Gameplay Time Tracker" (22 characters) with two
		/// one-character borders, 64 - 24 = 40 spaces are added.
		/// </summary>
		static string EncloseStringWithSymbols(string text, string beginWithSymbols, string endWithSymbols, char paddingSymbol, int length)
		{
			var len = beginWithSymbols.Length + text.Length + endWithSymbols.Length;

			if (len < length)
				text += new String(paddingSymbol, length - len);

			return beginWithSymbols + text + endWithSymbols;
		}
	}
}
