using System;

namespace camera
{
    public class Common
    {
        /// <summary>
        /// Now as Unix milliseconds, the clock of the focus command ids and the frame times.
        /// </summary>
        public static long getTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
