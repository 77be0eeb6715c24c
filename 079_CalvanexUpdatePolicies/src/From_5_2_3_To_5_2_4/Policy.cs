using System.IO;

using Calvanex.Core;
using Calvanex.Core.Update;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;

using ServiceStack.OrmLite;


namespace Calvanex.UpdatePolicies.From_5_2_3_To_5_2_4
{
	[Policy("5.2.3", "5.2.4", 9, CatalogueSchemaVersion = 22, ExamSchemaVersion = 35)]
	public class Policy : PolicyBase
	{
		public Policy(IDbConnectionFactory connectionFactory)
			: base(connectionFactory)
		{
		}
		
		/// <summary>
		/// Copies everything under &lt;root&gt;/nginx into CalvanexPaths.Default.Nginx. Nothing
		/// happens when that folder is absent.
		/// </summary>
		public override void ModifyConfigApplicationSettings(IModule module)
		{
			var nginxPath = Path.Combine(PlatformPaths.Default.Root, "nginx");

			if (Directory.Exists(nginxPath))
			{
				foreach (var dir in Directory.GetDirectories(nginxPath))
				{
					var dirName = Path.GetFileName(dir);
					var newPath = Path.Combine(CalvanexPaths.Default.Nginx, dirName);

					// DirectoryCopy overwrites existing files and keeps files absent from the source.
					DirectoryCopy(dir, newPath, true);
				}

				foreach (var file in Directory.GetFiles(nginxPath))
				{
					var fileName = Path.GetFileName(file);
					// Top-level files are overwritten in place.
					File.Copy(file, Path.Combine(CalvanexPaths.Default.Nginx, fileName), true);
				}
			}
		}

		/// <summary>
		/// Recursive copy. A missing source is ignored, and existing target files are
		/// overwritten.
		/// </summary>
		private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
		{
			DirectoryInfo dir = new DirectoryInfo(sourceDirName);

			if (!dir.Exists)
			{
				return;
			}

			DirectoryInfo[] dirs = dir.GetDirectories();

			Directory.CreateDirectory(destDirName);

			foreach (FileInfo file in dir.GetFiles())
			{
				string temppath = Path.Combine(destDirName, file.Name);
				file.CopyTo(temppath, true);
			}

			if (!copySubDirs)
			{
				return;
			}

			foreach (DirectoryInfo subdir in dirs)
			{
				string temppath = Path.Combine(destDirName, subdir.Name);
				DirectoryCopy(subdir.FullName, temppath, copySubDirs);
			}
		}
	}

}
