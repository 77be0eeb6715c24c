using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Xunit;

namespace JALNOTIX.Core.Tests
{
    public class NodeDataTests
    {
        public NodeDataTests()
        {
            Installation.Ensure();
        }

        [Fact]
        public void NodeArgument_PicksTheDefaultNodeOrANamedOne_AndItsSchema()
        {
            Assert.Same(Platform.DefaultNode, ModuleFactory.GetNodeDataOrDefault(new Dictionary<string, string>()));
            Assert.Same(Platform.DefaultNode, ModuleFactory.GetNodeDataOrDefault(new Dictionary<string, string> { { "node", "(DEFAULT)" } }));
            var node = ModuleFactory.GetNodeDataOrDefault(new Dictionary<string, string> { { "node", "n2" } });
            Assert.Equal("n2", node.Name);
            Assert.False(NodeData.IsDefaultNode(node));

            Assert.Equal("Calvanex", NodeData.GetSchemaNameBy(Platform.DefaultNode, "Calvanex"));
            Assert.Equal("Calvanex.n2", NodeData.GetSchemaNameBy(node, "Calvanex"));
            Assert.Equal("n2", NodeData.GetNodeNameBy("Calvanex.n2", "Calvanex"));
            Assert.Equal(Platform.DefaultNode.Name, NodeData.GetNodeNameBy("Calvanex", "Calvanex"));
        }

        [Fact]
        public void SchemaOfAnotherModule_IsRejected()
        {
            Assert.Throws<System.ArgumentException>(() => NodeData.GetNodeNameBy("Other.n2", "Calvanex"));
            Assert.Throws<System.ArgumentNullException>(() => NodeData.GetSchemaNameBy((string)null, "Calvanex"));
        }

        [Fact]
        public void PathsOfOneNode_AreKeptApartPerModule()
        {
            var first = PlatformPaths.OfNode("ModuleA", "n3");
            var second = PlatformPaths.OfNode("ModuleB", "n3");
            Assert.Equal(System.IO.Path.Combine(PlatformPaths.Default.LogDirectory, "ModuleA", "n3"), first.Logs);
            Assert.Equal(System.IO.Path.Combine(PlatformPaths.Default.LogDirectory, "ModuleB", "n3"), second.Logs);
            Assert.Same(first, PlatformPaths.OfNode("ModuleA", "n3"));
        }
    }
}
