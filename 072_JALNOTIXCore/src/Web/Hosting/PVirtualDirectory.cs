/*
 * Presents one directory of a package as an ASP.NET VirtualDirectory. It derives subdirectories
 * and files from the reader's flat list of backslash-separated file names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;
using System.Security.Permissions;
using JALNOTIX.Core.Packing;

namespace JALNOTIX.Core.Web.Hosting
{
	[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	public class PVirtualDirectory : VirtualDirectory, IEquatable<PVirtualDirectory>
	{
		IPackageReader _reader;

		IEnumerable<PVirtualDirectory> _directories;
		IEnumerable<PVirtualFile> _files;
		IEnumerable<object> _children;

		public PVirtualDirectory(string virtualPath, IPackageReader reader)
			: base(virtualPath)
		{
			_reader = reader;
			Initialize();
		}

		/// <summary>
		/// Maps a package file name to the immediate child of this directory. Example: for
		/// directory \img (absolutePath \img\), \img\a\b.png yields directory \img\a and \img\c.png
		/// yields a file. A name equal to the directory path itself also yields a file.
		/// </summary>
		private object GetChild(string fullPath, string absolutePath)
		{
			if (VirtualPath == fullPath)
			{
				return new PVirtualFile(fullPath, _reader);
			}

			var relativePath = fullPath.Substring(absolutePath.Length);

			var separatorIndex = relativePath.IndexOf('\\');

			if (separatorIndex != -1)
			{
				return new PVirtualDirectory(absolutePath + relativePath.Substring(0, separatorIndex), _reader);
			}

			return new PVirtualFile(fullPath, _reader);
		}

		protected void Initialize()
		{
			// The trailing separator keeps \img from matching siblings such as \images\x.
			var absolutePath = VirtualPath.EndsWith(@"\") ? VirtualPath : string.Format(@"{0}\", VirtualPath);
			// The queries are deferred. Nothing reads the reader until a property is enumerated,
			// and each enumeration builds new child objects, so creating a nested directory does
			// not recurse eagerly.
			var kids = _reader.FileNames
				.Where(f => f == VirtualPath || f.StartsWith(absolutePath))
				.Select(f => GetChild(f, absolutePath));

			// Distinct compares by VirtualPath through Equals and GetHashCode, collapsing the many
			// files under one subdirectory into a single entry.
			_directories = kids
				.OfType<PVirtualDirectory>()
				.Distinct();
			
			_files = kids
				.OfType<PVirtualFile>()
				.Distinct();

			_children = _directories.Cast<object>().Concat(_files.Cast<object>());
		}
		
		#region IEquatable<PVirtualDirectory> Members

		public override int  GetHashCode()
		{
			return VirtualPath.GetHashCode();
		}

		public bool Equals(PVirtualDirectory other)
		{
			if (other == null) 
				return false;
			
			return VirtualPath == other.VirtualPath;
		}
		#endregion

		#region Overriden members

		public override IEnumerable Children
		{
			get
			{
				return _children;
			}
		}
		public override IEnumerable Directories
		{
			get
			{
				return _directories;
			}
		}
		public override IEnumerable Files
		{
			get
			{
				return _files;
			}
		}
		#endregion
	}
}
