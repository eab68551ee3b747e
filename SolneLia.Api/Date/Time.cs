using System;

namespace SolneLia.Api.Date
{
    public static class Time
    {
        /// <summary>
        /// Whole units elapsed from start to end: unit 0 seconds, 1 minutes, 2 hours, 3 days.
        /// </summary>
        public static int GetSpanTime(int unit, DateTime start, DateTime end)
        {
            TimeSpan span = end - start;
            switch (unit)
            {
                case 0: return (int)span.TotalSeconds;
                case 2: return (int)span.TotalHours;
                case 3: return (int)span.TotalDays;
                default: return (int)span.TotalMinutes;
            }
        }
    }
}
