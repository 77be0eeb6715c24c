namespace Calvanex.Subdivisions.ViewModels
{
    /// <summary>
    /// The work shift that WorkShift/Edit shows and posts.
    /// </summary>
    public class WorkShiftEditViewModel
    {
        public int? Id { get; set; }

        public string Name { get; set; }
    }
}
