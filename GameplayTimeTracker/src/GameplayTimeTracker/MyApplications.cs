/*
 * Keeps the in-memory list of tracked applications and stores it as XML. LoadFromFile reads the
 * Applications/Application/Information, Statistics and Notes elements in the exact order
 * SaveToFile writes them, and builds a standalone or browser entry for each. A second pair of
 * methods keeps each entry's icon as PNG bytes in a separate file, keyed by executable path or
 * server URL. Both save methods first write a file with "~" appended to its name. They re-read it
 * through the matching load method in test mode, and only then copy it over the real file. Groups
 * must be set before loading or saving, because group ids are checked against it.
 */
using System;
using System.Xml;
using System.Drawing;
using GamePlayTimeTracker.Support;
using System.Collections.Generic;
using GamePlayTimeTracker.Support64;
using System.IO;

namespace GamePlayTimeTracker
{
	public class MyApplications
	{
		/// <summary>
		/// The format for every stored timestamp: SaveToFile writes with it and LoadFromFile reads
		/// with ParseExact, so if it changes, files already written fail to load.
		/// </summary>
		public const string DATE_TIME_FORMAT = "yyyy.MM.dd HH:mm:ss";
		public const string TIME_FORMAT = "HH:mm:ss";

			/// <summary>
			/// Holds both MyStandaloneApplication and MyBrowserApplication objects; every query
			/// below scans it in list order, so "first match" means the entry added earliest.
			/// </summary>
			internal List<MyApplication> Entries = null;

			/// <summary>
			/// Must be assigned before SaveToFile, which calls GetGroup for every entry, and before
			/// LoadFromFile reads a file containing a GroupID element; while it is null those calls
			/// throw and the method returns false.
			/// </summary>
			internal MyGroups Groups = null;

		public MyTimeSpan TotalRuntime
		{
			get
			{
				// Starts from zero, so an empty list gives a zero span; each entry's TotalRuntime
				// is then added in turn.
				MyTimeSpan RetValue = new MyTimeSpan(new TimeSpan(0));

				foreach (MyApplication Entry in Entries)
				{
					RetValue.Value += Entry.TotalRuntime;
				}

				return RetValue;
			}
		}

		public MyApplications()
		{
			this.Entries = new List<MyApplication>();
		}

