namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The preparation monitoring page: the protocol's range and which of its actions it offers.
    /// </summary>
    public class PreparationMonitoringViewModel
    {
        public bool AllEntities { get; set; }

        public int RangeBegin { get; set; }

        public int RangeEnd { get; set; }

        public bool CanGenerateReport { get; set; }

        public bool CanDeleteResults { get; set; }

        public int DefaultPageSize { get; set; }
    }
}
