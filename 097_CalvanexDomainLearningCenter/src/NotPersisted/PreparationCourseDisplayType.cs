namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// How the preparation home page lists the learner's courses: as a list, a tree, a table or a
    /// tree beside a table, all of them, or only the appointed ones (with or without the others
    /// available to him) (the members the preparation views name).
    /// </summary>
    public enum PreparationCourseDisplayType
    {
        List,
        Tree,
        Table,
        TreeAndTable,
        ShowAll,
        Appointed,
        AppointedAndAvailable
    }
}
