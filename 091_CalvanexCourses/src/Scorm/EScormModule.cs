/*
 * HTTP module that runs after the request cache is resolved and remaps any request whose raw URL
 * starts with "!/scorm/", with or without a leading slash, to one shared EScormFileHandler.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;

namespace Calvanex.Courses.Scorm {
	public class EScormModule: IHttpModule {
		Regex _scormModuleUrl;
		EScormFileHandler _handler;

		public EScormModule() {
			_handler = new EScormFileHandler();
			// This pattern is looser than the handler's, so "/!/scorm/intro" with no inner path is
			// still routed there and answered with 404.
			_scormModuleUrl = new Regex(@"^/?!/scorm/.+");
		}

		public void Dispose() {}

		public void Init(HttpApplication context) {
			context.PostResolveRequestCache += HandlePostResolveRequestCache;
		}

		void HandlePostResolveRequestCache(object sender, EventArgs e) {
			var app = (HttpApplication)sender;
			var httpContext = app.Context;
			if (httpContext == null)
				throw new InvalidOperationException();
			if (_scormModuleUrl.IsMatch(httpContext.Request.RawUrl))
				httpContext.RemapHandler(_handler);
		}
	}
}
