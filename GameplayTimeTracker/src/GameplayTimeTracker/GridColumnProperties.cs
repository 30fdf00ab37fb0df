/*
 * Describes one list view column: its flags, parameter, unit label, and factories that supply the
 * column's maximum time span or integral value on demand.
 */
using System;

namespace GameplayTimeTracker
{
    internal class GridColumnProperties
    {
        public ListViewColumnFlag Flags { get; set; }
        public ListViewColumnParameter Parameter { get; set; }
        public string UnitOfMeasurement { get; set; }
        public Func<TimeSpan> MaxTimeSpanValueFactory { get; set; }
        public Func<long> MaxIntegralValueFactory { get; set; }
    }
}
