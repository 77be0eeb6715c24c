namespace Calvanex.Integration.Data
{
    /// <summary>
    /// State of an exam link for a worker (CalvanexIntegrationService.GetWorkerExams).
    /// </summary>
    public enum CalvanexExamState
    {
        ReadyToPass,
        Passed,
        Failed,
        PassedPreparation
    }
}
