/*
 * Shared base for versioned update steps: subclasses override its hooks, and the base supplies
 * schema helpers, script loading and text-file editing. AfterModuleLoaded stores the module's
 * database provider and then runs ModifyStructureAndData, where the embedded migration script
 * named from the PolicyAttribute runs before ModifyData inside one serializable write unit of
 * work. It then calls ModifyConfigApplicationSettings, removes the module's bin folder and calls
 * EnsureCompiledRequirements. IsTableExist and IsColumnExists choose SQLite or PostgreSQL queries
 * from the stored provider. The config editors all stream a file through ModifyConfigFile, passing
 * an NginxConfigLineState from one line to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using log4net;
using NHibernate;
using NHibernate.Type;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;
using ServiceStack.OrmLite;

namespace Calvanex.Core.Update
{
    public class PolicyBase : IUpdatePolicy
    {
        /// <summary>
        /// Static, so every policy instance logs through the one logger named "update.policy";
        /// subclasses reach it through the Log property.
        /// </summary>
        private static readonly ILog _log = JALNOTIX.Core.Logging.Log.CreateLogger("update.policy");

        /// <summary>
        /// Assigned only in AfterModuleLoaded, before ModifyStructureAndData runs. IsTableExist and
        /// IsColumnExists use PostgreSQL queries only when it equals
        /// ModuleDatabaseProvider.PostgreSql, and SQLite queries otherwise.
        /// </summary>
        private ModuleDatabaseProvider _databaseProvider;

        public PolicyBase()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves ConnectionFactory null; only this one sets it.
        /// </summary>
        public PolicyBase(IDbConnectionFactory connectionFactory)
        {
            ConnectionFactory = connectionFactory;
        }

        /// <summary>
        /// The catalogue (OrmLite) database of the node, handed in by the 5.x policies.
        /// </summary>
        protected IDbConnectionFactory ConnectionFactory { get; private set; }

        protected ILog Log
        {
            get { return _log; }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal: it's becomes
        /// it''s. Null stays null, and string.Format then prints it as an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a SQLite query that yields 1 when columnName appears as a whole word in the
        /// table's CREATE statement from sqlite_master, and 0 otherwise. The statement is wrapped
        /// in spaces, and its parentheses, commas, LF and CR are turned into spaces, so 'CREATE
        /// TABLE T(Id INT,Name TEXT)' becomes ' CREATE TABLE T Id INT Name TEXT  ' and like('% Name
        /// %', ...) matches. SQLite's like(X, Y) tests Y LIKE X, so ASCII case is ignored. A
        /// missing table yields no row.
        /// </summary>
        protected string BuildIsColumnExistsQuery(string tableName, string columnName)
        {
            return string.Format(
                "Select like('% {0} %', ' ' || replace(replace(replace(replace(replace(sql, '(', ' '), ')', ' '), ',', ' '), char(10), ' '), char(13), ' ') || ' ') from sqlite_master where type='table' and name='{1}';",
                EscapeSqlLiteral(columnName),
                EscapeSqlLiteral(tableName)
            );
        }

        /// <summary>
        /// Inserts the three values unchanged: ("T", "QuestionsCount", "INT") gives 'ALTER TABLE T
        /// ADD COLUMN QuestionsCount INT;'. AddColumnIfNotExist runs the result.
        /// </summary>
        protected string BuildAlterTableQuery(string tableName, string columnName, string columnParams)
        {
            return string.Format("ALTER TABLE {0} ADD COLUMN {1} {2};", tableName, columnName, columnParams);
        }

        /// <summary>
        /// Returns true when the catalogue query yields at least one row. SQLite is asked through
        /// sqlite_master with the escaped name inlined. PostgreSQL is asked through
        /// information_schema.tables, limited to current_schema(), with the name bound as the
        /// :table parameter. Both queries return a string column called name, so the one AddScalar
        /// call serves either.
        /// </summary>
        protected bool IsTableExist(ISession session, string table)
        {
            ISQLQuery result;
            if (_databaseProvider != ModuleDatabaseProvider.PostgreSql)
            {
                result = session.CreateSQLQuery(String.Format("SELECT name FROM sqlite_master WHERE type='table' AND name='{0}'", EscapeSqlLiteral(table)));
            }
            else
            {
                result = session.CreateSQLQuery("SELECT table_name as name FROM information_schema.tables WHERE table_schema = current_schema() AND table_name = :table");
                result.SetParameter("table", table);
            }
            result.AddScalar("name", NHibernateUtil.String);

            var list = result.List<string>();
            return list.Any();
        }

        /// <summary>
        /// Validates its arguments: a null session throws ArgumentNullException, and a blank table
        /// or column name throws ArgumentException. It then lists the table's column names, logs
        /// them at debug level and compares each with columnName ignoring case, so 'itemscount'
        /// finds ItemsCount. A missing table yields no rows and therefore false.
        /// </summary>
        protected bool IsColumnExists(ISession session, string tableName, string columnName)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            if (string.IsNullOrWhiteSpace(tableName))
            {
                throw new ArgumentException("'tableName' is null or empty string");
            }

            if (string.IsNullOrWhiteSpace(columnName))
            {
                throw new ArgumentException("'columnName' is null or empty string");
            }

            Log.DebugFormat("Check if column '{1}' exists in table '{0}'", tableName, columnName);

            var queryString = string.Empty;

            if (_databaseProvider != ModuleDatabaseProvider.PostgreSql)
            {
                queryString = string.Format("PRAGMA table_info('{0}')", EscapeSqlLiteral(tableName));
            }
            else
            {
                // On PostgreSQL the names come from information_schema.columns matched on
                // table_name, aliased to name so the same AddScalar mapping applies.
                queryString = string.Format(@"
SELECT column_name as name
FROM information_schema.columns
WHERE table_name = '{0}'", EscapeSqlLiteral(tableName));
            }

            var query = session.CreateSQLQuery(queryString).AddScalar("name", NHibernateUtil.String);
            var colInfo = query.List<string>();

            Log.DebugFormat("Available columns of '{0}': {1}", tableName, string.Join(", ", colInfo));

            return colInfo.Any(availableColumn => string.Equals(availableColumn, columnName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Adds the column with ALTER TABLE only when IsColumnExists does not find it, so running a
        /// step twice leaves the table as it is. columnParams is the type and constraint text that
        /// follows the column name, e.g. "INT". A null session or blank argument throws before
        /// anything is queried.
        /// </summary>
        protected void AddColumnIfNotExist(ISession session, string tableName, string columnName, string columnParams)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            if (string.IsNullOrWhiteSpace(tableName))
            {
                throw new ArgumentException("'tableName' is null or empty string");
            }

            if (string.IsNullOrWhiteSpace(columnName))
            {
                throw new ArgumentException("'columnName' is null or empty string");
            }

            if (string.IsNullOrWhiteSpace(columnParams))
            {
                throw new ArgumentException("'columnParams' is null or empty string");
            }

            if (IsColumnExists(session, tableName, columnName))
                return;

            // The ALTER runs as a plain command on the session's own ADO.NET connection rather
            // than through an NHibernate query.
            using (var command = session.Connection.CreateCommand())
            {
                command.CommandText = BuildAlterTableQuery(tableName, columnName, columnParams);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads this class's own PolicyAttribute (inherit is false, so an attribute on a base
        /// class is not seen) and builds a resource name with dots replaced by underscores. For
        /// example, Policy("3.0.0", "3.0.1") gives
        /// 'Calvanex.UpdatePolicies.3_0_0-to-3_0_1.MigrationScript.sql'. Without the attribute it
        /// returns null, and ModifyStructure then runs no script.
        /// </summary>
        protected virtual string GetMigrationScriptName()
        {
            var attribute = GetType().GetCustomAttributes(typeof (PolicyAttribute), false).OfType<PolicyAttribute>().FirstOrDefault();
            return attribute == null ? null : string.Format("Calvanex.UpdatePolicies.{0}-to-{1}.MigrationScript.sql", attribute.CurrentVersion.Replace(".", "_"), attribute.TargetVersion.Replace(".", "_"));
        }

        /// <summary>
        /// The SQL script this step runs on a service's own store (e.g. "CalvanexAuth"), embedded
        /// beside the step's MigrationScript.sql as "Calvanex.UpdatePolicies.a-to-b.{store}.sql".
        /// </summary>
        protected string GetMigrationScript(string store)
        {
            var attribute = GetType().GetCustomAttributes(typeof (PolicyAttribute), false).OfType<PolicyAttribute>().FirstOrDefault();
            var name = attribute == null ? null : string.Format("Calvanex.UpdatePolicies.{0}-to-{1}.{2}.sql", attribute.CurrentVersion.Replace(".", "_"), attribute.TargetVersion.Replace(".", "_"), store);
            var stream = name == null ? null : GetType().Assembly.GetManifestResourceStream(name);
            // Unlike ModifyStructure, which skips silently, a missing attribute or resource throws
            // InvalidOperationException here; with no attribute the message shows an empty script
            // name.
            if (stream == null)
            {
                throw new InvalidOperationException(string.Format("Migration script '{0}' of store '{1}' is not in the assembly", name, store));
            }
            using (stream)
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Reads the supervisor's Config.json into the step's model of it, changes it and writes it
        /// back. Nothing is done where the supervisor has no Config.json (it then runs on its defaults).
        /// </summary>
        protected void ChangeSupervisorConfig<TConfig>(Action<TConfig> change)
        {
            var path = Path.Combine(PlatformPaths.Default.Supervisor, "Config.json");
            if (!File.Exists(path))
            {
                Log.WarnFormat("Supervisor config '{0}' not found, not changed", path);
                return;
            }
            // The file is rewritten from the TConfig object alone, so only what TConfig models and
            // ServiceStack serializes reaches the new file. change edits that same instance before
            // it is serialized.
            var config = ServiceStack.Text.JsonSerializer.DeserializeFromString<TConfig>(File.ReadAllText(path));
            change(config);
            File.WriteAllText(path, ServiceStack.Text.JsonSerializer.SerializeToString(config));
        }

        /// <summary>
        /// Writes the program's own PostgreSQL connection values of the given keys ("Host=",
        /// "Port=", ...) into every connection string of a microservice's config file. Nothing is done
        /// where the microservice or the file is not installed.
        /// </summary>
        protected void ChangePostgreConnStrParamsInMicroserviceConfig(IModule module, string microservice, string configFile, List<string> keys)
        {
            var path = Path.Combine(PlatformPaths.Default.Root, "microservices", microservice, configFile);
            if (!File.Exists(path))
            {
                Log.WarnFormat("Config '{0}' of microservice {1} not found, not changed", path, microservice);
                return;
            }
            var connection = new Npgsql.NpgsqlConnectionStringBuilder(PostgreSQLConnectionService.GetModifiedConnectionString());
            var text = File.ReadAllText(path);
            foreach (var key in keys)
            {
                // Each key carries its trailing '=', which is trimmed to index the builder:
                // "Host=" reads connection["Host"]. Convert.ToString turns a null value into an
                // empty string.
                var value = Convert.ToString(connection[key.TrimEnd('=')]);
                // Replaces every occurrence of the key, together with the text after it up to the
                // next ';' or '"', by the key plus the new value. '$' is doubled so Regex.Replace
                // takes it literally. With value db1, 'Host=old;Port=5432' becomes
                // 'Host=db1;Port=5432'. Key matching is case-sensitive, and a key absent from the
                // file changes nothing.
                text = System.Text.RegularExpressions.Regex.Replace(text, System.Text.RegularExpressions.Regex.Escape(key) + "[^;\"]*", (key + value).Replace("$", "$$"));
            }
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Where a step keeps the unchanged copy of a config file it rewrites (beside it, ".backup").
        /// </summary>
        protected static string GetBackupConfigPath(string configPath)
        {
            return configPath + ".backup";
        }

        /// <summary>
        /// Runs the embedded script named by GetMigrationScriptName, passing the whole text to
        /// Sql.ExecuteNonQuery in one call. A null name, or a resource missing from the policy's
        /// assembly, is skipped silently. It runs inside ModifyStructureAndData's unit of work, and
        /// from ExamSchemeUpdate without one.
        /// </summary>
        protected virtual void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var migrationScriptName = GetMigrationScriptName();
            if (migrationScriptName == null)
            {
                return;
            }

            var stream = GetType().Assembly.GetManifestResourceStream(migrationScriptName);
            if (stream == null)
            {
                return;
            }
            using (stream)
            using (var reader = new StreamReader(stream))
            {
                var query = reader.ReadToEnd();
                Sql.ExecuteNonQuery(query, sessionManager);
            }
        }

        /// <summary>
        /// Hook for data changes, called by ModifyStructureAndData right after ModifyStructure, in
        /// the same unit of work.
        /// </summary>
        protected virtual void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
        }

        public virtual void BeforeModuleLoaded()
        {
        }

        /// <summary>
        /// Called by ModifyData(NodeData, IModule) before its exam unit of work is opened, so its
        /// work is not part of that transaction.
        /// </summary>
        protected virtual void ModifyCatalogueData()
        {
        }

        /// <summary>
        /// Called inside the serializable write unit of work of ModifyData(NodeData, IModule),
        /// which commits after this returns.
        /// </summary>
        protected virtual void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
        }

        /// <summary>
        /// Reached only through ModifyPreviously, which passes the module on and does not use
        /// nodeData.
        /// </summary>
        protected virtual void PreviouslyUpdateModification(IModule module)
        {
        }

        public virtual void CatalogueSchemeUpdate(NodeData nodeData)
        {
        }

        /// <summary>
        /// Runs ModifyStructure against the module's database. module.Database must also be an
        /// ISessionManagerProvider, or the cast throws InvalidCastException. Unlike
        /// ModifyStructureAndData, no unit of work is opened here.
        /// </summary>
        public virtual void ExamSchemeUpdate(IModule module)
        {
            ModifyStructure(module.Database.RepositoryFactory, ((ISessionManagerProvider)module.Database).GetSessionManager());
        }

        public virtual void ModifyPreviously(NodeData nodeData, IModule module)
        {
            PreviouslyUpdateModification(module);
        }

        /// <summary>
        /// Catalogue changes run first, outside any transaction opened here; exam changes then run
        /// in a serializable write unit of work. If ModifyExamData throws, Commit is never reached.
        /// </summary>
        public virtual void ModifyData(NodeData nodeData, IModule module)
        {
            ModifyCatalogueData();

            var sessionManager = ((ISessionManagerProvider)module.Database).GetSessionManager();
            using (var unitOfWork = module.Database.UnitOfWorkFactory.CreateWrite(IsolationLevel.Serializable))
            {
                ModifyExamData(module.Database.RepositoryFactory, sessionManager);
                unitOfWork.Commit();
            }
        }

        public virtual void ModifyServicesStores(IModule module)
        {
        }

        public virtual void ModifyNotificationTemplates(IModule module)
        {
        }


        /// <summary>
        /// Structure changes run before data changes, inside one serializable write unit of work
        /// that is committed once at the end. Data changes therefore see the columns just added,
        /// and an exception from either step leaves Commit unreached.
        /// </summary>
        public virtual void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            using (var unitOfWork = uowFactory.CreateWrite(IsolationLevel.Serializable))
            {
                ModifyStructure(repoFactory, sessionManager);
                ModifyData(repoFactory, sessionManager);
                unitOfWork.Commit();
            }
        }

        public virtual void ModifyConfigApplicationSettings(IModule module)
        {
        }

        /// <summary>
        /// Order matters here: the provider is stored before ModifyStructureAndData runs, so the
        /// schema helpers pick the right SQL dialect. The module must be a CalvanexModule, and its
        /// Database an ISessionManagerProvider, or the casts throw.
        /// </summary>
        public virtual void AfterModuleLoaded(IModule module)
        {
            var repoFactory = module.Database.RepositoryFactory;
            var uowFactory = module.Database.UnitOfWorkFactory;
            var sessionManager = ((ISessionManagerProvider)module.Database).GetSessionManager();

            _databaseProvider = module.Context.DatabaseProvider;

            ModifyStructureAndData(uowFactory, repoFactory, sessionManager);
            ModifyConfigApplicationSettings(module);

            var calvanexModule = ((CalvanexModule)module);

            var path = Path.Combine(calvanexModule.Context.Location, "bin");
            // The module's bin folder is deleted recursively and any failure is ignored, so
            // EnsureCompiledRequirements below still runs.
            if (Directory.Exists(path))
            {
                try
                {
                    Directory.Delete(path, true);
                }
                catch
                {
                    // do nothing
                }
            }

            new FileGenerator(calvanexModule.Context, calvanexModule.Plugins).EnsureCompiledRequirements();
        }


        /// <summary>
        /// Streams filePath through action one line at a time; each call receives the state
        /// returned by the previous call, and the first call gets Line null, MustWriteLine true and
        /// both flags false. A result is written only when its Line is not null and its
        /// MustWriteLine is true, and Line may hold several lines joined by newlines. ReadLine
        /// drops line endings and WriteLine writes Environment.NewLine, so the output uses the
        /// platform's line endings and ends with a newline.
        /// </summary>
        private void ModifyConfigFile(string filePath, Func<string, NginxConfigLineState, NginxConfigLineState> action)
        {
            var tempFile = filePath + ".temp";
            using (var w = new StreamWriter(tempFile))
            {
                using (var r = new StreamReader(filePath))
                {
                    var state = new NginxConfigLineState
                    {
                        Line = null,
                        MustWriteLine = true,
                        BlockFound = false,
                        NotWriteNextEmptyString = false
                    };
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        var newState = action(line, state);
                        if (newState.Line != null && newState.MustWriteLine)
                        {
                            w.WriteLine(newState.Line);
                        }
                        state = newState;
                    }
                }
            }

            // The original is deleted and the temp file moved into its place only after every line
            // has been processed, so an exception inside the loop leaves the original unchanged.
            File.Delete(filePath);
            File.Move(tempFile, filePath);
        }


        /// <summary>
        /// Writes lines directly after every line that contains previousLine (substring match).
        /// Elsewhere it drops any existing line whose trimmed text equals a non-blank entry of
        /// lines, so a rerun leaves no duplicates. After such a drop, the next blank line met,
        /// however far on, is dropped too. Example: lines ["a;"] with anchor "x {" turn the file "x
        /// {", "}", "", "a;", "" into "x {", "a;", "}", "".
        /// </summary>
        protected void AddLinesAfterLine(string[] lines, string previousLine, string filePath)
        {
            ModifyConfigFile(filePath, (sourceLine, state) =>
            {
                if (sourceLine.Contains(previousLine))
                {
                    var sb = new StringBuilder(sourceLine);
                    sb.AppendLine();
                    foreach (var blockTextLine in lines)
                    {
                        sb.AppendLine(blockTextLine);
                    }
                    // Removes the newline added by the last AppendLine, because ModifyConfigFile's
                    // WriteLine adds its own; with an empty lines array only the anchor line
                    // remains.
                    sb.Length -= Environment.NewLine.Length;

                    return new NginxConfigLineState
                    {
                        Line = sb.ToString(),
                        MustWriteLine = state.MustWriteLine,
                        BlockFound = state.BlockFound,
                        NotWriteNextEmptyString = state.NotWriteNextEmptyString
                    };
                }

                if (lines.Any(s => s.Trim() == sourceLine.Trim() && s.Trim().Length > 0))
                {
                    return new NginxConfigLineState
                    {
                        Line = null,
                        MustWriteLine = state.MustWriteLine,
                        BlockFound = state.BlockFound,
                        NotWriteNextEmptyString = true
                    };
                }

                if (state.NotWriteNextEmptyString && string.IsNullOrWhiteSpace(sourceLine))
                {
                    return new NginxConfigLineState
                    {
                        Line = null,
                        MustWriteLine = state.MustWriteLine,
                        BlockFound = state.BlockFound,
                        NotWriteNextEmptyString = false
                    };
                }

                return new NginxConfigLineState
                {
                    Line = sourceLine,
                    MustWriteLine = state.MustWriteLine,
                    BlockFound = state.BlockFound,
                    NotWriteNextEmptyString = state.NotWriteNextEmptyString
                };
            });
        }


        /// <summary>
        /// Drops every line that contains line anywhere in it as a substring and copies the rest
        /// unchanged; blank lines around a removed line stay.
        /// </summary>
        protected void DeleteLine(string line, string filePath)
        {
            ModifyConfigFile(filePath, (sourceLine, state) =>
            {
                if (sourceLine.Contains(line))
                {
                    return new NginxConfigLineState
                    {
                        Line = null,
                        MustWriteLine = state.MustWriteLine,
                        BlockFound = state.BlockFound,
                        NotWriteNextEmptyString = state.NotWriteNextEmptyString
                    };
                }
                return new NginxConfigLineState
                {
                    Line = sourceLine,
                    MustWriteLine = state.MustWriteLine,
                    BlockFound = state.BlockFound,
                    NotWriteNextEmptyString = state.NotWriteNextEmptyString
                };
            });
        }


        /// <summary>
        /// Inserts blockTextLines, whose first entry is the new block's header, after the block
        /// whose header line contains previousBlockHeader, and drops any old copy of the new block
        /// found anywhere in the file. A block is taken to end at the first following line whose
        /// trimmed text is exactly '}'. Example: the file "a {", "x;", "}", "", "b {", "y;", "}",
        /// "" with header "a {" and lines ["b {", "z;", "}"] becomes "a {", "x;", "}", "", "b {",
        /// "z;", "}", "". An empty blockTextLines throws IndexOutOfRangeException once a line
        /// reaches the blockTextLines[0] check.
        /// </summary>
        protected void AddBlockAfterBlockDeleteOld(string[] blockTextLines, string previousBlockHeader, string filePath)
        {
            ModifyConfigFile(filePath, (sourceLine, state) =>
            {
                // Found a line containing previousBlockHeader
                if (sourceLine.Contains(previousBlockHeader)) {
                    return new NginxConfigLineState
                    {
                        Line = sourceLine,
                        MustWriteLine = state.MustWriteLine,
                        BlockFound = true,
                        NotWriteNextEmptyString = state.NotWriteNextEmptyString
                    };
                }

                // If the line closes a block then:
                if (sourceLine.Trim() == "}")
                {
                    // If a block was found, this is the end of the previous block
                    // or of the old copy of the new block
                    if (state.BlockFound)
                    {
                        if (state.MustWriteLine)
                        {
                            // Found the end of the previous block
                            // -> We must write new block lines after it
                            var sb = new StringBuilder(sourceLine);
                            sb.AppendLine();
                            sb.AppendLine();
                            foreach (var blockTextLine in blockTextLines)
                            {
                                sb.AppendLine(blockTextLine);
                            }
                            // Drops the newline after the last block line; the two AppendLine
                            // calls before the loop leave one blank line between the closing brace
                            // and the new block.
                            sb.Length -= Environment.NewLine.Length;

                            return new NginxConfigLineState
                            {
                                Line = sb.ToString(),
                                MustWriteLine = state.MustWriteLine,
                                BlockFound = false,
                                NotWriteNextEmptyString = state.NotWriteNextEmptyString
                            };
                        }
                        else
                        {
                            // Closing brace of the old copy of the new block: it is dropped,
                            // writing resumes, and the next blank line is dropped as well.
                            return new NginxConfigLineState
                            {
                                Line = null,
                                MustWriteLine = true,
                                BlockFound = false,
                                NotWriteNextEmptyString = true
                            };
                        }
                    }
                    // Otherwise that's } from some other non-matching block
                    else
                    {
                        return new NginxConfigLineState
                        {
                            Line = sourceLine,
                            MustWriteLine = state.MustWriteLine,
                            BlockFound = state.BlockFound,
                            NotWriteNextEmptyString = state.NotWriteNextEmptyString
                        };
                    }
                }

                // Found a line containing new block
                if (sourceLine.Contains(blockTextLines[0]))
                {
                    // MustWriteLine false suppresses this header and every following line until
                    // the branch above meets the matching '}'.
                    return new NginxConfigLineState
                    {
                        Line = sourceLine,
                        MustWriteLine = false,
                        BlockFound = true,
                        NotWriteNextEmptyString = state.NotWriteNextEmptyString
                    };
                }

                // If there were empty lines after the ending of old block, 
                // we don't need them anymore
                if (state.NotWriteNextEmptyString && string.IsNullOrWhiteSpace(sourceLine))
                {
                    return new NginxConfigLineState
                    {
                        Line = null,
                        MustWriteLine = state.MustWriteLine,
                        BlockFound = state.BlockFound,
                        NotWriteNextEmptyString = false
                    };
                }

                // -> Otherwise we can return the original line
                return new NginxConfigLineState
                {
                    Line = sourceLine,
                    MustWriteLine = state.MustWriteLine,
                    BlockFound = state.BlockFound,
                    NotWriteNextEmptyString = state.NotWriteNextEmptyString
                };
            });
        }

        /// <summary>
        /// Removes each block whose header line contains blockHeader, from that line through the
        /// first following line that is exactly '}' once trimmed, together with the next blank line
        /// met after it.
        /// </summary>
        protected void DeleteBlock(string blockHeader, string filePath)
        {
            ModifyConfigFile(filePath, (sourceLine, state) =>
            {
                // Found a line containing blockHeader
                if (sourceLine.Contains(blockHeader))
                {
                    // Writing stops at the header; the lines up to the closing brace keep their
                    // text but are not written, because MustWriteLine is false.
                    return new NginxConfigLineState
                    {
                        Line = null,
                        MustWriteLine = false,
                        BlockFound = state.BlockFound,
                        NotWriteNextEmptyString = state.NotWriteNextEmptyString
                    };
                }

                // A part of the block
                if (sourceLine.Trim() == "}")
                {
                    // A '}' met while writing belongs to some other block and is kept.
                    if (state.MustWriteLine)
                    {
                        return new NginxConfigLineState
                            {
                                Line = sourceLine,
                                MustWriteLine = state.MustWriteLine,
                                BlockFound = state.BlockFound,
                                NotWriteNextEmptyString = state.NotWriteNextEmptyString
                            };
                    }
                    // Closing brace of the removed block: it is dropped, writing resumes, and the
                    // following blank line is marked for dropping.
                    return new NginxConfigLineState
                        {
                            Line = null,
                            MustWriteLine = true,
                            BlockFound = state.BlockFound,
                            NotWriteNextEmptyString = true
                        };
                }

                // If there were empty lines after the ending of old block, 
                // we don't need them anymore
                if (state.NotWriteNextEmptyString && string.IsNullOrWhiteSpace(sourceLine))
                {
                    return new NginxConfigLineState
                        {
                            Line = null,
                            MustWriteLine = state.MustWriteLine,
                            BlockFound = state.BlockFound,
                            NotWriteNextEmptyString = false
                        };
                }

                // -> Otherwise we can return the original line
                return new NginxConfigLineState
                    {
                        Line = sourceLine,
                        MustWriteLine = state.MustWriteLine,
                        BlockFound = state.BlockFound,
                        NotWriteNextEmptyString = state.NotWriteNextEmptyString
                    };
            });
        }
    }
}
