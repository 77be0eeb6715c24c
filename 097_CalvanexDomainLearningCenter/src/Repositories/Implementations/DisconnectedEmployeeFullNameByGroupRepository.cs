using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the full names and placements of a group's active employees (the name formed as the
    /// schema's partition views form it).
    /// </summary>
    public class DisconnectedEmployeeFullNameByGroupRepository
    {
        private const string Sql = DisconnectedEmployeeFullnameRepository.Select + @"
 WHERE e.groupid = @groupId AND e.isactive";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedEmployeeFullNameByGroupRepository(INativeDbConnection nativeDbConnection)
        {
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<EmployeeFullName> GetAll(int groupId)
        {
            return _nativeDbConnection.GetList(Sql, new Dictionary<string, object> { { "groupId", groupId } }, DisconnectedEmployeeFullnameRepository.Read)
                .ToList();
        }
    }
}
