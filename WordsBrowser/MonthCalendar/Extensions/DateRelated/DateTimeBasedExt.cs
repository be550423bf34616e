/*
 * Subtracting TimeOfDay drops the time, so 14:30 on a day becomes 00:00 that day.
 */
using System;

namespace MonthCalendar.Extensions.DateRelated
{
    public static class DateTimeBasedExt
    {
        public static DateTime ResetToMidnight(this DateTime date)
        {
            return date.Subtract(date.TimeOfDay);
        }
    }
}
