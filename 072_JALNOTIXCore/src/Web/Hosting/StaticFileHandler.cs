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
			_fixRFC1123DateTimeStringRegex = new Regex(@"(?<=[\w\D]{3},\s)\d(?=\s)");
		}

		public static string FixRFC1123DateTimeString(string source)
		{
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
			var ct = GetFileInfo().LastWriteTime;
			var ctLocal = new DateTime(
                ct.Year,
                ct.Month,
                ct.Day,
                ct.Hour,
                ct.Minute,
                ct.Second,
                0
                );

			var s = request.Headers["If-Modified-Since"];

			if (s != null)
			{
				try
				{
				    s = FixRFC1123DateTimeString(s);
					var ims = DateTime.ParseExact(s, "r", null);

					if (ctLocal.ToUniversalTime() <= ims)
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

			VirtualFile pf = null;
			var vpp = HostingEnvironment.VirtualPathProvider;

			var p = request.FilePath;
			if (vpp.FileExists(p))
				pf = vpp.GetFile(p);

			if (pf == null)
				throw new HttpException(404, "Path '" + p + "' was not found.");

			try
			{
				var now = DateTime.Now;
				if (ctLocal > now)
					ctLocal = now; // this is a workaround for silly bug in FireFox

				response.Cache.SetLastModified(ctLocal);
				response.Cache.SetCacheability(HttpCacheability.Public);
				response.Cache.SetExpires(DateTime.Today.AddYears(1));
				response.ContentType = MIME.ByPath(p);
				
				TransmitFile(pf, response);
			}
			catch (Exception ex)
			{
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
