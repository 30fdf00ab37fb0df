/*
 * Aggregates one application's usage record and merges another record into it. The record holds
 * runtime, mouse, keyboard and controller counters, plus run count and first and last run times.
 * AddStatistics decides once whether the incoming record holds a newer run. It passes that flag to
 * every sub-record, so each one replaces its last-session values from that same run. Meanwhile,
 * totals add up and maxima keep the larger value.
 */
using System;
using System.Timers;

namespace GameplayTimeTracker
{
    public class ApplicationStatistics
    {
        private readonly ApplicationStatisticsRuntime runtime;
        private readonly ApplicationStatisticsMouse mouse;
        private readonly ApplicationStatisticsKeyboard keyboard;
        private readonly ApplicationStatisticsGameController gameController;

        public ApplicationStatistics()
        {
            runtime = new ApplicationStatisticsRuntime();
            mouse = new ApplicationStatisticsMouse();
            keyboard = new ApplicationStatisticsKeyboard();
            gameController = new ApplicationStatisticsGameController();
            RunCount = 0;
            // MinValue marks a run time as not yet set; AddStatistics treats a MinValue first-run
            // time as empty.
            FirstRunDateTime = DateTimeOffset.MinValue;
            LastRunDateTime = DateTimeOffset.MinValue;
        }

        #region Public properties

        public ApplicationStatisticsRuntime Runtime { get { return runtime; } }
        public ApplicationStatisticsMouse Mouse { get { return mouse; } }
        public ApplicationStatisticsKeyboard Keyboard { get { return keyboard; } }
        public ApplicationStatisticsGameController GameController { get { return gameController; } }

        public int RunCount { get; set; }
        public DateTimeOffset FirstRunDateTime { get; set; }
        public DateTimeOffset LastRunDateTime { get; set; }

        #endregion

        #region Public methods

        public void AddStatistics(ApplicationStatistics statistics)
        {
            RunCount += statistics.RunCount;
            // A fresh record (FirstRunDateTime at MinValue) takes the merged record's first-run time.
            if (FirstRunDateTime == DateTimeOffset.MinValue || statistics.FirstRunDateTime < FirstRunDateTime)
            {
                FirstRunDateTime = statistics.FirstRunDateTime;
            }

            // Example: this record last ran at 10:00 and the incoming one at 11:00 with a
            // 30-minute last session, so 11:00 is taken and the flag is set; with a zero-length
            // last session the 10:00 time stays and no sub-record replaces its last values.
            bool isNewLastRun = false;
            if (statistics.LastRunDateTime > LastRunDateTime)
            {
                if (statistics.runtime.Last.Full.Ticks > 0)
                {
                    LastRunDateTime = statistics.LastRunDateTime;
                    isNewLastRun = true;
                }
            }

            // Runtime
            runtime.AddStatistics(statistics.runtime, isNewLastRun);

            // Mouse
            mouse.AddStatistics(statistics.mouse, isNewLastRun);

            // Keyboard
            keyboard.AddStatistics(statistics.keyboard, isNewLastRun);

            // Game controller
            gameController.AddStatistics(statistics.gameController, isNewLastRun);
        }

        #endregion
    }
}
