/*
 * Holds shared compile-time strings: the pregenerated serializer assembly name used in attributes,
 * and date and time format patterns.
 */
namespace Serializers
{
    class Constants
    {
        public const string XmlSerializationAssemblyName = "Serializers.XmlSerializers";

        public const string DateFormat = "yyyy.MM.dd";
        public const string TimeFormat = "HH:mm:ss";
        /// <summary>
        /// Built by concatenation to "yyyy.MM.dd HH:mm:ss". The offset form then appends " zzz".
        /// </summary>
        public const string DateTimeFormat = DateFormat + " " + TimeFormat;
        public const string DateTimeOffsetFormat = DateTimeFormat + " zzz";
    }
}
