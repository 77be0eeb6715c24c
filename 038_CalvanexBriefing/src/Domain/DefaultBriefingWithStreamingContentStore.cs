/*
 * Publishes a briefing's streaming content as a directory under the configured briefings folder
 * and builds its heading list. Store writes the content stream to a temporary zip and unpacks it
 * with FastUnzip. It then reads headings from a mobile manifest.json or a SCORM imsmanifest.xml,
 * and finally moves the unpacked tree to a folder named by the briefing Id. The SCORM path strips
 * XML namespaces first so its unprefixed XPath queries match.
 */
using ICSharpCode.SharpZipLib.Zip;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Calvanex.Briefing.Domain
{
    public class DefaultBriefingWithStreamingContentStore : IBriefingWithStreamingContentStore
    {
        public StoreStreamingContentResult Store(Entities.Briefing briefing)
        {
            if (!Directory.Exists(CalvanexPaths.Default.NginxBriefings))
            {
                Directory.CreateDirectory(CalvanexPaths.Default.NginxBriefings);
            }
            // A fresh Guid names both the temporary zip and the unpack folder, so separate calls
            // do not share these paths.
            var uniqueId = Guid.NewGuid().ToString();
            var zipFilePath = Path.Combine(CalvanexPaths.Default.NginxBriefings, String.Format("{0}.zip", uniqueId));
            var unzippedCoursePath = Path.Combine(CalvanexPaths.Default.NginxBriefings, String.Format("unzip_{0}", uniqueId));
            using (var stream = briefing.GetStreamingContent())
            {
                using (var filestream = File.OpenWrite(zipFilePath))
                {
                    stream.CopyTo(filestream);
                }
            }
            FastUnzip(zipFilePath, unzippedCoursePath);
            File.Delete(zipFilePath);
            var result = new StoreStreamingContentResult();
            // Получаем список заголовков из манифеста мобильного курса.
            var mobileManifestFilePath = Path.Combine(unzippedCoursePath, "manifest.json");
            if (File.Exists(mobileManifestFilePath))
            {
                result.HeadingList = FetchFromMobileManifest(mobileManifestFilePath);
            }
            // Получаем список заголовков из манифеста стандартного курса.
            var scormManifestFilePath = Path.Combine(unzippedCoursePath, "imsmanifest.xml");
            // Checked after the mobile manifest, so when both files exist the SCORM headings
            // replace the mobile ones.
            if (File.Exists(scormManifestFilePath))
            {
                result.HeadingList = FetchFromScormManifest(scormManifestFilePath);
            }
            // With no usable manifest, the list falls back to a single entry titled with the
            // briefing name and pointing at the folder root.
            if (result.HeadingList == null || result.HeadingList.Count == 0)
            {
                result.HeadingList = new List<StreamingHeadingListItem> {
                    new StreamingHeadingListItem {Title = briefing.Name, Src = "./"}
                };
            }
            // An existing folder for the same briefing Id is deleted first, and Directory.Move
            // reuses that path only after a two-second pause.
            var pathToMove = Path.Combine(CalvanexPaths.Default.NginxBriefings, briefing.Id.ToString());
            if (Directory.Exists(pathToMove))
            {
                Directory.Delete(pathToMove, true);
                Thread.Sleep(2000);
            }
            Directory.Move(unzippedCoursePath, pathToMove);
            // Both flags are set on every return from this method; a failure in any step above
            // throws instead of returning false.
            result.HasHeadingList = true;
            result.HasStreamingContent = true;
            return result;
        }

        /// <summary>
        /// Сканирует мобильный манифест на предмет наименований и адов
        /// страниц с основным содержимым.
        /// </summary>
        /// <param name="manifestPath">Путь до манифеста.</param>
        private static ICollection<StreamingHeadingListItem> FetchFromMobileManifest(string manifestPath)
        {
            // Each topic becomes an entry titled Title, a dot, then Description; for example,
            // Title 1 and Description Safety give 1. Safety. A manifest with no topics yields
            // null, which Store replaces with the fallback entry.
            var manifest = JsonSerializer.DeserializeFromString<MobileCourseManifest>(File.ReadAllText(manifestPath));
            if (manifest.Topics == null || manifest.Topics.Count < 1)
                return null;
            var items = new List<StreamingHeadingListItem>();
            foreach (var topic in manifest.Topics)
            {
                items.Add(new StreamingHeadingListItem
                {
                    Src = topic.Src,
                    Title = String.Format("{0}. {1}", topic.Title, topic.Description)
                });
            }
            return items;
        }

        /// <summary>
        /// Сканирует скорм манифест на предмет наименований и адов
        /// страниц с основным содержимым.
        /// </summary>
        /// <param name="manifestPath">Путь до манифеста.</param>
        private static ICollection<StreamingHeadingListItem> FetchFromScormManifest(string manifestPath)
        {
            XDocument doc;
            using (var stream = File.Open(manifestPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // DTD processing is ignored and no resolver is set, so external DTDs and entities
                // are not fetched while the manifest loads.
                using (var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    doc = XDocument.Load(reader);
                }
            }
            if (doc.Root == null)
                return null;
            RemoveNamespaces(doc);
            var items = new List<StreamingHeadingListItem>();
            // Both scormType spellings are accepted. Each sco resource needs an identifier and an
            // href, plus a title from the organization item whose identifierref equals that
            // identifier. For example, resource R1 with href page1.html and item title Intro gives
            // Src page1.html and Title Intro. Resources missing any of these are skipped.
            var pages = doc.XPathSelectElements("/manifest/resources/resource[@scormType='sco' or @scormtype='sco']");
            foreach (var page in pages)
            {
                var pageIdAttribute = page.Attribute("identifier");
                var pageSrcAttribute = page.Attribute("href");
                if (pageIdAttribute != null && pageSrcAttribute != null)
                {
                    var titleElement = doc.XPathSelectElement(String.Format("/manifest/organizations/organization/item[@identifierref='{0}']/title", pageIdAttribute.Value));
                    if (titleElement != null)
                    {
                        items.Add(new StreamingHeadingListItem
                        {
                            Src = pageSrcAttribute.Value,
                            Title = titleElement.Value
                        });
                    }
                }
            }
            return items;
        }

        private static void FastUnzip(string src, string target)
        {
            // Sets the library's static default code page for decoding entry names to 866; because
            // the setting is static, it stays in effect for later zip work in the process.
            ZipConstants.DefaultCodePage = 866;
            using (var zip = new ZipInputStream(File.OpenRead(src)))
            {
                if (!Directory.Exists(target))
                    Directory.CreateDirectory(target);
                // The root gets a trailing separator so the prefix test below cannot accept a
                // sibling path; for example, root unzip_a must not match unzip_ab/f.
                var targetRoot = Path.GetFullPath(target);
                if (!targetRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    targetRoot += Path.DirectorySeparatorChar;
                for (ZipEntry entry; (entry = zip.GetNextEntry()) != null; )
                {
                    // Entry names are resolved to absolute paths, and any that land outside the
                    // target, for example through ../ segments, are skipped.
                    var newPath = Path.GetFullPath(Path.Combine(target, entry.Name));
                    if (!newPath.StartsWith(targetRoot, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(newPath);
                    }
                    else if (entry.IsFile)
                    {
                        var buffer = new byte[4096];
                        // Parent folders are created here because an archive may list a file
                        // before its directory entry, or without one.
                        Directory.CreateDirectory(Path.GetDirectoryName(newPath));
                        using (var writer = File.Create(newPath))
                        {
                            // A zero-size entry still produces an empty file; any other entry is
                            // copied in 4096-byte chunks until Read returns 0.
                            if (entry.Size != 0)
                            {
                                int read;
                                do
                                {
                                    read = zip.Read(buffer, 0, buffer.Length);
                                    writer.Write(buffer, 0, read);
                                } while (read > 0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Удаляет все неймспейсы в документе.
        /// </summary>
        /// <param name="doc">Xml документ.</param>
        private static void RemoveNamespaces(XDocument doc)
        {
            // Descendants are listed before any change so renaming does not disturb the
            // enumeration. The xmlns declarations are removed first, then each element and
            // attribute keeps only its local name.
            var elements = doc.Descendants().ToList();
            elements.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            foreach (XElement element in elements)
            {
                element.Name = element.Name.LocalName;
                element.ReplaceAttributes(element.Attributes().ToArray().Select(a => new XAttribute(a.Name.LocalName, a.Value)).ToArray());
            }
        }

        /// <summary>
        /// Shape deserialized from manifest.json; only the topic list is read.
        /// </summary>
        private class MobileCourseManifest
        {
            public ICollection<MobileCourseTopic> Topics { get; set; }
        }

        private class MobileCourseTopic
        {
            public string Title { get; set; }
            public string Description { get; set; }
            public string Src { get; set; }
        }
    }
}
