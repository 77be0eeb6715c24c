/*
 * Builds the link to the current node for a given host name, reloading the node from the
 * repository on each call.
 */
using System;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;

namespace Calvanex.Web.Controllers.Nodes
{
  public class DefaultCalvanexLinkProvider : ICalvanexLinkProvider
  {
    private readonly INodesRepository _nodesRepository;
    private readonly NodeData _currentNode;

    public DefaultCalvanexLinkProvider(NodeData currentNode, INodesRepository nodesRepository)
    {
      if (currentNode == null) throw new ArgumentNullException("currentNode");
      if (nodesRepository == null) throw new ArgumentNullException("nodesRepository");

      _currentNode = currentNode;
      _nodesRepository = nodesRepository;
    }

    public string Get(string hostName)
    {
      // A blank host name is rejected before any repository lookup.
      if (string.IsNullOrWhiteSpace(hostName))
      {
        throw new ArgumentException("'hostName' is null or empty string");
      }

      var node = _nodesRepository.GetById(_currentNode.Id);
      // When the node is no longer found, the host name is returned unchanged rather than failing.
      if (node == null)
      {
        return hostName;
      }

      return node.GetUrl(hostName, false);
    }
  }
}
