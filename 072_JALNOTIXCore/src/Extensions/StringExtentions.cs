/*
 * String helpers for raw byte conversion, splitting, trimming by token, repetition, SQL quote
 * doubling, line-break removal and quote-aware CSV column splitting. GetBytes pairs with
 * ByteExtentions.GetString.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace JALNOTIX.Core.Extensions
{
    public static class StringExtentions
    {
        #region Method(s)

        /// <summary>
        /// Copies the chars' UTF-16 memory directly, two bytes per char, with no encoding step;
        /// "ab" becomes four bytes.
        /// </summary>
        public static byte[] GetBytes(this string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public static string[] Split(this string str, StringSplitOptions stringSplitOptions, params string[] seporators)
        {
            return str.Split(seporators, stringSplitOptions);
        }

        public static string[] Split(this string str, string seporator, StringSplitOptions stringSplitOptions)
        {
            return str.Split(new[] { seporator }, stringSplitOptions);
        }

        public static string[] Split(this string str, params string[] seporators)
        {
            // This overload always drops empty entries, unlike the two above, which let the caller
            // choose.
            return str.Split(seporators, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string GetElementAtOrDefault(this string[] collection, int index)
        {
            // An index out of range gives an empty string instead of throwing; only space
            // characters are trimmed, not tabs.
            return (collection.ElementAtOrDefault(index) ?? String.Empty).Trim('\x20');
        }

        /// <summary>
        /// Splits one CSV line on separator while honouring double quotes, for example a,"b,c",""
        /// gives [a, b,c, empty].
        /// </summary>
        public static ICollection<string> GetColumns(this string line, char separator)
        {
            var columns = new Collection<string>();
            var guid = Guid.NewGuid().ToString();
            line = line.Replace("\"\"", guid);
            var split = line.Split(separator);
            var stringCache = string.Empty;
            foreach (var column in split)
            {
                // While a quoted field is still open, the split pieces are joined back with the
                // separator until a piece ends with a quote.
                if (!string.IsNullOrEmpty(stringCache))
                {
                    stringCache = string.Join(separator.ToString(), stringCache, column);
                    if (stringCache.EndsWith("\""))
                    {
                        columns.Add(stringCache.Trim('"').Replace(guid, "\""));
                        stringCache = string.Empty;
                    }
                    continue;
                }
                // A column that was exactly "" before the substitution is an empty quoted field.
                if (column == guid)
                {
                    columns.Add(string.Empty);
                    continue;
                }
                if (!column.StartsWith("\""))
                {
                    columns.Add(column.Replace(guid, "\""));
                    continue;
                }
                // A quoted field that opens and closes in the same piece has its outer quotes
                // trimmed.
                if (column.EndsWith("\""))
                {
                    columns.Add(column.Trim('"').Replace(guid, "\""));
                    continue;
                }
                // A piece that opens a quote but does not close it starts the cache; if no closing
                // piece follows, the cached text is never added.
                stringCache = column;
            }
            return columns;
        }

        public static string TrimIfNotNull(this string str)
        {
            // Null, empty and whitespace-only strings are returned unchanged, not trimmed to
            // empty.
            return (!string.IsNullOrWhiteSpace(str) ? str.Trim() : str);
        }

        public static string TrimStart(this string source, string token, StringComparison comparisonType)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (source.Length == 0)
            {
                return source;
            }

            int tokenLength = token.Length;
            int startIndex = 0;
            // Strips token as many times as it repeats at the start: "abab-x" with token "ab"
            // gives "-x".
            while (source.IndexOf(token, startIndex, comparisonType) == startIndex)
            {
                startIndex += tokenLength;
            }
            return source.Substring(startIndex);
        }

        public static string TrimEnd(this string source, string token, StringComparison comparisonType)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (source.Length == 0)
            {
                return source;
            }

            var sourceLength = source.Length;
            int tokenLength = token.Length;
            int endIndex = sourceLength;
            // Steps endIndex back by the token length for as long as the match that LastIndexOf
            // finds ends exactly at endIndex.
            while (source.LastIndexOf(token, endIndex, comparisonType) == endIndex - tokenLength)
            {
                endIndex -= tokenLength;
            }
            return source.Substring(0, endIndex);
        }

        public static string Repeat(this string s, int count)
        {
            // A count of 1 or less, including 0 and negatives, returns s itself rather than an
            // empty string.
            if (string.IsNullOrEmpty(s) || count <= 1)
            {
                return s;
            }
            // Capacity is preset to the final length, so the builder does not grow while
            // appending.
            var res = new StringBuilder(s.Length * count);
            for (int i = 0; i < count; i++)
            {
                res.Append(s);
            }
            return res.ToString();
        }

        public static string TokenizeSqlValue(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            // Doubles single quotes the way SQL string literals escape them: O'Brien becomes
            // O''Brien.
            return s.Replace("'", "''");
        }

        public static string TrimToLower(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            // ToLower uses the current culture.
            return s.Trim().ToLower();
        }

        public static string RemoveLineBreak(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            // The pattern removes real CR and LF characters as well as the two-character text
            // sequences backslash-r and backslash-n.
            return Regex.Replace(s, @"(\r|\n|\\r|\\n)", "").Replace("\\n", "/n").Replace("\\r", "/r");
        }

        #endregion Method(s)

       
    }
}
