/*
 * Assigns group profiles from raw strings or from a byte package, and reads assignment data from
 * one QR-code string.
 */
using System;

namespace Calvanex.Domain.LearningCenter
{
    public interface IRawProfileAssigner
    {
        Services.EmployeesSaveResult Assign(int groupId, params String[] rawAssignProfiles4Employees);
        Services.EmployeesSaveResult Assign(int groupId, Byte[] package);
        AssignProfiles4EmployeeData GetDataByQRcode(String rawAssignProfiles4Employee);
    }
}
