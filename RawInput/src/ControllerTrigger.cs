/*
 * Reports one trigger's pull from 0 to 1 using only one half of an axis, chosen by
 * TriggerAxisDirection. This lets two triggers read opposite halves of the same usage, as
 * Xbox360Controller does with Z.
 */
namespace RawInput
{
    internal class ControllerTrigger
    {
        readonly string name;
        readonly ControllerAxis triggerAxis;
        readonly TriggerAxisDirection triggerAxisDirection;

        public ControllerTrigger(string name, ControllerAxis triggerAxis, TriggerAxisDirection triggerAxisDirection)
        {
            this.name = name;
            this.triggerAxis = triggerAxis;
            this.triggerAxisDirection = triggerAxisDirection;
        }

        public string Name
        {
            get { return name; }
        }

        public ControllerAxis TriggerAxis
        {
            get { return triggerAxis; }
        }

        public double Position
        {
            get
            {
                // Positive keeps the range 0..1 and reports the negative half as 0. Negative
                // mirrors this, so an axis at -0.6 gives 0 for a Positive trigger and 0.6 for a
                // Negative one.
                if(triggerAxisDirection == TriggerAxisDirection.Positive)
                {
                    if(triggerAxis.Position < 0.0)
                    {
                        return 0.0;
                    }
                    else
                    {
                        return triggerAxis.Position;
                    }
                }
                else
                {
                    if(triggerAxis.Position > 0.0)
                    {
                        return 0.0;
                    }
                    else
                    {
                        // Negated so that a Negative trigger also grows from 0 toward 1 as the
                        // axis moves toward -1.
                        return -triggerAxis.Position;
                    }
                }
            }
        }
    }
}
