/*
 * Describes one node: its id, name, a distribution label, ports and access flags, none of which
 * change after construction. Static helpers test for the default node and map between node names
 * and database schema names, with the name-to-schema direction delegated to PostgreSqlService.
 */
using JALNOTIX.Core.Data;
using System;

namespace JALNOTIX.Core
{
    public class NodeData
    {
        /// <summary>
        /// A node counts as default only when both its name (ignoring case) and its id match
        /// Platform.DefaultNode.
        /// </summary>
        public static bool IsDefaultNode(NodeData nodeData)
        {
            if (nodeData == null)
            {
                throw new ArgumentNullException(nameof(nodeData));
            }

            return Platform.IsDefaultNodeName(nodeData.Name) && Platform.IsDefaultNodeId(nodeData.Id);
        }

        public static string GetSchemaNameBy(NodeData nodeData, string moduleName)
        {
            // A null node passes a null name on, so the string overload throws
            // ArgumentNullException.
            return GetSchemaNameBy(nodeData?.Name, moduleName);
        }

        /// <summary>
        /// A schema name equal to the module name belongs to the default node. Any other schema
        /// name must be the module name, a dot and the node name. Example: module m with schema
        /// m.node1 gives node1, while schema x.node1 throws ArgumentException.
        /// </summary>
        public static string GetNodeNameBy(string schemaName, string moduleName)
        {
            if (schemaName == moduleName)
            {
                return Platform.DefaultNode.Name;
            }

            if (!schemaName.StartsWith(moduleName + "."))
            {
                throw new ArgumentException(nameof(schemaName));
            }

            return schemaName.Substring(moduleName.Length + 1);
        }

        public static string GetSchemaNameBy(string nodeName, string moduleName)
        {
            if (string.IsNullOrWhiteSpace(nodeName))
            {
                throw new ArgumentNullException(nameof(nodeName));
            }

            if (string.IsNullOrWhiteSpace(moduleName))
            {
                throw new ArgumentNullException(nameof(moduleName));
            }

            return PostgreSqlService.GetSchemaNameBy(moduleName, nodeName);
        }

        /// <summary>
        /// Platform.DefaultNode is built with this constructor, so IsDefaultNode compares against
        /// the name and id set here; NginxPort is 0.
        /// </summary>
        public NodeData() : this(new Guid(), "(default)", "Главный узел", false, Platform.DefaultPort, 0, Platform.DefaultDenyAccessApi, Platform.DefaultLimitingAuthenticationAttempts)
        {
        }

        public NodeData(bool isUseProxy, int calvanexPort, int nginxPort, bool isDenyAccessApi, bool isLimitingAuthenticationAttempts)
            : this(new Guid(), "(default)", "Главный узел", isUseProxy, calvanexPort, nginxPort, isDenyAccessApi, isLimitingAuthenticationAttempts)
        { }

        /// <summary>
        /// Leaves NginxPort at 0 and takes the platform defaults for proxy use, port and access
        /// flags; a blank name throws.
        /// </summary>
        public NodeData(Guid id, string name, string localNodeDistributionLabel)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("'name' is null or empty string");
            }

            Id = id;
            Name = name;
            LocalNodeDistributionLabel = localNodeDistributionLabel;
            IsUseProxy = false;
            CalvanexPort = Platform.DefaultPort;
            IsDenyAccessApi = Platform.DefaultDenyAccessApi;
            IsLimitingAuthenticationAttempts = Platform.DefaultLimitingAuthenticationAttempts;
        }

        public NodeData(Guid id, string name, string localNodeDistributionLabel, bool isUseProxy, int calvanexPort, int nginxPort, bool isDenyAccessApi, bool isLimitingAuthenticationAttempts)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("'name' is null or empty string");
            }

            Id = id;
            Name = name;
            LocalNodeDistributionLabel = localNodeDistributionLabel;
            IsUseProxy = isUseProxy;
            CalvanexPort = calvanexPort;
            NginxPort = nginxPort;
            IsDenyAccessApi = isDenyAccessApi;
            IsLimitingAuthenticationAttempts = isLimitingAuthenticationAttempts;
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public string LocalNodeDistributionLabel { get; private set; }

        public int CalvanexPort { get; private set; }

        public int NginxPort { get; private set;}

        public bool IsUseProxy { get; private set; }

        public bool IsDenyAccessApi { get; private set; }

        public bool IsLimitingAuthenticationAttempts { get; private set; }
    }
}
