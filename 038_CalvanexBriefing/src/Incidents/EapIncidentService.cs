/*
 * Builds an incident package from a PDF stream. Create hashes the source, copies it to a temporary
 * file and renders its pages to thumbnail images in a temporary directory through Ghostscript. It
 * then writes the info object, the original source and the page images into the course partition
 * of a new package. The temporary file and directory are removed in every case, and the
 * destination is deleted when any step throws.
 */
using System;
using System.IO;
using iTextSharp.text.pdf;
using Calvanex.Briefing.Instructions;
using Calvanex.Courses.Ghostscript;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;

namespace Calvanex.Briefing.Incidents
{
    public class EapIncidentService : IMaterialService
    {
        public EapIncidentService(ICryptoService service)
        {
            _service = service;
        }

        private ICryptoService _service;

        protected virtual string ComputeHash(Stream s)
        {
            return Hasher.ComputeHash(s);
        }

        /// <summary>
        /// The thumbnail size is a quarter of the first page's width and height, truncated, and it
        /// is used for every page; for example, a 595×842 page gives 148×210. A PDF with no pages
        /// returns null instead of a directory.
        /// </summary>
        protected virtual string ConvertPdfToImages(string fileName)
        {
            var numberOfPages = 0;
            var width = 0;
            var height = 0;

            PdfReader reader = null;

			try
			{
				reader = new PdfReader(fileName);
				numberOfPages = reader.NumberOfPages;

				if (numberOfPages == 0)
					return null;

				var rect = reader.GetPageSize(1);
				width = (int)(rect.Width / 4);
				height = (int)(rect.Height / 4);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}

            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            Directory.CreateDirectory(path);

            // Pages 1 through numberOfPages are rendered into the new directory. The %d pattern
            // gives numbered file names, which EapIncidentFacade later sorts as integers.
            Ghostscript.GeneratePageThumbs(fileName, String.Join(Path.DirectorySeparatorChar.ToString(), path, "%d"), 1, numberOfPages, width, height);

            return path;
        }

        protected virtual ICoursePackageWriter CreateWriter(string fileName)
        {
            return new EcpCoursePackageWriter(fileName, _service, true, true);
        }

        public MaterialInfo Create(Stream source, string destination, string name, bool isDocx = true)
        {
            // The hash is computed before anything else reads the source, and ComputeHash rewinds
            // it, so the copy below sees the whole stream.
            var info = new MaterialInfo(Guid.NewGuid(), DateTime.Now, ComputeHash(source), name);
            String tempDirectory = null;
            String tempFile = null;

            try
            {
                tempFile = JALNOTIX.Core.PlatformPaths.Default.GetTempFileName();

                using (var tFileStream = File.Create(tempFile))
                    source.CopyTo(tFileStream);

                // Rewinds after the copy so the writer can store the complete source as /.source.
                source.Seek(0, SeekOrigin.Begin);
                tempDirectory = ConvertPdfToImages(tempFile);

                // For a PDF with no pages nothing is written and null is returned; the finally
                // block still deletes the temporary file.
                if (tempDirectory == null)
                    return null;

                using (var writer = CreateWriter(destination))
                {
                    writer.WriteObject(PackagePartitionType.Course, "/.info", info);
                    writer.WriteStream(PackagePartitionType.Course, source, "/.source");
                    writer.WriteDirectory(PackagePartitionType.Course, tempDirectory, "/pages");
                }
            }
            catch
            {
                // Deletes whatever exists at the destination path, then rethrows the original
                // exception.
                if (File.Exists(destination))
                    File.Delete(destination);
                throw;
            }
            finally
            {
                if (File.Exists(tempFile))
                    File.Delete(tempFile);

                if (tempDirectory != null && Directory.Exists(tempDirectory))
                    Directory.Delete(tempDirectory, true);
            }

            return info;
        }
    }
}
