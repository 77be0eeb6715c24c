/*
 * Stores configuration objects as JSON in the global storage table, one entry per configuration
 * type and node. The key joins the type's assembly display name, which includes version and
 * culture, to its full type name, so a change in assembly version gives a different key. Get
 * returns a new default instance when nothing usable is stored. Set replaces the entry by deleting
 * and then inserting within one transaction. Overloads without a node use the platform default
 * node.
 */
using System;
using System.Data;
using System.Linq;
using log4net;
using log4net.Config;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Common;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using ServiceStack.Text;

namespace Calvanex.Domain.Catalogue.OrmLite.GlobalStorage
{
    public class OrmLiteJsonStorage : IGlobalConfigurationStorage
    {
        readonly IDbConnectionFactory _connFactory;

        public OrmLiteJsonStorage(IDbConnectionFactory connFactory)
        {
            if (connFactory == null) throw new ArgumentNullException("connFactory");
            _connFactory = connFactory;
        }

        static string GetKey<T>()
        {
            var type = typeof(T);
            // Joined with "::", e.g. the assembly display name, then "::", then the
            // namespace-qualified type name.
            return string.Join("::", type.Assembly.GetName().FullName, type.FullName);
        }

        public T Get<T>() where T : class, new()
        {
            return Get<T>(Platform.DefaultNode.Id);
        }

        public T Get<T>(Guid nodeId) where T : class, new()
        {
            var key = GetKey<T>();
            
            using (var conn = _connFactory.OpenDbConnection())
            {
                // If several rows match, only the first one returned is used.
                var entry = conn.Select<GlobalStorageEntry>(e => e.Key == key && e.NodeId == nodeId).FirstOrDefault();
                // A missing row or a blank value yields new T() instead of null.
                if (entry == null || string.IsNullOrWhiteSpace(entry.Value))
                {
                    return new T();
                }

                return JsonSerializer.DeserializeFromString<T>(entry.Value);
            }
        }

        public void Set<T>(T config) where T : class, new()
        {
            Set<T>(config, Platform.DefaultNode.Id);
        }

        public void Set<T>(T config, Guid nodeId) where T : class, new()
        {
            var key = GetKey<T>();
            
            using (var conn = _connFactory.OpenDbConnection())
            using (var tran = conn.OpenTransaction())
            {
                // Deleting first removes any earlier rows for this key and node so the insert
                // replaces them, and both steps commit together.
                conn.Delete<GlobalStorageEntry>(e => e.Key == key && e.NodeId == nodeId);
                conn.Insert(new GlobalStorageEntry
                {
                    Key = key,
                    Value = JsonSerializer.SerializeToString(config),
                    NodeId = nodeId
                });
                
                tran.Commit();
            }
        }
    }
}
