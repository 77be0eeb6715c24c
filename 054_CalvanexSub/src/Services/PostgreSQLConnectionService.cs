/*
 * Puts a password from an environment variable into a PostgreSQL connection string, either
 * replacing an existing Password= entry or appending one. When the variable is unset or blank, the
 * string is returned untouched.
 */
using System.Text.RegularExpressions;

namespace Calvanex.Sub.Services
{
    public static class PostgreSQLConnectionService
    {
        public static string GetModifiedConnectionString(string connectionString)
        {
            var password = Environment.GetEnvironmentVariable("OLIMPOKS_DB_PASSWORD");
            if (string.IsNullOrWhiteSpace(password))
            {
                return connectionString;
            }
            var passwordStatement = $"Password={password};";
            if (Regex.IsMatch(connectionString, "(Password=)[^;]*;"))
            {
                // The evaluator's result is inserted literally, so a "$" in the password is not
                // read as a substitution.
                connectionString = Regex.Replace(connectionString, "(Password=)[^;]*;", _ => passwordStatement);
                return connectionString;
            }

            // Example: "Host=db;Username=u" becomes "Host=db;Username=u;Password=p;".
            connectionString = connectionString.TrimEnd(';') + ';' + passwordStatement;
            return connectionString;
        }
    }
}
