/*
 * Keeps the catalogue in a single Sqlite file under the platform data folder. Create makes the
 * file if it is missing and returns an OrmLite factory for it; DropDatabase deletes the file.
 */
using System.IO;
using Mono.Data.Sqlite;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    /// <summary>
    /// Фабрика, создающая подключения для Sqlite к базе данных каталога.
    /// </summary>
    public class SqliteConnectionFactoryFactory : IDbConnectionFactoryFactory
    {
        public void DropDatabase()
        {
            string dbPath = Path.Combine(PlatformPaths.Default.Data, "CalvanexCatalogue.db2");

            if (File.Exists(dbPath))
                File.Delete(dbPath);
        }
        /// <summary>
        /// Создать фабрику подключений к БД
        /// </summary>
        public IDbConnectionFactory Create()
        {
            string dbPath = Path.Combine(PlatformPaths.Default.Data, "CalvanexCatalogue.db2");

            if (!File.Exists(dbPath))
            {
                SqliteConnection.CreateFile(dbPath);
            }

            // Full synchronous mode waits for each commit to reach disk. Persist mode keeps the
            // journal file between transactions, and BinaryGUID false stores Guids as text rather
            // than as blobs.
            var builder = new SqliteConnectionStringBuilder()
            {
                DataSource = dbPath,
                Version = 3,
                CacheSize = 5000,
                DefaultTimeout = 1000,
                SyncMode = SynchronizationModes.Full,
                JournalMode = SQLiteJournalModeEnum.Persist,
                BinaryGUID = false
            };

            return new OrmLiteConnectionFactory(builder.ToString(), SqliteDialect.Provider);
        }
    }
}
