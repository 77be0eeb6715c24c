using System;

namespace Calvanex.ReportGenerator.ViewModels
{
    /// <summary>
    /// A report's form: the Guid of the report whose model the generator renders and posts.
    /// </summary>
    public class ReportGeneratorViewModel
    {
        public Guid Guid { get; set; }
    }
}
