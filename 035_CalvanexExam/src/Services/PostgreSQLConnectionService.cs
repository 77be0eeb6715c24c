/*
 * Adjusts a PostgreSQL connection string so that a password taken from the environment overrides
 * or supplies its Password entry. When the variable is unset or blank, the string is returned
 * unchanged.
 */
using System;
using System.Text.RegularExpressions;

namespace Calvanex.Exam.Services
{
    public static class PostgreSQLConnectionService
    {
        /// <summary>
        /// A non-blank VALRITIA_DB_PASSWORD replaces each case-sensitive "Password=...;" value, or
        /// else is appended. For example, "Host=h;Password=x;" becomes "Host=h;Password=p;".
        /// </summary>
        public static string GetModifiedConnectionString(string connectionString)
        {
            var password = Environment.GetEnvironmentVariable("VALRITIA_DB_PASSWORD");
            if (!string.IsNullOrWhiteSpace(password))
            {
                const string passwordPattern = "Password=";
                var passwordReplacement = $"{passwordPattern}{password};";
                var regexPattern = $@"({passwordPattern})[^;]*;";

                if (Regex.IsMatch(connectionString, regexPattern))
                {
                    // The evaluator returns the replacement literally, so a '$' in the password is
                    // not read as a group reference.
                    connectionString = Regex.Replace(connectionString, regexPattern, _ => passwordReplacement);
                }
                else
                {
                    // Trimming first avoids a doubled separator: "Host=h;" becomes
                    // "Host=h;Password=p;".
                    connectionString = $"{connectionString.TrimEnd(';')};{passwordReplacement}";
                }
            }

            return connectionString;
        }
    }
}
