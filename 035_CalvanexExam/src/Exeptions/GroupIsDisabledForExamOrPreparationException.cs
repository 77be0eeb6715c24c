/*
 * Reports that a teacher has disabled a group's access, as an InvalidOperationException naming the
 * group.
 */
using System;

namespace Calvanex.Exam.Exeptions;

public class GroupIsDisabledForExamOrPreparationException : InvalidOperationException
{
    public GroupIsDisabledForExamOrPreparationException(string groupName) : base($"Доступ для группы \"{groupName}\" запрещен преподавателем")
    {
    }
}
