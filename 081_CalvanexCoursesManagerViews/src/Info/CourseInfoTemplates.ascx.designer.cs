namespace Calvanex.CoursesManager.Views.Info {
    
    
    public partial class CourseInfoTemplatesUserControl {
    }
}
