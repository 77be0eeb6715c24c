/*
 * Turns each selected course element of a catalogue into one course record with version, metadata
 * and hashes. It works from the course's storage entry and from the XML file kept beside the
 * course. A course number seen again only adds its extra parent area to the record already made
 * and yields nothing, so each number appears once in the output. The cache that enforces this
 * lives for the factory's whole lifetime and is never cleared by the document walk.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses.Generation.Storage;
using Calvanex.Courses.Generation.Storage.FileSystem;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	public class CourseCatalogueAreaFactory : CourseAreaFactory<CourseInfo>
	{
		/// <summary>
		/// Course number to the record made for it. It is kept across documents built with the same
		/// instance.
		/// </summary>
		private IDictionary<string, CourseInfo> _courseCache;
		private StorageInfo _storageInfo;

		public CourseCatalogueAreaFactory(StorageInfo storageInfo) : base(true, true)
		{
			_storageInfo = storageInfo;
			_courseCache = new Dictionary<string, CourseInfo>();
		}

		/// <summary>
		/// A missing storage entry, or an entry without a version, gets a new random GUID. The
		/// version number is then parsed from the course number, and it falls back to 1 when
		/// parsing fails or versioning is off.
		/// </summary>
		protected virtual UniqueObject GetVersionInfo(string courseNumber)
		{
			UniqueObject result = null;

			var courseStorageInfo = _storageInfo.GetStorageCourseInfo(courseNumber);

			if (courseStorageInfo == null)
			{
				string code;
				int version;

				CourseUtils.ParseCourseInfo(courseNumber, _storageInfo.Versioning, out code, out version);

				result = new UniqueObject(Guid.NewGuid(), version); // GUID
			}
			else
			{
				result = courseStorageInfo.GetVersion();

				if (result == null)
				{
					string code;
					int version;

					CourseUtils.ParseCourseInfo(courseNumber, _storageInfo.Versioning, out code, out version);

					result = new UniqueObject(Guid.NewGuid(), version); // GUID
				}
			}

			return result;
		}

		protected virtual string GetReferencedScorm(CourseInfo course)
		{
			// Reads the first non-blank `LinkAddress` text in `<storage>/<code>/<code>.xml` and
			// returns its first path segment. For example, "/pack1/index.html" gives "pack1". A
			// missing file, or no usable link, gives null.
			string courseXmlPath = Path.Combine(_storageInfo.CoursesStorage, course.Code, course.Code + ".xml");

			if (!File.Exists(courseXmlPath))
			{
				return null;
			}

			return
				XDocument.Load(courseXmlPath).Descendants(XName.Get("LinkAddress", "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44"))
					.SelectMany(e => e.Nodes().OfType<XText>())
					.Select(n => n.Value)
					.Where(v => !string.IsNullOrWhiteSpace(v))
					.Select(v => v.TrimStart(new[] { '/' }).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault())
					.Where(v => v != null)
					.FirstOrDefault();
		}

		/// <summary>
		/// Each hash is stored as lowercase hex without dashes, so bytes 0A 1B become "0a1b". The
		/// combined `hash` always covers the course hash. It also covers the documents hash when
		/// one exists, and the scorm hash only when that scorm is found and marked for inclusion.
		/// </summary>
		protected virtual void InitCourseInfoWithHashes(CourseInfo info, StorageCourseInfo courseStorageInfo)
		{
			var checksumComputer = new ChecksumComputer();
			var referencedScormName = GetReferencedScorm(info);

			if (referencedScormName != null)
			{
				info.Params["referencedScorm"] = referencedScormName;

				var scormInfo = courseStorageInfo.GetScormInfo(referencedScormName);

				if (scormInfo != null && scormInfo.IncludeIntoCourse)
				{
					byte[] scormHash = scormInfo.ComputeScormHash();

					info.Params["scormHash"] = BitConverter.ToString(scormHash).Replace("-", "").ToLower();
					checksumComputer.AddChecksum(scormHash);
				}
			}

			var documentsHash = courseStorageInfo.ComputeDocumentsHash();

			if (documentsHash != null)
			{
				info.Params["documentsHash"] = BitConverter.ToString(documentsHash).Replace("-", "").ToLower();
				checksumComputer.AddChecksum(documentsHash);
			}

			var courseHash = courseStorageInfo.ComputeCourseHash();

			checksumComputer.AddChecksum(courseHash);
			info.Params["courseHash"] = BitConverter.ToString(courseHash).Replace("-", "").ToLower();

			info.Params["hash"] = BitConverter.ToString(checksumComputer.ComputeHash()).Replace("-", "").ToLower();
		}

		protected override CourseInfo CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber)
		{
			if (!CatalogueValueReader.Default.IsSelected(element))
			{
				return null;
			}

			var courseNumber = CatalogueValueReader.Default.CourseNumber(element);

			if (courseNumber == null)
			{
				return null;
			}

			var courseStorageInfo = _storageInfo.GetStorageCourseInfo(courseNumber);
			// The storage entry is used without a null check, and a course whose folder is missing
			// stops the whole build with `DirectoryNotFoundException`.
			if (!Directory.Exists(courseStorageInfo.DirectoryPath))
			{
				throw new DirectoryNotFoundException(courseStorageInfo.DirectoryPath);
			}

			var areaCode = CatalogueValueReader.Default.AreaCode(element);
			CourseInfo cachedInfo;

			// For a repeat, the area is added only if it is not already listed. Null keeps the
			// duplicate out of the results.
			if (_courseCache.TryGetValue(courseNumber, out cachedInfo))
			{
				if (!cachedInfo.RealParentAreas.Any(a => a.Area.Equals(parentArea)))
				{
					cachedInfo.RealParentAreas.Add(new CourseAreaReference(parentArea, areaCode, order));
				}

				return null;
			}

			var courseType = courseStorageInfo.IsTraining ? CourseType.Training : CourseType.Course;
			var version = GetVersionInfo(courseNumber);

			var info = new CourseInfo(
				version.Id,
				version.Version,
				DateTime.Now,
				courseNumber,
				CatalogueValueReader.Default.CourseName(element),
				CourseSource.Commercial,
				courseType,
				new[] { new CourseAreaReference(parentArea, areaCode, order) },
				false
			);

			// Metadata goes in first, so `activationNumber` and the hash keys written afterwards
			// replace any metadata entries with the same names.
			foreach (var kv in courseStorageInfo.GetMetadata())
			{
				info.Params[kv.Key] = kv.Value;
			}

			info.Params["activationNumber"] = activationNumber.ToString();

			InitCourseInfoWithHashes(info, courseStorageInfo);

			// Cached only after hashing succeeds. If hashing throws, nothing is cached for that
			// number.
			_courseCache.Add(courseNumber, info);

			return info;
		}
	}
}
