/*
 * Keeps total, last and longest session durations, each as a full and interactive pair, and merges
 * another record. Totals add, the longest is chosen by full time, and the last is taken only on
 * request.
 */
namespace GameplayTimeTracker
{
    public class ApplicationStatisticsRuntime
    {
        public ApplicationStatisticsRuntime()
        {
            Total = new DualTimeSpan();
            Last = new DualTimeSpan();
            Longest = new DualTimeSpan();
        }

        public DualTimeSpan Total { get; set; }
        public DualTimeSpan Last { get; set; }
        public DualTimeSpan Longest { get; set; }

        public void AddStatistics(ApplicationStatisticsRuntime statistics, bool replaceLastStatistics)
        {
            Total.Full += statistics.Total.Full;
            Total.Interactive += statistics.Total.Interactive;

            if (statistics.Longest.Full > Longest.Full)
            {
                // The interactive time is copied along with the longer full time, as a pair, even
                // if it is smaller than the one replaced.
                Longest.Full = statistics.Longest.Full;
                Longest.Interactive = statistics.Longest.Interactive;
            }

            if (replaceLastStatistics)
            {
                // Assigns the source's DualTimeSpan object itself, so both records then share it.
                Last = statistics.Last;
            }
        }
    }
}
