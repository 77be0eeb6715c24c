/*
 * Turns a list of values into one UTF-8 encoded CSV line. The delimiter is read once from
 * BriefingReadonlyXmlConfig when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calvanex.Briefing.Configuration;

namespace Calvanex.Briefing
{
    public static class CSVProvider
    {
        private static readonly Encoding _encoding;
        private static readonly String _csvDelimiter;

        static CSVProvider()
        {
            _encoding = Encoding.UTF8;
            _csvDelimiter = new BriefingReadonlyXmlConfig().StatisticsCSVDelimiter;
        }

        public static byte[] FormatRow(List<string> collection)
        {
            var result = new StringBuilder();
            foreach (var value in collection)
            {
                // Each value is written as is and followed by the delimiter, including the last
                // one. With ";" the list ["a","b"] yields "a;b;" followed by Environment.NewLine.
                result.Append(String.Format("{0}{1}", value, _csvDelimiter));
            }
            result.Append(String.Format("{0}", Environment.NewLine));

            return _encoding.GetBytes(result.ToString());
        }
    }
}
