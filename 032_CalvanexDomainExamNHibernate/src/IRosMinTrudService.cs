/*
 * Builds an occupational safety and health package from package params, an exam-attempt filter and
 * a protocol number, either through Make or through Push. It can also open a produced file by
 * name, and Pull returns a Guid for a company and protocol number.
 */
using System;
using System.IO;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IRosMinTrudService
    {
        OccupationalSafetyAndHealthPackageMakeResult Make(OccupationalSafetyAndHealthPackageParams @params, ExamAttemptSchemaRepositoryParams filter, string protocolNumber);

        Stream OpenSourcesStream(string filename);

        OccupationalSafetyAndHealthPackageMakeResult Push(OccupationalSafetyAndHealthPackageParams @params, ExamAttemptSchemaRepositoryParams filter,
            string protocolNumber);

        Guid Pull(int companyId, string protocolNumber);
    }
}
