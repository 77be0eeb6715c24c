/*
 * An HTTP module that sends SCORM file requests to an EcpScormFileHandler. After the request cache
 * is resolved, it tests the raw URL against a pattern and remaps the request to the handler on a
 * match. The handler is built once per module, from the executing module cast to
 * CalvanexMaterialsModule.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.UI;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core;

namespace Calvanex.Domain.LearningCenter.Mvc
{
	public class EcpScormModule : IHttpModule
	{
		private Regex _scormModuleUrl;
		private EcpScormFileHandler _handler;
		public EcpScormModule()
		{
			_handler = new EcpScormFileHandler((CalvanexMaterialsModule)PContext.ExecutingModule);
			_scormModuleUrl = new Regex("^/?!/(personal-scorms.ecp|scorms.ecp)/.+");
		}

		public void Dispose()
		{
		}

		public void Init(HttpApplication context)
		{
			context.PostResolveRequestCache += new EventHandler(HandlePostResolveRequestCache);
		}

		private void HandlePostResolveRequestCache(object sender, EventArgs e)
		{
			var application = (HttpApplication)sender;
			var context = application.Context;
			if (context == null) throw new InvalidOperationException();
			// The pattern matches raw URLs that begin with an optional "/" and then "!/", followed
			// by personal-scorms.ecp or scorms.ecp and a further path segment; all other requests
			// keep their normal handler.
			if (_scormModuleUrl.IsMatch(context.Request.RawUrl))
				context.RemapHandler(_handler);
		}

	}
}
