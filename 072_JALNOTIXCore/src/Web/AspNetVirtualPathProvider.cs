/*
 * Path provider that strips one leading tilde from each path before passing it to
 * PVirtualPathProvider, so an app-relative path such as ~/Default.aspx is looked up as
 * /Default.aspx. All four overrides apply the same rule, and paths without a tilde pass through
 * unchanged.
 */
using System;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting;

namespace JALNOTIX.Core.Web
{
	[Obsolete]
	public class AspNetVirtualPathProvider : PVirtualPathProvider
	{
		public AspNetVirtualPathProvider(JALNOTIX.Core.Packing.IPackageReader reader) : base(reader)
		{
		}

		public override bool DirectoryExists(string virtualDir)
		{
			if(virtualDir.StartsWith("~"))
				virtualDir = virtualDir.Substring(1);
			return base.DirectoryExists(virtualDir);
		}
		public override bool FileExists(string virtualPath)
		{
			if(virtualPath.StartsWith("~"))
				virtualPath = virtualPath.Substring(1);
			return base.FileExists(virtualPath);
		}
		public override System.Web.Hosting.VirtualDirectory GetDirectory(string virtualDir)
		{
			if(virtualDir.StartsWith("~"))
				virtualDir = virtualDir.Substring(1);
			return base.GetDirectory(virtualDir);
		}
		public override System.Web.Hosting.VirtualFile GetFile(string virtualPath)
		{
			if(virtualPath.StartsWith("~"))
				virtualPath = virtualPath.Substring(1);
			return base.GetFile(virtualPath);
		}
	}
}
