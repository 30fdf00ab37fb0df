using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RawInput.RawInputWinApi;
using DevicesNativeMethods = RawInput.DevicesWinApi.NativeMethods;

namespace RawInput
{
    /// <summary>
    /// Joins the WM_INPUT and WM_DEVICECHANGE filters with one GameController per HID device and
    /// turns what they read into the public input events. Keyboard, mouse, joystick and gamepad
    /// input is registered for the window given to Initialize between Start and Stop.
    /// </summary>
    public class RawInputWrapper : IRawInputWrapper
    {
        // Xbox 360 compatible (XInput) controllers carry "IG_" in their device path.
        const string XInputDevicePathMarker = "IG_";

        // HidD_GetProductString: at most 126 wide characters and the terminator.
        const int ProductStringBufferSize = 127 * 2;

        readonly RawInputMessageFilter rawInputMessageFilter;
        readonly DeviceChangeMessageFilter deviceChangeMessageFilter;
        readonly Dictionary<IntPtr, GameController> gameControllers;

        IntPtr windowHandle;
        bool inputSink;
        IntPtr deviceNotificationHandle;
        bool messageFilterAdded;
        bool started;
        bool disposed;

        // Modifier states carried in every keyboard event.
        KeyState shiftKeyState;
        KeyState controlKeyState;
        KeyState altKeyState;

        public event EventHandler<LogMessageEventArgs> LogUpdated;
        public event EventHandler<LogExceptionEventArgs> LogUpdatedWithException;
        public event EventHandler UserActivityDetected;
        public event EventHandler<KeyboardKeyPressedEventArgs> KeyboardKeyPressed;
        public event EventHandler<MouseButtonClickedEventArgs> MouseButtonClicked;
        public event EventHandler<MouseWheelRotatedEventArgs> MouseWheelRotated;
        public event EventHandler<MouseMovedEventArgs> MouseMoved;
        public event EventHandler<GameControllerButtonClickedEventArgs> GameControllerButtonClicked;
        public event EventHandler<GameControllerHatSwitchDirectionChangedEventArgs> GameControllerHatSwitchDirectionChanged;
        public event EventHandler<DeviceConnectedEventArgs> DeviceConnectedOrDisconnected;

        public RawInputWrapper()
        {
            gameControllers = new Dictionary<IntPtr, GameController>();

            rawInputMessageFilter = new RawInputMessageFilter();
            rawInputMessageFilter.LogUpdated += RawInputMessageFilter_LogUpdated;
            rawInputMessageFilter.KeyboardMessage += RawInputMessageFilter_KeyboardMessage;
            rawInputMessageFilter.MouseMessage += RawInputMessageFilter_MouseMessage;
            rawInputMessageFilter.HidMessage += RawInputMessageFilter_HidMessage;

            deviceChangeMessageFilter = new DeviceChangeMessageFilter();
            deviceChangeMessageFilter.LogUpdatedWithException += DeviceChangeMessageFilter_LogUpdatedWithException;
            deviceChangeMessageFilter.DeviceChangeMessage += DeviceChangeMessageFilter_DeviceChangeMessage;
        }

        /// <summary>
        /// Lists keyboards, mice, gamepads (RIM_TYPEHID) and joysticks (RIM_TYPEJOYSTICK). Other
        /// HID devices are left out. Only HID devices get a name, their product string.
        /// </summary>
        public IEnumerable<RawInputDeviceInfo> GetDevices()
        {
            List<RawInputDeviceInfo> devices = new List<RawInputDeviceInfo>();

            uint listEntrySize = (uint)Marshal.SizeOf(typeof(RawInputApi.RawInputDeviceList));
            uint deviceCount = 0;

            if (NativeMethods.GetRawInputDeviceList(null, ref deviceCount, listEntrySize) == uint.MaxValue)
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("GetRawInputDeviceList failed, error " + Marshal.GetLastWin32Error()));
                return devices;
            }

