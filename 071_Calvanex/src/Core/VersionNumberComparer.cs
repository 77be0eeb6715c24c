using System;

namespace Calvanex.Core
{
    /// <summary>
    /// Compares dotted version numbers part by part as numbers ("5.4.10" is after "5.4.9"); a
    /// missing part counts as 0. A part that is not a number compares as text.
    /// </summary>
    public static class VersionNumberComparer
    {
        public static int Compare(string left, string right)
        {
            var l = (left ?? string.Empty).Split('.');
            var r = (right ?? string.Empty).Split('.');
            for (var i = 0; i < Math.Max(l.Length, r.Length); i++)
            {
                var a = i < l.Length ? l[i] : "0";
                var b = i < r.Length ? r[i] : "0";
                int x, y;
                var result = int.TryParse(a, out x) && int.TryParse(b, out y)
                    ? x.CompareTo(y)
                    : string.CompareOrdinal(a, b);
                if (result != 0)
                    return result;
            }
            return 0;
        }
    }
}
