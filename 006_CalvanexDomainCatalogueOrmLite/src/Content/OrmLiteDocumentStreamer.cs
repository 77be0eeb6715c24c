/*
 * Defines an abstract source of image, body and heading streams for a document, with an
 * implementation that delegates to a CourseDocumentReference. Images are read from the reference's
 * "i/" subpath. A missing heading is replaced by a generated <h1> holding a localized message,
 * encoded with the configured encoding, which defaults to UTF-8.
 */
using System;
using Calvanex.Courses.Model;
using System.IO;
using System.Text;
using Calvanex.Courses.Caching;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public abstract class DocumentStreamer
    {
        public abstract Stream OpenImage(string path);
        public abstract Stream OpenBody();
        public abstract Stream OpenHeading();
    }

    public class OrmLiteDocumentStreamer : DocumentStreamer
    {
        CourseDocumentReference _reference;
        Encoding _encoding;

        public OrmLiteDocumentStreamer(CourseDocumentReference reference, Encoding encoding)
        {
            if (reference == null) throw new ArgumentNullException("reference");
            if (encoding == null) throw new ArgumentNullException("encoding");
            _reference = reference;
            _encoding = encoding;
        }

        public OrmLiteDocumentStreamer(CourseDocumentReference reference)
            : this(reference, Encoding.UTF8)
        { }

        public override Stream OpenImage(string path)
        {
            // The path is prefixed as given, e.g. "pic.png" opens "i/pic.png".
            return _reference.OpenStream("i/" + path);
        }

        public override Stream OpenBody()
        {
            return _reference.OpenBody();
        }

        public override Stream OpenHeading()
        {
            var s = _reference.OpenHeading();
            if (s == null)
            {
                // The fallback is built only when the reference returns null, and each call gets a
                // fresh MemoryStream.
                var body = string.Format("<h1>{0}</h1>", Messages.DocumentHeadingMissing);
                return new MemoryStream(_encoding.GetBytes(body));
            }

            return s;
        }
    }
}