            RawInputApi.RawInputDeviceList[] deviceList = new RawInputApi.RawInputDeviceList[deviceCount];
            uint listedCount = NativeMethods.GetRawInputDeviceList(deviceList, ref deviceCount, listEntrySize);

            if (listedCount == uint.MaxValue)
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("GetRawInputDeviceList failed, error " + Marshal.GetLastWin32Error()));
                return devices;
            }

            for (int i = 0; i < listedCount; ++i)
            {
                RawInputDeviceInfo device = new RawInputDeviceInfo();
                device.Path = GetDeviceName(deviceList[i].hDevice);

                switch (deviceList[i].dwType)
                {
                    case RawInputApi.RIM_TYPEKEYBOARD:
                        device.Type = RawInputDeviceType.RIM_TYPEKEYBOARD;
                        break;

                    case RawInputApi.RIM_TYPEMOUSE:
                        device.Type = RawInputDeviceType.RIM_TYPEMOUSE;
                        break;

                    case RawInputApi.RIM_TYPEHID:
                        RawInputApi.RidDeviceInfoHid hidInfo = GetDeviceInfo(deviceList[i].hDevice).hid;

                        if (hidInfo.usUsagePage != RawInputApi.HID_USAGE_PAGE_GENERIC)
                        {
                            continue;
                        }

                        if (hidInfo.usUsage == RawInputApi.HID_USAGE_GENERIC_GAMEPAD)
                        {
                            device.Type = RawInputDeviceType.RIM_TYPEHID;
                        }
                        else if (hidInfo.usUsage == RawInputApi.HID_USAGE_GENERIC_JOYSTICK)
                        {
                            device.Type = RawInputDeviceType.RIM_TYPEJOYSTICK;
                        }
                        else
                        {
                            continue;
                        }

                        device.Name = GetProductString(device.Path);
                        break;

                    default:
                        continue;
                }

                devices.Add(device);
            }

            return devices;
        }

        /// <summary>
        /// Adds the WM_INPUT filter to the calling thread's message loop and asks for device
        /// interface notifications for the window.
        /// </summary>
        /// <param name="windowHandle">The window that receives WM_INPUT and WM_DEVICECHANGE.</param>
        /// <param name="inputSink">Whether input is received while the window is not in the foreground.</param>
        public void Initialize(IntPtr windowHandle, bool inputSink)
        {
            this.windowHandle = windowHandle;
            this.inputSink = inputSink;

            if (!messageFilterAdded)
            {
                Application.AddMessageFilter(rawInputMessageFilter);
                messageFilterAdded = true;
            }

            if (deviceNotificationHandle == IntPtr.Zero)
            {
                DevicesNativeMethods.DEV_BROADCAST_DEVICEINTERFACE notificationFilter = new DevicesNativeMethods.DEV_BROADCAST_DEVICEINTERFACE();
                int size = Marshal.SizeOf(notificationFilter);
                notificationFilter.dbcc_size = size;
                notificationFilter.dbcc_devicetype = DevicesNativeMethods.DbtDevTypeDeviceinterface;

                IntPtr buffer = Marshal.AllocHGlobal(size);
                try
                {
                    Marshal.StructureToPtr(notificationFilter, buffer, false);
                    deviceNotificationHandle = DevicesNativeMethods.RegisterDeviceNotification(
                        windowHandle,
                        buffer,
                        DevicesNativeMethods.DEVICE_NOTIFY_WINDOW_HANDLE | DevicesNativeMethods.DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }

                if (deviceNotificationHandle == IntPtr.Zero)
                {
                    LogUpdated?.Invoke(this, new LogMessageEventArgs("RegisterDeviceNotification failed, error " + Marshal.GetLastWin32Error()));
                }
            }
        }

        /// <summary>
        /// Registers keyboards, mice, joysticks and gamepads for raw input to the window.
        /// </summary>
        public void Start()
        {
            uint flags = inputSink ? RawInputApi.RIDEV_INPUTSINK : 0;

            if (RegisterDevices(flags, windowHandle))
            {
                started = true;
            }
            else
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("RegisterRawInputDevices failed, error " + Marshal.GetLastWin32Error()));
            }
        }

        /// <summary>
        /// Removes the raw input registration made by Start.
        /// </summary>
        public void Stop()
        {
            if (!started)
            {
                return;
            }

            if (RegisterDevices(RawInputApi.RIDEV_REMOVE, IntPtr.Zero))
            {
                started = false;
            }
            else
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("RegisterRawInputDevices (remove) failed, error " + Marshal.GetLastWin32Error()));
            }
        }

        /// <summary>
        /// Passes a window message to the device change filter.
        /// </summary>
        public bool PreFilterDeviceChangeMessage(ref Message m)
        {
            return deviceChangeMessageFilter.PreFilterMessage(ref m);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                Stop();

                if (deviceNotificationHandle != IntPtr.Zero)
                {
                    DevicesNativeMethods.UnregisterDeviceNotification(deviceNotificationHandle);
                    deviceNotificationHandle = IntPtr.Zero;
                }

                if (messageFilterAdded)
                {
                    Application.RemoveMessageFilter(rawInputMessageFilter);
                    messageFilterAdded = false;
                }

                rawInputMessageFilter.LogUpdated -= RawInputMessageFilter_LogUpdated;
                rawInputMessageFilter.KeyboardMessage -= RawInputMessageFilter_KeyboardMessage;
                rawInputMessageFilter.MouseMessage -= RawInputMessageFilter_MouseMessage;
                rawInputMessageFilter.HidMessage -= RawInputMessageFilter_HidMessage;
                rawInputMessageFilter.Dispose();

                deviceChangeMessageFilter.LogUpdatedWithException -= DeviceChangeMessageFilter_LogUpdatedWithException;
                deviceChangeMessageFilter.DeviceChangeMessage -= DeviceChangeMessageFilter_DeviceChangeMessage;
                deviceChangeMessageFilter.Dispose();

                DisposeGameControllers();
            }

            disposed = true;
        }

        static bool RegisterDevices(uint flags, IntPtr hwndTarget)
        {
            ushort[] usages =
            {
                RawInputApi.HID_USAGE_GENERIC_KEYBOARD,
                RawInputApi.HID_USAGE_GENERIC_MOUSE,
                RawInputApi.HID_USAGE_GENERIC_JOYSTICK,
                RawInputApi.HID_USAGE_GENERIC_GAMEPAD
            };

            RawInputApi.RawInputDevice[] devices = new RawInputApi.RawInputDevice[usages.Length];

            for (int i = 0; i < usages.Length; ++i)
            {
                devices[i].usUsagePage = RawInputApi.HID_USAGE_PAGE_GENERIC;
                devices[i].usUsage = usages[i];
                devices[i].dwFlags = flags;
                devices[i].hwndTarget = hwndTarget;
            }

            return NativeMethods.RegisterRawInputDevices(devices, (uint)devices.Length, (uint)Marshal.SizeOf(typeof(RawInputApi.RawInputDevice)));
        }

        static string GetDeviceName(IntPtr device)
        {
            // For RIDI_DEVICENAME the size is counted in characters.
            uint size = 0;
            NativeMethods.GetRawInputDeviceInfo(device, RawInputApi.RIDI_DEVICENAME, IntPtr.Zero, ref size);

            if (size == 0)
            {
                return null;
            }

            IntPtr buffer = Marshal.AllocHGlobal((int)size * 2);
            try
            {
                if (NativeMethods.GetRawInputDeviceInfo(device, RawInputApi.RIDI_DEVICENAME, buffer, ref size) == uint.MaxValue)
                {
                    return null;
                }

                return Marshal.PtrToStringUni(buffer);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        static RawInputApi.RidDeviceInfo GetDeviceInfo(IntPtr device)
        {
            RawInputApi.RidDeviceInfo deviceInfo = new RawInputApi.RidDeviceInfo();
            uint size = (uint)Marshal.SizeOf(typeof(RawInputApi.RidDeviceInfo));
            deviceInfo.cbSize = size;

            IntPtr buffer = Marshal.AllocHGlobal((int)size);
            try
            {
                Marshal.StructureToPtr(deviceInfo, buffer, false);
                NativeMethods.GetRawInputDeviceInfo(device, RawInputApi.RIDI_DEVICEINFO, buffer, ref size);
                return (RawInputApi.RidDeviceInfo)Marshal.PtrToStructure(buffer, typeof(RawInputApi.RidDeviceInfo));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        static string GetProductString(string devicePath)
        {
            if (devicePath == null)
            {
                return null;
            }

            // No access rights are asked for, which is enough to query a HID device.
            IntPtr handle = DevicesNativeMethods.CreateFile(
                devicePath,
                0,
                DevicesNativeMethods.FILE_SHARE_READ | DevicesNativeMethods.FILE_SHARE_WRITE,
                IntPtr.Zero,
                DevicesNativeMethods.OPEN_EXISTING,
                0,
                IntPtr.Zero);

            if (handle == DevicesNativeMethods.INVALID_HANDLE_VALUE)
            {
                return null;
            }

            IntPtr buffer = Marshal.AllocHGlobal(ProductStringBufferSize);
            try
            {
                if (!DevicesNativeMethods.HidD_GetProductString(handle, buffer, ProductStringBufferSize))
                {
                    return null;
                }

                string productString = Marshal.PtrToStringUni(buffer, ProductStringBufferSize / 2);
                int end = productString.IndexOf('\0');
                if (end >= 0)
                {
                    productString = productString.Substring(0, end);
                }

                return productString.Length > 0 ? productString : null;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                DevicesNativeMethods.CloseHandle(handle);
            }
        }

        /// <summary>
        /// Makes the controller for a HID device on its first report: an Xbox360Controller for
        /// XInput devices, otherwise a GameController whose buttons and hat switch come from the
        /// device's own description.
        /// </summary>
        GameController CreateGameController(IntPtr device)
        {
            string devicePath = GetDeviceName(device);

            GameController gameController;

            if (devicePath != null && devicePath.IndexOf(XInputDevicePathMarker, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                gameController = new Xbox360Controller();
                ReadDeviceProperties(device, gameController.DeviceProperties);
            }
            else
            {
                gameController = new GameController();
                ReadDeviceProperties(device, gameController.DeviceProperties);
                gameController.ReadInputsFromDeviceProperties();
            }

            gameController.GameControllerButtonClicked += GameController_GameControllerButtonClicked;
            gameController.GameControllerStickMoved += GameController_GameControllerStickMoved;
            gameController.GameControllerTriggerMoved += GameController_GameControllerTriggerMoved;
            gameController.GameControllerHatSwitchDirectionChanged += GameController_GameControllerHatSwitchDirectionChanged;

            LogUpdated?.Invoke(this, new LogMessageEventArgs("Game controller " + devicePath + ": " + gameController.DeviceProperties.NumberOfButtons + " buttons, " + gameController.DeviceProperties.NumberOfAxes + " axes"));

            return gameController;
        }

        /// <summary>
        /// Reads the preparsed data, the first input button range and the input values of a HID
        /// device.
        /// </summary>
        static void ReadDeviceProperties(IntPtr device, HidDeviceProperties deviceProperties)
        {
            deviceProperties.DeviceHandle = device;

            uint size = 0;
            NativeMethods.GetRawInputDeviceInfo(device, RawInputApi.RIDI_PREPARSEDDATA, IntPtr.Zero, ref size);

            deviceProperties.PreparsedDataPtr = Marshal.AllocHGlobal((int)size);
            deviceProperties.PreparsedDataSize = (int)size;
            NativeMethods.GetRawInputDeviceInfo(device, RawInputApi.RIDI_PREPARSEDDATA, deviceProperties.PreparsedDataPtr, ref size);

            DevicesNativeMethods.HIDP_CAPS caps;
            if (DevicesNativeMethods.HidP_GetCaps(deviceProperties.PreparsedDataPtr, out caps) != DevicesNativeMethods.HIDP_STATUS_SUCCESS)
            {
                return;
            }

            deviceProperties.InputReportByteLength = caps.InputReportByteLength;

            if (caps.NumberInputButtonCaps > 0)
            {
                ushort buttonCapsLength = caps.NumberInputButtonCaps;
                DevicesNativeMethods.HIDP_BUTTON_CAPS[] buttonCaps = new DevicesNativeMethods.HIDP_BUTTON_CAPS[buttonCapsLength];

                if (DevicesNativeMethods.HidP_GetButtonCaps(DevicesNativeMethods.HIDP_REPORT_TYPE.HidP_Input, buttonCaps, ref buttonCapsLength, deviceProperties.PreparsedDataPtr) == DevicesNativeMethods.HIDP_STATUS_SUCCESS)
                {
                    ushort usageMin = buttonCaps[0].IsRange ? buttonCaps[0].Usages.Range.UsageMin : buttonCaps[0].Usages.NotRange.Usage;
                    ushort usageMax = buttonCaps[0].IsRange ? buttonCaps[0].Usages.Range.UsageMax : buttonCaps[0].Usages.NotRange.Usage;

                    deviceProperties.ButtonsUsagePage = buttonCaps[0].UsagePage;
                    deviceProperties.ButtonsMinIndex = usageMin;
                    deviceProperties.NumberOfButtons = (uint)(usageMax - usageMin + 1);
                    deviceProperties.ButtonsUsageList = new ushort[deviceProperties.NumberOfButtons];
                }
            }

            List<HidDeviceAxisProperties> axes = new List<HidDeviceAxisProperties>();

            if (caps.NumberInputValueCaps > 0)
            {
                ushort valueCapsLength = caps.NumberInputValueCaps;
                DevicesNativeMethods.HIDP_VALUE_CAPS[] valueCaps = new DevicesNativeMethods.HIDP_VALUE_CAPS[valueCapsLength];

                if (DevicesNativeMethods.HidP_GetValueCaps(DevicesNativeMethods.HIDP_REPORT_TYPE.HidP_Input, valueCaps, ref valueCapsLength, deviceProperties.PreparsedDataPtr) == DevicesNativeMethods.HIDP_STATUS_SUCCESS)
                {
                    for (int i = 0; i < valueCapsLength; ++i)
                    {
                        axes.Add(new HidDeviceAxisProperties
                        {
                            UsagePage = valueCaps[i].UsagePage,
                            Usage = valueCaps[i].IsRange ? valueCaps[i].Usages.Range.UsageMin : valueCaps[i].Usages.NotRange.Usage,
                            LogicalMinValue = valueCaps[i].LogicalMin,
                            LogicalMaxValue = valueCaps[i].LogicalMax,
                            PhysicalMinValue = valueCaps[i].PhysicalMin,
                            PhysicalMaxValue = valueCaps[i].PhysicalMax
                        });
                    }
                }
            }

            deviceProperties.Axes = axes.ToArray();
            deviceProperties.NumberOfAxes = deviceProperties.Axes.Length;
        }

        void DisposeGameControllers()
        {
            foreach (GameController gameController in gameControllers.Values)
            {
                gameController.GameControllerButtonClicked -= GameController_GameControllerButtonClicked;
                gameController.GameControllerStickMoved -= GameController_GameControllerStickMoved;
                gameController.GameControllerTriggerMoved -= GameController_GameControllerTriggerMoved;
                gameController.GameControllerHatSwitchDirectionChanged -= GameController_GameControllerHatSwitchDirectionChanged;
                gameController.Dispose();
            }

            gameControllers.Clear();
        }

        void RawInputMessageFilter_LogUpdated(object sender, LogMessageEventArgs e)
        {
            LogUpdated?.Invoke(this, e);
        }

        void DeviceChangeMessageFilter_LogUpdatedWithException(object sender, LogExceptionEventArgs e)
        {
            LogUpdatedWithException?.Invoke(this, e);
        }

        void DeviceChangeMessageFilter_DeviceChangeMessage(object sender, DeviceChangeMessageEventArgs e)
        {
            // Which device left is not known here, so every controller is dropped; each is made
            // again from its next report.
            if (!e.Connected)
            {
                DisposeGameControllers();
            }

            DeviceConnectedOrDisconnected?.Invoke(this, new DeviceConnectedEventArgs(e.Connected));
        }

        void RawInputMessageFilter_KeyboardMessage(object sender, RawKeyboardMessageEventArgs e)
        {
            Keys virtualKey = (Keys)e.KeyboardInput.VKey;
            KeyState keyState = (e.KeyboardInput.Flags & RawInputApi.RI_KEY_BREAK) != 0 ? KeyState.Released : KeyState.Pressed;

            switch (virtualKey)
            {
                case Keys.ShiftKey:
                    shiftKeyState = keyState;
                    break;

                case Keys.ControlKey:
                    controlKeyState = keyState;
                    break;

                case Keys.Menu:
                    altKeyState = keyState;
                    break;
            }

            KeyboardKeyPressed?.Invoke(this, new KeyboardKeyPressedEventArgs(e.Device, virtualKey, keyState, shiftKeyState, controlKeyState, altKeyState));

            if (keyState == KeyState.Pressed)
            {
                UserActivityDetected?.Invoke(this, EventArgs.Empty);
            }
        }

        void RawInputMessageFilter_MouseMessage(object sender, RawMouseMessageEventArgs e)
        {
            RawInputApi.RawMouse mouse = e.MouseInput;

            // Only relative movement is a distance; absolute reports (tablets, remote sessions)
            // carry positions.
            if ((mouse.usFlags & RawInputApi.MOUSE_MOVE_ABSOLUTE) == 0 && (mouse.lLastX != 0 || mouse.lLastY != 0))
            {
                MouseMoved?.Invoke(this, new MouseMovedEventArgs(e.Device, mouse.lLastX, mouse.lLastY));
            }

            RaiseMouseButtonClicked(e.Device, mouse.usButtonFlags, RawInputApi.RI_MOUSE_LEFT_BUTTON_DOWN, MouseButton.Left);
            RaiseMouseButtonClicked(e.Device, mouse.usButtonFlags, RawInputApi.RI_MOUSE_RIGHT_BUTTON_DOWN, MouseButton.Right);
            RaiseMouseButtonClicked(e.Device, mouse.usButtonFlags, RawInputApi.RI_MOUSE_MIDDLE_BUTTON_DOWN, MouseButton.Middle);
            RaiseMouseButtonClicked(e.Device, mouse.usButtonFlags, RawInputApi.RI_MOUSE_BUTTON_4_DOWN, MouseButton.XButton1);
            RaiseMouseButtonClicked(e.Device, mouse.usButtonFlags, RawInputApi.RI_MOUSE_BUTTON_5_DOWN, MouseButton.XButton2);

            if ((mouse.usButtonFlags & RawInputApi.RI_MOUSE_WHEEL) != 0)
            {
                // usButtonData is a signed delta; one wheel notch is WHEEL_DELTA.
                MouseWheelRotated?.Invoke(this, new MouseWheelRotatedEventArgs(e.Device, (short)mouse.usButtonData / RawInputApi.WHEEL_DELTA));
                UserActivityDetected?.Invoke(this, EventArgs.Empty);
            }
        }

        void RaiseMouseButtonClicked(IntPtr device, ushort buttonFlags, ushort buttonDownFlag, MouseButton button)
        {
            if ((buttonFlags & buttonDownFlag) != 0)
            {
                MouseButtonClicked?.Invoke(this, new MouseButtonClickedEventArgs(device, button));
                UserActivityDetected?.Invoke(this, EventArgs.Empty);
            }
        }

        void RawInputMessageFilter_HidMessage(object sender, RawHidMessageEventArgs e)
        {
            try
            {
                GameController gameController;

                if (!gameControllers.TryGetValue(e.Device, out gameController))
                {
                    gameController = CreateGameController(e.Device);
                    gameControllers.Add(e.Device, gameController);
                }

                HidDeviceProperties deviceProperties = gameController.DeviceProperties;

                // One message can carry several reports of the same size.
                for (uint i = 0; i < e.HidInput.dwCount; ++i)
                {
                    IntPtr report = e.RawDataPtr + (int)(i * e.HidInput.dwSizeHid);

                    uint[] values = new uint[deviceProperties.NumberOfAxes];

                    for (int axis = 0; axis < deviceProperties.NumberOfAxes; ++axis)
                    {
                        DevicesNativeMethods.HidP_GetUsageValue(
                            DevicesNativeMethods.HIDP_REPORT_TYPE.HidP_Input,
                            deviceProperties.Axes[axis].UsagePage,
                            0,
                            deviceProperties.Axes[axis].Usage,
                            out values[axis],
                            deviceProperties.PreparsedDataPtr,
                            report,
                            e.HidInput.dwSizeHid);
                    }

                    bool[] states = new bool[deviceProperties.NumberOfButtons];

                    if (deviceProperties.NumberOfButtons > 0)
                    {
                        // On return usageLength holds the number of buttons down.
                        uint usageLength = deviceProperties.NumberOfButtons;

                        if (DevicesNativeMethods.HidP_GetUsages(
                                DevicesNativeMethods.HIDP_REPORT_TYPE.HidP_Input,
                                deviceProperties.ButtonsUsagePage,
                                0,
                                deviceProperties.ButtonsUsageList,
                                ref usageLength,
                                deviceProperties.PreparsedDataPtr,
                                report,
                                e.HidInput.dwSizeHid) == DevicesNativeMethods.HIDP_STATUS_SUCCESS)
                        {
                            for (int j = 0; j < usageLength; ++j)
                            {
                                long index = deviceProperties.ButtonsUsageList[j] - (long)deviceProperties.ButtonsMinIndex;

                                if (index >= 0 && index < states.Length)
                                {
                                    states[index] = true;
                                }
                            }
                        }
                    }

                    gameController.SetAxisValues(values);
                    gameController.SetButtonStates(states);
                }
            }
            catch (Exception ex)
            {
                LogUpdatedWithException?.Invoke(this, new LogExceptionEventArgs(ex));
            }
        }

        void GameController_GameControllerButtonClicked(object sender, GameControllerButtonClickedEventArgs e)
        {
            GameControllerButtonClicked?.Invoke(this, e);

            if (e.ButtonState == ButtonState.ButtonDown)
            {
                UserActivityDetected?.Invoke(this, EventArgs.Empty);
            }
        }

        void GameController_GameControllerHatSwitchDirectionChanged(object sender, GameControllerHatSwitchDirectionChangedEventArgs e)
        {
            GameControllerHatSwitchDirectionChanged?.Invoke(this, e);

            if (e.HatSwitchState == HatSwitchState.HatSwitchPressed)
            {
                UserActivityDetected?.Invoke(this, EventArgs.Empty);
            }
        }

        void GameController_GameControllerStickMoved(object sender, GameControllerStickMovedEventArgs e)
        {
            // Only moves beyond the dead zone arrive here.
            UserActivityDetected?.Invoke(this, EventArgs.Empty);
        }

        void GameController_GameControllerTriggerMoved(object sender, GameControllerTriggerMovedEventArgs e)
        {
            UserActivityDetected?.Invoke(this, EventArgs.Empty);
        }
    }
}
