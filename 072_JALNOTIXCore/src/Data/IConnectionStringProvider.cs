/*
 * Supplies a connection string and reports whether its database exists.
 */
namespace JALNOTIX.Core.Data
{
    public interface IConnectionStringProvider
    {
        string ConnectionString { get; }
        bool DatabaseExists { get; }
    }
}
