/*
 * Looks up the exam materials a given employee has passed, by employee Guid.
 */
using System;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.Attempts
{
    public interface IPassedMaterialsProvider
    {
        ExamPassedMaterials GetPassedMaterials(Guid concreteEmployeeId);
    }
}
