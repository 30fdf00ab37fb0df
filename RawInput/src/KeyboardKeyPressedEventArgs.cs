/*
 * Immutable event data for one key event: the device handle, the Windows Forms virtual key, the
 * key's state, and the states of Shift, Control and Alt at that moment.
 */
using System;
using System.Windows.Forms;

namespace RawInput
{
    public class KeyboardKeyPressedEventArgs : EventArgs
    {
        readonly IntPtr device;
        /// <summary>
        /// Keys is the System.Windows.Forms enumeration, so callers compare against values such as
        /// Keys.A.
        /// </summary>
        readonly Keys virtualKey;
        readonly KeyState keyState;
        /// <summary>
        /// Modifier states travel with each event, so a handler can recognise combinations such as
        /// Ctrl+A without tracking earlier key events.
        /// </summary>
        readonly KeyState shiftKeyState;
        readonly KeyState controlKeyState;
        readonly KeyState altKeyState;

        public KeyboardKeyPressedEventArgs(IntPtr device, Keys virtualKey, KeyState keyState, KeyState shiftKeyState, KeyState controlKeyState, KeyState altKeyState)
        {
            this.device = device;
            this.virtualKey = virtualKey;
            this.keyState = keyState;
            this.shiftKeyState = shiftKeyState;
            this.controlKeyState = controlKeyState;
            this.altKeyState = altKeyState;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public Keys VirtualKey
        {
            get { return virtualKey; }
        }

        public KeyState KeyState
        {
            get { return keyState; }
        }

        public KeyState ShiftKeyState
        {
            get { return shiftKeyState; }
        }

        public KeyState ControlKeyState
        {
            get { return controlKeyState; }
        }

        public KeyState AltKeyState
        {
            get { return altKeyState; }
        }
    }
}
