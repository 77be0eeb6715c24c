/*
 * Builds a PostgreSQL bytea parameter sized to the array length; a null array throws when Length
 * is read.
 */
using Npgsql;
using NpgsqlTypes;
using System.Data;

namespace JALNOTIX.Core.Data
{
    public static class SqlParameterFactory
    {
        public static IDataParameter MakeBinary(string name, byte[] bytes)
        {
            var param = new NpgsqlParameter(name, NpgsqlDbType.Bytea, bytes.Length);
            param.Value = bytes;
            return param;
        }
    }
}
