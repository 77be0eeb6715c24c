/*
 * Builds small .docx files in the temp folder with the Open XML SDK, parses them with
 * DocxDocument.ParseTemporary and checks the structure tree and HTML it produces. WriteAndParse
 * defines the styles the parser relies on: two heading paragraph styles, a character style linked
 * to the first heading, and a table style with cell margins. It then fills the body from a
 * callback that receives the main part, so that callback can add image parts. Outline flattens the
 * parsed tree into one string, with each heading's subtree in brackets, and copies image bytes
 * into a dictionary keyed by image name. A single assertion can then check order, nesting and text
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Calvanex.Docx;
using Calvanex.Docx.DocumentStructure;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using Vml = DocumentFormat.OpenXml.Vml;

namespace Calvanex.UI.Tests
{
    public class DocxDocumentTests
    {
        /// <summary>
        /// WordprocessingML main namespace, used to build a smartTag element as an unknown element.
        /// </summary>
        private const string WordNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// PNG bytes that are stored as an image part and compared byte for byte after parsing.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        /// <summary>
        /// Builds a paragraph with a single text run; the style argument must be one of the style
        /// ids defined in WriteAndParse to have an effect.
        /// </summary>
        private static Paragraph P(string text, string style = null)
        {
            var paragraph = new Paragraph();
            if (style != null)
                paragraph.Append(new ParagraphProperties(new ParagraphStyleId { Val = style }));
            paragraph.Append(new Run(new Text(text)));
            return paragraph;
        }

        /// <summary>
        /// Stores the bytes as a new image part and refers to it by relationship id from a VML
        /// picture shape, the form the parser must follow to reach the image.
        /// </summary>
        private static Paragraph Picture(MainDocumentPart main, ImagePartType type, byte[] content)
        {
            var part = main.AddImagePart(type);
            using (var stream = new MemoryStream(content))
                part.FeedData(stream);
            var id = main.GetIdOfPart(part);
            return new Paragraph(new Run(new DocumentFormat.OpenXml.Wordprocessing.Picture(new Vml.Shape(new Vml.ImageData { RelationshipId = id }))));
        }

        /// <summary>
        /// Writes a .docx with the two heading styles (outline levels 0 and 1) into a temp file
        /// and opens it as the course sources do: read-only, deleted on close.
        /// </summary>
        private static DocxDocument WriteAndParse(Func<MainDocumentPart, IEnumerable<OpenXmlElement>> body, out string path)
        {
            // A Guid file name keeps tests from colliding in the shared temp folder.
            path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            // The writer is disposed before the file is reopened, so the package is complete on
            // disk when it is parsed.
            using (var doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                // Heading1Char is linked to Heading1, which the run-level heading test relies on.
                // Heading1 carries bold in its run properties. The TableGrid start and end margins
                // of 108 dxa are what the padding test reads.
                main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(
                    new Style(new StyleName { Val = "heading 1" }, new LinkedStyle { Val = "Heading1Char" },
                        new StyleParagraphProperties(new OutlineLevel { Val = 0 }), new StyleRunProperties(new Bold())) { StyleId = "Heading1", Type = StyleValues.Paragraph },
                    new Style(new StyleName { Val = "heading 2" }, new StyleParagraphProperties(new OutlineLevel { Val = 1 })) { StyleId = "Heading2", Type = StyleValues.Paragraph },
                    new Style(new StyleName { Val = "heading 1 char" }, new LinkedStyle { Val = "Heading1" }) { StyleId = "Heading1Char", Type = StyleValues.Character },
                    new Style(new StyleName { Val = "Table Grid" }, new StyleTableProperties(new TableCellMarginDefault(
                        new StartMargin { Width = "108", Type = TableWidthUnitValues.Dxa }, new EndMargin { Width = "108", Type = TableWidthUnitValues.Dxa }))) { StyleId = "TableGrid", Type = StyleValues.Table });
                main.Document = new Document(new Body(body(main)));
            }

            // DeleteOnClose removes the file when the parsed document closes the stream, which the
            // first test checks after disposing the document.
            return DocxDocument.ParseTemporary(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.DeleteOnClose));
        }

        /// <summary>
        /// Reads the tree in order, as the course generator does: a heading's subtree right after
        /// the heading. Text is the element's HTML without tags.
        /// </summary>
        private static string Outline(IEnumerable<DocumentElement> elements, IDictionary<string, byte[]> images)
        {
            var parts = new List<string>();
            foreach (var element in elements)
            {
                // Images add no entry to the outline. Their bytes are copied while the stream is
                // open, so a test can check them after the document is disposed; a repeated name
                // overwrites the earlier entry.
                if (element is DocumentImageReference image)
                {
                    using (var stream = image.OpenStream())
                    using (var copy = new MemoryStream())
                    {
                        stream.CopyTo(copy);
                        images[image.Name] = copy.ToArray();
                    }
                    continue;
                }

                // Every non-image element is cast to a structure element; any other kind would
                // throw here.
                var structure = (DocumentStructureElement)element;
                // A heading becomes tag(level):name [subtree], for example h1(0):Chapter 1 [Text 1
                // ; ...], with the tag taken from the opening tag of its HTML. For a table, each
                // opening td becomes | and each tr becomes /, so one row with cells a and b reads
                // /|a|b. Other elements give their bare text.
                if (structure is DocumentStructureHeadingElement heading)
                    parts.Add(Regex.Match(heading.GetHtml(), "^<(\\w+)").Groups[1].Value + "(" + heading.OutlineLevel + "):" + heading.Name + " [" + Outline(heading.EnumerateSubTree(), images) + "]");
                else if (structure.Type == DocumentStructureElementType.Table)
                    parts.Add("Table:" + StripTags(Regex.Replace(structure.GetHtml(), "<td[^>]*>", "|").Replace("<tr>", "/")));
                else
                    parts.Add(StripTags(structure.GetHtml()));
            }

            // An element whose text is empty still adds an entry, which shows up as an empty item
            // between separators.
            return string.Join(" ; ", parts);
        }

        /// <summary>
        /// Removes anything between angle brackets; entities are left as they are.
        /// </summary>
        private static string StripTags(string html) => Regex.Replace(html, "<[^>]+>", "");

        [Fact]
        public void Document_is_read_back_as_headings_holding_what_follows_them()
        {
            var images = new Dictionary<string, byte[]>();
            string path;
            using (var doc = WriteAndParse(main => new OpenXmlElement[]
            {
                P("Intro"),
                P("Chapter 1", "Heading1"),
                P("Text 1"),
                P("Section 1.1", "Heading2"),
                P("Text 1.1"),
                new Table(new TableProperties(), new TableGrid(new GridColumn { Width = "3000" }, new GridColumn { Width = "6000" }),
                    new TableRow(new TableCell(new TableCellProperties(), P("a")), new TableCell(new TableCellProperties(), P("b")))),
                Picture(main, ImagePartType.Png, Png),
                P("Chapter 2", "Heading1"),
                P("Text 2"),
            }, out path))
            {
                // Intro stays at the top level. Section 1.1 nests inside Chapter 1, and the table
                // and picture paragraph stay under Section 1.1 until the level-0 Chapter 2 closes
                // both. The empty item after the table is the picture paragraph, which has no text
                // once tags are stripped.
                Assert.Equal("Intro ; h1(0):Chapter 1 [Text 1 ; h2(1):Section 1.1 [Text 1.1 ; Table:/|a|b ; ]] ; h1(0):Chapter 2 [Text 2]", Outline(doc.EnumerateTree(), images));
            }

            var png = Assert.Single(images);
            // The image name is i/ followed by a 36-character GUID and .png.
            Assert.Matches("^i/[0-9a-f-]{36}\\.png$", png.Key);
            Assert.Equal(Png, png.Value);
            // Disposing the document closed the stream and so deleted the temp file.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void Run_and_paragraph_formatting_reach_the_html()
        {
            var images = new Dictionary<string, byte[]>();
            using (var doc = WriteAndParse(main =>
            {
                // The run sits inside an element the SDK has no class for; the expected span with
                // tagged shows that such runs are still read.
                var smartTag = new OpenXmlUnknownElement("w", "smartTag", WordNamespace);
                smartTag.Append(new Run(new Text("tagged")));
                return new OpenXmlElement[]
                {
                    new Paragraph(
                        new ParagraphProperties(new Justification { Val = JustificationValues.Center }, new Indentation { FirstLine = "720" }),
                        new Run(new RunProperties(new Bold()), new Text("bold")),
                        new Run(new RunProperties(new Vanish()), new Text("hidden")),
                        smartTag),
                    new Paragraph(new Run(new RunProperties(new RunStyle { Val = "Heading1Char" }), new Text("Run heading"))),
                    P("Under it"),
                };
            }, out _))
            {
                var elements = doc.EnumerateTree().GetEnumerator();
                Assert.True(elements.MoveNext());
                // Center justification becomes text-align:center, and FirstLine 720 twips becomes
                // 720 / 20 = 36pt of text-indent, which also appears on the bold span. The run
                // marked with Vanish leaves no text.
                Assert.Equal("<p style=\"text-align:center;text-indent:36pt\"><span style=\"font-weight:bold;text-indent:36pt\">bold</span><span>tagged</span></p>", ((DocumentStructureElement)elements.Current).GetHtml());
                Assert.True(elements.MoveNext());
                // The paragraph has no paragraph style, yet it parses as a heading because its run
                // uses Heading1Char, which is linked to Heading1.
                var runHeading = (DocumentStructureHeadingElement)elements.Current;
                // The bold here comes from Heading1's run properties, reached through that link;
                // Heading1Char itself sets none.
                Assert.Equal("<p style=\"\"><span style=\"font-weight:bold\">Run heading</span></p>", runHeading.GetHtml());
                Assert.Equal(DocumentStructureElementType.RunItem, runHeading.Type);
                // The run-level heading takes outline level 0 and a p tag, and the next paragraph
                // becomes its subtree.
                Assert.Equal("p(0):Run heading [Under it]", Outline(new[] { runHeading }, images));
            }
        }

        [Fact]
        public void Cell_padding_comes_from_the_table_style_margins_in_whole_pixels()
        {
            using (var doc = WriteAndParse(main => new OpenXmlElement[]
            {
                new Table(new TableProperties(new TableStyle { Val = "TableGrid" }), new TableGrid(new GridColumn { Width = "3000" }),
                    new TableRow(new TableCell(new TableCellProperties(new TableCellMargin(new TopMargin { Width = "108", Type = TableWidthUnitValues.Dxa })), P("a")))),
            }, out _))
            {
                // The table is the only element in the tree.
                var html = ((DocumentStructureElement)doc.EnumerateTree().Single()).GetHtml();
                // 108 dxa = 5.4 pt, shown as 5.4 * 1.3 = 7 px.
                Assert.Contains("padding-left: 7px;", html);
                // Top padding comes from the cell's own 108 dxa margin, left and right from the
                // TableGrid style's start and end margins.
                Assert.Contains("padding-top: 7px;", html);
                Assert.Contains("padding-right: 7px;", html);
            }
        }

        [Fact]
        public void An_image_a_browser_cannot_show_is_converted_to_png()
        {
            byte[] bmp;
            // A 3 × 2 bitmap saved as BMP serves as the image format to convert.
            using (var bitmap = new Bitmap(3, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                bmp = stream.ToArray();
            }

            var images = new Dictionary<string, byte[]>();
            using (var doc = WriteAndParse(main => new OpenXmlElement[] { Picture(main, ImagePartType.Bmp, bmp) }, out _))
            {
                // Outline is called only to fill images with the converted bytes.
                var html = Outline(doc.EnumerateTree(), images);
            }

            var image = Assert.Single(images);
            Assert.EndsWith(".png", image.Key);
            // The converted bytes must begin with the PNG signature and keep the 3 × 2 size.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Value.Take(4));
            using (var converted = Image.FromStream(new MemoryStream(image.Value)))
                Assert.Equal(new Size(3, 2), converted.Size);
        }
    }
}
