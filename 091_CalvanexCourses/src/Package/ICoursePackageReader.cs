/*
 * Reads a course package file one partition at a time.
 */
using System;

namespace Calvanex.Courses.Package {
	public interface ICoursePackageReader : IDisposable {
		PackageDirectory OpenPartition(PackagePartitionType partitionType);
		
		string FileName {
			get;
		}
	}
}
