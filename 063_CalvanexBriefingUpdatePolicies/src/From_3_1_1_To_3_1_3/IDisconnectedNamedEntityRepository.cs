using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.UpdatePolicies.From_3_1_1_To_3_1_3
{
    /// <summary>
    /// The DisconnectedNamedEntityRepository interface: names read and written back.
    /// </summary>
    internal interface IDisconnectedNamedEntityRepository
        : IReadOnlyDisconnectedEntityRepository<NamedEntity>,
          IDisconnectedEntityRepositoryWithUpdate<NamedEntity>
    {
    }
}
