using System.Text.RegularExpressions;

namespace Calvanex.Sub.Services
{
    public static class PostgreSQLConnectionService
    {
        public static string GetModifiedConnectionString(string connectionString)
        {
            var env = Environment.GetEnvironmentVariable("OLIMPOKS_DB_PASSWORD");
            if (string.IsNullOrWhiteSpace(env))
            {
                return connectionString;
            }
            var pass = $"Password={env};";
            if (Regex.IsMatch(connectionString, "(Password=)[^;]*;"))
            {
                connectionString = Regex.Replace(connectionString, "(Password=)[^;]*;", _ => pass);
                return connectionString;
            }

            connectionString = connectionString.TrimEnd(';') + ';' + pass;
            return connectionString;
        }
    }
}
