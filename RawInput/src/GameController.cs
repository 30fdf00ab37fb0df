/*
 * Holds one input device's buttons, hat switches, sticks and triggers, feeds raw report values
 * into them, and raises an event for each change that matters. The shared HidDeviceProperties must
 * be filled in first. ReadInputsFromDeviceProperties then rebuilds the element lists from it.
 * After that, SetButtonStates and SetAxisValues are called with each report. Axis values are
 * matched to elements by usage page and usage, then passed through dead-zone scaling in
 * SendAxisEvents before the stick and trigger events are raised. The public read-only collections
 * wrap the same lists these methods clear and refill, so callers always see the current elements.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RawInput
{
    internal class GameController : IDisposable
    {
        /// <summary>
        /// Raised once per press or release transition, not on every report that repeats the same
        /// state.
        /// </summary>
        public event EventHandler<GameControllerButtonClickedEventArgs> GameControllerButtonClicked;
        /// <summary>
        /// Raised on every SetAxisValues call while a stick lies outside the dead zone, even if it
        /// has not moved since the last call.
        /// </summary>
        public event EventHandler<GameControllerStickMovedEventArgs> GameControllerStickMoved;
        /// <summary>
        /// Like the stick event, this repeats on each SetAxisValues call while the trigger stays
        /// above the dead zone.
        /// </summary>
        public event EventHandler<GameControllerTriggerMovedEventArgs> GameControllerTriggerMoved;
        /// <summary>
        /// A change of direction while pressed raises this twice: first a release for the old
        /// direction, then a press for the new one.
        /// </summary>
        public event EventHandler<GameControllerHatSwitchDirectionChangedEventArgs> GameControllerHatSwitchDirectionChanged;

        /// <summary>
        /// Backing lists for the public collections; being protected, they can also be filled by
        /// derived classes.
        /// </summary>
        protected readonly List<ControllerStick> SticksList;
        protected readonly List<ControllerTrigger> TriggersList;
        protected readonly List<ControllerHatSwitch> HatSwitchesList;
        protected readonly List<ControllerButton> ButtonsList;
        private readonly HidDeviceProperties hidDeviceProperties;
        /// <summary>
        /// Each ReadOnlyCollection is a view over its list, so later Clear and Add calls on the
        /// list show through it without rebuilding the view.
        /// </summary>
        private readonly ReadOnlyCollection<ControllerStick> sticksReadOnlyCollection;
        private readonly ReadOnlyCollection<ControllerTrigger> triggersReadOnlyCollection;
        private readonly ReadOnlyCollection<ControllerHatSwitch> hatSwitchesReadOnlyCollection;
        private readonly ReadOnlyCollection<ControllerButton> buttonsReadOnlyCollection;

        private bool disposed;
        /// <summary>
        /// One threshold serves both checks: a stick is tested against it as a radius, and a
        /// trigger is tested against it as a single value.
        /// </summary>
        private double axisDeadZone;

        /// <summary>
        /// Initializes a new instance of the <see cref="GameController"/> class.
        /// </summary>
        public GameController()
        {
            // Owned by this controller and disposed with it; Axes stays unset here, so it must be
            // assigned before SetAxisValues indexes it.
            hidDeviceProperties = new HidDeviceProperties();
            SticksList = new List<ControllerStick>();
            TriggersList = new List<ControllerTrigger>();
            HatSwitchesList = new List<ControllerHatSwitch>();
            ButtonsList = new List<ControllerButton>();
            sticksReadOnlyCollection = new ReadOnlyCollection<ControllerStick>(SticksList);
            triggersReadOnlyCollection = new ReadOnlyCollection<ControllerTrigger>(TriggersList);
            hatSwitchesReadOnlyCollection = new ReadOnlyCollection<ControllerHatSwitch>(HatSwitchesList);
            buttonsReadOnlyCollection = new ReadOnlyCollection<ControllerButton>(ButtonsList);
            // Nothing in this class changes the dead zone after construction.
            axisDeadZone = 0.2;
        }

        /// <summary>
        /// Gets the HID device properties.
        /// </summary>
        public HidDeviceProperties DeviceProperties
        {
            get
            {
                // Returns the live instance, so callers fill in the controller's device data
                // through this property.
                return hidDeviceProperties;
            }
        }

        /// <summary>
        /// Gets the game controller sticks.
        /// </summary>
        public ReadOnlyCollection<ControllerStick> Sticks
        {
            get
            {
                return sticksReadOnlyCollection;
            }
        }

        /// <summary>
        /// Gets the game controller triggers.
        /// </summary>
        public ReadOnlyCollection<ControllerTrigger> Triggers
        {
            get
            {
                return triggersReadOnlyCollection;
            }
        }

        /// <summary>
        /// Gets the game controller hat switches.
        /// </summary>
        public ReadOnlyCollection<ControllerHatSwitch> HatSwitches
        {
            get
            {
                return hatSwitchesReadOnlyCollection;
            }
        }

        /// <summary>
        /// Gets the game controller buttons.
        /// </summary>
        public ReadOnlyCollection<ControllerButton> Buttons
        {
            get
            {
                return buttonsReadOnlyCollection;
            }
        }

        /// <summary>
        /// Set the game controller axis values.
        /// </summary>
        /// <param name="values">The axis values.</param>
        public void SetAxisValues(uint[] values)
        {
            // values is read in step with Axes, so values.Length must not exceed Axes.Length. A
            // single value updates every stick, trigger or hat axis whose usage page and usage
            // match it.
            for (int i = 0; i < values.Length; ++i)
            {
                // In an unchecked context, a raw value above int.MaxValue becomes negative here.
                int scaledValue = (int)values[i];

                HidDeviceAxisProperties axisProperties = hidDeviceProperties.Axes[i];

                foreach (ControllerStick stick in SticksList)
                {
                    if ((stick.HorizontalAxis.UsagePage == axisProperties.UsagePage) &&
                        (stick.HorizontalAxis.Usage == axisProperties.Usage))
                    {
                        // Both the logical and physical ranges are passed, so the axis does its
                        // own scaling from this raw value.
                        stick.HorizontalAxis.SetValue(
                            axisProperties.LogicalMinValue,
                            axisProperties.LogicalMaxValue,
                            axisProperties.PhysicalMinValue,
                            axisProperties.PhysicalMaxValue,
                            scaledValue);
                    }

                    if ((stick.VerticalAxis.UsagePage == axisProperties.UsagePage) &&
                        (stick.VerticalAxis.Usage == axisProperties.Usage))
                    {
                        stick.VerticalAxis.SetValue(
                            axisProperties.LogicalMinValue,
                            axisProperties.LogicalMaxValue,
                            axisProperties.PhysicalMinValue,
                            axisProperties.PhysicalMaxValue,
                            scaledValue);
                    }
                }

                foreach (ControllerTrigger trigger in TriggersList)
                {
                    if ((trigger.TriggerAxis.UsagePage == axisProperties.UsagePage) &&
                        (trigger.TriggerAxis.Usage == axisProperties.Usage))
                    {
                        trigger.TriggerAxis.SetValue(
                            axisProperties.LogicalMinValue,
                            axisProperties.LogicalMaxValue,
                            axisProperties.PhysicalMinValue,
                            axisProperties.PhysicalMaxValue,
                            scaledValue);
                    }
                }

                foreach (ControllerHatSwitch hatSwitch in HatSwitchesList)
                {
                    if ((hatSwitch.HatSwitchPointOfView.UsagePage == axisProperties.UsagePage) &&
                        (hatSwitch.HatSwitchPointOfView.Usage == axisProperties.Usage))
                    {
                        hatSwitch.HatSwitchPointOfView.SetValue(
                            axisProperties.LogicalMinValue,
                            axisProperties.LogicalMaxValue,
                            axisProperties.PhysicalMinValue,
                            axisProperties.PhysicalMaxValue,
                            scaledValue);
                    }
                }
            }

            // Events are sent once, after all values are applied. A stick whose two axes arrive in
            // different entries of values is therefore reported with both coordinates updated.
            SendAxisEvents();
        }

        /// <summary>
        /// Sets the game controller button states.
        /// </summary>
        /// <param name="states">The button states.</param>
        public void SetButtonStates(bool[] states)
        {
            // Taking the smaller count means extra states are ignored and buttons without a state
            // keep their previous one; states[i] drives the button named "Button i+1".
            for (int i = 0; i < Math.Min(states.Length, ButtonsList.Count); ++i)
            {
                ControllerButton button = ButtonsList[i];

                // Only transitions count. For example, two calls in a row that both pass true for
                // a button that was up raise one ButtonDown event, and the second call raises
                // nothing.
                switch (states[i])
                {
                    case true:
                        if (button.State == ButtonState.ButtonUp)
                        {
                            button.State = ButtonState.ButtonDown;
                            // The event arguments carry the state after it has been updated,
                            // ButtonDown in this case.
                            GameControllerButtonClicked?.Invoke(
                                this,
                                new GameControllerButtonClickedEventArgs(
                                    hidDeviceProperties.DeviceHandle,
                                    button.Name,
                                    button.State));
                        }
                        break;

                    case false:
                        if (button.State == ButtonState.ButtonDown)
                        {
                            button.State = ButtonState.ButtonUp;
                            GameControllerButtonClicked?.Invoke(
                                this,
                                new GameControllerButtonClickedEventArgs(
                                    hidDeviceProperties.DeviceHandle,
                                    button.Name,
                                    button.State));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Read the game controller inputs from the HID device properties.
        /// </summary>
        public void ReadInputsFromDeviceProperties()
        {
            // Rebuilding replaces the button objects, so any state tracked by the old buttons is
            // discarded.
            ButtonsList.Clear();

            ControllerButton button;

            for (int i = 0; i < (int)hidDeviceProperties.NumberOfButtons; ++i)
            {
                // Names are 1-based and follow list order, giving "Button 1", "Button 2" and so
                // on.
                button = new ControllerButton("Button " + (ButtonsList.Count + 1));
                ButtonsList.Add(button);
            }

            HatSwitchesList.Clear();

            for (int i = 0; i < hidDeviceProperties.NumberOfAxes; ++i)
            {
                // Only the first axis with this usage creates a hat switch, because of the break
                // below, so there is at most one hat switch.
                if (hidDeviceProperties.Axes[i].Usage == 0x39)
                {
                    // The point of view is built with usage page 1 whatever the matched axis's own
                    // page is. SetAxisValues compares both page and usage, so it updates this hat
                    // only from an axis on page 1.
                    ControllerPointOfView pov = new ControllerPointOfView(1, 0x39);

                    ControllerHatSwitch hatSwitch = new ControllerHatSwitch("Hat switch " + (HatSwitchesList.Count + 1), pov);
                    HatSwitchesList.Add(hatSwitch);

                    break;
                }
            }

            // Sticks and triggers are emptied and not refilled here, so no stick or trigger events
            // fire until something adds to these lists.
            SticksList.Clear();
            TriggersList.Clear();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The owned HidDeviceProperties has already been released through Dispose(true), so
            // finalization is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// A value indicating whether the object is being disposed.
        /// If <b>true</b>, the object is being disposed, otherwise it is being finalized.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (hidDeviceProperties != null)
                {
                    // This frees the device's preparsed-data buffer through the device's own
                    // Dispose.
                    hidDeviceProperties.Dispose();
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Send axis events.
        /// </summary>
        private void SendAxisEvents()
        {
            // Send game controller stick moved events
            foreach (ControllerStick stick in SticksList)
            {
                // Must run before the positions are read; otherwise the check below would use
                // values from the previous report.
                stick.UpdatePositions();

                // This is the squared distance from the center, compared with the squared dead
                // zone, so the square root is only taken for sticks that will be reported.
                double length = (stick.PositionX * stick.PositionX) + (stick.PositionY * stick.PositionY);
                if (length > (axisDeadZone * axisDeadZone))
                {
                    // Scale axis output to eliminate dead zone effects
                    double factor = (Math.Sqrt(length) - axisDeadZone) / (1.0 - axisDeadZone);

                    if (GameControllerStickMoved != null)
                    {
                        GameControllerStickMoved(
                            this,
                            new GameControllerStickMovedEventArgs(
                                hidDeviceProperties.DeviceHandle,
                                stick.Name,
                                stick.PositionX * factor,
                                stick.PositionY * factor));
                    }
                }
            }

            // Send game controller trigger moved events
            foreach (ControllerTrigger trigger in TriggersList)
            {
                // A position exactly equal to the dead zone raises no event. For example, a
                // position of 0.6 gives a factor of 0.5 and a reported value of 0.3.
                if (trigger.Position > axisDeadZone)
                {
                    // Scale axis output to eliminate dead zone effects
                    double factor = (trigger.Position - axisDeadZone) / (1.0 - axisDeadZone);

                    if (GameControllerTriggerMoved != null)
                    {
                        GameControllerTriggerMoved(
                            this,
                            new GameControllerTriggerMovedEventArgs(
                                hidDeviceProperties.DeviceHandle,
                                trigger.Name,
                                trigger.Position * factor));
                    }
                }
            }

            // Send game controller hat switch direction changed events
            foreach (ControllerHatSwitch hatSwitch in HatSwitchesList)
            {
                // Current state and direction are compared with the previous values held by the
                // hat switch, so an unchanged hat raises nothing.
                if ((hatSwitch.State != hatSwitch.StatePrev) || (hatSwitch.Direction != hatSwitch.DirectionPrev))
                {
                    // The release is reported with the previous direction, so listeners can clear
                    // the direction that was held before.
                    if (hatSwitch.StatePrev == HatSwitchState.HatSwitchPressed)
                    {
                        if (GameControllerHatSwitchDirectionChanged != null)
                        {
                            GameControllerHatSwitchDirectionChanged(
                                this,
                                new GameControllerHatSwitchDirectionChangedEventArgs(
                                    hidDeviceProperties.DeviceHandle,
                                    hatSwitch.Name,
                                    HatSwitchState.HatSwitchReleased,
                                    hatSwitch.DirectionPrev));
                        }
                    }

                    // A hat that has just been let go only produces the release above; the press
                    // event needs the current state to be pressed.
                    if (hatSwitch.State == HatSwitchState.HatSwitchPressed)
                    {
                        if (GameControllerHatSwitchDirectionChanged != null)
                        {
                            GameControllerHatSwitchDirectionChanged(
                                this,
                                new GameControllerHatSwitchDirectionChangedEventArgs(
                                    hidDeviceProperties.DeviceHandle,
                                    hatSwitch.Name,
                                    hatSwitch.State,
                                    hatSwitch.Direction));
                        }
                    }
                }
            }
        }
    }
}
