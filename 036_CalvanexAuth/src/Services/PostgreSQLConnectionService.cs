/*
 * Puts the VALRITIA_DB_PASSWORD environment variable into a connection string as its password, and
 * leaves the string unchanged when that variable is unset or blank.
 */
using System;
using System.Text.RegularExpressions;

namespace Calvanex.Auth.Services
{
    public static class PostgreSQLConnectionService
    {
        public static string GetModifiedConnectionString(string connectionString)
        {
            const string newPasswordEnvironmentVariableName = "VALRITIA_DB_PASSWORD";

            var newPassword = Environment.GetEnvironmentVariable(newPasswordEnvironmentVariableName);

            if (string.IsNullOrWhiteSpace(newPassword)) return connectionString;

            var replacement = $"Password={newPassword};";

            if (Regex.IsMatch(connectionString, @"(Password=)[^;]*;")) // Есть ли пароль в конфиге?
            {
                // The evaluator inserts the password literally, so a "$" in it is not read as a
                // substitution.
                connectionString = Regex.Replace(connectionString, @"(Password=)[^;]*;", match => replacement);
            }

            else
            {
                // For example, "Host=db;" becomes "Host=db;Password=new;".
                connectionString = $"{connectionString.TrimEnd(';')};{replacement}";
            }

            return connectionString;
        }
    }
}
