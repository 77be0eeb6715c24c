/*
 * Lists the template elements a report exposes.
 */
using System.Collections.Generic;

namespace Calvanex.Reporting
{
    public interface IReportPresenter
    {
        IEnumerable<TemplateElement> GetElements();
    }
}
