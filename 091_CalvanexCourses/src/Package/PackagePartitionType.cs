namespace Calvanex.Courses.Package {
	public enum PackagePartitionType {
		Course,
		Tickets,
		Main,
		PrimaryPartition,
		RESTRICTED,
		SecondaryPartition
	}
}
