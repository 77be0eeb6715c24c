using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The links of the profiles with their additional events (the AdditionalEvent___Profile
    /// table), read natively: the profile and event ids of each link.
    /// </summary>
    public class DisconnectedAdditionalEventProfileRepository : BaseDisconnectedEntityRepository<ProfileAdditionalEvent>,
        IReadOnlyDisconnectedEntityRepository<ProfileAdditionalEvent>
    {
        public DisconnectedAdditionalEventProfileRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "additionalevent___profile")
        {
        }

        public ICollection<ProfileAdditionalEvent> GetAll(params object[] @params)
        {
            return _nativeDbConnection.GetList(
                    $"SELECT profileid, additionaleventid FROM {_table} WHERE profileid IS NOT NULL AND additionaleventid IS NOT NULL",
                    new Dictionary<string, object>(),
                    reader => new ProfileAdditionalEvent
                    {
                        ProfileId = reader.GetInt32(0),
                        AdditionalEventId = reader.GetInt32(1)
                    })
                .ToList();
        }
    }
}
