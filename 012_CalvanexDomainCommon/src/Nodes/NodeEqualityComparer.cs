/*
 * Stricter equality than Node.Equals: two nodes match only with the same runtime type, the same Id
 * and the same Name ignoring case, and the hash XORs those three parts with a case-insensitive
 * name hash so equal nodes hash alike.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Common.Nodes
{
	public class NodeEqualityComparer : IEqualityComparer<Node>
	{
		public bool Equals(Node x, Node y)
		{
			if (x == null && y == null) return true;

			if (x == null ^ y == null) return false;

			if (!x.GetType().Equals(y.GetType())) return false;

			return x.Id.Equals(y.Id) && string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
		}

		public int GetHashCode(Node obj)
		{
			if (obj == null) return 0;

			return obj.Id.GetHashCode() ^ StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Name) ^ obj.GetType().GetHashCode();
		}
	}
}
