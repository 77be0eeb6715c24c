/*
 * Returns the connection string with its password taken from an environment variable when that
 * variable is set and not blank; otherwise returns the string unchanged.
 */
using System.Text.RegularExpressions;

namespace Calvanex.Stat.Services;

public static class PostgreSQLConnectionService
{
    public static string GetModifiedConnectionString(string connectionString)
    {
        var password = Environment.GetEnvironmentVariable("VALRITIA_DB_PASSWORD");
        if (string.IsNullOrWhiteSpace(password))
        {
            return connectionString;
        }

        var passwordStatement = $"Password={password};";

        if (Regex.IsMatch(connectionString, @"(Password=)[^;]*;")) // if the connection string contains Password
        {
            // The replacement is a delegate, so characters such as $ in the password are inserted
            // literally instead of being read as substitution patterns.
            connectionString = Regex.Replace(connectionString, @"(Password=)[^;]*;", _ => passwordStatement);
        }
        else
        {
            connectionString = connectionString.TrimEnd(';') + ";" + passwordStatement;
        }

        return connectionString;
    }
}