		/// <summary>
		/// Returns the first standalone entry whose executable path equals the argument ignoring
		/// case, or null. Case is ignored because SaveToFile lowercases paths, so a path read back
		/// from disk still matches one reported in its original casing.
		/// </summary>
		public MyStandaloneApplication GetApplicationByExecutableFileName(string ExecutableFileName)
		{
			MyStandaloneApplication Value;

			foreach (MyApplication Entry in Entries)
			{
				if (Entry is MyStandaloneApplication)
				{
					Value = (MyStandaloneApplication)Entry;

					if (string.Equals(Value.ExecutableFileName, ExecutableFileName, StringComparison.InvariantCultureIgnoreCase))
					{
						return Value;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The same search over browser entries, matching ServerURL without regard to case; here
		/// standalone entries are skipped.
		/// </summary>
		public MyBrowserApplication GetApplicationByServerURL(string ServerURL)
		{
			MyBrowserApplication Value;

			foreach (MyApplication Entry in this.Entries)
			{
				if (Entry is MyBrowserApplication)
				{
					Value = (MyBrowserApplication)Entry;

					if (string.Equals(Value.ServerURL, ServerURL, StringComparison.InvariantCultureIgnoreCase))
					{
						return Value;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first entry reporting IsRunning, or null; if several are running, only the
		/// earliest in the list is found.
		/// </summary>
		public MyApplication GetRunningApplication()
		{
			foreach (MyApplication Entry in Entries)
			{
				if (Entry.IsRunning == true)
				{
					return Entry;
				}
			}

			return null;
		}

		/// <summary>
		/// Keeps the entry with the latest LastRunDateTime. The comparison is strict, so on a tie
		/// the earlier entry wins, and an entry still at DateTime.MinValue is never chosen; an
		/// empty list, or one where nothing has run, returns null.
		/// </summary>
		public MyApplication GetLastRunnedApplication()
		{
			MyApplication RetVal = null;
			DateTime LastRunDateTime = DateTime.MinValue;

			foreach (MyApplication Entry in Entries)
			{
				if (Entry.LastRunDateTime > LastRunDateTime)
				{
					LastRunDateTime = Entry.LastRunDateTime;
					RetVal = Entry;
				}
			}

			return RetVal;
		}

		public int GetCountOfApplicationsInGroup(int GroupID)
		{
			int RetValue = 0;

			foreach (MyApplication Entry in Entries)
			{
				if (Entry.GroupID == GroupID)
				{
					RetValue++;
				}
			}

			return RetValue;
		}

		public int GetCountOfDeletedApplications()
		{
			int RetValue = 0;

			foreach (MyApplication Entry in Entries)
			{
				if (Entry is MyStandaloneApplication)
				{
					// Only standalone entries count, and an entry counts when its executable is
					// not on disk; File.Exists also returns false for a null or empty path, so
					// such an entry is counted too.
					if (File.Exists(((MyStandaloneApplication)Entry).ExecutableFileName) == false)
					{
						RetValue++;
					}
				}
			}

			return RetValue;
		}

		public int GetCountOfCompletedApplications()
		{
			int RetValue = 0;

			foreach (MyApplication Entry in Entries)
			{
				if (Entry.GameIsCompleted == true)
				{
					RetValue++;
				}
			}
 
			return RetValue;
		}

		public int GetCountOfStandaloneApplications()
		{
			int RetValue = 0;

			foreach (MyApplication Entry in Entries)
			{
				if (Entry is MyStandaloneApplication)
				{
					RetValue++;
				}
			}
 
			return RetValue;
		}

		/// <summary>
		/// Moves every member of the group to id 0, the same value that load and save fall back to
		/// when an id is not found in Groups.
		/// </summary>
		public void UngroupApplications(int GroupID)
		{
			foreach (MyApplication Entry in Entries)
			{
				if (Entry.GroupID == GroupID)
				{
					Entry.GroupID = 0;
				}
			}
		}

		/// <summary>
		/// With IsTest false, replaces Entries with the file's contents and treats a missing file
		/// as success, leaving the list unchanged. With IsTest true, no entry objects are created
		/// and Entries is untouched, but every value is still parsed, so the call only reports
		/// whether the file is readable; SaveToFile uses this to check its temporary file. Any
		/// exception gives false.
		/// </summary>
		public bool LoadFromFile(string FileName, bool IsTest)
		{
			string Value;

			int IntValue;
			bool BoolValue;

			TimeSpan TimeSpanValue;
			DateTime DateTimeValue;

			MyApplication Entry;
			MyApplicationType EntryType;
			XmlReader Reader = null;

			// The missing-file shortcut applies only to a real load; in test mode a missing file
			// makes XmlReader.Create throw, and the method returns false.
			if (IsTest == false)
			{
				if (File.Exists(FileName) == false)
				{
					return true;
				}
			}

			try
			{
				if (IsTest == false)
				{
					// Cleared before parsing, so if a later element fails, Entries keeps only the
					// applications added before the failure.
					this.Entries.Clear();
				}

				MyXmlReader AppReader;

				Reader = XmlReader.Create(FileName);
				AppReader = new MyXmlReader(Reader);

				// Reads are positional: each EnterNodeContents call expects the next element in
				// the order SaveToFile writes them, and names wrapped in an if are optional.
				AppReader.EnterNodeContents("Applications");

				while (AppReader.EnterNodeContents("Application"))
				{
					AppReader.EnterNodeContents("Information");

					// Standalone is the default when Type is missing, and any Type text other than
					// "browser-based", compared after lowercasing, also gives a standalone entry.
					EntryType = MyApplicationType.Standalone;
					if (AppReader.EnterNodeContents("Type"))
					{
						Value = AppReader.GetNodeContentsAsString();
						Value = Value.ToLower();

						switch (Value)
						{
						case "browser-based":
							EntryType = MyApplicationType.BrowserBased;

							if (IsTest == false)
							{
								Entry = new MyBrowserApplication();
							}
							else
							{
								// In test mode Entry stays null, which is why every later
								// assignment is guarded by IsTest.
								Entry = null;
							}

							break;

						default:
							if (IsTest == false)
							{
								Entry = new MyStandaloneApplication();
							}
							else
							{
								Entry = null;
							}

							break;
						}
					}
					else
					{
						if (IsTest == false)
						{
							Entry = new MyStandaloneApplication();
						}
						else
						{
							Entry = null;
						}
					}

					if (AppReader.EnterNodeContents("GroupID"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						// An id that names no existing group loads as 0; for example, GroupID 7
						// with no group 7 becomes 0.
						if (Groups.GetGroup(IntValue) == null)
						{
							IntValue = 0;
						}
						if (IsTest == false)
						{
							Entry.GroupID = IntValue;
						}
					}

					AppReader.EnterNodeContents("ProductName");
					Value = AppReader.GetNodeContentsAsString();
					if (IsTest == false)
					{
						Entry.ProductName = Value;
					}

					AppReader.EnterNodeContents("ProductDescription");
					// An empty element such as <ProductDescription /> is skipped, leaving the
					// property at its constructor value.
					if (!AppReader.IsEmptyNode)
					{
						Value = AppReader.GetNodeContentsAsString();
						if (IsTest == false)
						{
							Entry.ProductDescription = Value;
						}
					}

					AppReader.EnterNodeContents("CompanyName");
					if (!AppReader.IsEmptyNode)
					{
						Value = AppReader.GetNodeContentsAsString();
						if (IsTest == false)
						{
							Entry.CompanyName = Value;
						}
					}

					// Standalone-only elements are read only when Type said standalone, so
					// EntryType must be settled before this point.
					if (EntryType == MyApplicationType.Standalone)
					{
						if (AppReader.EnterNodeContents("ExecutableFileName"))
						{
							Value = AppReader.GetNodeContentsAsString();
							if (IsTest == false)
							{
								((MyStandaloneApplication)Entry).ExecutableFileName = Value;
							}
						}

						if (AppReader.EnterNodeContents("LauncherFileName"))
						{
							Value = AppReader.GetNodeContentsAsString();
							if (IsTest == false)
							{
								((MyStandaloneApplication)Entry).LauncherFileName = Value;
							}
						}
					}

					if (EntryType == MyApplicationType.BrowserBased)
					{
						if (AppReader.EnterNodeContents("ServerURL"))
						{
							Value = AppReader.GetNodeContentsAsString();
							if (IsTest == false)
							{
								((MyBrowserApplication)Entry).ServerURL = Value;
							}
						}

						if (AppReader.EnterNodeContents("HomePageURL"))
						{
							Value = AppReader.GetNodeContentsAsString();
							if (IsTest == false)
							{
								((MyBrowserApplication)Entry).HomePageURL = Value;
							}
						}
					}
					
					AppReader.EnterNodeContents("IconFileName");
					Value = AppReader.GetNodeContentsAsString();
					if (IsTest == false)
					{
						Entry.ProductIconFileName = Value;
					}

					if (EntryType == MyApplicationType.Standalone)
					{
						if (AppReader.EnterNodeContents("ReleaseDate"))
						{
							Value = AppReader.GetNodeContentsAsString();
							DateTimeValue = DateTime.ParseExact(Value, DATE_TIME_FORMAT, null); // "yyyy.MM.dd HH:mm:ss"
							if (IsTest == false)
							{
								((MyStandaloneApplication)Entry).ReleaseDate = DateTimeValue;
							}
						}

						if (AppReader.EnterNodeContents("GameSavesPath"))
						{
							Value = AppReader.GetNodeContentsAsString();
							if (IsTest == false)
							{
								((MyStandaloneApplication)Entry).GameSavesPath = Value;
							}
						}

						if (AppReader.EnterNodeContents("GameDefinitionFileName"))
						{
							Value = AppReader.GetNodeContentsAsString();
							if (IsTest == false)
							{
								((MyStandaloneApplication)Entry).GameDefinitionFileName = Value;
							}
						}

						if (AppReader.EnterNodeContents("Platform"))
						{
							Value = AppReader.GetNodeContentsAsString();
							// Parsing into a local also runs in test mode, so an unknown name
							// fails validation; Enum.Parse here is case-sensitive and expects the
							// names that Platform.ToString writes.
							GraphicsPlatform XX = (GraphicsPlatform)Enum.Parse(typeof(GraphicsPlatform), Value);
							if (IsTest == false)
							{
								((MyStandaloneApplication)Entry).Platform = (GraphicsPlatform)Enum.Parse(typeof(GraphicsPlatform), Value);
							}
						}

						if (AppReader.EnterNodeContents("Architecture"))
						{
							Value = AppReader.GetNodeContentsAsString();
							ProcessArchitecture PA = (ProcessArchitecture)Enum.Parse(typeof(ProcessArchitecture), Value);
							if (IsTest == false)
							{
								((MyStandaloneApplication)Entry).Architecture = (ProcessArchitecture)Enum.Parse(typeof(ProcessArchitecture), Value);
							}
						}
					}

					// Leaves Information; ExitNode calls must pair with the Information,
					// Statistics, Notes, Application and Applications elements entered, or the
					// next positional read lands on the wrong element.
					AppReader.ExitNode();

					AppReader.EnterNodeContents("Statistics");
				  
					// RunCount through LastRunDateTime are required; the statistics after them are
					// optional, so a file that lacks them still loads, with those values left as
					// constructed.
					AppReader.EnterNodeContents("RunCount");
					Value = AppReader.GetNodeContentsAsString();
					IntValue = Convert.ToInt32(Value);
					if (IsTest == false)
					{
						Entry.RunCount = IntValue;
					}
										
					AppReader.EnterNodeContents("LastRuntime");
					Value = AppReader.GetNodeContentsAsString();
					// TimeSpan.Parse reads the constant format SaveToFile writes; for example, 1
					// day 2 h 3 min 4 s is stored as "1.02:03:04".
					TimeSpanValue = TimeSpan.Parse(Value);
					if (IsTest == false)
					{
						Entry.LastRuntime = TimeSpanValue;
					}

					AppReader.EnterNodeContents("TotalRuntime");
					Value = AppReader.GetNodeContentsAsString();
					TimeSpanValue = TimeSpan.Parse(Value);
					if (IsTest == false)
					{
						Entry.TotalRuntime = TimeSpanValue;
					}

					AppReader.EnterNodeContents("FirstRunDateTime");
					Value = AppReader.GetNodeContentsAsString();
					// A null provider means the current culture, matching
					// ToString(DATE_TIME_FORMAT) on save.
					DateTimeValue = DateTime.ParseExact(Value, DATE_TIME_FORMAT, null); // "yyyy.MM.dd HH:mm:ss"
					if (IsTest == false)
					{
						Entry.FirstRunDateTime = DateTimeValue;
					}

					AppReader.EnterNodeContents("LastRunDateTime");
					Value = AppReader.GetNodeContentsAsString();
					DateTimeValue = DateTime.ParseExact(Value, DATE_TIME_FORMAT, null); // "yyyy.MM.dd HH:mm:ss"
					if (IsTest == false)
					{
						Entry.LastRunDateTime = DateTimeValue;
					}

					if (AppReader.EnterNodeContents("LastInteractiveRuntime"))
					{
						Value = AppReader.GetNodeContentsAsString();
						TimeSpanValue = TimeSpan.Parse(Value);
						if (IsTest == false)
						{
							Entry.LastInteractiveRuntime = TimeSpanValue;
						}
					}

					if (AppReader.EnterNodeContents("TotalInteractiveRuntime"))
					{
						Value = AppReader.GetNodeContentsAsString();
						TimeSpanValue = TimeSpan.Parse(Value);
						if (IsTest == false)
						{
							Entry.TotalInteractiveRuntime = TimeSpanValue;
						}
					}

					if (AppReader.EnterNodeContents("LastMouseButtonClickCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastMouseButtonClickCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("TotalMouseButtonClickCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.TotalMouseButtonClickCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LastMouseButtonClicksPerMinuteCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastMouseButtonClicksPerMinuteCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("MaxMouseButtonClicksPerMinuteCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.MaxMouseButtonClicksPerMinuteCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LastMouseMovementDistance"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastMouseMovementDistance = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("TotalMouseMovementDistance"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.TotalMouseMovementDistance = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LastMouseWheelRotation"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastMouseWheelRotation = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("TotalMouseWheelRotation"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.TotalMouseWheelRotation = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LastKeyboardKeyPressCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastKeyboardKeyPressCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("TotalKeyboardKeyPressCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.TotalKeyboardKeyPressCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LastKeyboardKeyPressesPerMinuteCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastKeyboardKeyPressesPerMinuteCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("MaxKeyboardKeyPressesPerMinuteCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.MaxKeyboardKeyPressesPerMinuteCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LastGameControllerButtonPressCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastGameControllerButtonPressCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("TotalGameControllerButtonPressCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.TotalGameControllerButtonPressCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LastGameControllerButtonClicksPerMinuteCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.LastGameControllerButtonClicksPerMinuteCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("MaxGameControllerButtonClicksPerMinuteCount"))
					{
						Value = AppReader.GetNodeContentsAsString();
						IntValue = Convert.ToInt32(Value);
						if (IsTest == false)
						{
							Entry.MaxGameControllerButtonClicksPerMinuteCount = IntValue;
						}
					}

					if (AppReader.EnterNodeContents("LongestRuntime"))
					{
						Value = AppReader.GetNodeContentsAsString();
						TimeSpanValue = TimeSpan.Parse(Value);
						if (IsTest == false)
						{
							Entry.LongestRuntime = TimeSpanValue;
						}
					}

					if (AppReader.EnterNodeContents("LongestInteractiveRuntime"))
					{
						Value = AppReader.GetNodeContentsAsString();
						TimeSpanValue = TimeSpan.Parse(Value);
						if (IsTest == false)
						{
							Entry.LongestInteractiveRuntime = TimeSpanValue;
						}
					}

					AppReader.ExitNode();

					AppReader.EnterNodeContents("Notes");

					if (AppReader.EnterNodeContents("GameIsCompleted"))
					{
						Value = AppReader.GetNodeContentsAsString();
						// Convert.ToBoolean accepts "True" or "False" in any case, the form that
						// bool.ToString writes.
						BoolValue = Convert.ToBoolean(Value);
						if (IsTest == false)
						{
							Entry.GameIsCompleted = BoolValue;
						}
					}

					AppReader.EnterNodeContents("Comments");
					Value = AppReader.GetNodeContentsAsString();
					if (IsTest == false)
					{
						Entry.Comments = Value;
					}

					AppReader.ExitNode();

					AppReader.ExitNode();

					if (IsTest == false)
					{
						// Added only after the whole Application element is read, so a failure
						// inside it leaves that entry out.
						Entries.Add(Entry);
					}
				}

				AppReader.ExitNode();

				AppReader.Close();
				return true;
			}
			catch
			{
				// Closing the underlying XmlReader on failure releases the file it opened.
				if (Reader != null)
				{
					Reader.Close();
				}
				return false;
			}
		}

		// Saves all applications into a file
		public bool SaveToFile(string FileName)
		{
			// Writes every entry to FileName + "~", reloads that file with LoadFromFile in test
			// mode and, only if it parses, copies it over FileName. A failed save therefore leaves
			// the existing file as it was and returns false. AppWriter is declared outside the try
			// so that finally can close it after an exception.
			XmlWriter Writer = null;
			MyXmlWriter AppWriter = null;

			try
			{
				XmlWriterSettings WriterSettings = new XmlWriterSettings();
				WriterSettings.ConformanceLevel = ConformanceLevel.Document;
				WriterSettings.Indent = true;
				WriterSettings.OmitXmlDeclaration = false;
				WriterSettings.CheckCharacters = true;
				// Entitize writes line breaks inside text, such as multi-line Comments, as
				// character references, so they read back exactly instead of being normalized by
				// the XML reader.
				WriterSettings.NewLineHandling = NewLineHandling.Entitize;

				Writer = XmlWriter.Create(FileName + "~", WriterSettings);

				AppWriter = new MyXmlWriter(Writer, null, null);

				AppWriter.BeginNode("Applications");

				foreach (MyApplication Entry in Entries)
				{
					AppWriter.BeginNode("Application");

					AppWriter.BeginNode("Information");

					AppWriter.BeginNode("Type");
					// An entry that is neither type gets an empty Type element, which LoadFromFile
					// reads back as standalone.
					if (Entry is MyStandaloneApplication)
					{
						AppWriter.WriteNodeContents("Standalone");
					}
					if (Entry is MyBrowserApplication)
					{
						AppWriter.WriteNodeContents("Browser-based");
					}
					AppWriter.EndNode();

					AppWriter.BeginNode("GroupID");
					// An id with no matching group is saved as 0, the same rule LoadFromFile
					// applies.
					if (Groups.GetGroup(Entry.GroupID) != null)
					{
						AppWriter.WriteNodeContents(Entry.GroupID.ToString());
					}
					else
					{
						AppWriter.WriteNodeContents(0.ToString());
					}
					AppWriter.EndNode();

					AppWriter.BeginNode("ProductName");
					AppWriter.WriteNodeContents(Entry.ProductName);
					AppWriter.EndNode();

					AppWriter.BeginNode("ProductDescription");
					AppWriter.WriteNodeContents(Entry.ProductDescription);
					AppWriter.EndNode();

					AppWriter.BeginNode("CompanyName");
					AppWriter.WriteNodeContents(Entry.CompanyName);
					AppWriter.EndNode();

					if (Entry is MyStandaloneApplication)
					{
						AppWriter.BeginNode("ExecutableFileName");
						// Paths and URLs are written in lower case, and the lookups by executable
						// path and server URL ignore case, so they still match. ToLower is called
						// unguarded here, so ExecutableFileName must be set, or the save returns
						// false.
						AppWriter.WriteNodeContents(((MyStandaloneApplication)Entry).ExecutableFileName.ToLower());
						AppWriter.EndNode();

						// Optional elements are written only when set, matching the if-guarded
						// reads in LoadFromFile.
						if (String.IsNullOrEmpty(((MyStandaloneApplication)Entry).LauncherFileName) == false)
						{
							AppWriter.BeginNode("LauncherFileName");
							AppWriter.WriteNodeContents(((MyStandaloneApplication)Entry).LauncherFileName.ToLower());
							AppWriter.EndNode();
						}
					}

					if (Entry is MyBrowserApplication)
					{
						AppWriter.BeginNode("ServerURL");
						AppWriter.WriteNodeContents(((MyBrowserApplication)Entry).ServerURL.ToLower());
						AppWriter.EndNode();

						AppWriter.BeginNode("HomePageURL");
						AppWriter.WriteNodeContents(((MyBrowserApplication)Entry).HomePageURL.ToLower());
						AppWriter.EndNode();
					}

					AppWriter.BeginNode("IconFileName");
					// A null icon name is written as an empty string, so the loader's unguarded
					// IconFileName read always finds the element.
					AppWriter.WriteNodeContents(Entry.ProductIconFileName == null ? "" : Entry.ProductIconFileName.ToLower());
					AppWriter.EndNode();

					if (Entry is MyStandaloneApplication)
					{
						// MinValue means no release date, so the element is omitted and a reload
						// leaves the date at its default.
						if (((MyStandaloneApplication)Entry).ReleaseDate != DateTime.MinValue)
						{
							AppWriter.BeginNode("ReleaseDate");
							AppWriter.WriteNodeContents(((MyStandaloneApplication)Entry).ReleaseDate.ToString(DATE_TIME_FORMAT)); // "yyyy.MM.dd HH:mm:ss"
							AppWriter.EndNode();
						}
						
						if (String.IsNullOrEmpty(((MyStandaloneApplication)Entry).GameSavesPath) == false)
						{
							AppWriter.BeginNode("GameSavesPath");
							AppWriter.WriteNodeContents(((MyStandaloneApplication)Entry).GameSavesPath.ToLower());
							AppWriter.EndNode();
						}
						
						if (String.IsNullOrEmpty(((MyStandaloneApplication)Entry).GameDefinitionFileName) == false)
						{
							AppWriter.BeginNode("GameDefinitionFileName");
							AppWriter.WriteNodeContents(((MyStandaloneApplication)Entry).GameDefinitionFileName.ToLower());
							AppWriter.EndNode();
						}

						AppWriter.BeginNode("Platform");
						AppWriter.WriteNodeContents(((MyStandaloneApplication)Entry).Platform.ToString());
						AppWriter.EndNode();

						AppWriter.BeginNode("Architecture");
						AppWriter.WriteNodeContents(((MyStandaloneApplication)Entry).Architecture.ToString());
						AppWriter.EndNode();
					}

					AppWriter.EndNode();

					AppWriter.BeginNode("Statistics");

					// Every statistic is written, including those LoadFromFile treats as optional.
					AppWriter.BeginNode("RunCount");
					AppWriter.WriteNodeContents(Entry.RunCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastRuntime");
					// TimeSpan.ToString uses the constant "c" format, which TimeSpan.Parse reads
					// back.
					AppWriter.WriteNodeContents(Entry.LastRuntime.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("TotalRuntime");
					AppWriter.WriteNodeContents(Entry.TotalRuntime.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("FirstRunDateTime");
					AppWriter.WriteNodeContents(Entry.FirstRunDateTime.ToString(DATE_TIME_FORMAT)); // "yyyy.MM.dd HH:mm:ss"
					AppWriter.EndNode();

					AppWriter.BeginNode("LastRunDateTime");
					AppWriter.WriteNodeContents(Entry.LastRunDateTime.ToString(DATE_TIME_FORMAT)); // "yyyy.MM.dd HH:mm:ss"
					AppWriter.EndNode();

					AppWriter.BeginNode("LastInteractiveRuntime");
					AppWriter.WriteNodeContents(Entry.LastInteractiveRuntime.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("TotalInteractiveRuntime");
					AppWriter.WriteNodeContents(Entry.TotalInteractiveRuntime.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastMouseButtonClickCount");
					AppWriter.WriteNodeContents(Entry.LastMouseButtonClickCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("TotalMouseButtonClickCount");
					AppWriter.WriteNodeContents(Entry.TotalMouseButtonClickCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastMouseButtonClicksPerMinuteCount");
					AppWriter.WriteNodeContents(Entry.LastMouseButtonClicksPerMinuteCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("MaxMouseButtonClicksPerMinuteCount");
					AppWriter.WriteNodeContents(Entry.MaxMouseButtonClicksPerMinuteCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastMouseMovementDistance");
					AppWriter.WriteNodeContents(Entry.LastMouseMovementDistance.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("TotalMouseMovementDistance");
					AppWriter.WriteNodeContents(Entry.TotalMouseMovementDistance.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastMouseWheelRotation");
					AppWriter.WriteNodeContents(Entry.LastMouseWheelRotation.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("TotalMouseWheelRotation");
					AppWriter.WriteNodeContents(Entry.TotalMouseWheelRotation.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastKeyboardKeyPressCount");
					AppWriter.WriteNodeContents(Entry.LastKeyboardKeyPressCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("TotalKeyboardKeyPressCount");
					AppWriter.WriteNodeContents(Entry.TotalKeyboardKeyPressCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastKeyboardKeyPressesPerMinuteCount");
					AppWriter.WriteNodeContents(Entry.LastKeyboardKeyPressesPerMinuteCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("MaxKeyboardKeyPressesPerMinuteCount");
					AppWriter.WriteNodeContents(Entry.MaxKeyboardKeyPressesPerMinuteCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastGameControllerButtonPressCount");
					AppWriter.WriteNodeContents(Entry.LastGameControllerButtonPressCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("TotalGameControllerButtonPressCount");
					AppWriter.WriteNodeContents(Entry.TotalGameControllerButtonPressCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LastGameControllerButtonClicksPerMinuteCount");
					AppWriter.WriteNodeContents(Entry.LastGameControllerButtonClicksPerMinuteCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("MaxGameControllerButtonClicksPerMinuteCount");
					AppWriter.WriteNodeContents(Entry.MaxGameControllerButtonClicksPerMinuteCount.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LongestRuntime");
					AppWriter.WriteNodeContents(Entry.LongestRuntime.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("LongestInteractiveRuntime");
					AppWriter.WriteNodeContents(Entry.LongestInteractiveRuntime.ToString());
					AppWriter.EndNode();

					AppWriter.EndNode();

					AppWriter.BeginNode("Notes");

					AppWriter.BeginNode("GameIsCompleted");
					AppWriter.WriteNodeContents(Entry.GameIsCompleted.ToString());
					AppWriter.EndNode();

					AppWriter.BeginNode("Comments");
					AppWriter.WriteNodeContents(Entry.Comments);
					AppWriter.EndNode();

					AppWriter.EndNode();

					AppWriter.EndNode();
				}

				AppWriter.EndNode();

				// Closed and set to null before the test reload, so the file is complete for
				// reading and finally does not close it a second time.
				AppWriter.Close();
				AppWriter = null;

				if (LoadFromFile(FileName + "~", true) == true)
				{
					// The real file is overwritten only after the test load succeeded; if that
					// load fails, the temporary file stays in place and false is returned.
					File.Copy(FileName + "~", FileName, true);
					File.Delete(FileName + "~");

					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
			finally
			{
				// A writer is still held here only when an exception interrupted writing; closing
				// it releases the temporary file.
				if (AppWriter != null)
				{
					AppWriter.Close();
					AppWriter = null;
				}
			}
		}

		// Loads icon for all applications from a file
		public bool LoadIconCacheFromFile(string FileName, bool IsTest)
		{
			// Reads icons into entries that already exist, so it must run after LoadFromFile. Each
			// Application element names its entry by ExecutableFileName or ServerURL, followed by
			// an Icon element whose Size attribute gives the byte count of its BinHex content.
			// Outside test mode, a missing file counts as success.
			if (IsTest == false)
			{
				if (File.Exists(FileName) == false)
				{
					return true;
				}
			}

			try
			{
				XmlReader MyReader = XmlReader.Create(FileName);
				MyXmlReader AppsReader = new MyXmlReader(MyReader);

				AppsReader.EnterNodeContents("Applications");

				string ExecutableFileName;
				string ServerURL;
				int Size;
				byte[] ImageBytes;
				Stream ImageStream;
				Image ProductIconCache;

				MyApplication Entry;

				while (AppsReader.EnterNodeContents("Application"))
				{
					// Reset for each element, so an icon whose key matches no current entry is
					// decoded and then dropped instead of going to the previous entry.
					Entry = null;

					if (AppsReader.EnterNodeContents("ExecutableFileName"))
					{ 
						ExecutableFileName = AppsReader.GetNodeContentsAsString();
						if (IsTest == false)
						{
							Entry = GetApplicationByExecutableFileName(ExecutableFileName);
						}
						else
						{
							Entry = null;
						}
					}
					
					// If an element held both keys, the ServerURL lookup would replace the
					// executable one.
					if (AppsReader.EnterNodeContents("ServerURL"))
					{
						ServerURL = AppsReader.GetNodeContentsAsString();
						if (IsTest == false)
						{
							Entry = GetApplicationByServerURL(ServerURL);
						}
						else
						{
							Entry = null;
						}
					}

					AppsReader.EnterNodeAttributes("Icon");
					Size = Convert.ToInt32(AppsReader.GetAttribute("Size"));
					
					// Size must equal the number of encoded bytes, as SaveIconCacheToFile writes
					// it, for the whole icon to be read.
					ImageBytes = AppsReader.GetNodeContentsAsBinHex("Icon", Size);
					ImageStream = new MemoryStream(ImageBytes);
					// The MemoryStream is left open because an Image from FromStream needs its
					// source stream for its lifetime. With validateImageData true, invalid bytes
					// throw and the catch returns false, so test mode checks every icon.
					ProductIconCache = Image.FromStream(ImageStream, false, true);

					AppsReader.ExitNode();

					if (IsTest == false)
					{
						if (Entry != null)
						{
							// Only a matched entry receives the icon; in test mode the decoded
							// image is discarded.
							Entry._ProductIconCache = ProductIconCache;
						}
					}

					AppsReader.ExitNode();
				}

				AppsReader.ExitNode();

				AppsReader.Close();

				return true;
			}
			catch
			{
				return false;
			}
		}
		// Saves icon for all applications into a file
		public bool SaveIconCacheToFile(string FileName)
		{
			// Follows the same temp-file, test-reload and copy pattern as SaveToFile, applied to
			// icons; entries without a cached icon are left out of the file.
			XmlWriter Writer = null;
			MyXmlWriter AppWriter = null;

			try
			{
				Stream ImageStream;
				byte[] ImageBytes;
				int Length;

				XmlWriterSettings WriterSettings = new XmlWriterSettings();
				WriterSettings.ConformanceLevel = ConformanceLevel.Document;
				WriterSettings.Indent = true;
				WriterSettings.OmitXmlDeclaration = false;
				WriterSettings.CheckCharacters = true;

				Writer = XmlWriter.Create(FileName + "~", WriterSettings);

				AppWriter = new MyXmlWriter(Writer, null, null);

				AppWriter.BeginNode("Applications");

				foreach (MyApplication Application in Entries)
				{
					if (Application.ProductIconCache == null)
					{
						continue;
					}

					AppWriter.BeginNode("Application");

					if (Application is MyStandaloneApplication)
					{
						AppWriter.BeginNode("ExecutableFileName");
						AppWriter.WriteNodeContents(((MyStandaloneApplication)Application).ExecutableFileName.ToLower());
						AppWriter.EndNode();
					}

					if (Application is MyBrowserApplication)
					{
						AppWriter.BeginNode("ServerURL");
						AppWriter.WriteNodeContents(((MyBrowserApplication)Application).ServerURL.ToLower());
						AppWriter.EndNode();
					}

					AppWriter.BeginNode("Icon");

					ImageStream = new MemoryStream();
					// Each icon is re-encoded as PNG in memory, rewound, and copied into a byte
					// array whose length becomes the Size attribute the loader relies on.
					Application.ProductIconCache.Save(ImageStream, System.Drawing.Imaging.ImageFormat.Png);
					ImageStream.Seek(0, SeekOrigin.Begin);
					Length = (int)ImageStream.Length;
					ImageBytes = new byte[Length];
					ImageStream.Read(ImageBytes, 0, Length);
					ImageStream.Close();

					// The attribute goes before the BinHex content because an XmlWriter accepts
					// attributes only while the start tag is still open.
					AppWriter.WriteAttribute("Size", Length.ToString());
					AppWriter.WriteNodeContentsAsBinHex(ref ImageBytes);

					AppWriter.EndNode();

					AppWriter.EndNode();
				}

				AppWriter.EndNode();

				AppWriter.Close();
				AppWriter = null;

				// Checks the temporary file by decoding every icon in test mode before it replaces
				// the real file.
				if (LoadIconCacheFromFile(FileName + "~", true) == true)
				{
					File.Copy(FileName + "~", FileName, true);
					File.Delete(FileName + "~");

					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
			finally
			{
				if (AppWriter != null)
				{
					AppWriter.Close();
					AppWriter = null;
				}
			}
		}

		/// <summary>
		/// Display text in the current culture: the short time, a comma, then the long date.
		/// </summary>
		public static string DateTimeToString(DateTime Value)
		{
			return Value.ToShortTimeString() + ", " + Value.ToLongDateString();
		}

		/// <summary>
		/// Long date only, in the current culture.
		/// </summary>
		public static string DateToString(DateTime Value)
		{
			return Value.ToLongDateString();
		}
	}
}
