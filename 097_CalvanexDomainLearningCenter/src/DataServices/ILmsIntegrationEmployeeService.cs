using System;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    /// <summary>
    /// The employees that LMS integrations (SCORM players, external systems) sign in with: found
    /// by id, created at first sign-in from what the integration tells of them, and updated.
    /// </summary>
    public interface ILmsIntegrationEmployeeService
    {
        Employee FetchBy(Guid employeeId);

        Employee CreateEmployeeForLmsIntegration(LmsEmployeeInfo employeeInfo, Guid workPlaceToken, bool completeRegistration);

        Employee CreateEmployeeForLmsIntegration(LmsEmployeeInfo employeeInfo, string workPlaceToken, bool completeRegistration);

        void TryUpdateEmployee(LmsEmployeeInfo employeeInfo);
    }
}
