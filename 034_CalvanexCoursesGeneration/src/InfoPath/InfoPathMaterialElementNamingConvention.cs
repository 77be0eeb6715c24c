/*
 * Supplies the element names used for course entries: an abstract set of names and two internal
 * implementations, one for course-level fields and one for Sub-prefixed fields. These match the
 * name pairs that CatalogueValueReader's Chain methods try in order.
 */
namespace Calvanex.Courses.Generation.InfoPath
{
    public abstract class InfoPathMaterialElementNamingConvention
    {
        public abstract string Number { get; }
        
        public abstract string Area { get; }
        
        public abstract string Name { get; }
        
        public abstract string Selected { get; }
        
        public abstract string NumberField { get; }
        
        public abstract string Element { get; }
        
        public abstract string Container { get; }
    }

    /// <summary>
    /// Course-level names; "CurseArea" is spelled exactly as AreaCode reads it.
    /// </summary>
    internal class InfoPathObjectCoursesNamingConvention : InfoPathMaterialElementNamingConvention
    {
        public override string Number => "CourseNumber";
        
        public override string Area => "CurseArea";
        
        public override string Name => "CourseName";
        
        public override string Selected => "isSelect";
        
        public override string NumberField => "NumberField";
        
        public override string Element => "Courses";
        
        public override string Container => "ObjectCourses";
    }

    /// <summary>
    /// Each name here is the course-level name with a "Sub" prefix, except Element and Container,
    /// which add "Sub" to "Courses" and "ObjectCourses".
    /// </summary>
    internal class InfoPathSubObjectCoursesNamingConvention : InfoPathMaterialElementNamingConvention
    {
        public override string Number => "SubCourseNumber";
        
        public override string Area => "SubCurseArea";
        
        public override string Name => "SubCourseName";
        
        public override string Selected => "SubisSelect";
        
        public override string NumberField => "SubNumberField";
        
        public override string Element => "SubCourses";
        
        public override string Container => "SubObjectCourses";
    }
}
