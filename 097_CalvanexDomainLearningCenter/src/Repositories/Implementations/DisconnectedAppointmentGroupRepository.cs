using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The appointments of the filter with the path of their group in the node's group tree (the
    /// "grouptree" view the schema initializer makes: names joined by a backslash). An appointment
    /// without a group, or in an inactive branch, has a null path.
    /// </summary>
    public class DisconnectedAppointmentGroupRepository : BaseDisconnectedEntityRepository<AppoinmentGroup>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter>
    {
        public DisconnectedAppointmentGroupRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "appointment")
        {
        }

        public ICollection<AppoinmentGroup> GetAll(AppoinmentGroupFilter parameter)
        {
            var ids = parameter?.AppointmentIds;
            if (ids != null && ids.Count == 0)
                return new List<AppoinmentGroup>();

            var parameters = new Dictionary<string, object>();
            var where = ids == null ? string.Empty : $" WHERE a.Id IN ({MakeWhereIN(ids.Distinct(), "@id", parameters)})";

            return _nativeDbConnection.GetList($@"SELECT a.Id, a.Name, gt.path
  FROM {_table} a
  LEFT JOIN grouptree gt ON gt.id = a.GroupId{where}
 ORDER BY a.Id", parameters, r => new AppoinmentGroup
                {
                    AppointmentId = r.GetInt32(0),
                    AppointmentName = r.IsDBNull(1) ? null : r.GetString(1),
                    GroupPath = r.IsDBNull(2) ? null : r.GetString(2)
                })
                .ToList();
        }
    }
}
