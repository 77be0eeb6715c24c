/*
 * Writes one training into a package under a partition path built from "itrainings" and the
 * training code. Write stores that path in a field that every private helper reads, so the helpers
 * work only after Write has set it. Write drops invalid themes from the source itself. It then
 * writes the info, themes, SVG files and exercises, and, when present, an unzipped SCORM module
 * with a reference object pointing into it.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Calvanex.Courses;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;
using JALNOTIX.Core.Packing;

namespace Calvanex.Courses.Generation.Generators.Trainings
{
	public class TrainingWriteService
	{
		private string _partitionPathToCurrentTraining;

		public void Write(TrainingInfo source, ICoursePackageWriter packageWriter)
		{
			_partitionPathToCurrentTraining = PackagePaths.CombinePartitionPaths("itrainings", source.Code);
			// do not write invalid Themes
			source.Themes = source.Themes.Where(t => t.IsValid()).ToList();

			WriteTrainingInfo(source, packageWriter);
			WriteThemes(source, packageWriter);
			WriteSvg(source, packageWriter);
			WriteExercises(source, packageWriter);

			if (source.Scorm != null)
			{
				WriteScormModule(source, packageWriter);
			}
		}

		private void WriteTrainingInfo(TrainingInfo trainingInfo, ICoursePackageWriter packageWriter)
		{
			packageWriter.WriteObject(
				PackagePartitionType.RESTRICTED,
				PackagePaths.CombinePartitionPaths(_partitionPathToCurrentTraining, ".info"),
				trainingInfo);
		}

		private void WriteThemes(TrainingInfo source, ICoursePackageWriter packageWriter)
		{
			foreach (var trainingThemeDto in source.Themes)
			{
				// Themes are written only when the training has at least one exercise.
				if (source.Exercises.Any())
				{
					packageWriter.WriteObject(
						PackagePartitionType.RESTRICTED,
						PackagePaths.CombinePartitionPaths(_partitionPathToCurrentTraining, "themes", trainingThemeDto.Number),
						trainingThemeDto);
				}
			}
		}

		private void WriteSvg(TrainingInfo source, ICoursePackageWriter packageWriter)
		{
			foreach (var svg in source.Exercises.SelectMany(e => e.Svg))
			{
				// Each SVG file is copied from its disk path to "svg/<id>" in the training
				// partition.
				packageWriter.WriteFile(
					PackagePartitionType.RESTRICTED,
					svg.Path,
					PackagePaths.CombinePartitionPaths(_partitionPathToCurrentTraining, "svg", svg.Id));
			}
		}

		private void WriteExercises(TrainingInfo source, ICoursePackageWriter packageWriter)
		{
			foreach (var exercise in source.Exercises)
			{
				packageWriter.WriteObject(
					PackagePartitionType.RESTRICTED,
					PackagePaths.CombinePartitionPaths(
						_partitionPathToCurrentTraining,
						"exercises",
						exercise.Id),
					exercise);
			}
		}

		/// <summary>
		/// Extracts the SCORM zip into a temporary folder and copies that whole folder under
		/// "scorms/data" in the training partition. The folder is removed even when extraction or
		/// writing fails. A ScormReferenceDto is then written at "scorms/&lt;new GUID&gt;".
		/// </summary>
		private void WriteScormModule(TrainingInfo trainingInfo, ICoursePackageWriter packageWriter)
		{
			const string scormPackagePath = "/scorms/";
			const string scormsHighPartitionPath = scormPackagePath + "data";
            
			var scormModuleFolderName = Path.GetFileNameWithoutExtension(trainingInfo.Scorm.Path);
            
			var scormTemp = PackagePaths.GetScormUnarchiveFolderPath();

            
			var unarchivedPath = Path.Combine(scormTemp, scormModuleFolderName);
		    
			try
			{
				new FastZipOverride().ExtractZip(trainingInfo.Scorm.Path, unarchivedPath);

				// write folder structure to package
				WriteDirectory(scormTemp, scormsHighPartitionPath, "", packageWriter);
			}
			finally
			{
				if (Directory.Exists(scormTemp))
				{
					Directory.Delete(scormTemp, true);
				}
			}

			var scormId = Guid.NewGuid();
			var scormPackageLink = scormPackagePath + scormId;

            // get usable in package scorm link
            var relative = trainingInfo.Scorm.Link.TrimStart('/');
            // Example: a zip named "My Course.zip" with link "/index.html" gives
            // "My%20Course/index.html".
            var scormLink = Path.Combine(HttpUtility.UrlPathEncode(scormModuleFolderName), relative).Replace("\\", "/");

			packageWriter.WriteObject(
				PackagePartitionType.RESTRICTED,
				PackagePaths.CombinePartitionPaths(_partitionPathToCurrentTraining, scormPackageLink),
				new ScormReferenceDto
				{
					Id = scormId,
					Name = trainingInfo.Scorm.Name,
					Link = scormLink,
					Directory = scormsHighPartitionPath,
					ISpringIntegration = false,
					NotRequireConfirm = trainingInfo.Scorm.NotRequireConfirm
				});
		}

		/// <summary>
		/// Recursively copies files, keeping each path relative to realRootPath at every level.
		/// Example: "&lt;temp&gt;\My Course\index.html" goes to "&lt;training
		/// path&gt;/scorms/data/My Course/index.html", with backslashes turned into slashes.
		/// </summary>
		private void WriteDirectory(string realRootPath, string packageRootPath, string relativePath, ICoursePackageWriter packageWriter)
		{
			var fullRealPath = Path.Combine(realRootPath, relativePath);
			var files = Directory.EnumerateFiles(fullRealPath);
			foreach (var file in files)
			{
				var destination = string.Join("/", _partitionPathToCurrentTraining.TrimEnd('/'), packageRootPath.Trim('/'), file.Substring(realRootPath.Length + 1).TrimStart('/')).Replace("\\", "/");
				packageWriter.WriteFile(PackagePartitionType.RESTRICTED, file, destination);
			}

			var directories = Directory.EnumerateDirectories(fullRealPath);
			foreach (var directory in directories)
			{
				// Passes the path relative to the root, not to the current folder, so the next
				// level joins it to realRootPath again.
				WriteDirectory(realRootPath, packageRootPath, directory.Substring(realRootPath.Length + 1), packageWriter);
			}
		}
	}
}
