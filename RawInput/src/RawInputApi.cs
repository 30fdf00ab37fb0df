using System;
using System.Runtime.InteropServices;

namespace RawInput
{
    /// <summary>
    /// Raw input structures and constants as declared in WinUser.h and hidusage.h.
    /// </summary>
    internal static class RawInputApi
    {
        // RAWINPUTHEADER.dwType
        public const uint RIM_TYPEMOUSE = 0;
        public const uint RIM_TYPEKEYBOARD = 1;
        public const uint RIM_TYPEHID = 2;

        // GetRawInputData uiCommand
        public const uint RID_INPUT = 0x10000003;

        // GetRawInputDeviceInfo uiCommand
        public const uint RIDI_PREPARSEDDATA = 0x20000005;
        public const uint RIDI_DEVICENAME = 0x20000007;
        public const uint RIDI_DEVICEINFO = 0x2000000b;

        // RAWINPUTDEVICE.dwFlags
        public const uint RIDEV_REMOVE = 0x00000001;
        public const uint RIDEV_INPUTSINK = 0x00000100;

        // RAWKEYBOARD.Flags
        public const ushort RI_KEY_BREAK = 1;

        // RAWMOUSE.usFlags
        public const ushort MOUSE_MOVE_ABSOLUTE = 0x01;

        // RAWMOUSE.usButtonFlags
        public const ushort RI_MOUSE_LEFT_BUTTON_DOWN = 0x0001;
        public const ushort RI_MOUSE_RIGHT_BUTTON_DOWN = 0x0004;
        public const ushort RI_MOUSE_MIDDLE_BUTTON_DOWN = 0x0010;
        public const ushort RI_MOUSE_BUTTON_4_DOWN = 0x0040;
        public const ushort RI_MOUSE_BUTTON_5_DOWN = 0x0100;
        public const ushort RI_MOUSE_WHEEL = 0x0400;

        public const int WHEEL_DELTA = 120;

        // HID usage page and usages (hidusage.h)
        public const ushort HID_USAGE_PAGE_GENERIC = 0x01;
        public const ushort HID_USAGE_GENERIC_MOUSE = 0x02;
        public const ushort HID_USAGE_GENERIC_JOYSTICK = 0x04;
        public const ushort HID_USAGE_GENERIC_GAMEPAD = 0x05;
        public const ushort HID_USAGE_GENERIC_KEYBOARD = 0x06;
        public const ushort HID_USAGE_GENERIC_X = 0x30;
        public const ushort HID_USAGE_GENERIC_Y = 0x31;
        public const ushort HID_USAGE_GENERIC_Z = 0x32;
        public const ushort HID_USAGE_GENERIC_RX = 0x33;
        public const ushort HID_USAGE_GENERIC_RY = 0x34;
        public const ushort HID_USAGE_GENERIC_HATSWITCH = 0x39;

        /// <summary>
        /// RAWINPUTHEADER
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawInputHeader
        {
            public uint dwType;
            public uint dwSize;
            public IntPtr hDevice;
            public IntPtr wParam;
        }

        /// <summary>
        /// RAWMOUSE; usButtonFlags and usButtonData share their place with ulButtons.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct RawMouse
        {
            [FieldOffset(0)]
            public ushort usFlags;
            [FieldOffset(4)]
            public uint ulButtons;
            [FieldOffset(4)]
            public ushort usButtonFlags;
            [FieldOffset(6)]
            public ushort usButtonData;
            [FieldOffset(8)]
            public uint ulRawButtons;
            [FieldOffset(12)]
            public int lLastX;
            [FieldOffset(16)]
            public int lLastY;
            [FieldOffset(20)]
            public uint ulExtraInformation;
        }

        /// <summary>
        /// RAWKEYBOARD
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawKeyboard
        {
            public ushort MakeCode;
            public ushort Flags;
            public ushort Reserved;
            public ushort VKey;
            public uint Message;
            public uint ExtraInformation;
        }

        /// <summary>
        /// RAWHID without its trailing bRawData: dwCount reports of dwSizeHid bytes follow it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawHID
        {
            public uint dwSizeHid;
            public uint dwCount;
        }

        /// <summary>
        /// The union part of RAWINPUT.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct RawInputData
        {
            [FieldOffset(0)]
            public RawMouse mouse;
            [FieldOffset(0)]
            public RawKeyboard keyboard;
            [FieldOffset(0)]
            public RawHID hid;
        }

        /// <summary>
        /// RAWINPUT
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawInput
        {
            public RawInputHeader header;
            public RawInputData data;
        }

        /// <summary>
        /// RAWINPUTDEVICE
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawInputDevice
        {
            public ushort usUsagePage;
            public ushort usUsage;
            public uint dwFlags;
            public IntPtr hwndTarget;
        }

        /// <summary>
        /// RAWINPUTDEVICELIST
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawInputDeviceList
        {
            public IntPtr hDevice;
            public uint dwType;
        }

        /// <summary>
        /// RID_DEVICE_INFO_MOUSE
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RidDeviceInfoMouse
        {
            public uint dwId;
            public uint dwNumberOfButtons;
            public uint dwSampleRate;
            public int fHasHorizontalWheel;
        }

        /// <summary>
        /// RID_DEVICE_INFO_KEYBOARD
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RidDeviceInfoKeyboard
        {
            public uint dwType;
            public uint dwSubType;
            public uint dwKeyboardMode;
            public uint dwNumberOfFunctionKeys;
            public uint dwNumberOfIndicators;
            public uint dwNumberOfKeysTotal;
        }

        /// <summary>
        /// RID_DEVICE_INFO_HID
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RidDeviceInfoHid
        {
            public uint dwVendorId;
            public uint dwProductId;
            public uint dwVersionNumber;
            public ushort usUsagePage;
            public ushort usUsage;
        }

        /// <summary>
        /// RID_DEVICE_INFO
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct RidDeviceInfo
        {
            [FieldOffset(0)]
            public uint cbSize;
            [FieldOffset(4)]
            public uint dwType;
            [FieldOffset(8)]
            public RidDeviceInfoMouse mouse;
            [FieldOffset(8)]
            public RidDeviceInfoKeyboard keyboard;
            [FieldOffset(8)]
            public RidDeviceInfoHid hid;
        }
    }
}
