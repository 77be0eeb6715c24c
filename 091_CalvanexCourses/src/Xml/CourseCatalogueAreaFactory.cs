/*
 * Turns selected course elements of a catalogue into CourseInfo records backed by course folders
 * in storage, adding per-course hashes and the referenced package code as parameters. The base
 * class drives the traversal, with missing area GUIDs causing an exception and a root node
 * expected. CreateMaterial checks selection, course number and storage folder, and keeps a cache
 * keyed by course number, so a course listed under several areas becomes one record with several
 * area references. Id and version come from storage when it has them, otherwise from the course
 * number.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System;

namespace Calvanex.Courses.Xml
{
    public class CourseCatalogueAreaFactory : CourseAreaFactory<CourseInfo>
    {
        #region fields

        /// <summary>
        /// Course number to record; filled as courses are created and never cleared, so a number
        /// met in an earlier CreateMaterials call on the same instance yields null afterwards.
        /// </summary>
        private IDictionary<string, CourseInfo> _courseCache;
        private StorageInfo _storageInfo;

        #endregion

        #region constructors

        public CourseCatalogueAreaFactory(CatalogueValueReader reader, StorageInfo storageInfo)
            : base(reader, true, true)
        {
            _storageInfo = storageInfo;
            _courseCache = new Dictionary<string, CourseInfo>();
        }

        #endregion

        #region methods

        /// <summary>
        /// Uses the stored version when storage knows the course and has one; otherwise takes the
        /// version from the course number with a new random id. E.g. with versioning on, "OT-101.2"
        /// gives version 2, and with versioning off or an unparsable suffix the version is 1.
        /// </summary>
        protected virtual UniqueObject GetVersionInfo(string courseNumber)
        {
            UniqueObject uniqueObject = null;

            string code;
            int version;
            var info = _storageInfo.GetStorageCourseInfo(courseNumber);
            if (info == null)
            {
                CourseUtils.ParseCourseInfo(courseNumber, _storageInfo.Versioning, out code, out version);
                uniqueObject = new UniqueObject(Guid.NewGuid(), version);
            }
            else
            {
                uniqueObject = info.GetVersion();
                if (uniqueObject == null)
                {
                    CourseUtils.ParseCourseInfo(courseNumber, _storageInfo.Versioning, out code, out version);
                    uniqueObject = new UniqueObject(Guid.NewGuid(), version);
                }
            }

            return uniqueObject;
        }

        protected virtual string GetReferencedScorm(CourseInfo course)
        {
            // The path is <courses storage>/<code>/<code>.xml; no such file means no referenced
            // package.
            string courseXml = Path.Combine(_storageInfo.CoursesStorage, course.Code, course.Code + ".xml");
            if (!File.Exists(courseXml))
                return null;

            // Takes the first non-blank LinkAddress text and keeps its first path segment, e.g.
            // "/pkg7/index.html" gives "pkg7".
            var refScormcode = XDocument.Load(courseXml)
                .Descendants(XName.Get("LinkAddress", "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44"))
                .SelectMany(e => e.Nodes().OfType<XText>())
                .Select(n => n.Value)
                .Where(v => !String.IsNullOrWhiteSpace(v))
                .Select(v => v.TrimStart('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault())
                .FirstOrDefault(v => v != null);

            return refScormcode;
        }

        protected virtual void InitCourseInfoWithHashes(CourseInfo info, StorageCourseInfo courseStorageInfo)
        {
            // Combined checksum over the parts included below, added in the order package,
            // documents, course.
            var csum = new ChecksumComputer();

            string referencedScorm = GetReferencedScorm(info);
            if (referencedScorm != null)
            {
                info.Params["referencedScorm"] = referencedScorm;
                var scormInfo = courseStorageInfo.GetScormInfo(referencedScorm);

                // The package hash is recorded and folded into the combined hash only when storage
                // has the package and marks it for inclusion; the referencedScorm parameter is set
                // either way.
                if (scormInfo != null && scormInfo.IncludeIntoCourse)
                {
                    var hash = scormInfo.ComputeScormHash();
                    // Hashes are stored as lowercase hex without separators, e.g. bytes 0A 1B
                    // become "0a1b".
                    info.Params["scormHash"] = BitConverter.ToString(hash).Replace("-", "").ToLower();

                    csum.AddChecksum(hash);
                }
            }

            var documentsHash = courseStorageInfo.ComputeDocumentsHash();
            if (documentsHash != null)
            {
                info.Params["documentsHash"] = BitConverter.ToString(documentsHash).Replace("-", "").ToLower();
                csum.AddChecksum(documentsHash);
            }

            var courseHash = courseStorageInfo.ComputeCourseHash();
            csum.AddChecksum(courseHash);
            info.Params["courseHash"] = BitConverter.ToString(courseHash).Replace("-", "").ToLower();
            // The hash parameter is the combined checksum, so it changes when any included part
            // changes.
            info.Params["hash"] = BitConverter.ToString(csum.ComputeHash()).Replace("-", "").ToLower();
        }

        protected override CourseInfo CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber)
        {
            var selected = ValueReader.IsSelected(element);
            if (!selected)
                return null;

            var code = ValueReader.CourseNumber(element);
            if (code == null)
                return null;

            var storageCourseInfo = _storageInfo.GetStorageCourseInfo(code);

            // Runs before the cache check, so every occurrence of a course, repeats included,
            // needs its storage folder to exist.
            if (!Directory.Exists(storageCourseInfo.DirectoryPath))
                throw new DirectoryNotFoundException(storageCourseInfo.DirectoryPath);

            var areaCode = ValueReader.AreaCode(element);
            CourseInfo info;
            // On a repeat occurrence the extra parent area is recorded once per distinct area, and
            // null is returned so the course appears only once in the result.
            if (_courseCache.TryGetValue(code, out info))
            {
                if (!info.RealParentAreas.Any(a => a.Area.Equals(parentArea)))
                    info.RealParentAreas.Add(new CourseAreaReference(parentArea, areaCode, order));

                return null;
            }

            var uniqueObject = GetVersionInfo(code);

            // The first occurrence's area, area code and order become the record's initial area
            // reference.
            info = new CourseInfo(uniqueObject.Id, uniqueObject.Version, DateTime.Now, code,
                ValueReader.CourseName(element), CourseSource.Commercial, CourseType.Course, new[] { new CourseAreaReference(parentArea, areaCode, order) });

            info.Params["activationNumber"] = activationNumber.ToString();

            InitCourseInfoWithHashes(info, storageCourseInfo);
            _courseCache.Add(code, info);

            return info;
        }

        #endregion
    }
}
