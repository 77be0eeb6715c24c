using Calvanex.Domain.Catalogue.OrmLite.Schema;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// One material found by FormUpdateCoursesData / FormUpdateTrainingData: its catalogue row, whether
    /// it is inserted or updated (fixed when it is collected) and the package file it came from;
    /// UpdateCourses / UpdateTrainings apply it.
    /// </summary>
    public class MaterialUpdateState
    {
        public Material material;

        public MaterialUpdateType materialUpdateType;

        public string filePath;
    }
}
