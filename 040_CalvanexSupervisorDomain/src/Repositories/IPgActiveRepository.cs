using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain.Repositories
{
    /// <summary>
    /// Writes the database's current sessions to the activity log.
    /// </summary>
    public interface IPgActiveRepository
    {
        Task GetAllAsync();
    }
}
