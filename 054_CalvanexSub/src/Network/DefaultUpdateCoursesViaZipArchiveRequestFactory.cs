/*
 * Turns a streamed multipart/form-data request into an UpdateCoursesViaZipArchive without
 * buffering the archive in memory. MakeAsync checks the content type and boundary, then walks the
 * sections: file sections are copied straight to a new zip under the configured downloads
 * directory, and a form field named Seed or seed is read into the result. ClientId and
 * ZipPasswordSalt are then both set to the lowercase hex form of the distribution id. If any step
 * throws, the saved zip is deleted before the exception is rethrown.
 */
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;
using Calvanex.Package;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Models;

namespace Calvanex.Sub.Network
{
    /// <summary>
    /// UpdateCoursesViaZipArchive request factory. zipfile + seed.
    /// </summary>
    public class DefaultUpdateCoursesViaZipArchiveRequestFactory : IUpdateCoursesViaZipArchiveRequestFactory
    {
        /// <summary>
        /// Supplies the distribution id used for both the client id and the zip salt.
        /// </summary>
        private readonly IDistributionInfoProvider _distributionInfoProvider;
        /// <summary>
        /// Only DownloadsDirPath is read, to choose where uploads are saved.
        /// </summary>
        private readonly ISubConfiguration _configuration;

        public DefaultUpdateCoursesViaZipArchiveRequestFactory(IDistributionInfoProvider distributionInfoProvider, ISubConfiguration configuration)
        {
            _distributionInfoProvider = distributionInfoProvider;
            _configuration = configuration;
        }

        public async Task<UpdateCoursesViaZipArchive> MakeAsync(HttpRequest request, CancellationToken cancellationToken)
        {
            // Created outside the try block so the catch block can still see ZipFilePath.
            var result = new UpdateCoursesViaZipArchive();

            try
            {
                if (!IsMultipartContentType(request.ContentType))
                {
                    throw new InvalidDataException("Content is not multipart.");
                }

                // Boundaries longer than 1000 characters are rejected before the reader is
                // created.
                var boundary = FetchBoundary(MediaTypeHeaderValue.Parse(request.ContentType), 1000);
                var reader = new MultipartReader(boundary, request.Body);

                // Sections arrive in body order; a null section marks the end of the body.
                for (var section = await reader.ReadNextSectionAsync(cancellationToken); section != null; section = await reader.ReadNextSectionAsync(cancellationToken))
                {
                    if (ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var contentDisposition) && contentDisposition != null)
                    {
                        if (HasFileContentDisposition(contentDisposition))
                        {
                            // сохранить в файл в папке загрузок
                            result.ZipFilePath = Path.Combine(_configuration.DownloadsDirPath, $"{Guid.NewGuid()}.zip");
                            // A new GUID file name is used for each file section, so when there
                            // are several, ZipFilePath keeps only the last one.
                            await UploadZipArchiveAsync(section, result.ZipFilePath, cancellationToken);
                        }
                        else
                        {
                            var data = await FetchMultipartSectionBinaryContentAsync(section, cancellationToken);
                            // Other form fields are read and ignored; only this exact pair of
                            // spellings sets the seed.
                            if (contentDisposition.Name.Value == "Seed" || contentDisposition.Name.Value == "seed")
                            {
                                result.Seed = Encoding.Default.GetString(data);
                            }
                        }
                    }
                }

                var info = await _distributionInfoProvider.FetchAsync(cancellationToken);
                // For example, the bytes 0A FF become "0A-FF" from BitConverter and then "0aff".
                var headerEncoded = BitConverter.ToString(info.GetDistributionIdAsBytes()).Replace("-", "").ToLower();
                result.ClientId = headerEncoded;
                result.ZipPasswordSalt = headerEncoded;

                return result;
            }
            catch
            {
                // Если что-то пошло не так, то удалить файл
                TryDeleteFile(result.ZipFilePath);
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Swallows its own errors so that a failed delete cannot replace the exception that is
        /// being rethrown.
        /// </summary>
        private static void TryDeleteFile(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return;
            }

            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch
            {
                // Игнорируем ошибки
            }
        }

        private static async Task UploadZipArchiveAsync(MultipartSection section, string targetFilePath, CancellationToken cancellationToken)
        {
            // await using flushes and closes the file before the method returns.
            await using var output = File.OpenWrite(targetFilePath);
            await section.Body.CopyToAsync(output, cancellationToken);
        }

        private static async Task<byte[]> FetchMultipartSectionBinaryContentAsync(MultipartSection section, CancellationToken cancellationToken)
        {
            // Buffers the whole section, which is acceptable only for small form fields.
            using var ms = new MemoryStream();
            await section.Body.CopyToAsync(ms, cancellationToken);
            return ms.ToArray();
        }

        private static string FetchBoundary(MediaTypeHeaderValue contentType, int lengthLimit)
        {
            // Strips surrounding quotes, so boundary="abc" yields abc.
            var boundary = HeaderUtilities.RemoveQuotes(contentType.Boundary).Value;
            if (string.IsNullOrWhiteSpace(boundary))
            {
                throw new InvalidDataException("Missing content-type boundary.");
            }

            if (boundary.Length > lengthLimit)
            {
                throw new InvalidDataException($"Multipart boundary length limit {lengthLimit} exceeded.");
            }

            return boundary;
        }

        private static bool IsMultipartContentType(string? contentType)
        {
            // A case-insensitive substring test, so "Multipart/form-data; boundary=x" is accepted.
            return !string.IsNullOrEmpty(contentType)
                   && contentType.IndexOf("multipart/", StringComparison.OrdinalIgnoreCase) >= 0;
        }
        
        /// <summary>
        /// A section counts as a file when it is form-data and has either a plain filename or an
        /// encoded filename* parameter.
        /// </summary>
        private static bool HasFileContentDisposition(ContentDispositionHeaderValue? contentDisposition)
        {
            // https://tools.ietf.org/html/rfc7578#section-4.2
            if (contentDisposition?.DispositionType.Equals("form-data") == true &&
                (!string.IsNullOrEmpty(contentDisposition.FileName.Value) ||
                 !string.IsNullOrEmpty(contentDisposition.FileNameStar.Value)))
            {
                return true;
            }

            return false;
        }
    }
}
