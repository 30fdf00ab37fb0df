/*
 * Shared settings for the serialized XML data: the name of the root attribute carrying a file's
 * schema version, date and time format strings, the current schema version of each data file, and
 * the file names.
 */
namespace Serializers
{
	public class Constants
	{
		// Constants for serialized filenames and, respectively, XML file schema versions

		public const string SchemaVersionAttributeName = "SchemaVersion";

		public const string DateFormat = "yyyy.MM.dd";
		public const string TimeFormat = "HH:mm:ss";
		public const string DateTimeFormat = "yyyy.MM.dd HH:mm:ss";
		public const string DateTimeOffsetFormat = "yyyy.MM.dd HH:mm:ss zzz";

		/// <summary>
		/// A loader transforms a file whose SchemaVersion is lower through every intermediate
		/// version up to this number, so raising one needs a transformation for each new step; a
		/// file without the attribute counts as version 1.
		/// </summary>
		public const int ConfigurationSettingsFileVersion = 3;
		public const int GroupsFileVersion = 4;
		public const int GroupIconCacheFileVersion = 5;
		public const int ApplicationsFileVersion = 4;
		public const int ApplicationIconCacheFileVersion = 3;
		public const int ForcedApplicationsFileVersion = 2;
		public const int BlockedApplicationsFileVersion = 2;
		public const int StatisticsFileVersion = 3;
		public const int EmulatorsFileVersion = 1;

		public const string ConfigurationSettingsFileName = "Config.xml";
		public const string GroupsFileName = "Groups.xml";
		public const string GroupIconCacheFileName = "GroupIconCache.xml";
		public const string ApplicationsFileName = "Applications.xml";
		public const string ApplicationIconCacheFileName = "ApplicationIconCache.xml";
		public const string ForcedApplicationsFileName = "ForcedApplications.xml";
		public const string BlockedApplicationsFileName = "BlockedApplications.xml";
		public const string StatisticsFileName = "DailyStatistics.xml";
		public const string EmulatorsFileName = "Emulators.xml";
		/// <summary>
		/// Unlike the other names, this file has no schema version constant.
		/// </summary>
		public const string BrowserBasedApplicationsFileName = "BrowserBasedApplications.xml";
	}
}
