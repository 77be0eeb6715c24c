/*
 * Generic HTTP module that, after the resolve-request-cache stage, remaps each request whose raw
 * URL starts with !/{prefix}/ to a handler. The handler is created once, when the module is
 * constructed, and that instance serves every matching request this module sees.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Calvanex.Briefing.Web
{
	public class SystemHttpModule<THandler> : IHttpModule where THandler : IHttpHandler
	{
		private readonly Regex _moduleUrl;
		private readonly THandler _handler;

		protected SystemHttpModule(string prefix)
		{
			// CreateHandler is virtual and runs inside the base constructor, so an override
			// executes before any subclass constructor body.
			_handler = CreateHandler();
			// The prefix goes into the pattern as is, e.g. "briefings" gives ^/?!/briefings/.+
			// with an optional leading slash.
			_moduleUrl = new Regex($"^/?!/{prefix}/.+");
		}

		protected virtual THandler CreateHandler()
		{
			return Activator.CreateInstance<THandler>();
		}

		public void Dispose()
		{
		}

		public void Init(HttpApplication context)
		{
			context.PostResolveRequestCache += HandlePostResolveRequestCache;
		}

		private void HandlePostResolveRequestCache(object sender, EventArgs e)
		{
			var app = (HttpApplication)sender;
			var ctx = app.Context;

			if (ctx == null) throw new InvalidOperationException();


			// RawUrl includes any query string; only the start of it must match.
			if (_moduleUrl.IsMatch(ctx.Request.RawUrl))
				ctx.RemapHandler(_handler);
		}
	}
}
