/*
 * Maps a file path to a MIME type using ASP.NET Core's extension table, with a fallback for
 * unknown types.
 */
using System.IO;
using Microsoft.AspNetCore.StaticFiles;
using Calvanex.Exam.Domain;

namespace Calvanex.Exam
{
    public class DefaultFileExtensionContentTypeProvider: IFileExtensionContentTypeProvider
    {
        public string Get(string path)
        {
            // "notes.pdf" gives ".pdf" and so "application/pdf"; a path with no or an unlisted
            // extension gives "application/unknown".
            if (!_contentTypeProvider.TryGetContentType(Path.GetExtension(path), out var result)) 
                return "application/unknown";
            
            return result;
        }

        private readonly IContentTypeProvider _contentTypeProvider = new FileExtensionContentTypeProvider();
    }
}
