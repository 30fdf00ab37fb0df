/*
 * Holds counters for mouse, keyboard and game controller input. Each is a plain public
 * auto-property with no checks, so callers set totals and per-minute values directly.
 */
namespace GameplayTimeTracker
{
    public class UserInputStatistics
    {
        public int MouseButtonClickCount
        {
            get;
            set;
        }

        public int MouseButtonClicksPerMinuteCount
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a long, unlike the int counters, so it can exceed the int range.
        /// </summary>
        public long MousePointerMovementDistance
        {
            get;
            set;
        }

        public int MouseWheelRotation
        {
            get;
            set;
        }

        public int KeyboardKeyPressCount
        {
            get;
            set;
        }

        public int KeyboardKeyPressesPerMinuteCount
        {
            get;
            set;
        }

        public int GameControllerButtonPressCount
        {
            get;
            set;
        }

        public int GameControllerButtonClicksPerMinuteCount
        {
            get;
            set;
        }
    }
}
