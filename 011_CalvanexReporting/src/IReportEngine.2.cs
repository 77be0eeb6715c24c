using System;

namespace Calvanex.Reporting
{
    public interface IReportEngine
    {
        IReportProvider GetReportProvider(Guid guid);
    }
}
