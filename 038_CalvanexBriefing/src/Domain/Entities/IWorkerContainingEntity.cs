namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Интерфейс, который обозначает хранением сущностью Рабочего
    /// </summary>
    public interface IWorkerContainingEntity
    {
        /// <summary>
        /// from employee who pass the briefing
        /// </summary>
        Worker Worker { get; set; }
    }
}
