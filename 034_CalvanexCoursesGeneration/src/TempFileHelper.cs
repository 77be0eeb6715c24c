/*
 * Builds a unique path in the system temp folder from a new GUID and an extension, ".tmp" by
 * default, without creating the file.
 */
using System;
using System.IO;


namespace Calvanex.Courses.Generation
{
	public static class TempFileHelper
	{
		public static string GetTempFileName()
		{
			return GetTempFileName(".tmp");
		}

		public static string GetTempFileName(string ext)
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ext);
		}
	}
}
