namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// A row of the study flow report (the "StudyFlowResults" of its template), as the time sheet
    /// repository reads it. Its columns are named only by the report's template and repository,
    /// neither of which is in the checkout.
    /// </summary>
    public class TimeSheetForReport
    {
    }
}
