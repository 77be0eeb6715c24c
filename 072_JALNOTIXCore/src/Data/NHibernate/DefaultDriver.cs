using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Mono.Data.Sqlite;
using NHibernate.Driver;
using NHibernate.Engine;

namespace JALNOTIX.Core.Data.NHibernate
{
    /// <summary>
    /// 
    /// The latest implementation in FluentNH library was updated using borland sqlite which throw exception when column doesn't exist (not as mono implementation do)
    /// So, the FluentNH assembly was replaced with original compiled with mono implementation.
    /// Be careful with update.  
    /// And see https://github.com/FluentNHibernate/fluent-nhibernate/issues/229
    /// 
    /// It allows to use this driver with Mono.Data.Sqlite
    /// </summary>
    public class DefaultDriver : ReflectionBasedDriver
    {

        /// <summary>
        /// This private field must exist on the loaded SqliteConnection. If it does not, GetField
        /// returns null and every connection open fails in the state handler.
        /// </summary>
        private static FieldInfo _versionField;
        
        static DefaultDriver()
        {
            _versionField = typeof(SqliteConnection)
                .GetField("_version", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// The driver types are loaded by name from exactly this assembly identity. A
        /// Mono.Data.Sqlite with another version or key will not match.
        /// </summary>
        public DefaultDriver()
            : base(
                "Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756",
                "Mono.Data.Sqlite.SqliteConnection",
                "Mono.Data.Sqlite.SqliteCommand")
        {
        }

        public override DbConnection CreateConnection()
        {
            var cn = (SqliteConnection) base.CreateConnection();
            cn.StateChange += HandleStateChange;
            return cn;
        }

        /// <summary>
        /// Acts only on a transition into Open from Connecting, Broken or Closed, so every newly
        /// opened or reopened connection is configured once.
        /// </summary>
        private void HandleStateChange(
            object sender, StateChangeEventArgs e)
        {
            if (e.OriginalState != ConnectionState.Connecting &&
                e.OriginalState != ConnectionState.Broken &&
                e.OriginalState != ConnectionState.Closed)
                return;

            if (e.CurrentState != ConnectionState.Open)
                return;

            var cn = (DbConnection) sender;
            _versionField.SetValue(cn, 1); // force PRAGMAs to be re-parsed

            // make sure PRAGMAs are enabled
            using (var cmd = cn.CreateCommand())
            {
                // SQLite keeps foreign key enforcement off per connection by default. It must be
                // switched on at every open, or constraints and database-side cascades are
                // ignored.
                cmd.CommandText = "PRAGMA foreign_keys = on;";
                cmd.ExecuteNonQuery();
            }
            
            _versionField.SetValue(cn, 0); // force a re-parse next time
        }

        public override IResultSetsCommand GetResultSetsCommand(
            ISessionImplementor session)
        {
            return new BasicResultSetsCommand(session);

        }

        /// <summary>
        /// Parameters carry the "@" prefix both in the SQL text and in the parameter names, per the
        /// two flags below.
        /// </summary>
        public override string NamedPrefix
        {
            get { return "@"; }
        }

        /// <summary>
        /// NHibernate must not keep two data readers open at once on one connection with this
        /// driver.
        /// </summary>
        public override bool SupportsMultipleOpenReaders
        {
            get { return false; }
        }

        public override bool SupportsMultipleQueries
        {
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
    }
}
