// Stands in for CalabashTools.DateTimeBLL of the maker's CalabashTools library: Unix stamps (seconds/milliseconds) and date texts.
using System;

namespace CalabashTools
{
    public static class DateTimeBLL
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static int CurrentSecondStamp()
        {
            return (int)(DateTime.UtcNow - Epoch).TotalSeconds;
        }

        public static long CurrentMillisStamp()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }

        /// <summary>Local time of a second stamp.</summary>
        public static DateTime GetDateTimeByTimeStamp(long secondStamp)
        {
            return Epoch.AddSeconds(secondStamp).ToLocalTime();
        }

        /// <summary>Second stamp of a local time.</summary>
        public static int ConvertDateTimeInt(DateTime time)
        {
            return (int)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static int ConvertDateTimeInt(string time)
        {
            return ConvertDateTimeInt(GetDateTimeByString(time));
        }

        /// <summary>The time a text such as "22:00:00" or "2024-01-01 08:00" names; DateTime.MinValue for null.</summary>
        public static DateTime GetDateTimeByString(string time)
        {
            return Convert.ToDateTime(time);
        }

        /// <summary>Second stamp of Monday 00:00 (local) of the week holding date.</summary>
        public static int WeekStartStampByDate(DateTime date)
        {
            int daysFromMonday = ((int)date.DayOfWeek + 6) % 7;
            return ConvertDateTimeInt(date.Date.AddDays(-daysFromMonday));
        }

        /// <summary>"yyyy-MM-dd" of a second stamp.</summary>
        public static string Format2Date(int secondStamp)
        {
            return GetDateTimeByTimeStamp(secondStamp).ToString("yyyy-MM-dd");
        }

        /// <summary>"yyyy-MM-dd HH:mm:ss" of a second stamp.</summary>
        public static string Format2DateFull(int secondStamp)
        {
            return GetDateTimeByTimeStamp(secondStamp).ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string Formate2DateFileTime(DateTime time)
        {
            return time.ToString("yyyyMMdd_HHmmss");
        }

        public static string GetDateTimeYYMMDDHHMMSS2()
        {
            return DateTime.Now.ToString("yyMMddHHmmss");
        }

        public static string GetTimeHHMMSSNow()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }

        public static string GetTimeHHMMNow()
        {
            return DateTime.Now.ToString("HH:mm");
        }

        public static string GetTimeHHMMSSByDateTime2(DateTime time)
        {
            return time.ToString("HH:mm:ss");
        }

        /// <summary>A number of seconds as "HH:mm:ss" (hours may pass 24).</summary>
        public static string FormatDuration(long seconds)
        {
            if (seconds < 0) seconds = 0;
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }
    }
}
