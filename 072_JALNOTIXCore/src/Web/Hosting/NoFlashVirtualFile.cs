/*
 * Supplies a fixed HTML error page as a virtual file, or an instance of a registered replacement
 * type. Get reads the static registration, so a type set through RegisterCustomNoFlashVirtualFile
 * affects every later call until it is unregistered.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Security.Permissions;

namespace JALNOTIX.Core.Web.Hosting
{
	[Obsolete]
	[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	public class NoFlashVirtualFile : VirtualFile
	{
		static Type _customVirtualFileType = null;
		MemoryStream stream;
		
		public static VirtualFile Get()
		{
			if (_customVirtualFileType != null)
				return (VirtualFile)Activator.CreateInstance(_customVirtualFileType);

			return new NoFlashVirtualFile();
		}
		public static void RegisterCustomNoFlashVirtualFile(Type virtualFileType)
		{
			// Rejects types not derived from VirtualFile, and abstract types that Get could not
			// instantiate.
			if (!virtualFileType.IsSubclassOf(typeof(VirtualFile)))
				throw new ArgumentException("Argument Type must derive from VirtualFile.");

			if (!virtualFileType.IsClass || virtualFileType.IsAbstract)
				throw new ArgumentException("Argument Type must represent a non-abstract class.");

			_customVirtualFileType = virtualFileType;
		}
		public static void UnregisterCustomNoFlashVirtualFile()
		{
			_customVirtualFileType = null;
		}

		public static Type NoFlashVirtualFileType
		{
			get { return (_customVirtualFileType == null) ? typeof(NoFlashVirtualFile) : _customVirtualFileType; }
		}

		public NoFlashVirtualFile()
			: base("~no-flash-error")
		{
			// The page is rendered once into this per-instance buffer, and Open hands the same
			// stream back on each call.
			stream = new MemoryStream();
			
			var sw = new StreamWriter(stream);

			sw.Write(@"<!DOCTYPE HTML PUBLIC ""-//IETF//DTD HTML 2.0//EN"">
				<html>
					<head>
						<title>Отсутствует флеш-накопитель...</title>
					</head>
					<body>
						<h1 style=""color:red;"">Отсутствует флеш-накопитель!</h1>
						<p>Данное приложение имеет привязку к флеш-накопителю.</p>
						<p>Программе не удалось обнаружить флеш-накопитель в системе.</p>
						<p>Для продолжения работы с программой вставьте флеш-накопитель и попробуйте обновить страницу.</p>
					</body>
				</html>
			");
			// Flush pushes the writer's buffered text into the MemoryStream. The writer is left
			// undisposed because disposing it would close the stream.
			sw.Flush();
		}
		
		public override Stream Open()
		{
			lock (stream)
			{
				// Rewinds so each reader starts at the first byte.
				stream.Seek(0, SeekOrigin.Begin);
				return stream;
			}
		}

		public override int GetHashCode()
		{
			return VirtualPath.GetHashCode();
		}

	}
}
