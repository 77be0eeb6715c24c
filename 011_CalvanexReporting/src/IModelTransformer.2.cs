/*
 * Declares a contract for turning one ORL model into another.
 */
#region Usings

using Calvanex.Reporting.Orl;

#endregion

namespace Calvanex.Reporting
{
    public interface IModelTransformer
    {
        OrlModel Transform(OrlModel orlModel);
    }
}
