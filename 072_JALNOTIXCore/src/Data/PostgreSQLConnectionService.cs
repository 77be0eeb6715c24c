/*
 * Builds PostgreSQL connection strings from the application setting. Only the password changes: it
 * is replaced with the environment variable's value when that value is set and not blank.
 */
using System;
using Npgsql;

namespace JALNOTIX.Core.Data
{
    public static class PostgreSQLConnectionService
    {
        public static string GetModifiedConnectionString()
        {
            string envVariable = Environment.GetEnvironmentVariable("VALRITIA_DB_PASSWORD");
            var stringBuilder = new NpgsqlConnectionStringBuilder(Properties.Settings.Default.PostgreSqlConnectionString);
            if (string.IsNullOrWhiteSpace(envVariable))
                return stringBuilder.ToString();

            stringBuilder.Password = envVariable;

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns an unopened connection; the caller opens and disposes it.
        /// </summary>
        public static NpgsqlConnection GetNpgsqlConnection()
        {
            return new NpgsqlConnection(PostgreSQLConnectionService.GetModifiedConnectionString());
        }
    }

}
