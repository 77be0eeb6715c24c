/*
 * Converts a Docx document into package entries under a given directory. WriteDocument parses the
 * source and walks its element tree with RecursiveWrite. The walk streams the full HTML of the
 * document into one temporary file and a nested heading list into another. It also writes each
 * heading section as an item object plus a content fragment and copies embedded images. Afterwards
 * the top-level heading ids go to /.heading, and both temporary files are copied into the package
 * as /.wholeText and /.wholeHeading. Derived classes can change how items, content or the parsed
 * document are produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calvanex.Briefing.Instructions;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;
using Calvanex.Docx;
using Calvanex.Docx.DocumentStructure;
using DocumentItemStub = Calvanex.Briefing.Instructions.DocumentItemStub;

namespace Calvanex.Briefing.Package
{
    public class DocumentPackager
    {
        public DocumentPackager(ICoursePackageWriter writer)
        {
            _writer = writer;
        }

        private ICoursePackageWriter _writer;
		protected ICoursePackageWriter Writer { get { return _writer; } }

        /// <summary>
        /// The target is the directory joined with the path, for example docs plus /items/{id}
        /// gives docs/items/{id}; WriteDocument has already trimmed slashes from the directory.
        /// </summary>
        protected virtual void WriteDocumentItem(string directory, string path, DocumentItemStub stub)
        {
            _writer.WriteObject(PackagePartitionType.Course, directory + path, stub);
        }

        protected virtual void WriteDocumentItemContent(string directory, string path, string content)
        {
            _writer.WriteText(PackagePartitionType.Course, content, directory + path);
        }

        /// <summary>
        /// HTML written here goes to the whole text and, when inside a heading section, also to
        /// that heading's content buffer.
        /// </summary>
        private static void WriteHtmlToWholeTextAndParent(string html, TextWriter wholeText, StringBuilder parentText)
        {
            wholeText.Write(html);

            if (parentText != null)
                parentText.Append(html);
        }

        /// <summary>
        /// ulOpened records whether this level has opened a &lt;ul&gt; in the heading list. Only a
        /// call with closeUlIfOpened set closes it, so list elements, which pass false and share
        /// the caller's flag, leave the closing to the enclosing level. parentText collects the
        /// current heading section's HTML, and parentStub is the nearest named heading that
        /// receives child ids.
        /// </summary>
        private void RecursiveWrite(string directory, IList<Guid> topHeading, TextWriter wholeText, TextWriter wholeHeading,
            IEnumerable<DocumentElement> collection, ref bool ulOpened, bool closeUlIfOpened, StringBuilder parentText = null, DocumentItemStub parentStub = null)
        {
            // index counts only heading elements among these siblings, so the first three headings
            // get orders 1000, 2000 and 3000.
            var index = 0;
            foreach (var element in collection)
            {
                var structureElement = element as DocumentStructureElement;

                // An element that is not a structure element is used only if it is an image
                // reference; it is copied to directory/images/ with leading slashes trimmed from
                // its name and adds no HTML.
                if (structureElement == null)
                {
                    var image = element as DocumentImageReference;
                    if (image != null)
                    {
                        using (var stream = image.OpenStream())
                            _writer.WriteStream(PackagePartitionType.Course, stream, directory + "/images/" + image.Name.TrimStart('/'));
                    }
                }

                else if (structureElement.Type == DocumentStructureElementType.Picture)
                    WriteHtmlToWholeTextAndParent(structureElement.GetHtml(), wholeText, parentText);

                else if (structureElement.Type == DocumentStructureElementType.List || structureElement.Type == DocumentStructureElementType.OrderedList ||
                         structureElement.Type == DocumentStructureElementType.UnorderedList)
                {
                    // The list's children are written between its opening and closing tags, using
                    // the same section buffer and parent, so list contents stay part of the
                    // enclosing heading's content.
                    var collectionElement = (DocumentStructureHierarchicalElement)structureElement;

                    WriteHtmlToWholeTextAndParent(collectionElement.GetOpeningTagHtml(), wholeText, parentText);

                    RecursiveWrite(directory, topHeading, wholeText, wholeHeading, collectionElement.EnumerateSubTree(), ref ulOpened, false, parentText, parentStub);
                    WriteHtmlToWholeTextAndParent(collectionElement.GetClosingTagHtml(), wholeText, parentText);
                }

                else if (structureElement is DocumentStructureHeadingElement)
                {
                    var heading = (DocumentStructureHeadingElement)structureElement;
                    // A heading with a blank or whitespace name gets no anchor, no heading-list
                    // entry and no item file. Its children are attached to the enclosing parent
                    // stub instead of to it.
                    var hasName = !string.IsNullOrWhiteSpace(heading.Name);
                    var stub = new DocumentItemStub { Id = Guid.NewGuid(), Name = heading.Name, Parent = parentStub == null ? (Guid?)null : parentStub.Id, Order = ++index * 1000 };
                    var anchorClass = "item-anchor";

                    // Only named elements of type Heading enter the heading list and get a
                    // paragraph-anchor; other named heading elements get an item-anchor in the
                    // text only.
                    if (heading.Type == DocumentStructureElementType.Heading && hasName)
                    {
                        if (!ulOpened)
                        {
                            wholeHeading.Write("<ul>");
                            ulOpened = true;
                        }

                        // For example, an outline level 2 heading named A&B gives <li
                        // class="level-2"><div data-anchor="a{id}">A&amp;B</div>, which matches
                        // the a{id} anchor written into the whole text.
                        wholeHeading.Write("<li class=\"level-{0}\"><div data-anchor=\"a{1}\">{2}</div>", heading.OutlineLevel, stub.Id, System.Net.WebUtility.HtmlEncode(heading.Name));
                        anchorClass = "paragraph-anchor";
                    }

                    if (hasName)
                        wholeText.Write("<a id=\"a{0}\" class=\"{1}\"></a>", stub.Id, anchorClass);

                    // The heading's own HTML goes only to the whole text, not into the parent's
                    // section buffer.
                    wholeText.Write(structureElement.GetHtml());

                    if (parentStub != null)
                        parentStub.Items.Add(stub.Id);
                    
                    // Each heading starts a fresh content buffer and its own ul flag, so the list
                    // of its sub-headings is opened and closed inside this heading's <li>.
                    var sb = new StringBuilder();
                    var currentUlOpened = false;

                    RecursiveWrite(directory, topHeading, wholeText, wholeHeading, heading.EnumerateSubTree(), ref currentUlOpened, true, sb, hasName ? stub : parentStub);

                    if (heading.Type == DocumentStructureElementType.Heading && hasName)
                        wholeHeading.Write("</li>");

                    var itemId = stub.Id.ToString();

                    // Only named headings at outline level 0 are recorded as top-level entries for
                    // /.heading.
                    if (heading.OutlineLevel == 0 && hasName)
                        topHeading.Add(stub.Id);

                    if (hasName)
                        WriteDocumentItem(directory, "/items/" + itemId, stub);

                    // Content is written for every heading, named or not, under its stub id. It
                    // holds only the HTML collected from the heading's subtree, not the heading
                    // itself.
                    WriteDocumentItemContent(directory, "/content/" + itemId, sb.ToString());
                }
            }

            // For example, two named headings at one level produce <ul><li>…</li><li>…</li></ul>
            // in the heading list.
            if (ulOpened && closeUlIfOpened)
                wholeHeading.Write("</ul>");
        }

        protected virtual DocxDocument ConvertDocument(Stream source)
        {
            return DocxDocument.Parse(source);
        }

        /// <summary>
        /// The source must be seekable because it is rewound before parsing. Both temporary HTML
        /// files get unique names in the system temp directory.
        /// </summary>
        public void WriteDocument(Stream source, string directory)
        {
            directory = directory.Trim('/');

            source.Seek(0, SeekOrigin.Begin);

            var tempPath = Path.GetTempPath();

            var wholeHeadingPath = Path.Combine(tempPath, Guid.NewGuid() + ".html");
            var wholeTextPath = Path.Combine(tempPath, Guid.NewGuid() + ".html");

            var heading = new DocumentHeadingStub { Headings = new List<Guid>() };

            try
            {
                using (var document = ConvertDocument(source))
                {
                    var ulOpened = false;

                    // Both writers are closed before the files are copied into the package below,
                    // so the copies include all of the written HTML.
                    using (var wholeHeading = File.CreateText(wholeHeadingPath))
                    using (var wholeText = File.CreateText(wholeTextPath))
                        RecursiveWrite(directory, heading.Headings, wholeText, wholeHeading, document.EnumerateTree(), ref ulOpened, true, null, null);

                    _writer.WriteObject(PackagePartitionType.Course, directory + "/.heading", heading);
                    _writer.WriteFile(PackagePartitionType.Course, wholeTextPath, directory + "/.wholeText");
                    _writer.WriteFile(PackagePartitionType.Course, wholeHeadingPath, directory + "/.wholeHeading");
                }
            }
            finally
            {
                // The temporary HTML files are removed even when parsing or writing fails.
                if (File.Exists(wholeHeadingPath))
                    File.Delete(wholeHeadingPath);

                if (File.Exists(wholeTextPath))
                    File.Delete(wholeTextPath);
            }
        }
    }
}
