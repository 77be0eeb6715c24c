namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// How the preparation page shows an employee's courses (the members the preparation views name).
    /// </summary>
    public enum PreparationCourseDisplayType
    {
        List,
        Tree,
        Table,
        TreeAndTable,
        ShowAll
    }
}
