namespace Calvanex.Domain.Common.Services.Monitoring
{
    /// <summary>
    /// Обеспечивает работу по сбору статистики за все время и обновление состояния архива
    ///  результатов тестирования для удаления микросбоев в работе Монитора
    /// </summary>
    public interface IMonitoringExamResultsArchiveUpdater
    {
        /// <summary>
        /// Вызывает процедуру пересчета данных для архива результатов тестирования
        /// </summary>
        void Update();
    }
}
