/*
 * A concrete container branch whose parent is set once at construction; the parameterless form
 * makes a root with a null parent.
 */
namespace Calvanex.Domain.Catalogue.Entities.Simple
{
    public class SimpleContainerBranch : ContainerBranch
    {
        public SimpleContainerBranch() : this(null)
        {
        }

        public SimpleContainerBranch(BranchBase parent)
        {
            Parent = parent;
        }

        public override BranchBase Parent { get; protected set; }
    }
}
