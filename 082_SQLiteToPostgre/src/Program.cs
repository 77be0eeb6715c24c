/*
 * Copies the tables of a SQLite database into a PostgreSQL schema by driving the sqlite3 and psql
 * command-line tools. Main turns options into paths and settings and calls Migrate. Migrate first
 * has DumpSQLiteDbAndGetTablesInfo run sqlite3 once per table, writing a CSV file (or an INSERT
 * script for the cached-images table) into a fresh folder next to the database. It then writes one
 * psql script that clears, reloads and re-sequences each dumped table. PsqlImportData runs that
 * script, and Migrate deletes the folder. Any failure surfaces as an exception that Main turns
 * into exit code -1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SQLiteToPostgre
{
    class Program
    {
        /// <summary>
        /// Each option takes the next argument as its value, and unrecognised arguments are
        /// ignored. An option that comes last with no value throws, which the catch turns into -1.
        /// The method returns 0 only when the dump, the script and the psql run all succeed.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                // Defaults resolve against the current working directory, not the executable's
                // folder.
                var sqlitePath = Path.Combine(SQLitePostgreVariables.CurrentProcessRunPath, "sqlite3.exe");
                var sqliteDbPath = Path.GetFullPath(@"Calvanex.db2");
                var psqlPath = Path.Combine(SQLitePostgreVariables.CurrentProcessRunPath, "psql.exe");
                // With this bare default the connection-string regex finds no path segment, so
                // Migrate falls back to PostgreSqlDefaultDBName.
                var postgreConnectionString = @"postgresql://";
                var postgreSchemaName = @"Calvanex";
                var manualDbCreation = false;

                for (int i = 0, len = args.Length; i < len; i++)
                {
                    var argument = args[i];

                    if (argument == @"--sqlite3exec")
                    {
                        if (i + 1 >= len)
                            throw new ArgumentException("sqlite3exec");

                        i++;
                        sqlitePath = Path.GetFullPath(args[i]);
                    }
                    else if (argument == @"--calvanexDb")
                    {
                        if (i + 1 >= len)
                            throw new ArgumentException("calvanexDb");

                        i++;
                        sqliteDbPath = Path.GetFullPath(args[i]);
                    }
                    else if (argument == @"--psqlexec")
                    {
                        if (i + 1 >= len)
                            throw new ArgumentException("psqlexec");

                        i++;
                        psqlPath = Path.GetFullPath(args[i]);
                    }
                    else if (argument == @"--pgconnstr")
                    {
                        if (i + 1 >= len)
                            throw new ArgumentException("pgconnstr");

                        i++;
                        postgreConnectionString = args[i];
                    }
                    else if (argument == @"--pgschema")
                    {
                        if (i + 1 >= len)
                            throw new ArgumentException("pgschema");

                        i++;
                        postgreSchemaName = args[i];
                    }
                    else if (argument == @"--manualDbCreation")
                    {
                        if (i + 1 >= len)
                            throw new ArgumentException("manualDbCreation");

                        i++;

                        // Boolean.TryParse accepts only "true" or "false" in any case, so any
                        // other value leaves manual creation off.
                        if (!Boolean.TryParse(args[i], out manualDbCreation))
                        {
                            manualDbCreation = false;
                        }
                    }
                }

                // Wait wraps any failure in an AggregateException, which the catch below still
                // handles.
                Migrate(sqlitePath, sqliteDbPath, psqlPath, postgreConnectionString, postgreSchemaName, manualDbCreation).Wait();
            }
            catch (Exception)
            {
                return -1;
            }

            return 0;
        }

        private static async Task Migrate(string sqlitePath, string sqliteDbPath, string psqlPath, string postgreConnectionString, string postgreSchemaName, bool manualDbCreation)
        {
            var currentTime = DateTime.UtcNow;
            // The folder is named after the database file plus a UTC timestamp down to
            // milliseconds, so each run writes its dumps into a separate folder.
            var dirName = $"{Path.GetFileNameWithoutExtension(sqliteDbPath)}-migration-{currentTime:yyyyMMddHHmmssfff}";
            var migrationTablePath = Path.Combine(Path.GetDirectoryName(sqliteDbPath), dirName);

            Directory.CreateDirectory(migrationTablePath);

            var sb = new StringBuilder();
            var postgreMigrationScript = Path.Combine(migrationTablePath, "sql_to_postgre_merge.sql");
            // The dump has to run first, because the returned dictionary decides which files in
            // the folder become part of the script.
            var tables = await DumpSQLiteDbAndGetTablesInfo(sqlitePath, sqliteDbPath, migrationTablePath).ConfigureAwait(continueOnCapturedContext: false);

            using (var streamResult = new StreamWriter(postgreMigrationScript))
            {
                var dbNameMatch = SQLitePostgreVariables.PostgreConnectionStringRegExp.Match(postgreConnectionString);
                var dbName = dbNameMatch.Success && dbNameMatch.Groups[4].Success ? dbNameMatch.Groups[4].Value : SQLitePostgreVariables.PostgreSqlDefaultDBName;

                // These statements are written once, at the top of the script, before any table
                // work.
                if (manualDbCreation)
                {
                    await streamResult.WriteLineAsync(string.Format(SQLitePostgreVariables.PostgreSqlCreateDatabaseFormat, dbName)).ConfigureAwait(continueOnCapturedContext: false);
                    await streamResult.WriteLineAsync(string.Format(SQLitePostgreVariables.PostgreSqlCreateSchemaIfNotExistsFormat, postgreSchemaName)).ConfigureAwait(continueOnCapturedContext: false);
                }

                // This listing also returns TableNames.csv and the .log files. The logs fail the
                // extension check, and TableNames.csv is dropped by the ContainsKey test unless a
                // table actually has that name.
                var dumpFiles = Directory
                    .GetFiles(migrationTablePath)
                    .Where(filePath => filePath.EndsWith(SQLitePostgreVariables.OutputCsvFileDumpExtention) || filePath.EndsWith(SQLitePostgreVariables.OutputSqlFileDumpExtention));

                foreach (var file in dumpFiles)
                {
                    var fileName = Path.GetFileNameWithoutExtension(file);

                    // Dictionary keys are the prefix-stripped table names, which are exactly the
                    // dump file names, so this lookup pairs each file with its TableInfo.
                    if (!tables.ContainsKey(Path.GetFileNameWithoutExtension(fileName)))
                        continue;

                    // For each table the script disables triggers, deletes all rows, loads the
                    // data, resets the id sequence and re-enables triggers, in that order.
                    sb.AppendLine(string.Format(SQLitePostgreVariables.PostgreSqlDisableTriggerFormat, postgreSchemaName, tables[fileName].PgTableName));
                    sb.AppendLine(string.Format(SQLitePostgreVariables.PostgreSqlClearTableFormat, postgreSchemaName, tables[fileName].PgTableName));

                    if (fileName == SQLitePostgreVariables.CachedImagesTableName)
                    {
                        using (var sr = new StreamReader(file))
                        {
                            string s = null;
                            var iter = 0;

                            while ((s = await sr.ReadLineAsync().ConfigureAwait(continueOnCapturedContext: false)) != null)
                            {
                                if (string.IsNullOrWhiteSpace(s))
                                    continue;

                                var blobMatch = SQLitePostgreVariables.BlobDataRegExp.Match(s);
                                // A blob literal such as X'0A1B' becomes decode('0A1B','hex'). The
                                // "table" target that sqlite3's insert mode writes is replaced by
                                // the schema-qualified PostgreSQL name.
                                var insertStatement = (blobMatch.Success ? s.Replace(blobMatch.Value, blobMatch.Value.Replace(blobMatch.Groups[1].Value, "decode(") + ",'hex')") : s).Replace("\"table\"", "\"" + postgreSchemaName + "\"." + tables[fileName].PgTableName, StringComparison.OrdinalIgnoreCase);
                                sb.AppendLine(insertStatement);

                                // Only non-blank lines count. Every 100 INSERTs are flushed to the
                                // script to bound memory, and the remainder goes out with the
                                // closing statements.
                                if (SQLitePostgreVariables.DefaultBulkSize == ++iter)
                                {
                                    await streamResult.WriteLineAsync(sb.ToString()).ConfigureAwait(continueOnCapturedContext: false);
                                    sb.Clear();
                                    iter = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        var columnNames = string.Empty;
                        using (var sr = File.OpenText(file))
                        {
                            // Only the header line is read here; psql's \copy reads the data rows
                            // itself and skips the header.
                            columnNames = sr.ReadLine();
                        }

                        // For an empty file or a blank header, no \copy is emitted, so the table
                        // is only cleared and re-sequenced.
                        if (!string.IsNullOrWhiteSpace(columnNames))
                        {
                            // A header "Id, Name" becomes "id","name". Quoting the lower-cased
                            // names matches the lower-case identifiers PostgreSQL gives unquoted
                            // names.
                            tables[fileName].ColumnsAsString = string.Join(',', columnNames.Split(',').Select(e => $@"""{e.Trim().ToLower()}"""));
                            // The script refers to the dump file by path, so the folder has to
                            // survive until psql has finished.
                            sb.AppendLine(string.Format(SQLitePostgreVariables.PostgreSqlImportCsvFormat, postgreSchemaName, tables[fileName].PgTableName, tables[fileName].ColumnsAsString, file));
                        }
                    }

                    // This requires the table to have an id column and a sequence named
                    // <table>_id_seq.
                    sb.AppendLine(string.Format(SQLitePostgreVariables.PostgreSqlFixIdSequencesFormat, postgreSchemaName, tables[fileName].PgTableName));
                    sb.AppendLine(string.Format(SQLitePostgreVariables.PostgreSqlEnableTriggerFormat, postgreSchemaName, tables[fileName].PgTableName));
                    await streamResult.WriteLineAsync(sb.ToString()).ConfigureAwait(continueOnCapturedContext: false);
                    sb.Clear();
                }

                // The database is reindexed once, after every table has been reloaded.
                await streamResult.WriteLineAsync(string.Format(SQLitePostgreVariables.PostgreSqlReindexDatabaseFormat, dbName)).ConfigureAwait(continueOnCapturedContext: false);
            }

            // psql runs only after the using block has flushed and closed the script.
            PsqlImportData(psqlPath, postgreConnectionString, migrationTablePath, postgreMigrationScript);

            // This is reached only when psql exits with 0, so after a failure the folder with its
            // dumps and logs is left in place.
            Directory.Delete(migrationTablePath, recursive: true);
        }

        /// <summary>
        /// Runs psql on the generated script and appends its stderr to a log in the migration
        /// folder. A non-zero exit code is turned into an exception.
        /// </summary>
        private static void PsqlImportData(string psqlPath, string postgreConnectionString, string csvMigrationDumpPath, string postgreMigrationScript)
        {
            var psqlOutputFile = Path.Combine(csvMigrationDumpPath, "psql_merge_output.log");
            var psqlErrorFile = Path.Combine(csvMigrationDumpPath, "psql_merge_error.log");
            var streamError = new StreamWriter(psqlErrorFile, true);
            var exitCode = 0;

            using (var p = new Process())
            {
                p.StartInfo.FileName = psqlPath;
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(psqlPath);
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.StandardErrorEncoding = Encoding.UTF8;
                p.ErrorDataReceived += (object sender, DataReceivedEventArgs e) =>
                {
                    streamError.WriteLine(e.Data);
                    streamError.Flush();
                };
                // Double quotes are stripped because the connection string is placed inside a
                // quoted -d argument.
                p.StartInfo.Arguments = string.Format(SQLitePostgreVariables.PSQLImportParams, (postgreConnectionString ?? string.Empty).Replace("\"", ""), postgreMigrationScript, psqlOutputFile);
                p.Start();
                p.BeginErrorReadLine();
                p.WaitForExit();
                exitCode = p.ExitCode;
                p.Close();
            }

            streamError?.Close();

            if (exitCode != 0)
                throw new InvalidOperationException($"psql exited with code {exitCode}");
        }

        /// <summary>
        /// Starts sqlite3 with the given arguments and feeds sqliteInput on stdin. Non-blank stdout
        /// lines are written to resultFilePath, which is overwritten, and non-blank stderr lines
        /// are appended to sqlite_error.log beside it.
        /// </summary>
        private static async Task ExecuteSqliteCmd(string sqlitePath, string sqliteAgrs, string sqliteInput, string resultFilePath)
        {
            resultFilePath = Path.GetFullPath(resultFilePath);

            var sqliteErrorFileLog = Path.Combine(Path.GetDirectoryName(resultFilePath), $"sqlite_error.log");
            using (var streamResult = new StreamWriter(resultFilePath))
            using (var streamError = new StreamWriter(sqliteErrorFileLog, true))
            using (var p = new Process())
            {
                p.StartInfo.FileName = sqlitePath;
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(sqlitePath);
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.StandardErrorEncoding = Encoding.UTF8;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.StandardOutputEncoding = Encoding.UTF8;
                p.ErrorDataReceived += (sender, e) =>
                {
                    if (string.IsNullOrWhiteSpace(e.Data))
                        return;

                    streamError.WriteLine(e.Data);
                    streamError.Flush();
                };

                p.OutputDataReceived += (sender, e) =>
                {
                    // Blank output lines are dropped, so empty lines never reach the dump files.
                    if (string.IsNullOrWhiteSpace(e.Data))
                        return;

                    streamResult.WriteLine(e.Data);
                    streamResult.Flush();
                };

                p.StartInfo.Arguments = sqliteAgrs;
                p.Start();
                await p.StandardInput.WriteLineAsync(sqliteInput).ConfigureAwait(continueOnCapturedContext: false);
                p.BeginErrorReadLine();
                p.BeginOutputReadLine();
                // Closing stdin gives sqlite3 end-of-input, so it runs the commands and exits
                // instead of waiting for more.
                p.StandardInput.Close();
                // The parameterless WaitForExit also waits for the asynchronous output handlers to
                // finish, so the writers are not disposed while lines are still arriving.
                p.WaitForExit();
                p.Close();
            }
        }

        /// <summary>
        /// Lists the tables, then dumps each one in a separate sqlite3 run. Returns TableInfo
        /// entries keyed by the prefix-stripped name, which is also the dump file's base name.
        /// </summary>
        private static async Task<Dictionary<string, TableInfo>> DumpSQLiteDbAndGetTablesInfo(string sqliteExePath, string sqliteDbPath, string csvDumpPath)
        {
            var tableNames = new Dictionary<string, TableInfo>();
            var sqliteOtuputFiles = Path.Combine(csvDumpPath, "TableNames.csv");

            // The database path is quoted so that paths containing spaces stay one argument.
            await ExecuteSqliteCmd(sqliteExePath, $@"""{sqliteDbPath}""", SQLitePostgreVariables.SQLite3SelectTableNames, sqliteOtuputFiles).ConfigureAwait(continueOnCapturedContext: false);

            using (var sr = new StreamReader(sqliteOtuputFiles))
            {
                string tableName = null;
                var sb = new StringBuilder();
                var dumpTableFilePath = string.Empty;

                while ((tableName = await sr.ReadLineAsync().ConfigureAwait(continueOnCapturedContext: false)) != null)
                {
                    if (string.IsNullOrWhiteSpace(tableName))
                        continue;

                    tableName = tableName.Trim();

                    if (string.IsNullOrWhiteSpace(tableName))
                    {
                        throw new NullReferenceException(nameof(tableName));
                    }

                    var pgTableName = FixCalvanexDbTableName(tableName);
                    if (tableNames.ContainsKey(pgTableName))
                    {
                        // Two SQLite tables that strip down to the same name would share a dump
                        // file and a target table, so this stops the run.
                        throw new InvalidDataException(nameof(tableName));
                    }

                    tableNames.Add(pgTableName, new TableInfo() { TableName = tableName, PgTableName = pgTableName });

                    // Double quotes are doubled for SQLite identifier quoting: a"b becomes "a""b"
                    // in the select.
                    var quotedTableName = tableName.Replace("\"", "\"\"");

                    if (pgTableName == SQLitePostgreVariables.CachedImagesTableName)
                    {
                        sb.AppendLine(SQLitePostgreVariables.SQLite3SqlWithBlobDumpParameters);
                        sb.AppendLine(string.Format(SQLitePostgreVariables.SqlDumpFormat, quotedTableName));
                        // Forward slashes keep the path usable inside the psql script built later.
                        dumpTableFilePath = csvDumpPath.Replace(@"\", "/") + "/" + pgTableName + "." + SQLitePostgreVariables.OutputSqlFileDumpExtention;
                    }
                    else
                    {
                        sb.AppendLine(SQLitePostgreVariables.SQLite3CsvDumpParameters);
                        sb.AppendLine(string.Format(SQLitePostgreVariables.SqlDumpFormat, quotedTableName));
                        dumpTableFilePath = csvDumpPath.Replace(@"\", "/") + "/" + pgTableName + "." + SQLitePostgreVariables.OutputCsvFileDumpExtention;
                    }

                    await ExecuteSqliteCmd(sqliteExePath, $@"""{sqliteDbPath}""", sb.ToString(), dumpTableFilePath).ConfigureAwait(continueOnCapturedContext: false);
                    // The builder is reused, so it is cleared before the next table's commands are
                    // built.
                    sb.Clear();
                }
            }

            return tableNames;
        }

        /// <summary>
        /// Removes four fixed prefixes wherever they occur, case-sensitively; names without them
        /// pass through unchanged. The result is used unquoted in the SQL, so PostgreSQL folds it
        /// to lower case.
        /// </summary>
        private static string FixCalvanexDbTableName(string tableName)
        {
            return tableName
                    .Replace("Calvanex_Briefing_Intro__Calvanex_Briefing_Intro_Models_", "")
                    .Replace("Calvanex_Core__Calvanex_Configuration_", "")
                    .Replace("Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_", "")
                    .Replace("Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_", "");
        }
    }
}
