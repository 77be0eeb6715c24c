/*
 * Holds the shared settings: tool locations, regexes, file extensions, and the SQL, psql and
 * sqlite3 command templates. Program fills their numbered placeholders with string.Format.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace SQLiteToPostgre
{
    public class SQLitePostgreVariables
    {
        /// <summary>
        /// Read once when the type is first used. It is the working directory, not the executable's
        /// folder.
        /// </summary>
        public static readonly string CurrentProcessRunPath = Directory.GetCurrentDirectory();

        /// <summary>
        /// Number of INSERT lines collected before they are written to the script.
        /// </summary>
        public static readonly Int32 DefaultBulkSize = 100;

        /// <summary>
        /// Matches a SQLite blob literal such as X'0A1B'. Group 1 captures the X, so it can be
        /// swapped for "decode(".
        /// </summary>
        public static readonly Regex BlobDataRegExp = new Regex(@"(X)\'[\w\d]*\'", RegexOptions.Compiled);
        /// <summary>
        /// Groups: 1 scheme, 2 user info, 3 host and port, 4 path (the database name), 5 query
        /// string.
        /// </summary>
        public static readonly Regex PostgreConnectionStringRegExp = new Regex(@"^(?:([^:\/?#\s]+):\/{2})?(?:([^@\/?#\s]+)@)?([^\/?#\s]+)?(?:\/([^?#\s]*))?(?:[?]([^#\s]+))?\S*$", RegexOptions.Compiled);

        /// <summary>
        /// Compared with EndsWith without a dot; the dot is added when dump paths are built.
        /// </summary>
        public static readonly string OutputCsvFileDumpExtention = @"csv";
        public static readonly string OutputSqlFileDumpExtention = @"sql";

        /// <summary>
        /// Placeholders are 0 schema, 1 table, 2 quoted columns and 3 file. NULL 'NULL' matches the
        /// .nullvalue set in the CSV dump parameters.
        /// </summary>
        public static readonly string PostgreSqlImportCsvFormat = @"\copy ""{0}"".{1} ({2}) from '{3}' with (HEADER ON, FORMAT csv, ENCODING 'UTF8', NULL 'NULL', DELIMITER ',');";
        public static readonly string PostgreSqlDisableTriggerFormat = @"ALTER TABLE ""{0}"".{1} DISABLE TRIGGER ALL;";
        public static readonly string PostgreSqlClearTableFormat = @"DELETE FROM ""{0}"".{1};";
        /// <summary>
        /// Moves the sequence to the highest copied id, so later inserts continue after the
        /// imported rows.
        /// </summary>
        public static readonly string PostgreSqlFixIdSequencesFormat = @"SELECT setval('""{0}"".{1}_id_seq', max(id)) FROM ""{0}"".{1};";
        public static readonly string PostgreSqlEnableTriggerFormat = @"ALTER TABLE ""{0}"".{1} ENABLE TRIGGER ALL;";
        public static readonly string PostgreSqlReindexDatabaseFormat = @"REINDEX DATABASE ""{0}"";";
        public static readonly string PostgreSqlCreateDatabaseFormat = @"CREATE DATABASE ""{0}"";";
        public static readonly string PostgreSqlCreateSchemaIfNotExistsFormat = @"CREATE SCHEMA IF NOT EXISTS ""{0}"";";
        /// <summary>
        /// Placeholders are 0 connection string, 1 script file and 2 query log file.
        /// </summary>
        public static readonly string PSQLImportParams = @"-d ""{0}"" -f ""{1}"" -L ""{2}""";

        public static readonly string PostgreSqlDefaultDBName = "Calvanex";
        public static readonly string SqlDumpFormat = @"select * from ""{0}"";";
        public static readonly string SQLite3SqlWithBlobDumpParameters = @".mode insert";
        /// <summary>
        /// Returns one table name per output line, with SQLite's internal tables filtered out.
        /// </summary>
        public static readonly string SQLite3SelectTableNames = @"SELECT name FROM sqlite_master WHERE type='table' and lower(name) not like '%sqlite_%';";

        /// <summary>
        /// CSV output with a header row, comma separators and NULL written as the text NULL.
        /// </summary>
        public static readonly string SQLite3CsvDumpParameters = "\r\n.mode csv\r\n.headers on\r\n.separator \",\"\r\n.nullvalue \"NULL\"";
        /// <summary>
        /// Rows of this table are dumped as INSERT statements, with blob literals converted through
        /// decode.
        /// </summary>
        public static readonly string CachedImagesTableName = "CachedImages";
    }
}
