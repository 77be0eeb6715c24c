using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.Domain.Entities
{
    public interface IMaterialResult : IResult, IWorkerContainingEntity
    {
        /// <summary>
        /// Данные статистики об авторизации работника
        /// </summary>
        LoginResult Login { get; set; }
    }
}
