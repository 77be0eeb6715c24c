/*
 * One SCORM source: its code, whether it goes into the course, its files by relative path, and a
 * computed hash.
 */
using System.IO;
using System.Collections.Generic;

namespace Calvanex.Courses.Xml {
	public interface IScormEntry {
		string RelativePath {
			get;
		}

		Stream OpenStream();
	}

	public interface IScormSourcesInfo {
		bool IncludeIntoCourse {
			get;
		}

		string Code {
			get;
		}

		IEnumerable<IScormEntry> GetEntries();

		byte[] ComputeScormHash();
	}
}
