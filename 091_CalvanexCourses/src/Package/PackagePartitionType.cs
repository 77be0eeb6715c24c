namespace Calvanex.Courses.Package {
	public enum PackagePartitionType {
		Course,
		Tickets,
		// Other names of the two partitions, as the course generator's writers name them.
		Main = Course,
		PrimaryPartition = Course,
		RESTRICTED = Course,
		SecondaryPartition = Tickets
	}
}
