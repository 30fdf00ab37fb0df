namespace GameplayTimeTracker
{
    /// <summary>
    /// Kind of a statistics measure: a duration in minutes or a plain count.
    /// </summary>
    public enum StatisticsDataType
    {
        Timespan,
        Number
    }
}
