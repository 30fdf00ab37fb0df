/*
 * Counts key presses for one application and merges another record by the same rules as the other
 * input counters: sum totals, keep the higher per-minute peak, and replace last-session values
 * only on request.
 */
namespace GameplayTimeTracker
{
    public class ApplicationStatisticsKeyboard
    {
        public ApplicationStatisticsKeyboard()
        {
            TotalKeyPressCount = 0;
            LastKeyPressCount = 0;
            MaxKeyPressesPerMinuteCount = 0;
            LastKeyPressesPerMinuteCount = 0;
        }

        public int TotalKeyPressCount { get; set; }
        public int LastKeyPressCount { get; set; }
        public int MaxKeyPressesPerMinuteCount { get; set; }
        public int LastKeyPressesPerMinuteCount { get; set; }

        public void AddStatistics(ApplicationStatisticsKeyboard statistics, bool replaceLastStatistics)
        {
            TotalKeyPressCount += statistics.TotalKeyPressCount;

            // Example: a stored peak of 80 against an incoming 95 becomes 95; an incoming 60
            // leaves 80.
            if (statistics.MaxKeyPressesPerMinuteCount > MaxKeyPressesPerMinuteCount)
            {
                MaxKeyPressesPerMinuteCount = statistics.MaxKeyPressesPerMinuteCount;
            }

            if (replaceLastStatistics)
            {
                LastKeyPressCount = statistics.LastKeyPressCount;
                LastKeyPressesPerMinuteCount = statistics.LastKeyPressesPerMinuteCount;
            }
        }
    }
}
