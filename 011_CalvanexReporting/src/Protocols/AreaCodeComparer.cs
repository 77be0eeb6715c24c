/*
 * Orders area-code strings by the numbers in their digit runs rather than as plain text, so "1.10"
 * sorts after "1.9".
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Reporting.Protocols
{
    public class AreaCodeComparer : IComparer<string>
    {
        static AreaCodeComparer()
        {
            _findRegex = new Regex(@"\d+");
        }

        /// <summary>
        /// Weights each digit run by a power of 1000 counted from the last run, so "1.2.3" gives 3
        /// + 2*1000 + 1*1000000 = 1002003; null or blank input gives 0.
        /// </summary>
        private static double StringToNumber(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return 0;

            return
                _findRegex
                        .Matches(value)
                        .Cast<Match>()
                        .Reverse()
                        .Select((s, i) => Math.Pow(10, i*3)*int.Parse(s.ToString()))
                        .Sum();
        }

        public int Compare(string x, string y)
        {
            return Math.Sign(StringToNumber(x) - StringToNumber(y));
        }

        private static Regex _findRegex;
    }
}
