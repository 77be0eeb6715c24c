using Calvanex.Package.Implementation;

namespace Calvanex.Exam.Domain.Implementations;

/// <summary>
/// The distribution info of this installation, read from the edi file the settings name.
/// </summary>
public class DistributionInfoProvider : DefaultDistributionInfoProvider
{
    public DistributionInfoProvider(ICalvanexEdiPathProvider calvanexEdiPathProvider)
        : base(calvanexEdiPathProvider.Get())
    {
    }
}
