/*
 * Counts controller button presses for one application and merges another such record. Totals are
 * summed and the per-minute peak keeps the larger value. Last-session values are copied only when
 * the caller says the incoming record holds the newer run.
 */
namespace GameplayTimeTracker
{
    public class ApplicationStatisticsGameController
    {
        public ApplicationStatisticsGameController()
        {
            TotalButtonPressCount = 0;
            LastButtonPressCount = 0;
            MaxButtonClicksPerMinuteCount = 0;
            LastButtonClicksPerMinuteCount = 0;
        }

        public int TotalButtonPressCount { get; set; }
        public int LastButtonPressCount { get; set; }
        public int MaxButtonClicksPerMinuteCount { get; set; }
        public int LastButtonClicksPerMinuteCount { get; set; }

        public void AddStatistics(ApplicationStatisticsGameController statistics, bool replaceLastStatistics)
        {
            TotalButtonPressCount += statistics.TotalButtonPressCount;

            if (statistics.MaxButtonClicksPerMinuteCount > MaxButtonClicksPerMinuteCount)
            {
                MaxButtonClicksPerMinuteCount = statistics.MaxButtonClicksPerMinuteCount;
            }

            // Both last values are replaced together so they describe the same session; without
            // the flag the stored session's values stay.
            if (replaceLastStatistics)
            {
                LastButtonPressCount = statistics.LastButtonPressCount;
                LastButtonClicksPerMinuteCount = statistics.LastButtonClicksPerMinuteCount;
            }
        }
    }
}
