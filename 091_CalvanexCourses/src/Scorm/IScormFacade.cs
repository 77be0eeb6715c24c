/*
 * An opened SCORM package that sends its files over HTTP, with one method that sends only when
 * modified.
 */
using System;
using System.Web;

namespace Calvanex.Courses.Scorm {
	public interface IScormFacade : IDisposable {
		DateTime LastModified { get; }

		void TransmitFile(HttpContext context, string path);
		bool TransmitFileIfModified(HttpContext context, string path);
	}
}
