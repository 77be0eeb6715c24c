/*
 * Serves one HttpListener request to the ASP.NET runtime. The runtime pulls URL, path, header and
 * body data through the Get*, MapPath and ReadEntityBody overrides. It pushes status, headers and
 * body through the Send* overrides, each of which goes straight to the listener's request or
 * response. Paths are mapped by removing the application's virtual path and appending the rest to
 * the physical root. EndOfRequest closes the response, then raises the base class's event.
 */
using System;
using System.IO;
using System.Net;
using System.Web;

namespace JALNOTIX.Core.Web.Hosting.PHttp
{
	/// <summary>
	/// One request of the in-process server: reads from and writes to an HttpListenerContext.
	/// </summary>
	public class PWorkerRequest : PWorkerRequestBase
	{
		private readonly HttpListenerContext _context;
		private readonly string _virtualPath;
		private readonly string _physicalPath;

		public PWorkerRequest(HttpListenerContext context, string virtualPath, string physicalPath)
		{
			_context = context;
			_virtualPath = virtualPath;
			// The physical root always ends with a separator so that GetAppPathTranslated and the
			// Path.Combine calls agree. For example, "C:\site" becomes "C:\site\", while
			// "C:\site\" is kept as it is.
			_physicalPath = physicalPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? physicalPath : physicalPath + Path.DirectorySeparatorChar;
		}

		private HttpListenerRequest Request { get { return _context.Request; } }
		private HttpListenerResponse Response { get { return _context.Response; } }

		public override string GetUriPath() { return Request.Url.AbsolutePath; }
		/// <summary>
		/// Url.Query includes the leading '?', which is dropped here. So "?a=1" becomes "a=1", and
		/// an empty query stays empty.
		/// </summary>
		public override string GetQueryString() { var q = Request.Url.Query; return q.StartsWith("?") ? q.Substring(1) : q; }
		public override string GetRawUrl() { return Request.RawUrl; }
		public override string GetHttpVerbName() { return Request.HttpMethod; }
		public override string GetHttpVersion() { return "HTTP/" + Request.ProtocolVersion; }
		public override string GetRemoteAddress() { return Request.RemoteEndPoint.Address.ToString(); }
		public override int GetRemotePort() { return Request.RemoteEndPoint.Port; }
		public override string GetLocalAddress() { return Request.LocalEndPoint.Address.ToString(); }
		public override int GetLocalPort() { return Request.LocalEndPoint.Port; }
		public override string GetServerName() { return Request.Url.Host; }
		public override string GetAppPath() { return _virtualPath; }
		public override string GetAppPathTranslated() { return _physicalPath; }
		public override string GetFilePath() { return Request.Url.AbsolutePath; }
		public override string GetPathInfo() { return string.Empty; }

		public override string GetFilePathTranslated()
		{
			// The application's virtual path is removed by its length, and then any leading
			// slashes. With virtual path "/app" and URL path "/app/css/x.css" the rest is
			// "css/x.css", which maps to the root plus "css\x.css" on Windows.
			var relative = Request.Url.AbsolutePath.Substring(_virtualPath.Length).TrimStart('/');
			return Path.Combine(_physicalPath, relative.Replace('/', Path.DirectorySeparatorChar));
		}

		public override string MapPath(string virtualPath)
		{
			// The prefix is removed only when the path starts with the virtual path; leading '/'
			// and '~' are then trimmed. With app "/app", both "~/Views/a.cshtml" and
			// "/app/Views/a.cshtml" map to the root plus "Views\a.cshtml".
			var relative = virtualPath.StartsWith(_virtualPath) ? virtualPath.Substring(_virtualPath.Length) : virtualPath;
			return Path.Combine(_physicalPath, relative.TrimStart('/', '~').Replace('/', Path.DirectorySeparatorChar));
		}

		public override string GetKnownRequestHeader(int index)
		{
			return Request.Headers[GetKnownRequestHeaderName(index)];
		}

		public override string GetUnknownRequestHeader(string name)
		{
			return Request.Headers[name];
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			var headers = Request.Headers;
			var result = new System.Collections.Generic.List<string[]>();
			foreach (string key in headers.AllKeys)
			{
				// Headers that have a known index are served by GetKnownRequestHeader, so only the
				// rest are returned here, each as a name and value pair.
				if (GetKnownRequestHeaderIndex(key) < 0)
					result.Add(new[] { key, headers[key] });
			}
			return result.ToArray();
		}

		public override byte[] GetPreloadedEntityBody() { return null; }
		public override bool IsEntireEntityBodyIsPreloaded() { return false; }

		public override int ReadEntityBody(byte[] buffer, int size)
		{
			return Request.InputStream.Read(buffer, 0, size);
		}

		public override void SendStatus(int statusCode, string statusDescription)
		{
			Response.StatusCode = statusCode;
			Response.StatusDescription = statusDescription;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			switch (name)
			{
				case "Content-Length":
					Response.ContentLength64 = long.Parse(value);
					break;
				case "Content-Type":
					Response.ContentType = value;
					break;
				case "Transfer-Encoding":
				// These connection-level headers are dropped, so transfer framing and the
				// connection are left to the HttpListenerResponse.
				case "Connection":
				case "Keep-Alive":
					break;
				default:
					Response.AppendHeader(name, value);
					break;
			}
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			Response.OutputStream.Write(data, 0, length);
		}

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (var f = File.OpenRead(filename))
				SendResponseFromStream(f, offset, length);
		}

		public override void SendResponseFromFile(IntPtr handle, long offset, long length)
		{
			throw new NotSupportedException();
		}

		private void SendResponseFromStream(Stream f, long offset, long length)
		{
			// A negative length means up to the end of the file. For example, a 100-byte file with
			// offset 40 sends 60 bytes.
			if (length < 0)
				length = f.Length - offset;
			f.Seek(offset, SeekOrigin.Begin);
			var buffer = new byte[64 * 1024];
			while (length > 0)
			{
				var read = f.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
				if (read <= 0)
					break;
				Response.OutputStream.Write(buffer, 0, read);
				length -= read;
			}
		}

		public override void FlushResponse(bool finalFlush)
		{
			Response.OutputStream.Flush();
		}

		public override void EndOfRequest()
		{
			// Errors from closing the output stream or the response are ignored, so
			// base.EndOfRequest still runs and the end-of-request event reaches its handlers.
			try
			{
				Response.OutputStream.Close();
				Response.Close();
			}
			catch (Exception)
			{
			}
			base.EndOfRequest();
		}
	}
}
