/*
 * Joins parameterised read access with update access for exam attempt schema rows, and adds an
 * Update taking those params and a string and returning a Guid.
 */
using System;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
	public interface IDisconnectedExamAttemptSchemaRepository : IReadOnlyDisconnectedEntityRepositoryWithParams<ExamAttemptSchema, ExamAttemptSchemaRepositoryParams>, IDisconnectedEntityRepositoryWithUpdate<ExamAttemptSchema>
	{
		Guid Update(ExamAttemptSchemaRepositoryParams filter, string param);
	}
}
