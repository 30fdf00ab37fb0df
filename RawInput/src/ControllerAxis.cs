/*
 * Turns a raw integer reading from a HID axis, identified by its usage page and usage, into a
 * double from -1 to 1. That value stays in Position until the next SetValue.
 */
namespace RawInput
{
    internal class ControllerAxis
    {
        readonly ushort usagePage;
        readonly ushort usage;
        double position;

        public ControllerAxis(ushort usagePage, ushort usage)
        {
            this.usagePage = usagePage;
            this.usage = usage;
        }

        public ushort UsagePage
        {
            get { return usagePage; }
        }

        public ushort Usage
        {
            get { return usage; }
        }

        public double Position
        {
            get { return position; }
        }

        public void SetValue(int logicalMinValue, int logicalMaxValue, int physicalMinValue, int physicalMaxValue, int value)
        {
            if(value < logicalMinValue)
            {
                value = logicalMinValue;
            }
            if(value > logicalMaxValue)
            {
                value = logicalMaxValue;
            }
            // The clamped value is scaled linearly. With a logical range of 0..255, a value of 0
            // gives -1, 255 gives 1 and 128 gives about 0.004.
            position = 2.0 * (value - logicalMinValue) / (logicalMaxValue - logicalMinValue) - 1.0;
        }
    }
}
