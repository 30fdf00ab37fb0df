using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RawInput
{
    /// <summary>
    /// Keyboard, mouse and game controller input of the whole system, read through raw input, and
    /// device arrival and removal.
    /// </summary>
    public interface IRawInputWrapper : IDisposable
    {
        event EventHandler<LogMessageEventArgs> LogUpdated;
        event EventHandler<LogExceptionEventArgs> LogUpdatedWithException;
        event EventHandler UserActivityDetected;
        event EventHandler<KeyboardKeyPressedEventArgs> KeyboardKeyPressed;
        event EventHandler<MouseButtonClickedEventArgs> MouseButtonClicked;
        event EventHandler<MouseWheelRotatedEventArgs> MouseWheelRotated;
        event EventHandler<MouseMovedEventArgs> MouseMoved;
        event EventHandler<GameControllerButtonClickedEventArgs> GameControllerButtonClicked;
        event EventHandler<GameControllerHatSwitchDirectionChangedEventArgs> GameControllerHatSwitchDirectionChanged;
        event EventHandler<DeviceConnectedEventArgs> DeviceConnectedOrDisconnected;

        IEnumerable<RawInputDeviceInfo> GetDevices();

        void Initialize(IntPtr windowHandle, bool inputSink);

        void Start();

        void Stop();

        bool PreFilterDeviceChangeMessage(ref Message m);
    }
}
