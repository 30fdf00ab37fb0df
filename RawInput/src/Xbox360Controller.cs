/*
 * Describes the layout of an Xbox 360 pad: two sticks on X/Y and RX/RY, two triggers reading
 * opposite halves of Z, one hat switch for the D-pad and ten named buttons. Each part is
 * registered in the inherited lists.
 */
namespace RawInput
{
    internal class Xbox360Controller : GameController
    {
        readonly ControllerStick stickLeft;
        readonly ControllerStick stickRight;

        readonly ControllerTrigger triggerLeft;
        readonly ControllerTrigger triggerRight;

        readonly ControllerHatSwitch hatSwitchDPad;

        readonly ControllerButton buttonA;
        readonly ControllerButton buttonB;
        readonly ControllerButton buttonX;
        readonly ControllerButton buttonY;
        readonly ControllerButton buttonL;
        readonly ControllerButton buttonR;
        readonly ControllerButton buttonBack;
        readonly ControllerButton buttonStart;
        readonly ControllerButton buttonLeftStick;
        readonly ControllerButton buttonRightStick;

        public Xbox360Controller()
        {
            // Each axis is matched by the generic usage page and a usage. The left stick takes X
            // as horizontal and Y as vertical.
            ControllerAxis stickLeftHorizontalAxis = new ControllerAxis(RawInputApi.HID_USAGE_PAGE_GENERIC, RawInputApi.HID_USAGE_GENERIC_X);
            ControllerAxis stickLeftVerticalAxis = new ControllerAxis(RawInputApi.HID_USAGE_PAGE_GENERIC, RawInputApi.HID_USAGE_GENERIC_Y);
            stickLeft = new ControllerStick("Left stick", stickLeftHorizontalAxis, stickLeftVerticalAxis);
            SticksList.Add(stickLeft);

            // The right stick uses RX and RY. Its axes are separate objects from the left stick's,
            // so the two sticks never share readings.
            ControllerAxis stickRightHorizontalAxis = new ControllerAxis(RawInputApi.HID_USAGE_PAGE_GENERIC, RawInputApi.HID_USAGE_GENERIC_RX);
            ControllerAxis stickRightVerticalAxis = new ControllerAxis(RawInputApi.HID_USAGE_PAGE_GENERIC, RawInputApi.HID_USAGE_GENERIC_RY);
            stickRight = new ControllerStick("Right stick", stickRightHorizontalAxis, stickRightVerticalAxis);
            SticksList.Add(stickRight);

            // Both triggers use usage Z but each has its own ControllerAxis. Positive makes the
            // left trigger read Z above centre and Negative makes the right trigger read Z below
            // it. If the same Z reading is fed to both, it is split between them: 0.6 shows as 0.6
            // on the left, and -0.6 shows as 0.6 on the right.
            ControllerAxis triggerLeftAxis = new ControllerAxis(RawInputApi.HID_USAGE_PAGE_GENERIC, RawInputApi.HID_USAGE_GENERIC_Z);
            triggerLeft = new ControllerTrigger("Left trigger", triggerLeftAxis, TriggerAxisDirection.Positive);
            TriggersList.Add(triggerLeft);

            ControllerAxis triggerRightAxis = new ControllerAxis(RawInputApi.HID_USAGE_PAGE_GENERIC, RawInputApi.HID_USAGE_GENERIC_Z);
            triggerRight = new ControllerTrigger("Right trigger", triggerRightAxis, TriggerAxisDirection.Negative);
            TriggersList.Add(triggerRight);

            // The D-pad is read through the generic hat-switch usage and turned into direction
            // indices by ControllerPointOfView.
            ControllerPointOfView hatSwitchDPadPointOfView = new ControllerPointOfView(RawInputApi.HID_USAGE_PAGE_GENERIC, RawInputApi.HID_USAGE_GENERIC_HATSWITCH);
            hatSwitchDPad = new ControllerHatSwitch("DPad", hatSwitchDPadPointOfView);
            HatSwitchesList.Add(hatSwitchDPad);

            // Buttons go into ButtonsList in the order written, A first and right stick click
            // last, so a button's position in the list follows this sequence.
            buttonA = new ControllerButton("A");
            ButtonsList.Add(buttonA);
            buttonB = new ControllerButton("B");
            ButtonsList.Add(buttonB);
            buttonX = new ControllerButton("X");
            ButtonsList.Add(buttonX);
            buttonY = new ControllerButton("Y");
            ButtonsList.Add(buttonY);
            buttonL = new ControllerButton("L");
            ButtonsList.Add(buttonL);
            buttonR = new ControllerButton("R");
            ButtonsList.Add(buttonR);
            buttonBack = new ControllerButton("Back");
            ButtonsList.Add(buttonBack);
            buttonStart = new ControllerButton("Start");
            ButtonsList.Add(buttonStart);
            buttonLeftStick = new ControllerButton("Left stick click");
            ButtonsList.Add(buttonLeftStick);
            buttonRightStick = new ControllerButton("Right stick click");
            ButtonsList.Add(buttonRightStick);
        }
    }
}
