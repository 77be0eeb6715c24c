/*
 * Points at one SQLite file. It reports whether that file exists and builds the connection options
 * used for it.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
namespace JALNOTIX.Core.Data
{
    public class SqliteConnectionStringProvider : IConnectionStringProvider
    {
        public String ConnectionString { get; private set; }

        public bool DatabaseExists {
            get {
                // Only the file's existence is checked; an empty or unreadable file still counts
                // as existing.
                return File.Exists(_fileName);
            }
        }

        private string _fileName;
        public SqliteConnectionStringProvider(string fileName) {
            _fileName = fileName;
            // Sets 1024-byte pages, write-ahead logging with full syncs, and GUIDs stored as text
            // rather than binary.
            ConnectionString = String.Format(
                "Data Source={0};" +
                "Version=3;" +
                "Page Size=1024;" +
                "Synchronous=FULL;" +
                "Journal Mode=WAL;" +
                "BinaryGUID=False;",
                _fileName
            );
        }
    }
}
