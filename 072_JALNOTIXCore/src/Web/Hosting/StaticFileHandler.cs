/*
 * Serves packaged static files with HTTP caching. It answers a conditional request with 304 when
 * the module's resource file has not changed since the client's copy. Otherwise it streams the
 * file from the current virtual path provider with long-lived public caching headers.
 */
using System;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace JALNOTIX.Core.Web.Hosting
{
	/// <summary>
	/// http://www.codeproject.com/KB/aspnet/DevX_Stat.aspx
	/// </summary>
	public class StaticFileHandler : IHttpHandler
	{
		private readonly static Regex _fixRFC1123DateTimeStringRegex;
		
		static StaticFileHandler()
		{
			// Matches a single-digit day right after the weekday and comma, such as the 6 in "Sun,
			// 6 Nov 1994 08:49:37 GMT".
			_fixRFC1123DateTimeStringRegex = new Regex(@"(?<=[\w\D]{3},\s)\d(?=\s)");
		}

		public static string FixRFC1123DateTimeString(string source)
		{
			// Zero-pads that day to give "Sun, 06 Nov 1994 ...", the two-digit form the "r"
			// pattern in ProcessRequest expects.
			return _fixRFC1123DateTimeStringRegex.Replace(source, m => "0" + m.ToString());
		}
		
		private static FileInfo GetFileInfo()
		{
			return new FileInfo(PContext.ExecutingModule.Resources.ResourceFileName);
		}

		protected virtual void TransmitFile(VirtualFile file, HttpResponse response)
		{
			if (file == null)
				throw new ArgumentNullException("file");

			// Copies in 65535-byte chunks and disposes the stream from Open when done.
			var buffer = new byte[65535];

			using (Stream input = file.Open())
			{
				int bytesRead;
				while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					response.OutputStream.Write(buffer, 0, bytesRead);
				}

				response.OutputStream.Flush();
			}
		}

		#region IHttpHandler Members

		public void ProcessRequest(HttpContext context)
		{
			var request = context.Request;
			var response = context.Response;

			// remove milliseconds from file time in local zone
			var lastWriteTime = GetFileInfo().LastWriteTime;
			// HTTP dates carry whole seconds, so dropping milliseconds lets an unchanged file
			// compare equal to the client's If-Modified-Since value.
			var lastModified = new DateTime(
                lastWriteTime.Year,
                lastWriteTime.Month,
                lastWriteTime.Day,
                lastWriteTime.Hour,
                lastWriteTime.Minute,
                lastWriteTime.Second,
                0
                );

			var ifModifiedSince = request.Headers["If-Modified-Since"];

			if (ifModifiedSince != null)
			{
				try
				{
				    ifModifiedSince = FixRFC1123DateTimeString(ifModifiedSince);
					// Any parse failure is swallowed by the catch below, and the full response is
					// sent.
					var ifModifiedSinceTime = DateTime.ParseExact(ifModifiedSince, "r", null);

					// A resource time in UTC at or before the client's date means the client's
					// copy is current.
					if (lastModified.ToUniversalTime() <= ifModifiedSinceTime)
					{
						response.ContentType = MIME.ByPath(request.FilePath);

						response.StatusCode = 304;
						return;
					}
				}
				catch (Exception)
				{
				}
			}

			VirtualFile file = null;
			var pathProvider = HostingEnvironment.VirtualPathProvider;

			var filePath = request.FilePath;
			if (pathProvider.FileExists(filePath))
				file = pathProvider.GetFile(filePath);

			if (file == null)
				throw new HttpException(404, "Path '" + filePath + "' was not found.");

			try
			{
				var now = DateTime.Now;
				if (lastModified > now)
					lastModified = now; // this is a workaround for silly bug in FireFox

				response.Cache.SetLastModified(lastModified);
				response.Cache.SetCacheability(HttpCacheability.Public);
				response.Cache.SetExpires(DateTime.Today.AddYears(1));
				response.ContentType = MIME.ByPath(filePath);
				
				TransmitFile(file, response);
			}
			catch (Exception ex)
			{
				// Any failure while setting headers or sending becomes a 403, with the original as
				// inner exception.
				throw new HttpException(403, "Forbidden.", ex);
			}
		}

		public bool IsReusable
		{
			get { return true; }
		}
		#endregion
	}
}
