/*
 * Builds an encrypted package for the study flow identified by a Guid.
 */
using System;

namespace Calvanex.Domain.LearningCenter
{
    public interface IStudyFlowPackageFactory
    {
        StudyFlowPackageFactoryResult MakeEncrypted(Guid studyFlowId);
    }
}
