/*
 * Declares how an attempt is finalized by id. It is generic over Attempt subtypes, so the result
 * carries the caller's attempt type, and all parameters after the id are optional.
 */
using System;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.Attempts
{
    public interface IAttemptFinalizer<TEntity> where TEntity : Attempt
    {
        AttemptFinalizationResult<TEntity> FinalizeAttempt(Guid attemptId, DateTime? finishTime = null, bool isTimerFinish = false, string ipAdddress = "");
    }
}
