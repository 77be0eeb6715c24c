/*
 * Converter for files already in the target format: copies the source over the target, overwriting
 * it. Returns false if the source is missing, otherwise whether the target now exists.
 */
using System;
using System.IO;

namespace Calvanex.Courses.Generation.DocumentConversion
{
    public class CopyConverter : IDocumentConverter
    {
        public bool Convert(string fromDocument, string toDocument)
        {
            if(!File.Exists(fromDocument))
                return false;
            File.Copy(fromDocument, toDocument, true);
            return File.Exists(toDocument);
        }
    }
}
