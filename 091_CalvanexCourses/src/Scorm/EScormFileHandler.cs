/*
 * HTTP handler that maps a raw URL such as "/!/scorm/intro/index.html" to package "intro" and
 * inner path "index.html". It loads the package through an IScormLoader and lets the package send
 * the file. Asynchronous requests run ProcessRequest through the delegate's BeginInvoke. One
 * instance can be reused because its fields are set only in the constructor.
 */
using System;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;
using JALNOTIX.Core;

namespace Calvanex.Courses.Scorm {
	[Obsolete]
	public sealed class EScormFileHandler: IHttpAsyncHandler {

		IScormLoader _loader;
		Action<HttpContext> _processRequest;
		Regex _scormModuleUrl;

		public EScormFileHandler() {
			_scormModuleUrl = new Regex(@"^/?!/scorm/(?<scormName>[^/]+)/(?<path>.+)");
			_loader = PContext.ExecutingModule.Kernel.Resolver.Resolve<IScormLoader>(() => new EScormLoader());
			_processRequest = ProcessRequest;
		}

		public void ProcessRequest(HttpContext context) {
			var match = _scormModuleUrl.Match(context.Request.RawUrl);
			if (match == null || !match.Success) 
				throw new HttpException(404, "Path '" + context.Request.RawUrl + "' was not found.");
			var scormName = Convert.ToString(match.Groups["scormName"]);
			// Invalid file-name characters include the directory separator, so the name stays bare
			// and the loader places it under its scorms directory.
			if (scormName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				throw new HttpException(404, "Path '" + scormName + "' was not found.");
			var scorm = _loader.Load(scormName);
			if (scorm == null) 
				throw new HttpException(404, "Path '" + scormName + "' was not found.");
			// The inner path is unescaped before lookup, so "a%20b.htm" is looked up as "a b.htm".
			var path = Uri.UnescapeDataString(Convert.ToString(match.Groups["path"]));
			scorm.TransmitFileIfModified(context, path);
		}

		public bool IsReusable {
			get { return true; }
		}

		public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData) {
			return _processRequest.BeginInvoke(context, cb, extraData);
		}

		public void EndProcessRequest(IAsyncResult result) {
			_processRequest.EndInvoke(result);
		}
	}
}
