namespace GameplayTimeTracker
{
    /// <summary>
    /// Period shown by the statistics page; the order matches the items of its range combo box.
    /// </summary>
    internal enum StatisticsRange
    {
        Month,
        Year,
        Full
    }
}
