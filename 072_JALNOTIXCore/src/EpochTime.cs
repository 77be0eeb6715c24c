/*
 * Converts a DateTime to whole seconds since 1970-01-01 UTC, converting non-UTC values first;
 * moments at or before the epoch give 0, and 00:01:30.9 UTC gives 90.
 */
using System;

namespace JALNOTIX.Core
{
    public static class EpochTime
    {
        public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long GetIntDate(DateTime datetime)
        {
            var datetimeUtc = datetime;
            if (datetime.Kind != DateTimeKind.Utc)
            {
                datetimeUtc = datetime.ToUniversalTime();
            }

            return datetimeUtc.ToUniversalTime() <= UnixEpoch ? 0 : (long)((datetimeUtc - UnixEpoch).TotalSeconds);
        }
    }
}
