/*
 * Serves files from one course package partition over HTTP, with conditional-GET support. The
 * constructor opens the package's Course partition and records the package file's write time as
 * LastModified. TransmitFileIfModified compares that time with If-Modified-Since and either
 * answers 304 or calls TransmitFile, which streams the file with public caching headers. The
 * reader stays open until Dispose.
 */
using System;
using System.IO;
using System.Web;
using JALNOTIX.Core;
using JALNOTIX.Core.Web;
using Calvanex.Courses.Package;

namespace Calvanex.Courses.Scorm {

	public class EScormFacade: IScormFacade {

		ICoursePackageReader _reader;
		PackageDirectory _root;

		public EScormFacade(ICoursePackageReader reader) {
			_reader = reader;
			_root = _reader.OpenPartition(PackagePartitionType.Course);
			DateTime time = File.GetLastWriteTime(reader.FileName);
			// Milliseconds are dropped because HTTP dates carry whole seconds. For example,
			// 10:15:30.750 becomes 10:15:30, so a client that echoes the sent date compares equal
			// and gets 304.
			LastModified = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, 0);
		}

		public void TransmitFile(HttpContext context, string path) {
			if (path == null) throw new ArgumentNullException("path");
			PackageFile file = _root.GetFile(path);
			if (file == null)
				throw new HttpException(404, "Path '" + path + "' was not found.");
			var response = context.Response;
			try {
				response.ContentType = MIME.ByPath(path);
				response.Cache.SetLastModified(LastModified);
				response.Cache.SetCacheability(HttpCacheability.Public);
				response.Cache.SetExpires(DateTime.Today.AddDays(1));

				var buffer = new byte[65535];
				using (Stream stream = file.Open()) {
					int read;
					while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
						response.OutputStream.Write(buffer, 0, read);
					response.OutputStream.Flush();
				}
			} catch (Exception ex) {
				// Any failure while setting headers or streaming, including one from file.Open, is
				// reported as 403 with the original exception as inner exception.
				throw new HttpException(403, "Forbidden.", ex);
			}
		}

		public bool TransmitFileIfModified(HttpContext context, string path) {
			var response = context.Response;
			var last = context.Request.Headers["If-Modified-Since"];
			if (last != null) {
				try {
					last = JALNOTIX.Core.Web.Hosting.StaticFileHandler.FixRFC1123DateTimeString(last);
					var modifiedSince = DateTime.ParseExact(last, "r", null);
					// LastModified is local time, so it is converted to UTC before comparing with
					// the header's GMT time. A malformed header is swallowed below and the file is
					// sent in full.
					if (LastModified.ToUniversalTime() <= modifiedSince) {
						response.ContentType = MIME.ByPath(path);
						response.StatusCode = 304;
						return false;
					}
				} catch { }
			}
			TransmitFile(context, path);
			return true;
		}

		public DateTime LastModified { get; private set; }

		public void Dispose() {
			if (_reader != null) _reader.Dispose();
		}
	}
}
