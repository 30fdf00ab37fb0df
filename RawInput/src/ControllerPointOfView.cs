/*
 * Converts a raw hat-switch reading into an optional physical position, a pressed or released
 * state and a direction index. The state and direction from before each update are kept as well.
 */
namespace RawInput
{
    internal class ControllerPointOfView
    {
        readonly ushort usagePage;
        readonly ushort usage;
        int? position;
        HatSwitchState state;
        HatSwitchDirection direction;

        HatSwitchState statePrev;
        HatSwitchDirection directionPrev;

        public ControllerPointOfView(ushort usagePage, ushort usage)
        {
            this.usagePage = usagePage;
            this.usage = usage;

            this.state = HatSwitchState.HatSwitchReleased;
            this.direction = HatSwitchDirection.Up;

            this.statePrev = HatSwitchState.HatSwitchReleased;
            this.directionPrev = HatSwitchDirection.Up;
        }

        public ushort UsagePage
        {
            get { return usagePage; }
        }

        public ushort Usage
        {
            get { return usage; }
        }

        public int? Position
        {
            get { return position; }
        }

        public HatSwitchState State
        {
            get { return state; }
        }

        public HatSwitchDirection Direction
        {
            get { return direction; }
        }

        public HatSwitchState StatePrev
        {
            get { return statePrev; }
        }

        public HatSwitchDirection DirectionPrev
        {
            get { return directionPrev; }
        }

        public void SetValue(int logicalMinValue, int logicalMaxValue, int physicalMinValue, int physicalMaxValue, int value)
        {
            // These are saved first, so after this call StatePrev and DirectionPrev describe the
            // previous reading, even when the new one is out of range.
            this.statePrev = this.state;
            this.directionPrev = this.direction;

            if(value >= logicalMinValue && value <= logicalMaxValue)
            {
                // All of this arithmetic is integer division, and logicalMaxValue must exceed
                // logicalMinValue or the division throws. With logical 0..7 and physical 0..315, a
                // value of 2 gives 315*2/7 = 90.
                position = physicalMaxValue * (value - logicalMinValue) / (logicalMaxValue - logicalMinValue) + physicalMinValue;

                int byteArrayStep = (physicalMaxValue - physicalMinValue) / (logicalMaxValue - logicalMinValue);

                int byteArrayLenght = (logicalMaxValue - logicalMinValue + 1) * byteArrayStep / 8;

                // Continuing the example: step is 315/7 = 45 and length is 8*45/8 = 45, so
                // direction is (90 + 22) / 45 = 2. Adding half a length rounds to the nearest
                // sector.
                int direction = (position.Value + byteArrayLenght / 2) / byteArrayLenght;

                state = HatSwitchState.HatSwitchPressed;
                this.direction = (HatSwitchDirection)direction;
            }
            else
            {
                // A reading outside the logical range counts as released, with no position. This
                // branch writes the field direction, because the local of that name exists only in
                // the other branch.
                position = null;
                state = HatSwitchState.HatSwitchReleased;
                direction = HatSwitchDirection.Up;
            }
        }
    }
}
