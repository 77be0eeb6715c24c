using System;
using System.Text.RegularExpressions;

namespace Calvanex.Supervisor
{
    /// <summary>
    /// The same as the other services' PostgreSQLConnectionService: a non-blank
    /// VALRITIA_DB_PASSWORD replaces the Password entry of the string or is appended to it.
    /// </summary>
    public static class PostgreSQLConnectionService
    {
        public static string GetModifiedConnectionString(string connectionString)
        {
            string password = Environment.GetEnvironmentVariable("VALRITIA_DB_PASSWORD");
            if (string.IsNullOrWhiteSpace(password))
            {
                return connectionString;
            }

            string passwordStatement = $"Password={password};";

            if (Regex.IsMatch(connectionString, @"(Password=)[^;]*;"))
            {
                return Regex.Replace(connectionString, @"(Password=)[^;]*;", _ => passwordStatement);
            }

            return connectionString.TrimEnd(';') + ";" + passwordStatement;
        }
    }
}
