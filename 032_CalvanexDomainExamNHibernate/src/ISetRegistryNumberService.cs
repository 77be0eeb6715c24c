/*
 * Sets registry numbers on profile attempts through the given repository. The input is read either
 * from an open stream or from an XML file path, and each call returns an UpdateResult.
 */
using System;
using System.IO;
using Calvanex.Domain.LearningCenter.Dto;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;


namespace Calvanex.Domain.Exam.NHibernate
{
    public interface ISetRegistryNumberService
    {
        UpdateResult Set(
            Stream fileStream,
            IRepository<ProfileAttemptSchema, Guid> profileAttemptRepo);

        UpdateResult SetFromXML(
            string path,
            IRepository<ProfileAttemptSchema, Guid> profileAttemptRepo);
    }
}
