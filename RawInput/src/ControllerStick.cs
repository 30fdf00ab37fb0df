/*
 * Combines two ControllerAxis objects into one stick position. UpdatePositions recomputes it from
 * the axes' current Position values, so it must run after the axes get new readings, or PositionX
 * and PositionY stay stale.
 */
using System;

namespace RawInput
{
    internal class ControllerStick
    {
        readonly string name;
        readonly ControllerAxis horizontalAxis;
        readonly ControllerAxis verticalAxis;
        double positionX;
        double positionY;

        public ControllerStick(string name, ControllerAxis horizontalAxis, ControllerAxis verticalAxis)
        {
            this.name = name;
            this.horizontalAxis = horizontalAxis;
            this.verticalAxis = verticalAxis;
        }

        public string Name
        {
            get { return name; }
        }

        public ControllerAxis HorizontalAxis
        {
            get { return horizontalAxis; }
        }

        public ControllerAxis VerticalAxis
        {
            get { return verticalAxis; }
        }

        public double PositionX
        {
            get { return positionX; }
        }

        public double PositionY
        {
            get { return positionY; }
        }

        public void UpdatePositions()
        {
            double magnitude = Math.Sqrt(horizontalAxis.Position * horizontalAxis.Position + verticalAxis.Position * verticalAxis.Position);
            // Readings outside the unit circle are scaled back onto it and keep their direction.
            // Axes at 1 and 1 give a magnitude of about 1.414 and positions of about 0.707 each.
            if(magnitude > 1.0)
            {
                positionX = horizontalAxis.Position / magnitude;
                positionY = verticalAxis.Position / magnitude;
            }
            else
            {
                // Inside the circle, including at 0,0 where dividing by the magnitude would give
                // NaN, the axis values are copied unchanged.
                positionX = horizontalAxis.Position;
                positionY = verticalAxis.Position;
            }
        }
    }
}
