/*
 * Pairs a full and an interactive duration, both starting at zero.
 */
using System;

namespace GameplayTimeTracker
{
    public class DualTimeSpan
    {
        public DualTimeSpan()
        {
            Full = new TimeSpan();
            Interactive = new TimeSpan();
        }

        public TimeSpan Full { get; set; }
        public TimeSpan Interactive { get; set; }
    }
}
