using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Mono.Data.Sqlite;
using NHibernate.Driver;
using NHibernate.Engine;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class DefaultDriver : ReflectionBasedDriver
    {
        private static FieldInfo _versionField;

        static DefaultDriver()
        {
            // Looked up once per process by reflection; if the loaded SqliteConnection has no such
            // field this stays null, and HandleStateChange throws when it tries to set it.
            _versionField = typeof (SqliteConnection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public DefaultDriver() : base
            ("Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756",
                "Mono.Data.Sqlite.SqliteConnection",
                "Mono.Data.Sqlite.SqliteCommand")
        {
        }

        public override string NamedPrefix
        {
            get { return "@"; }
        }

        public override bool SupportsMultipleOpenReaders
        {
            // A connection may have only one open data reader at a time.
            get { return false; }
        }

        public override bool SupportsMultipleQueries
        {
            // Several statements may be sent in one command.
            get { return true; }
        }

        public override bool UseNamedPrefixInParameter
        {
            get { return true; }
        }

        public override bool UseNamedPrefixInSql
        {
            get { return true; }
        }

        public override IDbConnection CreateConnection()
        {
            var result = (SqliteConnection) base.CreateConnection();
            result.StateChange += HandleStateChange;
            return result;
        }

        private void HandleStateChange(object sender, StateChangeEventArgs e)
        {
            // Only transitions out of a not-open state go further; a change such as Open to Closed
            // returns here.
            if (e.OriginalState != ConnectionState.Broken 
                && e.OriginalState != ConnectionState.Closed  
                && e.OriginalState != ConnectionState.Connecting)
            {
                return;
            }

            if (e.CurrentState != ConnectionState.Open)
            {
                return;
            }

            var connection = (DbConnection) sender;
            _versionField.SetValue(connection, 1);
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA foreign_keys = on;";
                command.ExecuteNonQuery();
            }
            _versionField.SetValue(connection, 0);
        }

        public override IResultSetsCommand GetResultSetsCommand(ISessionImplementor session)
        {
            return new BasicResultSetsCommand(session);
        }
    }
}
