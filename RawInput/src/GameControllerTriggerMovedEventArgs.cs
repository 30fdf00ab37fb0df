/*
 * Immutable event data with a named trigger's new position and the handle of the device that
 * reported it.
 */
using System;

namespace RawInput
{
    public class GameControllerTriggerMovedEventArgs : EventArgs
    {
        readonly IntPtr device;
        readonly string triggerName;
        /// <summary>
        /// ControllerTrigger.Position yields 0..1 in either direction, so a value taken from it
        /// needs no sign handling.
        /// </summary>
        readonly double triggerPosition;

        public GameControllerTriggerMovedEventArgs(IntPtr device, string triggerName, double triggerPosition)
        {
            this.device = device;
            this.triggerName = triggerName;
            this.triggerPosition = triggerPosition;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public string TriggerName
        {
            get { return triggerName; }
        }

        public double TriggerPosition
        {
            get { return triggerPosition; }
        }
    }
}
