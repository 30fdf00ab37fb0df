/*
 * Settable record of an axis's usage page, usage and logical and physical ranges, matching the
 * arguments that SetValue expects.
 */
namespace RawInput
{
    class HidDeviceAxisProperties
    {
        public ushort UsagePage { get; set; }
        public ushort Usage { get; set; }
        public int LogicalMinValue { get; set; }
        public int LogicalMaxValue { get; set; }
        public int PhysicalMinValue { get; set; }
        public int PhysicalMaxValue { get; set; }
    }
}
