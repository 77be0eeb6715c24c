/*
 * Serves a packaged file as an ASP.NET VirtualFile and caches its unpacked bytes in the hosting
 * cache. On a cache hit, Open wraps the cached array in a fresh MemoryStream, so callers never
 * share a position.
 */
using System;
using System.IO;
using System.Web.Hosting;
using System.Web;
using System.Web.Caching;
using System.Security.Permissions;
using JALNOTIX.Core.Packing;

namespace JALNOTIX.Core.Web.Hosting
{
	[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	public class PVirtualFile : VirtualFile, IEquatable<PVirtualFile>
	{
		private IPackageReader _reader;

		public PVirtualFile(string virtualPath, IPackageReader reader)
			: base(virtualPath)
		{
			_reader = reader;
		}

		/// <summary>
		/// Key under which the bytes are cached; subclasses can override it to separate entries.
		/// </summary>
		protected virtual string MakeCacheKey(string virtualPath)
		{
			return virtualPath; 
		}

		public override Stream Open()
		{
			//Put the file contents into an array and return in the response stream
			var cacheResult = HostingEnvironment.Cache.Get(MakeCacheKey(this.VirtualPath)) as byte[];

			if (cacheResult == null)
			{
				// The reader is shared with the provider and directories that created this file,
				// so unpacking is serialized on it.
				lock (_reader)
				{
					var fileStream = _reader.UnpackToStream(this.VirtualPath);

					var br = new BinaryReader(fileStream);
					var bytes = br.ReadBytes((int)fileStream.Length);

					// Cached with a five-minute sliding expiration. The freshly unpacked stream is
					// rewound after reading and returned to this caller.
					HostingEnvironment.Cache.Add(MakeCacheKey(this.VirtualPath), bytes, null, Cache.NoAbsoluteExpiration, new TimeSpan(0, 5, 0), CacheItemPriority.Normal, null);
					
					fileStream.Seek(0, SeekOrigin.Begin);

					return fileStream;
				}
			}
			
			return new MemoryStream(cacheResult);
		}

		
		#region IEquatable<PVirtualFile> Members
		public override int  GetHashCode()
		{
			return VirtualPath.GetHashCode();
		}

		public bool Equals(PVirtualFile other)
		{
			if (other == null) 
				return false;

			return VirtualPath == other.VirtualPath;
		}
		#endregion
	}
}
