namespace Calvanex.Courses {
	public enum CourseSource {
		Commercial,
		CreatedByUser,
		GeneratedByUser,
		GeneratedFromNormatives
	}
}
