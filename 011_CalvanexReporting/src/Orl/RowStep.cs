/*
 * Leaf step holding one template row that its parent ForeachStep renders for each item.
 */
namespace Calvanex.Reporting.Orl
{
	internal class RowStep : StepBase
	{
		public RowStep(OrlRow row, ForeachStep parent)
			: base(parent)
		{
			Row = row;
		}

		public OrlRow Row { get; private set; }
	}
}
