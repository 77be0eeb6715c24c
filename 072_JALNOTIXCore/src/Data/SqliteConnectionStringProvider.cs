/*
 * Points a module's node at a SQLite file. The connection string sets format version 3, 1024-byte
 * pages, full sync, WAL journaling and GUIDs stored as text. The database counts as existing when
 * the file is on disk.
 */
using Npgsql;
using System;
using System.IO;

namespace JALNOTIX.Core.Data
{
    public class SqliteConnectionStringProvider : IConnectionStringProvider
    {
        private string _fileName;

        public SqliteConnectionStringProvider(string fileName)
        {
            _fileName = fileName;
            // Page size can't be equal with cluster size of file system
            // https://www.sqlite.org/pragma.html#pragma_page_size
            ConnectionString = $"Data Source={_fileName};Version=3;Page Size=1024;Synchronous=FULL;Journal Mode=WAL;" +
                // https://docs.servicestack.net/ormlite/guid-overview
                $"BinaryGUID=False;";
        }

        public string ConnectionString { get; protected set; }

        public virtual bool DatabaseExists
        {
            get
            {
                // Checks only that the file exists, not whether it holds a valid database.
                return File.Exists(_fileName);
            }
        }
    }
}
