/*
 * The clock as the entities and the signed headers write it: a local timestamp whose first eight
 * characters are the date, the date alone, and the milliseconds since 1970 (UTC).
 */
using System;
using System.Globalization;

namespace syneTia
{
    public static class Environ
    {
        /// <summary>
        ///     时间戳，例如 20261218121530123
        /// </summary>
        public static string TimeStamp
        {
            get { return DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        ///     日期戳，例如 20261218
        /// </summary>
        public static string DateStamp
        {
            get { return DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        ///     自1970年起的毫秒数
        /// </summary>
        public static string LongTimeStamp
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture); }
        }
    }
}
