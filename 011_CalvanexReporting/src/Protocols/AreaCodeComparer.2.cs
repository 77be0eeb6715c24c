/*
 * Orders dotted area codes numerically by digit groups, so "1.9" sorts before "1.10".
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Calvanex.Reporting.Protocols
{
    public class AreaCodeComparer : IComparer<string>
    {
        static AreaCodeComparer()
        {
            _findRegex = new Regex("\\d+");
        }

        private static Regex _findRegex;

        private static double StringToNumber(string value)
        {
            if (String.IsNullOrWhiteSpace(value))
                return 0.0;
            // Reversed digit groups are weighted by powers of 1000. For example, "1.2.3" gives 3 +
            // 2·1000 + 1·1000000 = 1002003. Null or blank input counts as 0.
            return _findRegex.Matches(value).Cast<Match>().Reverse().Select((s, i) => Math.Pow(10, i * 3) * Int32.Parse(s.ToString())).Sum();
        }

        public int Compare(string x, string y)
        {
            return Math.Sign(StringToNumber(x) - StringToNumber(y));
        }
    }
}
