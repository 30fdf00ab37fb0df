/*
 * Tracks mouse clicks, pointer travel and wheel rotation for one application, each as a running
 * total and a last-session value, plus a clicks-per-minute peak and its last value. AddStatistics
 * sums the three totals and keeps the larger peak. It copies all four last-session values together
 * only when told the incoming record is the newer run.
 */
using System;

namespace GameplayTimeTracker
{
    public class ApplicationStatisticsMouse
    {
        public ApplicationStatisticsMouse()
        {
            TotalButtonClickCount = 0;
            LastButtonClickCount = 0;
            MaxButtonClicksPerMinuteCount = 0;
            LastButtonClicksPerMinuteCount = 0;
            TotalPointerMovementDistance = 0;
            LastPointerMovementDistance = 0;
            TotalWheelRotation = 0;
            LastWheelRotation = 0;
        }

        public int TotalButtonClickCount { get; set; }
        public int LastButtonClickCount { get; set; }
        public int MaxButtonClicksPerMinuteCount { get; set; }
        public int LastButtonClicksPerMinuteCount { get; set; }
        /// <summary>
        /// Pointer travel is held in a 64-bit integer while the other counters are 32-bit int.
        /// </summary>
        public Int64 TotalPointerMovementDistance { get; set; }
        public Int64 LastPointerMovementDistance { get; set; }
        public int TotalWheelRotation { get; set; }
        public int LastWheelRotation { get; set; }

        public void AddStatistics(ApplicationStatisticsMouse statistics, bool replaceLastStatistics)
        {
            TotalButtonClickCount += statistics.TotalButtonClickCount;
            TotalPointerMovementDistance += statistics.TotalPointerMovementDistance;
            TotalWheelRotation += statistics.TotalWheelRotation;

            if (statistics.MaxButtonClicksPerMinuteCount > MaxButtonClicksPerMinuteCount)
            {
                MaxButtonClicksPerMinuteCount = statistics.MaxButtonClicksPerMinuteCount;
            }

            // Without the flag the last values stay from the run already stored, even though the
            // totals above still grow.
            if (replaceLastStatistics)
            {
                LastButtonClickCount = statistics.LastButtonClickCount;
                LastButtonClicksPerMinuteCount = statistics.LastButtonClicksPerMinuteCount;
                LastPointerMovementDistance = statistics.LastPointerMovementDistance;
                LastWheelRotation = statistics.LastWheelRotation;
            }
        }
    }
}
