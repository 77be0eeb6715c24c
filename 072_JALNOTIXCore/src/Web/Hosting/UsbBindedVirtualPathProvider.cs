/*
 * Serves package files only while UsbFlash.Touch() returns true; otherwise every GetFile returns
 * the no-flash page. FileExists still uses the base check.
 */
using System;
using JALNOTIX.Core.Packing;
using JALNOTIX.Core.Information;
using System.Web.Hosting;

namespace JALNOTIX.Core.Web.Hosting {
    [Obsolete]
	public class UsbBindedVirtualPathProvider : PVirtualPathProvider
	{
		public UsbFlash UsbFlash { get; private set; }

		public UsbBindedVirtualPathProvider(IPackageReader reader, UsbFlash flash)
			: base(reader)
		{
			UsbFlash = flash;
		}

		public override VirtualFile GetFile(string virtualPath)
		{
			if (UsbFlash.Touch())
				return base.GetFile(virtualPath);

			return NoFlashVirtualFile.Get();
		}
	}
}
