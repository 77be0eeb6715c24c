namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Catalogue types of branches. Trainings live in the course catalogue (its update replaces
    /// the commercial training branches together with the course ones), so a course catalogue
    /// takes training branches too.
    /// </summary>
    public static class MaterialTypeHelper
    {
        public static bool IsSameCatalogueTypes(MaterialType catalogueType, MaterialType branchType)
        {
            return catalogueType == branchType
                || catalogueType == MaterialType.Course && branchType == MaterialType.Training
                || catalogueType == MaterialType.Training && branchType == MaterialType.Course;
        }
    }
}
