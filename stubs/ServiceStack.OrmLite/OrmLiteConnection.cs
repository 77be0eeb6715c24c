// Part of the ServiceStack.OrmLite v3 stand-in, written for this back end from its callers: the
// connection factory (one connection a call, or with AutoDisposeConnection = false one shared
// connection that Dispose leaves open, as the code's per-request factory needs), the connection
// wrapper, and the transaction that OpenTransaction opens, which later commands on the same
// connection join.
using System;
using System.Data;
using System.Runtime.CompilerServices;

namespace ServiceStack.OrmLite
{
    public interface IDbConnectionFactory
    {
        IDbConnection OpenDbConnection();
        IDbConnection CreateDbConnection();
    }

    public class OrmLiteConnectionFactory : IDbConnectionFactory
    {
        private readonly object _sync = new object();
        private OrmLiteConnection _sharedConnection;

        public OrmLiteConnectionFactory(string connectionString, IOrmLiteDialectProvider dialectProvider)
        {
            ConnectionString = connectionString;
            DialectProvider = dialectProvider;
            // Always true here, whatever the connection string; ServiceStack sets it false for the
            // ":memory:" connection string, so that an in-memory SQLite database keeps one
            // connection and outlives each Dispose.
            AutoDisposeConnection = true;
            OrmLiteConfig.DialectProvider = dialectProvider;
        }

        public string ConnectionString { get; private set; }

        public IOrmLiteDialectProvider DialectProvider { get; private set; }

        /// <summary>
        /// True (default): each CreateDbConnection makes a new connection, closed by Dispose.
        /// False: all calls share one connection, which Dispose leaves open.
        /// </summary>
        public bool AutoDisposeConnection { get; set; }

        public IDbConnection CreateDbConnection()
        {
            if (AutoDisposeConnection)
                return new OrmLiteConnection(this, DialectProvider.CreateConnection(ConnectionString));
            lock (_sync)
            {
                if (_sharedConnection == null)
                    _sharedConnection = new OrmLiteConnection(this, DialectProvider.CreateConnection(ConnectionString));
                return _sharedConnection;
            }
        }

        public IDbConnection OpenDbConnection()
        {
            IDbConnection connection = CreateDbConnection();
            connection.Open();
            return connection;
        }
    }

    public class OrmLiteConnection : IDbConnection
    {
        private readonly OrmLiteConnectionFactory _factory;

        public OrmLiteConnection(OrmLiteConnectionFactory factory, IDbConnection dbConnection)
        {
            _factory = factory;
            DbConnection = dbConnection;
        }

        public IDbConnection DbConnection { get; private set; }

        public string ConnectionString
        {
            get { return DbConnection.ConnectionString; }
            set { DbConnection.ConnectionString = value; }
        }

        public int ConnectionTimeout
        {
            get { return DbConnection.ConnectionTimeout; }
        }

        public string Database
        {
            get { return DbConnection.Database; }
        }

        public ConnectionState State
        {
            get { return DbConnection.State; }
        }

        /// <summary>Opens the connection unless it is open already.</summary>
        public void Open()
        {
            if (DbConnection.State != ConnectionState.Open)
                DbConnection.Open();
        }

        public void Close()
        {
            DbConnection.Close();
        }

        public IDbTransaction BeginTransaction()
        {
            return Transactions.Begin(this, null);
        }

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            return Transactions.Begin(this, il);
        }

        public void ChangeDatabase(string databaseName)
        {
            DbConnection.ChangeDatabase(databaseName);
        }

        public IDbCommand CreateCommand()
        {
            return Transactions.CreateCommand(this);
        }

        public void Dispose()
        {
            if (_factory == null || _factory.AutoDisposeConnection)
                DbConnection.Dispose();
        }
    }

    /// <summary>The open transaction of each connection, joined by the commands made on it.</summary>
    internal static class Transactions
    {
        private static readonly ConditionalWeakTable<IDbConnection, OrmLiteTransaction> Open = new ConditionalWeakTable<IDbConnection, OrmLiteTransaction>();

        public static IDbConnection Unwrap(IDbConnection connection)
        {
            var ormLite = connection as OrmLiteConnection;
            return ormLite != null ? ormLite.DbConnection : connection;
        }

        public static IDbTransaction Begin(IDbConnection connection, IsolationLevel? isolationLevel)
        {
            IDbConnection inner = Unwrap(connection);
            IDbTransaction transaction = isolationLevel.HasValue ? inner.BeginTransaction(isolationLevel.Value) : inner.BeginTransaction();
            var wrapper = new OrmLiteTransaction(connection, inner, transaction);
            Open.Remove(inner);
            Open.Add(inner, wrapper);
            return wrapper;
        }

        public static void End(IDbConnection inner, OrmLiteTransaction transaction)
        {
            OrmLiteTransaction current;
            if (Open.TryGetValue(inner, out current) && current == transaction)
                Open.Remove(inner);
        }

        public static IDbCommand CreateCommand(IDbConnection connection)
        {
            IDbConnection inner = Unwrap(connection);
            IDbCommand command = inner.CreateCommand();
            OrmLiteTransaction current;
            if (Open.TryGetValue(inner, out current))
                command.Transaction = current.Transaction;
            return command;
        }
    }

    internal class OrmLiteTransaction : IDbTransaction
    {
        private readonly IDbConnection _connection;
        private readonly IDbConnection _inner;

        public OrmLiteTransaction(IDbConnection connection, IDbConnection inner, IDbTransaction transaction)
        {
            _connection = connection;
            _inner = inner;
            Transaction = transaction;
        }

        public IDbTransaction Transaction { get; private set; }

        public IDbConnection Connection
        {
            get { return _connection; }
        }

        public IsolationLevel IsolationLevel
        {
            get { return Transaction.IsolationLevel; }
        }

        public void Commit()
        {
            Transaction.Commit();
            Transactions.End(_inner, this);
        }

        public void Rollback()
        {
            Transaction.Rollback();
            Transactions.End(_inner, this);
        }

        /// <summary>Rolls back unless committed.</summary>
        public void Dispose()
        {
            Transactions.End(_inner, this);
            Transaction.Dispose();
        }
    }
}
