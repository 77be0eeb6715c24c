/*
 * Moves within an attempt's tasks, either to the next unanswered task by attempt id or to one task
 * by its integer id.
 */
using System;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.Attempts
{
    public interface IAttemptTasksNavigator
    {
        TaskNavigationResult NavigateToNextNotAnswered(Guid attemptId);

        TaskNavigationResult NavigateTo(int attemptTaskId);
    }
}
