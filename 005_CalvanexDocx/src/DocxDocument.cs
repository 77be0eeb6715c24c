using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Docx.DocumentStructure;
using Calvanex.Docx.Elements;
using Calvanex.Docx.Factories;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Calvanex.Docx
{
    /// <summary>
    /// A .docx document read as a tree: each heading holds what follows it up to the next heading
    /// of the same or a higher level; the document's images come last.
    /// </summary>
    public class DocxDocument : IDisposable
    {
        private readonly Stream _stream;
        private readonly WordprocessingDocument _document;
        private readonly DocxObjectFactory _factory;

        private DocxDocument(Stream stream, bool ownsStream)
        {
            _stream = ownsStream ? stream : null;
            _document = WordprocessingDocument.Open(stream, false);
            _factory = new DocxObjectFactory(_document, Transformer);
        }

        /// <summary>
        /// How links and image sources are written into the HTML; set before the tree is read.
        /// </summary>
        public DocxObjectTransformer Transformer { get; } = new DocxObjectTransformer();

        /// <summary>
        /// Reads the document from a stream that stays the caller's.
        /// </summary>
        public static DocxDocument Parse(Stream stream)
        {
            return new DocxDocument(stream, false);
        }

        /// <summary>
        /// Reads the document from a stream that the document then owns: Dispose closes it (and so
        /// deletes a temporary file opened with DeleteOnClose).
        /// </summary>
        public static DocxDocument ParseTemporary(Stream stream)
        {
            return new DocxDocument(stream, true);
        }

        public IEnumerable<DocumentElement> EnumerateTree()
        {
            var body = _document.MainDocumentPart.Document.Body;
            var queue = new LazyQueue<DocumentElement>(body.Elements().Select(CreateDocumentStructureElement).Where(e => e != null));
            foreach (var element in EnumerateTree(queue, null))
            {
                yield return element;
            }

            // Images are collected while the content is built, so they are listed after it.
            foreach (var image in _factory.GetImages().ToList())
            {
                yield return new DocumentImageReference(image.Key, image.Value);
            }
        }

        /// <summary>
        /// Takes elements from the queue until a heading of the parent's level or higher. A
        /// heading's subtree reads the same queue; what the caller leaves unread of it is skipped.
        /// </summary>
        internal IEnumerable<DocumentElement> EnumerateTree(LazyQueue<DocumentElement> queue, DocumentStructureHeadingElement parent)
        {
            while (queue.TryPeek(out var next))
            {
                var heading = next as DocumentStructureHeadingElement;
                if (parent != null && heading != null && heading.OutlineLevel <= parent.OutlineLevel)
                {
                    yield break;
                }

                queue.Dequeue();
                if (heading == null)
                {
                    yield return next;
                    continue;
                }

                var subTree = EnumerateTree(queue, heading).GetEnumerator();
                heading.SetSubTreeEnumerator(subTree);
                yield return heading;
                while (subTree.MoveNext())
                {
                }
            }
        }

        private DocumentElement CreateDocumentStructureElement(OpenXmlElement element)
        {
            if (element is Paragraph paragraph)
            {
                return CreateDocumentStructureElement(_factory.CreateParagraph(paragraph));
            }

            if (element is Table table)
            {
                return new DocumentStructureTable(_factory.CreateTable(table), this);
            }

            return null;
        }

        internal DocumentStructureElement CreateDocumentStructureElement(DocxParagraph paragraph)
        {
            if (paragraph.Style?.OutlineLevel == null)
            {
                return new DocumentStructureContent(paragraph);
            }

            if (paragraph.OutlineFromRun)
            {
                return new DocumentStructureRunItem(paragraph);
            }

            return new DocumentStructureParagraphItem(paragraph);
        }

        public void Dispose()
        {
            _document.Dispose();
            _stream?.Dispose();
        }
    }
}
