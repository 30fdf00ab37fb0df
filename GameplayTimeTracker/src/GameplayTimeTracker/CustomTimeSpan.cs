/*
 * Wraps a TimeSpan so it can be sorted and shown as text in several formats. ToString reads two
 * display flags from the application settings on every call and picks either a digit layout or a
 * worded layout. The worded layout shows at most the two largest units, for example days and
 * hours, or minutes and seconds. Each unit's noun is chosen by GetNumericString, which applies a
 * per-language plural rule to four localized word forms. GetElapsedTimeString is a separate
 * hours-and-minutes layout that always uses the "en" culture, whatever the UI culture is.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Instances compare by their wrapped TimeSpan, so collections of them sort by duration.
    /// </summary>
    public class CustomTimeSpan : IComparable
    {
        private TimeSpan internalValue;

        public CustomTimeSpan(TimeSpan value)
        {
            internalValue = value;
        }

        public TimeSpan Value
        {
            get { return internalValue; }
            set { internalValue = value; }
        }

        public int CompareTo(object obj)
        {
            // The argument is cast straight to CustomTimeSpan, so CompareTo only works against
            // another CustomTimeSpan.
            return Value.CompareTo(((CustomTimeSpan)obj).Value);
        }

        public override string ToString()
        {
            // The result depends on the current settings and UI culture, so the same value can
            // produce different text between calls.
            return GetString();
        }

        public string GetElapsedTimeString()
        {
            CultureInfo culture = new CultureInfo("en");
            // TotalHours is truncated rather than taking Hours, so days fold into hours: 1 day 2 h
            // 5 min gives hours = 26 and minutes = 5.
            int hours = (int)internalValue.TotalHours;
            int minutes = internalValue.Minutes;

            // Zero units are left out. 0 h 45 min gives only the minutes, 3 h 0 min gives only the
            // hours, and 3 h 5 min gives "3 … and 5 …". Seconds are never shown.
            if (hours == 0)
                return string.Format("{0:D} " + GetMinutesString(minutes, culture), minutes);
            else
                if (minutes == 0)
                    return string.Format("{0:D} " + GetHoursString(hours, culture), hours);
                else
                    return string.Format("{0:D} " + GetHoursString(hours, culture) + " and {1:D} " + GetMinutesString(minutes, culture), hours, minutes);
        }

        /// <summary>
        /// Each Get…String helper localizes the four plural forms of one unit in the given culture.
        /// It then passes them, with the culture's two-letter language code, to GetNumericString,
        /// which picks one form.
        /// </summary>
        private string GetDaysString(int value, CultureInfo culture)
        {
            return GetNumericString(value,
                            culture.TwoLetterISOLanguageName.ToLower(),
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Days_plural_one}", culture),
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Days_plural_two}", culture),
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Days_plural_few}", culture),
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Days_plural_many}", culture));
        }

        private string GetHoursString(int value, CultureInfo culture)
        {
            return GetNumericString(value, 
                            culture.TwoLetterISOLanguageName.ToLower(), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Hours_plural_one}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Hours_plural_two}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Hours_plural_few}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Hours_plural_many}", culture));
        }

        private string GetMinutesString(int value, CultureInfo culture)
        {
            return GetNumericString(value, 
                            culture.TwoLetterISOLanguageName.ToLower(), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Minutes_plural_one}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Minutes_plural_two}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Minutes_plural_few}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Minutes_plural_many}", culture));
        }

        private string GetSecondsString(int value, CultureInfo culture)
        {
            return GetNumericString(value, 
                            culture.TwoLetterISOLanguageName.ToLower(), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Seconds_plural_one}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Seconds_plural_two}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Seconds_plural_few}", culture), 
                            ApplicationCore.Instance.Localization.LocalizeString("{TimeSpan_Seconds_plural_many}", culture));
        }

        /// <summary>
        /// Only "ru", "uk", "sl" and "fi" have their own rules; any other language uses the
        /// one-versus-rest rule. The "two" form is used only by "sl" and "fi".
        /// </summary>
        private string GetNumericString(int value, string language, string textPluralOne, string textPluralTwo, string textPluralFew, string textPluralMany)
        {
            // Алгоритм российских правил работает и для украинского языка
            switch (language)
            {
                case "ru":
                case "uk":
                    // The 11–14 teens are checked before the last digit, so 12 gives "many" while
                    // 22 gives "few". Other examples: 21 → one, 23 → few, 25 → many, 0 → many.
                    switch (value % 100)
                    {
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                            return textPluralMany;
                        default:
                            switch (value % 10)
                            {
                                case 1:
                                    return textPluralOne;
                                case 2:
                                case 3:
                                case 4:
                                    return textPluralFew;
                                default:
                                    return textPluralMany;
                            }
                    }
                case "sl":
                    // The whole value is matched here, not its last digits, so 1 → one, 2 → two, 3
                    // and 4 → few, and 101 or 0 → many.
                    switch (value)
                    {
                        case 1: return textPluralOne;
                        case 2: return textPluralTwo;
                        case 3: return textPluralFew;
                        case 4: return textPluralFew;
                    }
                    return textPluralMany;
                case "fi":
                    // Only exactly 1 and 2 get their own forms; every other value, 0 included,
                    // gets "many".
                    switch (value)
                    {
                        case 1: return textPluralOne;
                        case 2: return textPluralTwo;
                    }
                    return textPluralMany;
                default:
                    // By default, default algorythm for English is used
                    if (value == 1)
                        return textPluralOne;
                    else
                        return textPluralMany;
            }
        }

        private string GetString()
        {
            // Digit mode. Arguments are passed as seconds, minutes, hours (and days), with the
            // format indices reversed so the largest unit prints first.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayTimeUsingOnlyDigits)
            {
                if (ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayTimeInHours)
                {
                    // Days fold into the hour count, so 1 day 2 h 3 min 4 s prints as "26:03:04";
                    // the hour field is not padded.
                    int totalHoursAmount = (int)internalValue.TotalHours;

                    return string.Format("{2}:{1:d2}:{0:d2}", internalValue.Seconds, internalValue.Minutes, totalHoursAmount);
                }
                else
                {
                    // With no days, 2 h 3 min 4 s prints as "2:03:04". With days, hours are padded
                    // and the days come first with a separator: "1 ● 02:03:04".
                    if (internalValue.Days == 0)
                        return string.Format("{2}:{1:d2}:{0:d2}", internalValue.Seconds, internalValue.Minutes, internalValue.Hours);
                    else
                        return string.Format("{3} ● {2:d2}:{1:d2}:{0:d2}", internalValue.Seconds, internalValue.Minutes, internalValue.Hours, internalValue.Days);
                }
            }
            else
            {
                if (ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayTimeInHours)
                {
                    // Worded mode with days folded into hours. Once hours is non-zero, only hours
                    // and minutes are shown: 26 h 5 min 9 s gives "26 …, 5 …" and the seconds are
                    // dropped.
                    int hours = (int)internalValue.TotalHours;
                    int minutes = internalValue.Minutes;
                    int seconds = internalValue.Seconds;

                    if (hours == 0)
                    {
                        // Under an hour, a zero minute count shows seconds alone, so 0 min 40 s
                        // gives only "40 …". Otherwise minutes and seconds are shown.
                        if (minutes == 0)
                            return string.Format("{0:D} " + GetSecondsString(seconds, Thread.CurrentThread.CurrentUICulture), seconds);
                        else
                            return string.Format("{0:D} " + GetMinutesString(minutes, Thread.CurrentThread.CurrentUICulture) + ", {1:D} " + GetSecondsString(seconds, Thread.CurrentThread.CurrentUICulture), minutes, seconds);
                    }
                    else
                        return string.Format("{0:D} " + GetHoursString(hours, Thread.CurrentThread.CurrentUICulture) + ", {1:D} " + GetMinutesString(minutes, Thread.CurrentThread.CurrentUICulture), hours, minutes);
                }
                else
                {
                    // Worded mode with days shown separately. Only the two largest units are used
                    // from the top non-zero unit: days and hours, hours and minutes, minutes and
                    // seconds, or seconds alone.
                    int days = internalValue.Days;
                    int hours = internalValue.Hours;
                    int minutes = internalValue.Minutes;
                    int seconds = internalValue.Seconds;

                    // Zero lower units are still shown here. For example, 2 h 0 min gives "2 …, 0
                    // …", and a zero duration gives "0" followed by the seconds word chosen for 0.
                    if (days == 0)
                    {
                        if (hours == 0)
                        {
                            if (minutes == 0)
                                return string.Format("{0:D} " + GetSecondsString(seconds, Thread.CurrentThread.CurrentUICulture), seconds);
                            else
                                return string.Format("{0:D} " + GetMinutesString(minutes, Thread.CurrentThread.CurrentUICulture) + ", {1:D} " + GetSecondsString(seconds, Thread.CurrentThread.CurrentUICulture), minutes, seconds);
                        }
                        else
                            return string.Format("{0:D} " + GetHoursString(hours, Thread.CurrentThread.CurrentUICulture) + ", {1:D} " + GetMinutesString(minutes, Thread.CurrentThread.CurrentUICulture), hours, minutes);
                    }
                    else
                        return string.Format("{0:D} " + GetDaysString(days, Thread.CurrentThread.CurrentUICulture) + ", {1:D} " + GetHoursString(hours, Thread.CurrentThread.CurrentUICulture), days, hours);
                }
            }
        }
    }
}
