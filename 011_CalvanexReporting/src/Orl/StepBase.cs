/*
 * Base for loop steps, holding the enclosing ForeachStep fixed at construction.
 */
namespace Calvanex.Reporting.Orl
{
    internal class StepBase
    {
        public ForeachStep Parent { get; private set; }

        public StepBase(ForeachStep parent)
        {
            Parent = parent;
        }
    }
}
