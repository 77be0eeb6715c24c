using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// Gives employees that have none a login (and password) before they are saved.
    /// </summary>
    public interface ILoginGenerator
    {
        void Generate(params Employee[] employees);
    }
}
