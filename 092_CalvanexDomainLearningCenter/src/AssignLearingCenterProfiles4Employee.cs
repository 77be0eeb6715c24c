/*
 * Defines two contracts that return an EmployeesSaveResult: one assigns profile DTOs within a
 * group, and one uploads a raw byte package.
 */
namespace Calvanex.Domain.LearningCenter
{
    public interface IProfileAssigner
    {
        Services.EmployeesSaveResult Assign(int groupId, params Calvanex.Domain.LearningCenter.Dto.AssignProfiles4Employee[] assignProfiles4Employees);
    }

    public interface IStudyFlowPackageUploader
    {
        Services.EmployeesSaveResult Upload(byte[] package);
    }
}
