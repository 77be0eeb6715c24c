/*
 * Lists the course entries of a queue item's zip and reports whether it has usable content. An
 * invalid or corrupt archive gives an empty list and false. Otherwise entry names are read as
 * cp866 with the item's password, and names containing .ecp or .etp anywhere are collected.
 * Content counts as valid when any such entry or a top-level catalog.json exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zip;

namespace Calvanex.Sub.Domain.Implementations
{
    public class DefaultCoursesFromZipProvider : ICoursesFromZipProvider
    {
        public (string[], bool) FetchCoursesNamesAndValidContentOrNot(Entities.CoursesUpdateQueueItem coursesUpdateQueueItem)
        {
            if (!ZipFile.IsZipFile(coursesUpdateQueueItem.ZipFilePath) || !ZipFile.CheckZip(coursesUpdateQueueItem.ZipFilePath))
                return (Array.Empty<string>(), false);
            
            using var zip = new ZipFile(coursesUpdateQueueItem.ZipFilePath, Encoding.GetEncoding("cp866"))
            {
                Password = coursesUpdateQueueItem.GetArchivePassword()
            };

            var courseFileNames = new List<string>();
            var emptyZip = true;

            foreach (var zipEntry in zip)
            {
                if (zipEntry.FileName == "catalog.json")
                    emptyZip = false;

                if (zipEntry.FileName.Contains(".ecp") || zipEntry.FileName.Contains(".etp"))
                {
                    courseFileNames.Add(zipEntry.FileName);
                    emptyZip = false;
                }
            }

            return (courseFileNames.ToArray(), !emptyZip);
        }
    }
}
