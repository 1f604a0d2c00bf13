/*
 * Converts between Unix-epoch values and DateTime, compares dates, and measures spans between date
 * strings in chosen units. The epoch is converted with the local time zone, so every conversion is
 * against local time. The span helpers parse strings through fun.IsDate and DateTime.Parse and use
 * the current time for an unparseable second date. They round to whole numbers through the "#00"
 * format.
 */
using System;
using Base.Fun;
namespace Base.Time
{
    public class Time
    {
        public static DateTime UnixTimeToTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Pads or cuts the string to 17 digits and reads them as 100 ns ticks. A 10-digit
            // seconds value such as 1000000000 gains 7 zeros, giving 1e16 ticks, which is 1e9
            // seconds. A 13-digit milliseconds value gains 4 zeros and works too.
            long lTime = long.Parse((timeStamp + "00000000000000000").Substring(0, 17));
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }

        public static DateTime UnixTimeMilliToTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // The string is read as milliseconds as given, with no padding.
            long lTime = long.Parse(timeStamp);
            TimeSpan toNow = new TimeSpan(lTime * TimeSpan.TicksPerMillisecond);
            return dtStart.Add(toNow);
        }

        public static int ConvertDateTimeInt(System.DateTime time)
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Truncates fractional seconds toward zero.
            return (int)(time - startTime).TotalSeconds;
        }

        /// <summary>
        /// 转换毫秒
        /// </summary>
        /// <param name="time">时间</param>
        /// <returns></returns>
        public static long ConvertDateTimeMilliInt(System.DateTime time)
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (long)(time - startTime).TotalMilliseconds;
        }

        /// <summary>
        /// 判断两个日期大小
        /// </summary>
        /// <param name="dt1">日期1</param>
        /// <param name="dt2">日期2</param>
        /// <returns>如果小于dt2，则返回true,否则返回false</returns>
        public static bool TimeBad(DateTime dt1, DateTime dt2)
        {
            // TimeSpan.ToString starts with '-' only for a negative span. The result is therefore
            // true exactly when dt1 is earlier than dt2; equal times give false.
            if (dt1.Subtract(dt2).ToString().Substring(0, 1) == "-")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断时间距
        /// </summary>
        /// <param name="dat1">日期1(-1==刚刚)</param>
        /// <param name="dat2">日期2</param>
        /// <returns>几分钟，几小时前，几天前</returns>
        public static string FormatDate(string dat1, string dat2)
        {
            // Returns an empty string when dat1 is not a date. An unparseable dat2 means now.
            if (fun.IsDate(dat1))
            {
                DateTime dt1 = DateTime.Parse(dat1);
                DateTime dt2 = new DateTime();
                if (fun.IsDate(dat2))
                {
                    dt2 = DateTime.Parse(dat2);
                }
                else
                {
                    dt2 = DateTime.Now;
                }
                TimeSpan ts = dt2 - dt1;
                int minute = 0;
                // Rounds to the nearest minute. For example, 59.6 minutes gives 60 and falls
                // through to hours, where 0.99 hours rounds to 1.
                minute = int.Parse(ts.TotalMinutes.ToString("#00"));
                if (minute < 60)
                {
                    if (minute == 0)
                    {
                        return "刚刚";
                    }
                    return minute.ToString() + "分钟前";
                }
                else
                {
                    int hour = int.Parse(ts.TotalHours.ToString("#00"));
                    if (hour < 24)
                    {
                        return hour.ToString() + "小时前";
                    }
                    // Days are rounded too, so 40 hours (1.67 days) shows as 2.
                    int day = int.Parse(ts.TotalDays.ToString("#00"));
                    return day.ToString() + "天前";
                }
            }
            return "";
        }

        /// <summary>
        /// 计算时间差
        /// </summary>
        /// <param name="dat1">时间1</param>
        /// <param name="dat2">时间2</param>
        /// <returns>分</returns>
        public static int TimeBad(string dat1, string dat2)
        {
            // Measures in minutes by default.
            return TimeBad(dat1, dat2, "分");
        }

        /// <summary>
        /// 计算时间差
        /// </summary>
        /// <param name="dat1">时间1</param>
        /// <param name="dat2">时间2</param>
        /// <param name="Type">计算类型(毫秒,秒,分,天,时)</param>
        /// <returns></returns>
        public static int TimeBad(string dat1, string dat2, String Type)
        {
            int minute = 0;
            if (fun.IsDate(dat1))
            {
                DateTime dt1 = DateTime.Parse(dat1);
                DateTime dt2 = new DateTime();
                if (fun.IsDate(dat2))
                {
                    dt2 = DateTime.Parse(dat2);
                }
                else
                {
                    dt2 = DateTime.Now;
                }
                TimeSpan ts = dt2 - dt1;
                // Type must equal one of the unit strings exactly; any other value returns 0. The
                // result is dt2 minus dt1, so a later dat2 gives a positive count.
                if (Type.Equals("毫秒"))
                {
                    // Each unit is rounded by the "#00" format before parsing, so 100 seconds
                    // measured in minutes gives 2.
                    minute = int.Parse(ts.TotalMilliseconds.ToString("#00"));
                }
                else if (Type.Equals("秒"))
                {
                    minute = int.Parse(ts.TotalSeconds.ToString("#00"));
                }
                else if (Type.Equals("分"))
                {
                    minute = int.Parse(ts.TotalMinutes.ToString("#00"));
                }
                else if (Type.Equals("天"))
                {
                    minute = int.Parse(ts.TotalDays.ToString("#00"));
                }
                else if (Type.Equals("时"))
                {
                    minute = int.Parse(ts.TotalHours.ToString("#00"));
                }
            }
            return minute;
        }
    }
}
