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
			foreach (var dp in _defaultPageNames)
			{
				var sp = @"\" + dp;
				if (_reader.FileExists(sp))
					return sp;
			}

			return null;
		}
		protected override void Initialize()
		{
		}
		public override bool FileExists(string virtualPath)
		{
			var p = virtualPath.Replace("/", @"\");
			
			if (!p.Equals(@"\"))
				return _reader.FileExists(p);

			return SeekDefaultPage() != null;
		}

		public override bool DirectoryExists(string virtualDir)
		{
			var p = virtualDir.Replace("/", @"\");
			return _reader.DirectoryExists(p);
		}

		public override VirtualFile GetFile(string virtualPath)
		{
			var p = virtualPath.Replace("/", @"\");

			if (p.Equals(@"\"))
			{
				var dp = SeekDefaultPage();
				if (dp == null)
					return null;
				return GetFile(dp);
			}
			return new PVirtualFile(p, _reader);
		}

		public override VirtualDirectory GetDirectory(string virtualDir)
		{
			var p = virtualDir.Replace("/", @"\");
			
			if (!DirectoryExists(virtualDir))
				return null;

			return new PVirtualDirectory(p, _reader);
		}
		
		public override string GetFileHash(string virtualPath, System.Collections.IEnumerable virtualPathDependencies)
		{
			return string.Format("{0}::{1}", _guid, virtualPath);
		}

		public override System.Web.Caching.CacheDependency GetCacheDependency(string virtualPath, System.Collections.IEnumerable virtualPathDependencies, DateTime utcStart)
		{
			return null;
		}

		public void Dispose()
		{
			var del = new List<string>();
			foreach (System.Collections.DictionaryEntry de in HostingEnvironment.Cache)
			{
				var k = de.Key.ToString();
				if (k.StartsWith(_guid.ToString()))
					del.Add(k);
			}

			foreach (var k in del)
				HostingEnvironment.Cache.Remove(k);

			if (_reader != null)
				_reader.Dispose();
		}
	}
}
