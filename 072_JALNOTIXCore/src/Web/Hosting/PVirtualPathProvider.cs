/*
 * Maps ASP.NET virtual paths onto a package reader. Forward slashes become backslashes, and the
 * root path resolves to the first default page that exists. File hashes embed a per-instance GUID,
 * so compiled output stays valid for the provider's lifetime. Dispose clears cache entries keyed
 * with that GUID, then disposes the reader.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;
using System.Security.Permissions;
using JALNOTIX.Core.Packing;

namespace JALNOTIX.Core.Web.Hosting
{
	/// <summary>
	/// Базовый класс для работы с юнитом
	/// </summary>
	[Obsolete]
	[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Medium)]
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.High)]
	public class PVirtualPathProvider : System.Web.Hosting.VirtualPathProvider
	{
		IPackageReader _reader;

		List<string> _defaultPageNames;

		Guid _guid;

		public PVirtualPathProvider(IPackageReader reader)
		{
			_reader = reader;
			// Searched in this order: when both autorun.html and index.html exist, the root serves
			// autorun.html.
			_defaultPageNames = new List<string>()
				{
					"autorun.html",
					"autorun.htm",
					"index.html",
					"index.htm",
					"Default.aspx",
					"default.aspx"
				};

			_guid = Guid.NewGuid();
		}

		protected string SeekDefaultPage()
		{
			foreach (var defaultPageName in _defaultPageNames)
			{
				var pagePath = @"\" + defaultPageName;
				if (_reader.FileExists(pagePath))
					return pagePath;
			}

			return null;
		}
		protected override void Initialize()
		{
		}
		public override bool FileExists(string virtualPath)
		{
			var packagePath = virtualPath.Replace("/", @"\");
			
			if (!packagePath.Equals(@"\"))
				return _reader.FileExists(packagePath);

			return SeekDefaultPage() != null;
		}

		public override bool DirectoryExists(string virtualDir)
		{
			var packagePath = virtualDir.Replace("/", @"\");
			return _reader.DirectoryExists(packagePath);
		}

		public override VirtualFile GetFile(string virtualPath)
		{
			var packagePath = virtualPath.Replace("/", @"\");

			// For the root, recurses with the found page path, such as \autorun.html, which then
			// takes the normal branch. Returns null when no default page exists.
			if (packagePath.Equals(@"\"))
			{
				var defaultPage = SeekDefaultPage();
				if (defaultPage == null)
					return null;
				return GetFile(defaultPage);
			}
			// Creates the file without checking that the package contains it.
			return new PVirtualFile(packagePath, _reader);
		}

		public override VirtualDirectory GetDirectory(string virtualDir)
		{
			var packagePath = virtualDir.Replace("/", @"\");
			
			if (!DirectoryExists(virtualDir))
				return null;

			return new PVirtualDirectory(packagePath, _reader);
		}
		
		public override string GetFileHash(string virtualPath, System.Collections.IEnumerable virtualPathDependencies)
		{
			// The hash ignores content and dependencies. It changes only when a new provider
			// instance, with a new GUID, is created.
			return string.Format("{0}::{1}", _guid, virtualPath);
		}

		public override System.Web.Caching.CacheDependency GetCacheDependency(string virtualPath, System.Collections.IEnumerable virtualPathDependencies, DateTime utcStart)
		{
			// Null means no cache dependency, so file changes invalidate nothing.
			return null;
		}

		public void Dispose()
		{
			var keysToRemove = new List<string>();
			foreach (System.Collections.DictionaryEntry entry in HostingEnvironment.Cache)
			{
				var key = entry.Key.ToString();
				// Removes only entries whose key starts with this instance's GUID text.
				if (key.StartsWith(_guid.ToString()))
					keysToRemove.Add(key);
			}

			foreach (var key in keysToRemove)
				HostingEnvironment.Cache.Remove(key);

			if (_reader != null)
				_reader.Dispose();
		}
	}
}
