/*
 * Takes an OrlModel and returns an OrlModel as the transformation result.
 */
using Calvanex.Reporting.Orl;

namespace Calvanex.Reporting
{
    public interface IModelTransformer
    {
        OrlModel Transform(OrlModel orlModel);
    }
}
