/*
 * Holds one day's aggregated play statistics: run count, full and interactive runtime, and input
 * counters. Callers can read the values by a numeric index, which charts or tables can use
 * together with the matching data type. Save writes the object to the database as an upsert keyed
 * by Date.
 */
using System;
using System.Linq;

namespace GameplayTimeTracker
{
    public class StatisticsForDay
    {
        public StatisticsForDay()
        {
            // DateTime.MinValue.Date is the placeholder day until a caller sets a real date. All
            // counters start at zero and Runtime starts as an empty DualTimeSpan.
            Date = DateTime.MinValue.Date;
            RunCount = 0;
            Runtime = new DualTimeSpan();
            MouseButtonClickCount = 0;
            MouseMovementDistance = 0;
            MouseWheelRotation = 0;
            KeyboardKeyPressCount = 0;
            GameControllerButtonPressCount = 0;
        }

        public DateTime Date { get; set; }
        public int RunCount { get; set; }
        public DualTimeSpan Runtime { get; set; }
        public int MouseButtonClickCount { get; set; }
        public long MouseMovementDistance { get; set; }
        public int MouseWheelRotation { get; set; }
        public int KeyboardKeyPressCount { get; set; }
        public int GameControllerButtonPressCount { get; set; }

        /// <summary>
        /// Indexes 0–7 must stay in step with GetParameterValueByIndex: 0 and 1 are the two
        /// runtimes, 2–7 are plain counts. Any other index throws NotImplementedException.
        /// </summary>
        public static StatisticsDataType GetParameterDataTypeByIndex(int index)
        {
            switch (index)
            {
                case 0:
                case 1:
                    return StatisticsDataType.Timespan;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                    return StatisticsDataType.Number;
                default:
                    throw new NotImplementedException();
            }
        }

        public decimal GetParameterValueByIndex(int index)
        {
            switch (index)
            {
                case 0:
                    // Timespan parameters are returned as total minutes, fractions included, so a
                    // full runtime of 1 h 30 min 30 s gives 90.5.
                    return Convert.ToDecimal(Runtime.Full.TotalMinutes);
                case 1:
                    return Convert.ToDecimal(Runtime.Interactive.TotalMinutes);
                case 2:
                    return RunCount;
                case 3:
                    // MouseMovementDistance is a long; the implicit conversion to decimal keeps
                    // the whole value.
                    return MouseMovementDistance;
                case 4:
                    return MouseWheelRotation;
                case 5:
                    return MouseButtonClickCount;
                case 6:
                    return KeyboardKeyPressCount;
                case 7:
                    return GameControllerButtonPressCount;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns whatever ExecuteDatabaseQueries returns for the lambda, which itself returns
        /// true after SaveChanges.
        /// </summary>
        public bool Save()
        {
            return MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Looks up the row by exact Date equality, so Date should carry no time part or a
                // second row for the same day can appear.
                var statisticsRecordPersisted = context.Statistics.FirstOrDefault(s => s.Date == Date);
                if (statisticsRecordPersisted == null)
                {
                    // A new row is added only when no row exists for this date, so repeated saves
                    // for one day overwrite the same row.
                    statisticsRecordPersisted = new EFModels.Models.Statistics();
                    statisticsRecordPersisted.Date = Date;
                    context.Statistics.Add(statisticsRecordPersisted);
                }

                statisticsRecordPersisted.RunCount = RunCount;
                // Runtimes are stored as raw tick counts, so readers must turn them back with
                // TimeSpan.FromTicks or an equivalent.
                statisticsRecordPersisted.FullRuntime = Runtime.Full.Ticks;
                statisticsRecordPersisted.InteractiveRuntime = Runtime.Interactive.Ticks;
                statisticsRecordPersisted.KeyboardKeyPressCount = KeyboardKeyPressCount;
                statisticsRecordPersisted.MouseButtonClickCount = MouseButtonClickCount;
                statisticsRecordPersisted.MouseMovementDistance = MouseMovementDistance;
                statisticsRecordPersisted.MouseWheelRotation = MouseWheelRotation;
                statisticsRecordPersisted.GameControllerButtonPressCount = GameControllerButtonPressCount;

                context.SaveChanges();

                return true;
            });
        }
    }
}
