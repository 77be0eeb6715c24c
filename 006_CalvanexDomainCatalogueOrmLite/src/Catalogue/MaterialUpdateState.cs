using Calvanex.Domain.Catalogue.OrmLite.Schema;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// One material that FormUpdateCoursesData/FormUpdateTrainingData collected for a later
    /// UpdateCourses/UpdateTrainings: its row, whether it is new or replaces a version, and its file.
    /// </summary>
    public class MaterialUpdateState
    {
        public Material material { get; set; }

        public MaterialUpdateType materialUpdateType { get; set; }

        public string filePath { get; set; }
    }
}
