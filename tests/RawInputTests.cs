using System;
using System.Collections.Generic;
using RawInput;
using Xunit;

namespace GameplayTimeTracker.Tests
{
    public class RawInputTests
    {
        // Axes of an Xbox 360 controller's HID description: sticks and the shared trigger axis
        // 0..65535, the D-pad 0..7 logical over 0..315 degrees.
        static HidDeviceAxisProperties[] Xbox360Axes()
        {
            var axes = new List<HidDeviceAxisProperties>();
            foreach (ushort usage in new ushort[] { 0x30, 0x31, 0x32, 0x33, 0x34 })
            {
                axes.Add(new HidDeviceAxisProperties { UsagePage = 1, Usage = usage, LogicalMinValue = 0, LogicalMaxValue = 65535 });
            }
            axes.Add(new HidDeviceAxisProperties { UsagePage = 1, Usage = 0x39, LogicalMinValue = 0, LogicalMaxValue = 7, PhysicalMinValue = 0, PhysicalMaxValue = 315 });
            return axes.ToArray();
        }

        [Fact]
        public void Xbox360ControllerTurnsHidValuesIntoStickTriggerHatAndButtonEvents()
        {
            using (var controller = new Xbox360Controller())
            {
                controller.DeviceProperties.DeviceHandle = new IntPtr(7);
                controller.DeviceProperties.Axes = Xbox360Axes();
                controller.DeviceProperties.NumberOfAxes = 6;

                var sticks = new List<GameControllerStickMovedEventArgs>();
                var triggers = new List<GameControllerTriggerMovedEventArgs>();
                var hats = new List<GameControllerHatSwitchDirectionChangedEventArgs>();
                var buttons = new List<GameControllerButtonClickedEventArgs>();
                controller.GameControllerStickMoved += (s, e) => sticks.Add(e);
                controller.GameControllerTriggerMoved += (s, e) => triggers.Add(e);
                controller.GameControllerHatSwitchDirectionChanged += (s, e) => hats.Add(e);
                controller.GameControllerButtonClicked += (s, e) => buttons.Add(e);

                // Left stick fully right, right stick centred, Z at its minimum (right trigger
                // fully pressed), D-pad at logical 2 (90 degrees).
                controller.SetAxisValues(new uint[] { 65535, 32767, 0, 32767, 32767, 2 });
                controller.SetButtonStates(new[] { true, false, false, false, false, false, false, false, false, false });

                var stick = Assert.Single(sticks);
                Assert.Equal("Left stick", stick.StickName);
                Assert.Equal(1.0, stick.StickPositionX, 3);
                Assert.Equal(0.0, stick.StickPositionY, 3);

                var trigger = Assert.Single(triggers);
                Assert.Equal("Right trigger", trigger.TriggerName);
                Assert.Equal(1.0, trigger.TriggerPosition, 6);

                var hat = Assert.Single(hats);
                Assert.Equal("DPad", hat.HatSwitchName);
                Assert.Equal(HatSwitchState.HatSwitchPressed, hat.HatSwitchState);
                Assert.Equal(HatSwitchDirection.Right, hat.HatSwitchDirection);

                var button = Assert.Single(buttons);
                Assert.Equal("A", button.ButtonName);
                Assert.Equal(ButtonState.ButtonDown, button.ButtonState);
                Assert.Equal(new IntPtr(7), button.Device);
            }
        }

        [Fact]
        public void GenericControllerReportsOnlyChangesOfButtonsAndHatSwitch()
        {
            using (var controller = new GameController())
            {
                controller.DeviceProperties.NumberOfButtons = 3;
                controller.DeviceProperties.Axes = new[]
                {
                    new HidDeviceAxisProperties { UsagePage = 1, Usage = 0x39, LogicalMinValue = 0, LogicalMaxValue = 7, PhysicalMinValue = 0, PhysicalMaxValue = 315 }
                };
                controller.DeviceProperties.NumberOfAxes = 1;
                controller.ReadInputsFromDeviceProperties();

                var events = new List<string>();
                controller.GameControllerButtonClicked += (s, e) => events.Add(e.ButtonName + " " + e.ButtonState);
                controller.GameControllerHatSwitchDirectionChanged += (s, e) => events.Add(e.HatSwitchName + " " + e.HatSwitchState + " " + e.HatSwitchDirection);

                controller.SetButtonStates(new[] { false, true, false });
                controller.SetButtonStates(new[] { false, true, false });
                controller.SetButtonStates(new[] { false, false, false });

                // Up, then Down while held, then the out-of-range value of a centred hat.
                controller.SetAxisValues(new uint[] { 0 });
                controller.SetAxisValues(new uint[] { 4 });
                controller.SetAxisValues(new uint[] { 8 });

                Assert.Equal(new[]
                {
                    "Button 2 ButtonDown",
                    "Button 2 ButtonUp",
                    "Hat switch 1 HatSwitchPressed Up",
                    "Hat switch 1 HatSwitchReleased Up",
                    "Hat switch 1 HatSwitchPressed Down",
                    "Hat switch 1 HatSwitchReleased Down"
                }, events);
            }
        }
    }
}
