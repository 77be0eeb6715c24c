/*
 * Builds raw HTTP/1.0 error responses, with status line, headers and HTML body, as ASCII bytes
 * ready to write to a socket. Each one sends Connection: close.
 */
using System.Net;
using System.Text;

namespace JALNOTIX.Core.Web.Hosting.PHttp
{
	/// <summary>
	/// http://stackoverflow.com/questions/114505/c-sharp-simple-http-server
	/// </summary>
	public static class PHttpErrors
	{
		#region constants
		private static byte[] _error500;
		private static byte[] _badRequest;
		#endregion

		/// <summary>
		/// The 500 and 400 responses never vary, so they are encoded once here and the same arrays
		/// are returned on every call. Callers must not modify them.
		/// </summary>
		static PHttpErrors()
		{
			string error500 =
				"HTTP/1.0 500 Server error\r\n" +
				"Connection: close\r\n" +
				"\r\n" +
				"<html><head>" +
				"<title>500 Server Error</title>" +
				"<body><h1>Server error</h1>\r\n" +
				"Your client sent a request that was not understood by this server.\r\n" +
				"</body></html>\r\n";

			_error500 = Encoding.ASCII.GetBytes(error500);

			string BadRequest =
				"HTTP/1.0 400 Bad Request\r\n" +
				"Connection: close\r\n" +
				"\r\n" +
				"<html><head>" +
				"<title>400 Bad Request</title>" +
				"</head>" +
				"<body>" +
				"<h1>Bad Request</h1>" +
				"The request was not understood" +
				"<p>" +
				"</body></html>";

			_badRequest = Encoding.ASCII.GetBytes(BadRequest);
		}

		public static byte[] NotFound(string uri)
		{
			// The URI is HTML-encoded so markup characters show as text. Encoding.ASCII then turns
			// any remaining non-ASCII character into '?'.
			var nf = string.Format(
				"HTTP/1.0 404 Not Found\r\n" +
				"Connection: close\r\n" +
				"\r\n" +
				"<html><head>" +
				"<title>404 Not Found</title>" +
				"</head>\r\n" +
				"<body>" +
				"<h1>Not Found</h1>" +
				"The requested URL {0} was not found on this server." +
				"<p>\r\n" +
				"</body></html>\r\n",
				WebUtility.HtmlEncode(uri));

			return Encoding.ASCII.GetBytes(nf);
		}

		public static byte[] ServerError()
		{
			return _error500;
		}

		public static byte[] BadRequest()
		{ 
			return _badRequest;
		}
	}
}
