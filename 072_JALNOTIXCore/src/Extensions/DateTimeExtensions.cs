/*
 * Formats a DateTime as "yyyy-MM-dd HH:mm:ss", taking only its date part, so the time always
 * prints as 00:00:00.
 */
using System;

namespace JALNOTIX.Core.Extensions
{
    public static class DateTimeExtensions
    {
        #region Method(s)

        public static string ConvertDateTimeToFormatString(this DateTime date)
        {
            return date.Date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        #endregion Method(s)
    }
}
