using System.Diagnostics;
using Xunit;

namespace Tools.Tests;

/// <summary>
/// 082_SQLiteToPostgre: dumps each SQLite table with the sqlite3 client and loads it into PostgreSQL with psql.
/// PostgreSQL: CALVANEX_TEST_PG (default postgresql://postgres:postgres@127.0.0.1:5555/Calvanex).
/// </summary>
public class SQLiteToPostgreTests
{
    private static readonly string PgUrl =
        Environment.GetEnvironmentVariable("CALVANEX_TEST_PG") ?? "postgresql://postgres:postgres@127.0.0.1:5555/Calvanex";

    private static string Cli(string exe, params string[] args)
    {
        var psi = new ProcessStartInfo(exe) { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var a in args) psi.ArgumentList.Add(a);
        using var p = Process.Start(psi)!;
        var output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        Assert.True(p.ExitCode == 0, output);
        return output.Trim();
    }

    private static string Psql(string sql) => Cli("psql", PgUrl, "-qtAX", "-c", sql);

    private static (string Dir, string Db, string Schema) Prepare(string sqliteSql, string pgSql)
    {
        var dir = ToolRunner.TempDir();
        var db = Path.Combine(dir, "Calvanex.db2");
        Cli("sqlite3", db, sqliteSql);
        var schema = "t082_" + Guid.NewGuid().ToString("N")[..8];
        Psql($"DROP SCHEMA IF EXISTS {schema} CASCADE; CREATE SCHEMA {schema}; SET search_path TO {schema}; {pgSql}");
        return (dir, db, schema);
    }

    private static (int, string) Migrate(string db, string schema, string pgUrl = null) => ToolRunner.Run("SQLiteToPostgre",
        "--sqlite3exec", "/usr/bin/sqlite3", "--calvanexDb", db, "--psqlexec", "/usr/bin/psql",
        "--pgconnstr", pgUrl ?? PgUrl, "--pgschema", schema);

    [Fact]
    public void CopiesEveryTableIntoTheSchemaAndStripsTheMappedPrefixes()
    {
        var (dir, db, schema) = Prepare(
            "CREATE TABLE Employees(Id INTEGER PRIMARY KEY, Name TEXT, Age INT);" +
            "INSERT INTO Employees VALUES (1,'Ann',30),(2,'Bob, Jr.',NULL);" +
            "CREATE TABLE Calvanex_Core__Calvanex_Configuration_Setting(Id INTEGER PRIMARY KEY, Key TEXT, Value TEXT);" +
            "INSERT INTO Calvanex_Core__Calvanex_Configuration_Setting VALUES (7,'port','9001');",
            "CREATE TABLE employees(id serial PRIMARY KEY, name text, age int);" +
            "CREATE TABLE setting(id serial PRIMARY KEY, key text, value text);" +
            "INSERT INTO setting(key, value) VALUES ('old', 'row');");

        var (code, output) = Migrate(db, schema);

        Assert.True(code == 0, output);
        Assert.Equal("1|Ann|30\n2|Bob, Jr.|", Psql($"SELECT id, name, age FROM {schema}.employees ORDER BY id"));
        Assert.Equal("7|port|9001", Psql($"SELECT id, key, value FROM {schema}.setting"));
        // The id sequence follows the copied ids.
        Assert.Equal("8", Psql($"SELECT nextval('{schema}.setting_id_seq')"));
        // The dump folder beside the SQLite file is removed afterwards.
        Assert.Equal(new[] { db }, Directory.GetFileSystemEntries(dir));
    }

    [Fact]
    public void CopiesCachedImagesBlobsAsHex()
    {
        var (_, db, schema) = Prepare(
            "CREATE TABLE CachedImages(Id INTEGER PRIMARY KEY, Data BLOB);" +
            "INSERT INTO CachedImages VALUES (3, X'00FF10');",
            "CREATE TABLE cachedimages(id serial PRIMARY KEY, data bytea);");

        var (code, output) = Migrate(db, schema);

        Assert.True(code == 0, output);
        Assert.Equal("3|00ff10", Psql($"SELECT id, encode(data, 'hex') FROM {schema}.cachedimages"));
    }

    [Fact]
    public void AFlagWithoutItsValueFailsWithMinusOne()
    {
        var (code, _) = ToolRunner.Run("SQLiteToPostgre", "--pgschema");
        Assert.Equal(255, code);
    }

    [Fact]
    public void CopiesCachedImagesRowsWithoutABlob()
    {
        var (_, db, schema) = Prepare(
            "CREATE TABLE CachedImages(Id INTEGER PRIMARY KEY, Data BLOB);" +
            "INSERT INTO CachedImages VALUES (3, X'00FF10'), (4, NULL);",
            "CREATE TABLE cachedimages(id serial PRIMARY KEY, data bytea);");

        var (code, output) = Migrate(db, schema);

        Assert.True(code == 0, output);
        Assert.Equal("3|00ff10\n4|", Psql($"SELECT id, encode(data, 'hex') FROM {schema}.cachedimages ORDER BY id"));
    }

    [Fact]
    public void AFailedPsqlRunFailsWithMinusOne()
    {
        var (_, db, schema) = Prepare("CREATE TABLE Employees(Id INTEGER PRIMARY KEY, Name TEXT);", "CREATE TABLE employees(id serial PRIMARY KEY, name text);");

        var (code, _) = Migrate(db, schema, "postgresql://postgres:postgres@127.0.0.1:1/Calvanex");

        Assert.Equal(255, code);
    }
}
