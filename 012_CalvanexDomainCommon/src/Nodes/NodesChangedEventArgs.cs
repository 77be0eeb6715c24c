/*
 * Immutable event data carrying the kind of node change and the node before and after it.
 */
using System;

namespace Calvanex.Domain.Common.Nodes
{
	public class NodesChangedEventArgs : EventArgs
	{
		public NodesChangedEventArgs(
			NodeChanges changes,
			Node oldValue,
			Node newValue)
		{
			ChangesDone = changes;
			Old = oldValue;
			New = newValue;
		}

		public NodeChanges ChangesDone { get; }

		public Node Old { get; }

		public Node New { get; }
	}
}
