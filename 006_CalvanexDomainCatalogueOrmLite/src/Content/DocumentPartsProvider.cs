/*
 * Cuts HTML text read from a stream into fragments marked by anchors of the form <a
 * id="a{id}"></a>. GetCertainParagraphFromStream returns the text from one anchor up to a second
 * anchor, then appends the second anchor's own section through the private helper. GetIntro
 * returns everything before the first anchor of any id. Both public methods read the whole stream
 * through a StreamReader whose disposal also closes the caller's stream, so the stream cannot be
 * read again afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class DocumentPartsProvider : IDocumentPartsProvider
    {
        /// <summary>
        /// Example with anchors a1, a2, a3 in order: id "1" with lastIncludedId "3" gives the text
        /// from a1 up to a3, followed by section 3 up to the next anchor. When both ids are equal,
        /// only that one section is returned.
        /// </summary>
        public string GetCertainParagraphFromStream(Stream doc, string id, string lastIncludedId)
        {
            var body = string.Empty;

            try
            {
                string fullText;
                using (var sr = new StreamReader(doc))
                {
                    fullText = sr.ReadToEnd();
                }

                var prefix = string.Format("<a id=\"a{0}\"></a>", id);
                var idx = fullText.IndexOf(prefix, StringComparison.Ordinal);
                // A missing anchor makes IndexOf return -1, so Substring throws
                // ArgumentOutOfRangeException, which the catch below turns into
                // DocumentPartException; Replace drops every copy of this exact anchor.
                body = fullText.Substring(idx).Replace(prefix, "");

                // A single section ends at the next anchor of any id, while a range ends at
                // lastIncludedId's anchor.
                var lastIdx = body.IndexOf(id != lastIncludedId ? string.Format("<a id=\"a{0}\"></a>", lastIncludedId) : "<a id=\"", StringComparison.InvariantCulture);
                // Without a terminating anchor the fragment runs to the end of the text.
                if (lastIdx != -1)
                {
                    body = body.Substring(0, lastIdx);
                }

                if (id != lastIncludedId)
                {
                    var bodyStringBuilder = new StringBuilder(body);
                    // The last section is searched in the full text, so a missing last anchor
                    // raises the same out-of-range error inside this try.
                    body = bodyStringBuilder.Append(GetCertainParagraphFromString(fullText, lastIncludedId)).ToString();
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Only the out-of-range case is translated; other exceptions propagate unchanged.
                throw new DocumentPartException();
            }

            return body;
        }

        public string GetIntro(Stream doc)
        {
            string fullText;

            using (var sr = new StreamReader(doc))
            {
                fullText = sr.ReadToEnd();
            }

            // Any anchor start counts, whatever its id; with no anchor the whole text is returned.
            var lastIdx = fullText.IndexOf("<a id=\"", StringComparison.Ordinal);

            if (lastIdx != -1)
            {
                fullText = fullText.Substring(0, lastIdx);
            }

            return fullText;
        }

        /// <summary>
        /// Extracts one anchor's section from already-read text, ending at the next anchor start;
        /// throws ArgumentOutOfRangeException when the anchor is absent.
        /// </summary>
        static string GetCertainParagraphFromString(string body, string id)
        {
            var prefix = string.Format("<a id=\"a{0}\"></a>", id);
            var idx = body.IndexOf(prefix, StringComparison.Ordinal);
            var str = body.Substring(idx).Replace(prefix, "");

            var lastIdx = str.IndexOf("<a id=\"", StringComparison.Ordinal);
            if (lastIdx != -1)
            {
                str = str.Substring(0, lastIdx);
            }

            return str;
        }
    }
}
