namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// What opens the exam to an employee: the catalogue, his groups or his study flows (the
    /// members the schema initializer and the exam access check name).
    /// </summary>
    public enum ExamAccessType
    {
        CatalogueAccess,
        ByGroups,
        ByStudyFlows
    }
}
