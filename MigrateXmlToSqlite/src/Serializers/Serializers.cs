using GameplayTimeTracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Serializers
{
	#region Custom serializable data types

    #region Custom data type "CustomDate"

    /// <summary>
    /// Represents an instance of <see cref="DateTime" /> value type which has a custom serialization implementation.
    /// </summary>
    [Serializable()]
    public struct CustomDate : IXmlSerializable
    {
        /// <summary>
        /// A default instance holds DateTime.MinValue until ReadXml or a conversion sets it.
        /// </summary>
        private DateTime internalValue;

        /// <summary>
        /// The implicit conversions let the serializer properties be used directly as DateTime
        /// values, with no cast.
        /// </summary>
        public static implicit operator DateTime(CustomDate value)
        {
            return value.internalValue;
        }

        public static implicit operator CustomDate(DateTime value)
        {
            return
                new CustomDate()
                {
                    internalValue = value
                };
        }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Accepts the full "yyyy.MM.dd HH:mm:ss" form first and keeps only its date, then falls
        /// back to the date-only form. For example, "2019.03.07 14:22:05" and "2019.03.07" both
        /// become 7 March 2019 at midnight. Any other text makes ParseExact throw a
        /// FormatException, which stops deserialization of the whole document. A null format
        /// provider means the current culture is used for the separators.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Get string value of the element.
            string stringValue = reader.ReadElementContentAsString();

            // Try to read it as DateTime with seconds.
            if (DateTime.TryParseExact(stringValue, "yyyy.MM.dd HH:mm:ss", null, DateTimeStyles.None, out internalValue))
            {
                // Make sure the time part is being removed.
                internalValue = internalValue.Date;
            }
            else
            {
                // Read the value as a date without the time part.
                internalValue = DateTime.ParseExact(stringValue, "yyyy.MM.dd", null);
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Only the date is ever written, so any time part read from an old file is gone after
            // a round trip. Writing the date-only form keeps the output readable by the fallback
            // branch of ReadXml.
            writer.WriteString(internalValue.ToString("yyyy.MM.dd"));
        }

        public override string ToString()
        {
            // Uses the current culture's format, not the "yyyy.MM.dd" XML format, so this text is
            // for display only and is not fed back to ReadXml.
            return internalValue.ToString();
        }
    }

    #endregion Custom data type "CustomDate"

    #region Custom data type "CustomDateTimeOffset"

    /// <summary>
    /// Represents an instance of <see cref="DateTimeOffset" /> value type which has a custom serialization implementation.
    /// </summary>
    [Serializable()]
    public struct CustomDateTimeOffset : IXmlSerializable
    {
        /// <summary>
        /// A default instance holds DateTimeOffset.MinValue until ReadXml or a conversion sets it.
        /// </summary>
        private DateTimeOffset internalValue;

        public static implicit operator DateTimeOffset(CustomDateTimeOffset value)
        {
            return value.internalValue;
        }

        public static implicit operator CustomDateTimeOffset(DateTimeOffset value)
        {
            return
                new CustomDateTimeOffset()
                {
                    internalValue = value
                };
        }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The form without an offset is tried first. With DateTimeStyles.None its value is given
        /// the local machine's offset. The form ending in an offset such as "2020.05.01 18:30:00
        /// +02:00" keeps the stored offset. The order matters because a string with an offset
        /// cannot match the first format.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Get string value of the element.
            string stringValue = reader.ReadElementContentAsString();

            // Try to read it as DateTimeOffset.
            if (!DateTimeOffset.TryParseExact(stringValue, "yyyy.MM.dd HH:mm:ss", null, DateTimeStyles.None, out internalValue) &&
                !DateTimeOffset.TryParseExact(stringValue, "yyyy.MM.dd HH:mm:ss zzz", null, DateTimeStyles.None, out internalValue))
            {
                // Read the value as DateTime.
                DateTime utcTime = DateTime.ParseExact(stringValue, "yyyy.MM.dd HH:mm:ss", null, DateTimeStyles.None);

                // Check if we have successfully read the value as DateTime.
                if (utcTime != DateTime.MinValue)
                {
                    // Convert DateTime to DateTimeOffset.
                    internalValue = utcTime;
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Always writes the offset form, so values saved here are read back through the second
            // format in ReadXml with their offset kept.
            writer.WriteString(internalValue.ToString("yyyy.MM.dd HH:mm:ss zzz"));
        }

        public override string ToString()
        {
            // Display text only. It is in the current culture's format, not the one ReadXml
            // expects.
            return internalValue.ToString();
        }
    }

    #endregion Custom data type "CustomDateTimeOffset"

    #region Custom data type "CustomTimeSpan"

    /// <summary>
    /// Represents an instance of <see cref="TimeSpan" /> value type which has a custom serialization implementation.
    /// </summary>
    [Serializable()]
    public struct CustomTimeSpan : IXmlSerializable
    {
        private TimeSpan internalValue;

        public static implicit operator TimeSpan(CustomTimeSpan value)
        {
            return value.internalValue;
        }

        public static implicit operator CustomTimeSpan(TimeSpan value)
        {
            return
                new CustomTimeSpan()
                {
                    internalValue = value
                };
        }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// TimeSpan.Parse takes the "[-][d.]hh:mm:ss[.fffffff]" form written by WriteXml. For
        /// example, 1 day, 2 hours, 3 minutes and 4 seconds is "1.02:03:04". Text that cannot be
        /// parsed throws and stops deserialization.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Read TimeSpan the default way.
            internalValue = TimeSpan.Parse(reader.ReadElementContentAsString());
        }

        /// <summary>
        /// TimeSpan.ToString() uses the constant, culture-independent format, so the output parses
        /// back to the same value.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Write TimeSpan the default way.
            writer.WriteString(internalValue.ToString());
        }

        public override string ToString()
        {
            return internalValue.ToString();
        }
    }

    #endregion Custom data type "CustomTimeSpan"

    #region Custom data type "CustomMyApplicationType"

    /// <summary>
    /// Represents an instance of <see cref="ApplicationType" /> enumeration which has a custom serialization implementation.
    /// </summary>
    /// <remarks>
    /// Original serialization implementation kept backward compatibility with values defined in past versions
    /// of the GameplayTime application, and that's why it kept those seemingly inconsequential values around.
    /// This version kept the support for that, by providing a custom serialization which converts current
    /// enumeration values into a values from enumeration that were defines in the past.
    /// </remarks>
	[Serializable()]
    public struct CustomMyApplicationType : IXmlSerializable
    {
        /// <summary>
        /// A default instance holds the enum's zero value until ReadXml or a conversion sets it.
        /// </summary>
        private GameplayTimeTracker.ApplicationType internalValue;

        public static implicit operator GameplayTimeTracker.ApplicationType(CustomMyApplicationType value)
        {
            return value.internalValue;
        }

        public static implicit operator CustomMyApplicationType(GameplayTimeTracker.ApplicationType value)
        {
            return
                new CustomMyApplicationType()
                {
                    internalValue = value
                };
        }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Matching ignores case, so "WinApi" and "winapi" are treated alike. Each current value
        /// has one or more older spellings that map to it. For example, both "standalone" and
        /// "winapi" become WinApi. Browser-based applications are no longer supported.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Get string value of the element.
            string value = reader.ReadElementContentAsString();

            // Convert string value to enum type value.
            switch (value.ToLowerInvariant())
            {
                case "unsupported":
                case "browserbased":
                // Older spelling of the same value, kept so older files still load.
                case "browser-based":
                    internalValue = ApplicationType.Unsupported;

                    break;
                case "winapi":
                // Older name for what is now WinApi.
                case "standalone":
                    internalValue = ApplicationType.WinApi;

                    break;
                case "uwp":
                    internalValue = ApplicationType.Uwp;

                    break;
                case "emulated":
                    internalValue = ApplicationType.Emulated;

                    break;
                // An unknown value throws XmlSchemaValidationException instead of taking a
                // default. This makes the whole file fail to load rather than carry a wrong type
                // into the database.
                default:

                    // Return an exception for unknown value.
                    throw new XmlSchemaValidationException(string.Format("Value {0} is incompatible with MyApplicationType type.", value));
            }
        }

        /// <summary>
        /// Writes the current enum name. Its lower-case form is one of the cases in ReadXml, so
        /// every written value reads back to the same member.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteString(internalValue.ToString());
        }

        public override string ToString()
        {
            return internalValue.ToString();
        }
    }

    #endregion Custom data type "CustomMyApplicationType"

    #region Custom data type "CustomMyDirectInputWrapper"

    /// <summary>
    /// Represents an instance of <see cref="DirectInputWrapper" /> enumeration which has a custom serialization implementation.
    /// </summary>
    /// <remarks>
    /// Original serialization implementation kept backward compatibility with values defined in past versions
    /// of the GameplayTime application, and that's why it kept those seemingly inconsequential values around.
    /// This version kept the support for that, by providing a custom serialization which converts current
    /// enumeration values into a values from enumeration that were defines in the past.
    /// </remarks>
    [Serializable()]
    public struct CustomMyDirectInputWrapper : IXmlSerializable
    {
        /// <summary>
        /// A default instance holds the enum's zero value until ReadXml or a conversion sets it.
        /// </summary>
        private GameplayTimeTracker.DirectInputWrapper internalValue;

        public static implicit operator GameplayTimeTracker.DirectInputWrapper(CustomMyDirectInputWrapper value)
        {
            return value.internalValue;
        }

        public static implicit operator CustomMyDirectInputWrapper(GameplayTimeTracker.DirectInputWrapper value)
        {
            return
                new CustomMyDirectInputWrapper()
                {
                    internalValue = value
                };
        }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Enum.TryParse is case-sensitive and also accepts numeric text such as "1", even when no
        /// member has that number. Only names that fail this exact match reach the case-insensitive
        /// legacy names below.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Get string value of the element.
            string value = reader.ReadElementContentAsString();

            // Convert string value to enum type value.
            if (!Enum.TryParse<DirectInputWrapper>(value, out internalValue))
            {
                // The legacy names are compared in lower case, so any casing of them is accepted.
                switch (value.ToLowerInvariant())
                {
                    case "slimdx":
                        internalValue = DirectInputWrapper.SharpDX;

                        break;
                    case "directxforvisualbasic":
                        internalValue = DirectInputWrapper.ManagedDirectX;

                        break;
                    // An unknown value throws and stops deserialization of the whole file.
                    default:

                        // Return an exception for unknown value.
                        throw new XmlSchemaValidationException(string.Format("Value {0} is incompatible with MyDirectInputWrapper type.", value));
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteString(internalValue.ToString());
        }

        public override string ToString()
        {
            return internalValue.ToString();
        }
    }

    #endregion Custom data type "CustomMyDirectInputWrapper"

    #endregion Custom serializable data types

    #region Data serializers

    #region Application icon cache data serializer classes

    /// <summary>
    /// Represents a base class for icon cache serializers.
    /// </summary>
    [Serializable()]
    public class ApplicationIconCacheSerializer
    {
        /// <summary>
        /// Get or set executable file name.
        /// </summary>
        [XmlElement()]
        public string ExecutableFileName { get; set; }

        /// <summary>
        /// Get or set 16x16 icon info.
        /// </summary>
        [XmlElement()]
        public IconSerializer Icon16x16 { get; set; }

        /// <summary>
        /// Get or set 32x32 icon info.
        /// </summary>
        [XmlElement()]
        public IconSerializer Icon32x32 { get; set; }

        /// <summary>
        /// Get or set 48x48 icon info.
        /// </summary>
        [XmlElement()]
        public IconSerializer Icon48x48 { get; set; }
        
        /// <summary>
        /// Get or set 256x256 icon info.
        /// </summary>
        [XmlElement()]
        public IconSerializer Icon256x256 { get; set; }
    }

    /// <summary>
    /// Represents a serializer for application icon cache list item.
    /// </summary>
    [XmlRoot(ElementName = "Application", Namespace = SerializerNamespace)]
    public class ApplicationIconCacheListItemInputSerializer : ApplicationIconCacheSerializer
    {
        /// <summary>
        /// Cache entries are read from this namespace but written by the output class below with no
        /// namespace. The element name "Application" is the same in both, so input and output
        /// differ only in namespace.
        /// </summary>
        public const string SerializerNamespace = "urn:ApplicationsIconCacheSerializer";
    }

    /// <summary>
    /// Represents a serializer for application icon cache list item.
    /// </summary>
    [XmlRoot(ElementName = "Application")]
    public class ApplicationIconCacheListItemOutputSerializer : ApplicationIconCacheSerializer
    {
    }

    #endregion Application icon cache data serializer classes

    #region Application data serializer classes

    /// <summary>
    /// Represents an applications serializer.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Applications", Namespace = SerializerNamespace)]
    public class ApplicationsSerializer
    {
        /// <summary>
        /// The root element of an input file must be "Applications" in this namespace for
        /// XmlSerializer to accept it. The selected-applications file uses the same element name in
        /// a different namespace, so the namespace alone tells the two formats apart.
        /// </summary>
        public const string SerializerNamespace = "urn:ApplicationsSerializer";

        /// <summary>
        /// Gets or sets serializer schema version.
        /// </summary>
        [XmlAttribute(AttributeName = "SchemaVersion")]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets serialized applications list.
        /// </summary>
        [XmlElement(ElementName = "Application", Type = typeof(ApplicationSerializer))]
        public List<ApplicationSerializer> ApplicationsList { get; set; }
    }

    /// <summary>
    /// Represents an application serializer.
    /// </summary>
    [Serializable()]
    public class ApplicationSerializer
    {
        /// <summary>
        /// Gets or sets application information.
        /// </summary>
        [XmlElement()]
        public ApplicationInformationSerializer Information { get; set; }

        /// <summary>
        /// Gets or sets application statistics.
        /// </summary>
        [XmlElement()]
        public ApplicationStatisticsSerializer Statistics { get; set; }

        /// <summary>
        /// Gets or sets application settings.
        /// </summary>
        [XmlElement()]
        public ApplicationSettingsSerializer Settings { get; set; }

        /// <summary>
        /// Gets or sets application notes.
        /// </summary>
        [XmlElement()]
        public ApplicationNotesSerializer Notes { get; set; }
    }

    /// <summary>
    /// Represents an application information serializer.
    /// </summary>
    [Serializable()]
    public class ApplicationInformationSerializer
    {
        /// <summary>
        /// Gets or sets application type.
        /// </summary>
        [XmlElement()]
        public CustomMyApplicationType Type { get; set; }

        /// <summary>
        /// Gets or sets application group ID.
        /// </summary>
        [XmlElement()]
        public int? GroupId { get; set; }

        /// <summary>
        /// Gets or sets product name.
        /// </summary>
        [XmlElement()]
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets product description.
        /// </summary>
        [XmlElement()]
        public string ProductDescription { get; set; }

        /// <summary>
        /// Gets or sets company name.
        /// </summary>
        [XmlElement()]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets product version.
        /// </summary>
        [XmlElement()]
        public string ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets executable file name.
        /// </summary>
        [XmlElement()]
        public string ExecutableFileName { get; set; }

        /// <summary>
        /// Gets or sets launcher file name.
        /// </summary>
        [XmlElement()]
        public string LauncherFileName { get; set; }

        /// <summary>
        /// Gets or sets command line arguments.
        /// </summary>
        [XmlElement()]
        public string CommandLineArguments { get; set; }

        /// <summary>
        /// Gets or sets installation folder path offset.
        /// </summary>
        [XmlElement()]
        public int InstallationFolderPathOffset { get; set; }
            
        /// <summary>
        /// Gets or sets UWP package name.
        /// </summary>
        [XmlElement()]
        public string UwpPackageName { get; set; }

        /// <summary>
        /// Gets or sets UWP package family name.
        /// </summary>
        [XmlElement()]
        public string UwpPackageFamilyName { get; set; }

        /// <summary>
        /// Gets or sets UWP activation link.
        /// </summary>
        [XmlElement()]
        public string UwpActivationLink { get; set; }

        /// <summary>
        /// Gets or sets UWP large image file name.
        /// </summary>
        [XmlElement()]
        public string UwpLargeImageFileName { get; set; }

        /// <summary>
        /// Gets or sets icon file name.
        /// </summary>
        [XmlElement()]
        public string IconFileName { get; set; }

        /// <summary>
        /// Gets or sets release date.
        /// </summary>
        [XmlElement()]
        public CustomDate? ReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets game save data folder path.
        /// </summary>
        [XmlElement()]
        public string GameSavesPath { get; set; }

        /// <summary>
        /// Gets or sets game definition file name.
        /// </summary>
        [XmlElement()]
        public string GameDefinitionFileName { get; set; }

        /// <summary>
        /// Gets or sets graphics platform.
        /// </summary>
        [XmlElement()]
        public GraphicsPlatform Platform { get; set; }

        /// <summary>
        /// Gets or sets processor architecture.
        /// </summary>
        [XmlElement()]
        public ProcessArchitecture Architecture { get; set; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="GroupId" /> should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized; otherwise, false.</returns>
        public bool ShouldSerializeGroupId()
        {
            // XmlSerializer calls this by name. A null GroupId writes no element, and a missing
            // element reads back as null.
            return GroupId != null;
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ReleaseDate" /> should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized; otherwise, false.</returns>
        public bool ShouldSerializeReleaseDate()
        {
            // Omits the element when there is no release date, so the date parser in CustomDate
            // never meets an empty value from a file written here.
            return ReleaseDate != null;
        }
    }

    /// <summary>
    /// Represents an application statistics serializer.
    /// </summary>
    [Serializable()]
    public class ApplicationStatisticsSerializer
    {
        /// <summary>
        /// Gets or sets run count.
        /// </summary>
        [XmlElement()]
        public int RunCount { get; set; }

        /// <summary>
        /// Gets or sets last full runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan LastFullRuntime { get; set; }

        /// <summary>
        /// Gets or sets last interactive runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan LastInteractiveRuntime { get; set; }

        /// <summary>
        /// Gets or sets total full runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan TotalFullRuntime { get; set; }

        /// <summary>
        /// Gets or sets total interactive runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan TotalInteractiveRuntime { get; set; }

        /// <summary>
        /// Gets or sets longest full runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan LongestFullRuntime { get; set; }

        /// <summary>
        /// Gets or sets longest interactive runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan LongestInteractiveRuntime { get; set; }

        /// <summary>
        /// Gets or sets first run date and time.
        /// </summary>
        [XmlElement()]
        public CustomDateTimeOffset FirstRunDateTime { get; set; }

        /// <summary>
        /// Gets or sets last run date and time.
        /// </summary>
        [XmlElement()]
        public CustomDateTimeOffset LastRunDateTime { get; set; }

        /// <summary>
        /// Gets or sets last mouse button click count.
        /// </summary>
        [XmlElement()]
        public int LastMouseButtonClickCount { get; set; }

        /// <summary>
        /// Gets or sets total mouse button click count.
        /// </summary>
        [XmlElement()]
        public int TotalMouseButtonClickCount { get; set; }

        /// <summary>
        /// Gets or sets last mouse button clicks per minute count.
        /// </summary>
        [XmlElement()]
        public int LastMouseButtonClicksPerMinuteCount { get; set; }

        /// <summary>
        /// Gets or sets maximum mouse button clicks per minute count.
        /// </summary>
        [XmlElement()]
        public int MaxMouseButtonClicksPerMinuteCount { get; set; }

        /// <summary>
        /// Gets or sets last mouse movement distance.
        /// </summary>
        [XmlElement()]
        public long LastMouseMovementDistance { get; set; }

        /// <summary>
        /// Gets or sets total mouse movement distance.
        /// </summary>
        [XmlElement()]
        public long TotalMouseMovementDistance { get; set; }

        /// <summary>
        /// Gets or sets last mouse wheel rotation.
        /// </summary>
        [XmlElement()]
        public int LastMouseWheelRotation { get; set; }

        /// <summary>
        /// Gets or sets total mouse wheel rotation.
        /// </summary>
        [XmlElement()]
        public int TotalMouseWheelRotation { get; set; }

        /// <summary>
        /// Gets or sets last keyboard key press count.
        /// </summary>
        [XmlElement()]
        public int LastKeyboardKeyPressCount { get; set; }

        /// <summary>
        /// Gets or sets total keyboard key press count.
        /// </summary>
        [XmlElement()]
        public int TotalKeyboardKeyPressCount { get; set; }

        /// <summary>
        /// Gets or sets last keyboard key presses per minute count.
        /// </summary>
        [XmlElement()]
        public int LastKeyboardKeyPressesPerMinuteCount { get; set; }

        /// <summary>
        /// Gets or sets maximum keyboard key presses per minute count.
        /// </summary>
        [XmlElement()]
        public int MaxKeyboardKeyPressesPerMinuteCount { get; set; }

        /// <summary>
        /// Gets or sets last game controller button press count.
        /// </summary>
        [XmlElement()]
        public int LastGameControllerButtonPressCount { get; set; }

        /// <summary>
        /// Gets or sets total game controller button press count.
        /// </summary>
        [XmlElement()]
        public int TotalGameControllerButtonPressCount { get; set; }

        /// <summary>
        /// Gets or sets last game controller button clicks per minute count.
        /// </summary>
        [XmlElement()]
        public int LastGameControllerButtonClicksPerMinuteCount { get; set; }

        /// <summary>
        /// Gets or sets maximum game controller button clicks per minute count.
        /// </summary>
        [XmlElement()]
        public int MaxGameControllerButtonClicksPerMinuteCount { get; set; }
    }

    /// <summary>
    /// Represents an application settings serializer.
    /// </summary>
    [Serializable()]
    public class ApplicationSettingsSerializer
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ApplicationSettingsSerializer()
        {
            // XmlSerializer runs this constructor before it reads elements. Any element missing
            // from an older file therefore keeps these defaults rather than false or zero.
            ShouldBeFinished = true;
            BackupGameFilesAfterEachSession = true;
            OverrideOverlayWindowLocation = false;
            // The same default applies when the element is absent.
            OverlayWindowLocation = WindowLocation.UpperLeftCorner;
        }

        /// <summary>
        /// Gets or sets if application should be finished.
        /// </summary>
        [XmlElement()]
        public bool ShouldBeFinished { get; set; }

        /// <summary>
        /// Gets or sets if game data should be backed up after each sessions.
        /// </summary>
        [XmlElement()]
        public bool BackupGameFilesAfterEachSession { get; set; }

        /// <summary>
        /// Gets or sets if custom overlay window location should be used.
        /// </summary>
        [XmlElement()]
        public bool OverrideOverlayWindowLocation { get; set; }

        /// <summary>
        /// Gets or sets application overlay window location.
        /// </summary>
        [XmlElement()]
        public WindowLocation OverlayWindowLocation { get; set; }
    }

    /// <summary>
    /// Represents an application notes serializer.
    /// </summary>
    [Serializable()]
    public class ApplicationNotesSerializer
    {
        /// <summary>
        /// Gets or sets a value indicating whether application has been completed.
        /// </summary>
        [XmlElement()]
        public CustomBoolean Finished { get; set; }

        /// <summary>
        /// Gets or sets user comments for application.
        /// </summary>
        [XmlElement()]
        public string Comment { get; set; }
    }

    #endregion Application data serializer classes

    #region Configuration settings data serializer class

    /// <summary>
    /// Represents a configuration settings serializer.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Configuration", Namespace = SerializerNamespace)]
    public class ConfigurationSettingsSerializer
    {
        /// <summary>
        /// The root element "Configuration" must carry this namespace for the file to deserialize.
        /// </summary>
        public const string SerializerNamespace = "urn:ConfigurationSettingsSerializer";

        /// <summary>
        /// Gets or sets serializer schema version.
        /// </summary>
        [XmlAttribute(AttributeName = "SchemaVersion")]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets UI culture name.
        /// </summary>
        [XmlElement()]
        public string InterfaceCulture { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether custom balloon tooltips should be displayed.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DisplayBalloonTooltips { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether monitored application launcher icon should gets in way when moving mouse.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DisplayGameLauncherIcon { get; set; }

        /// <summary>
        /// Gets or sets overlay window location.
        /// </summary>
        [XmlElement()]
        public WindowLocation OverlayWindowLocation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether time should be displayed in hours.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DisplayTimeInHours { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether plain time format should be used.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DisplayTimeUsingOnlyDigits { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether autorun mode is enabled.
        /// </summary>
        [XmlElement()]
        public CustomBoolean EnableAutorun { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether startup tips should be displayed at the startup.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DisplayStartupTips { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether voice messages should be used for alerts.
        /// </summary>
        [XmlElement()]
        public CustomBoolean UseVoiceMessages { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether timer autosave should be enabled.
        /// </summary>
        [XmlElement()]
        public CustomBoolean EnableAutosave { get; set; }

        /// <summary>
        /// Gets or sets timer autosave interval.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan AutosaveInterval { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether monitored application needs to load rendering library before it can be displayed in the overlay.
        /// </summary>
        [XmlElement()]
        public CustomBoolean RequireRenderLibraryReference { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether monitored application should be in the exclusive fullscreen mode before it can be displayed in the overlay.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DetectExclusiveFullscreenMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether monitored application should utilize required percentage of the video memory before it can be displayed in the overlay.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DetectVideoMemoryUsage { get; set; }

        /// <summary>
        /// Gets or sets percentage of video memory utilization which is required for the monitored application to be displayed in the overlay.
        /// </summary>
        [XmlElement()]
        public int UsedVideoMemoryPercentage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether user inactivity detection should be enabled.
        /// </summary>
        [XmlElement()]
        public CustomBoolean DetectUserActivity { get; set; }

        /// <summary>
        /// Gets or sets user inactivity timeout.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan UserInactivityTimeout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether game controller usage data should be periodically queried.
        /// </summary>
        [XmlElement()]
        public CustomBoolean CollectControllerUsageStats { get; set; }

        /// <summary>
        /// Gets or sets a value indicating when new version check should timeout.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan NewVersionCheckTimeout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the time of last new product version availability check.
        /// </summary>
        [XmlElement()]
        public CustomDateTimeOffset LastVersionCheckTime { get; set; }

        /// <summary>
        /// Gets or sets application list column parameters.
        /// </summary>
        [XmlElement()]
        public ListViewColumnParameter? ApplicationListColumn1 { get; set; }

        /// <summary>
        /// Gets or sets application list column parameters.
        /// </summary>
        [XmlElement()]
        public ListViewColumnParameter? ApplicationListColumn2 { get; set; }

        /// <summary>
        /// Gets or sets game data backup folder path.
        /// </summary>
        [XmlElement()]
        public string BackupFolderPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether game data backup should be done after each monitoring session.
        /// </summary>
        [XmlElement()]
        public bool BackupGameFilesAfterEachSession { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether menu item tooltips should be hidden.
        /// </summary>
        [XmlElement()]
        public bool HideMenuItemTooltips { get; set; }
            
        /// <summary>
        /// Gets or sets a value indicating whether dialog box help buttons should be hidden.
        /// </summary>
        [XmlElement()]
        public bool HideHelpButtons { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether user application groups were customized.
        /// </summary>
        [XmlElement()]
        public bool SkipGroups { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether detected applications running in the background should be monitored.
        /// </summary>
        [XmlElement()]
        public bool MonitorDetectedApplicationsRunningInTheBackground { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether application should pop up alert about pre-existing user data on startup.
        /// </summary>
        [XmlElement()]
        public bool CheckForEmptyUserDataOnStartup { get; set; }

        /// <summary>
        /// Gets or sets main form X coordinate.
        /// </summary>
        [XmlElement()]
        public int MainFormPositionX { get; set; }

        /// <summary>
        /// Gets or sets main form Y coordinate.
        /// </summary>
        [XmlElement()]
        public int MainFormPositionY { get; set; }

        /// <summary>
        /// Gets or sets main form width.
        /// </summary>
        [XmlElement()]
        public int MainFormWidth { get; set; }

        /// <summary>
        /// Gets or sets main form height.
        /// </summary>
        [XmlElement()]
        public int MainFormHeight { get; set; }

        /// <summary>
        /// Gets or sets main form maximized state.
        /// </summary>
        [XmlElement()]
        public bool MainFormMaximized { get; set; }

        /// <summary>
        /// Gets or sets launcher form X coordinate.
        /// </summary>
        [XmlElement()]
        public int LauncherFormPositionX { get; set; }

        /// <summary>
        /// Gets or sets launcher form Y coordinate.
        /// </summary>
        [XmlElement()]
        public int LauncherFormPositionY { get; set; }
    }

    #endregion Configuration settings data serializer class

    #region Emulators info data serializer classes

    /// <summary>
    /// Represents an emulators serializer.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Emulators", Namespace = SerializerNamespace)]
    public class EmulatorsSerializer
    {
        /// <summary>
        /// The root element "Emulators" must carry this namespace for the file to deserialize.
        /// </summary>
        public const string SerializerNamespace = "urn:EmulatorsSerializer";

        /// <summary>
        /// Gets or sets serializer schema version.
        /// </summary>
        [XmlAttribute(AttributeName = "SchemaVersion")]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets used emulators.
        /// </summary>
        [XmlElement(ElementName = "Emulator", Type = typeof(EmulatorSerializer))]
        public List<EmulatorSerializer> EmulatorsList { get; set; }
    }

    /// <summary>
    /// Represents an emulator serializer.
    /// </summary>
    [Serializable()]
    public class EmulatorSerializer
    {
        /// <summary>
        /// Get or set product name.
        /// </summary>
        [XmlElement()]
        public string ProductName { get; set; }

        /// <summary>
        /// Get or set executable file name.
        /// </summary>
        [XmlElement()]
        public string ExecutableFileName { get; set; }

        /// <summary>
        /// Get or set supported emulator platforms.
        /// </summary>
        [XmlElement()]
        public EmulatorPlatformsSerializer Platforms { get; set; }
    }

    /// <summary>
    /// Represents an emulator platforms serializer.
    /// </summary>
    [Serializable()]
    public class EmulatorPlatformsSerializer
    {
        /// <summary>
        /// Gets or sets supported platforms list.
        /// </summary>
        [XmlElement(ElementName = "Platform", Type = typeof(EmulatorPlatformSerializer))]
        public List<EmulatorPlatformSerializer> PlatformsList { get; set; }
    }

    /// <summary>
    /// Represents an emulator platform serializer.
    /// </summary>
    [Serializable()]
    public class EmulatorPlatformSerializer
    {
        /// <summary>
        /// Gets or sets platform name.
        /// </summary>
        [XmlElement()]
        public string PlatformName { get; set; }

        /// <summary>
        /// Gets or sets file name patterns.
        /// </summary>
        [XmlElement()]
        public FileNamePatternsSerializer FileNamePatterns { get; set; }
    }

    /// <summary>
    /// Represents a file name patterns serializer.
    /// </summary>
    [Serializable()]
    public class FileNamePatternsSerializer
    {
        /// <summary>
        /// Gets or sets file name patterns of the emulated game files.
        /// </summary>
        [XmlElement(ElementName = "FileNamePattern", Type = typeof(string))]
        public List<string> FileNamePatternsList { get; set; }
    }

    #endregion Emulators info data serializer classes
    
    #region Groups icon cache data serializer classes

    /// <summary>
    /// Represents a groups icon cache serializer.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Groups", Namespace = SerializerNamespace)]
    public class GroupsIconCacheSerializer
    {
        /// <summary>
        /// Shares the root element name "Groups" with the groups file. The namespace alone decides
        /// which of the two classes can read a given file.
        /// </summary>
        public const string SerializerNamespace = "urn:GroupsIconCacheSerializer";

        /// <summary>
        /// Gets or sets serializer schema version.
        /// </summary>
        [XmlAttribute(AttributeName = "SchemaVersion")]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets serialized groups icon cache list.
        /// </summary>
        [XmlElement(ElementName = "Group", Type = typeof(GroupIconCacheSerializer))]
        public List<GroupIconCacheSerializer> GroupsList { get; set; }
    }

    /// <summary>
    /// Represents a group icon cache serializer.
    /// </summary>
    [Serializable()]
    public class GroupIconCacheSerializer
    {
        /// <summary>
        /// Gets or sets group ID.
        /// </summary>
        [XmlElement()]
        public int GroupId { get; set; }

        /// <summary>
        /// Gets or sets icon info.
        /// </summary>
        [XmlElement()]
        public IconSerializer Icon { get; set; }
    }

    #endregion Groups icon cache data serializer classes

    #region Group data serializer classes

    /// <summary>
    /// Represents a groups serializer.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Groups", Namespace = SerializerNamespace)]
    public class GroupsSerializer
    {
        /// <summary>
        /// The root element must carry this namespace. A file written with the icon-cache namespace
        /// will not deserialize into this class.
        /// </summary>
        public const string SerializerNamespace = "urn:GroupsSerializer";

        /// <summary>
        /// Gets or sets serializer schema version.
        /// </summary>
        [XmlAttribute(AttributeName = "SchemaVersion")]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets serialized non-default groups list.
        /// </summary>
        [XmlElement(ElementName = "Group", Type = typeof(GroupSerializer))]
        public List<GroupSerializer> GroupsList { get; set; }
    }

    /// <summary>
    /// Represents a group serializer.
    /// </summary>
    [Serializable()]
    public class GroupSerializer
    {
        /// <summary>
        /// Gets or sets group ID.
        /// </summary>
        [XmlElement()]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets group name.
        /// </summary>
        [XmlElement()]
        public string Name { get; set; }
    }

    #endregion Group data serializer classes

    #region Common data serializer classes

    /// <summary>
    /// Represents an icon serializer.
    /// </summary>
    [Serializable()]
    public class IconSerializer
    {
        /// <summary>
        /// Gets or sets icon size.
        /// </summary>
        [XmlAttribute(AttributeName = "Size")]
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets encoding used to convert binary data into string.
        /// </summary>
        [XmlAttribute(AttributeName = "BinaryEncoding")]
        public BinaryEncoding BinaryEncoding { get; set; }

        /// <summary>
        /// Gets or sets icon image binary data in the string form.
        /// </summary>
        [XmlText()]
        public string BinaryString { get; set; }
    }

    #endregion Common data serializer classes

    #region Selected applications profile serializer class

    /// <summary>
    /// Represents an selected applications profile serializer.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Applications", Namespace = SerializerNamespace)]
    public class SelectedApplicationsSerializer
    {
        /// <summary>
        /// Shares the root element name "Applications" with the applications file. Only this
        /// namespace separates the two when a file is deserialized.
        /// </summary>
        public const string SerializerNamespace = "urn:SelectedApplicationsSerializer";

        /// <summary>
        /// Gets or sets serializer schema version.
        /// </summary>
        [XmlAttribute(AttributeName = "SchemaVersion")]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets list of saved selected applications.
        /// </summary>
        [XmlElement(ElementName = "Application", Type = typeof(SelectedApplicationSerializer))]
        public List<SelectedApplicationSerializer> ApplicationsList { get; set; }
    }

    /// <summary>
    /// Represents a single selected application serializer.
    /// </summary>
    [Serializable()]
    public class SelectedApplicationSerializer
    {
        /// <summary>
        /// Gets or sets executable file name of the selected application.
        /// </summary>
        [XmlElement()]
        public string ExecutableFileName { get; set; }
    }

    #endregion Selected applications profile serializer class

    #region Statistics data serializer class

    /// <summary>
    /// Represents a statistics serializer.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Days", Namespace = SerializerNamespace)]
    public class StatisticsSerializer
    {
        /// <summary>
        /// The root element "Days" must carry this namespace for the file to deserialize.
        /// </summary>
        public const string SerializerNamespace = "urn:StatisticsSerializer";

        /// <summary>
        /// Gets or sets serializer schema version.
        /// </summary>
        [XmlAttribute(AttributeName = "SchemaVersion")]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets a list of activity stats for several days.
        /// </summary>
        [XmlElement(ElementName = "Day", Type = typeof(StatisticsForDaySerializer))]
        public List<StatisticsForDaySerializer> DaysList { get; set; }
    }

    /// <summary>
    /// Represents a daily statistics serializer.
    /// </summary>
    [Serializable()]
    public class StatisticsForDaySerializer
    {
        /// <summary>
        /// Gets or sets statistics date.
        /// </summary>
        [XmlElement()]
        public CustomDate Date { get; set; }

        /// <summary>
        /// Gets or sets run count.
        /// </summary>
        [XmlElement()]
        public int RunCount { get; set; }
            
        /// <summary>
        /// Gets or sets full runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan FullRuntime { get; set; }

        /// <summary>
        /// Gets or sets interactive runtime.
        /// </summary>
        [XmlElement()]
        public CustomTimeSpan InteractiveRuntime { get; set; }

        /// <summary>
        /// Gets or sets mouse button click count.
        /// </summary>
        [XmlElement()]
        public int MouseButtonClickCount { get; set; }

        /// <summary>
        /// Gets or sets mouse movement distance.
        /// </summary>
        [XmlElement()]
        public long MouseMovementDistance { get; set; }

        /// <summary>
        /// Gets or sets mouse wheel rotation.
        /// </summary>
        [XmlElement()]
        public int MouseWheelRotation { get; set; }

        /// <summary>
        /// Gets or sets keyboard key press count.
        /// </summary>
        [XmlElement()]
        public int KeyboardKeyPressCount { get; set; }

        /// <summary>
        /// Gets or sets game controller button press count.
        /// </summary>
        [XmlElement()]
        public int GameControllerButtonPressCount { get; set; }
    }

    #endregion Statistics data serializer class

    #endregion Data serializers
}
