/*
 * Converts Open XML wordprocessing elements (tables, paragraphs, runs, hyperlinks, DrawingML and
 * VML images) into the library's Docx element model, resolving styles, borders, margins and image
 * paths along the way. CreateTable stores the table's properties and grid in fields that
 * CreateTableCell and DeleteCellsForMerge then read, and CreateTableCell dereferences those
 * fields, so it needs a prior CreateTable call. Paragraphs gather their children through
 * PopulateRuns and CreateRuns, which hand each run element to a text, drawing, picture or
 * embedded-object factory. Every image passes through SaveImage, which gives each image part one
 * generated path and records it in the dictionary GetImages returns. Many results are lazy LINQ or
 * iterator sequences, so conversion work and image saving happen only when they are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calvanex.Docx.Elements;
using Calvanex.Docx.Helpers;
using Calvanex.Docx.Styles;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Blip = DocumentFormat.OpenXml.Drawing.Blip;
using Graphic = DocumentFormat.OpenXml.Drawing.Graphic;
using BlipFill = DocumentFormat.OpenXml.Drawing.Pictures.BlipFill;
using Group = DocumentFormat.OpenXml.Vml.Group;
using ImageData = DocumentFormat.OpenXml.Vml.ImageData;
using Shape = DocumentFormat.OpenXml.Vml.Shape;

namespace Calvanex.Docx.Factories
{
    /// <summary>
    /// Holds per-document caches for images and the style lookup, plus per-table state that each
    /// CreateTable call overwrites.
    /// </summary>
    internal class DocxObjectFactory
    {
        private readonly MainDocumentPart _mainDocumentPart;
        /// <summary>
        /// Maps each generated image path to its part, and GetImages returns this same dictionary.
        /// </summary>
        private readonly IDictionary<string, ImagePart> _images;
        /// <summary>
        /// Maps a part's URI to the path already generated for it, so an image used several times
        /// keeps one path.
        /// </summary>
        private readonly IDictionary<string, string> _imagesMapping;
        /// <summary>
        /// Styles by id, used only for table style border and margin lookups; BuildStyle searches
        /// the style part directly instead.
        /// </summary>
        private readonly IDictionary<string, Style> _documentStyles;
        private readonly DocxObjectTransformer _transformer;
        /// <summary>
        /// Properties and grid of the table most recently passed to CreateTable; read by the cell
        /// border and margin lookups and by DeleteCellsForMerge.
        /// </summary>
        private TableProperties _tableProperties;
        private TableGrid _tableGrid;

        /// <summary>
        /// 914400 EMU make an inch and 72 points make an inch, so one point is 12700 EMU; for
        /// example 1905000 EMU gives 150 pt. The cast truncates toward zero.
        /// </summary>
        private static int EMUToPt(long emu)
        {
            return (int)(emu * 72f / 914400f);
        }

        /// <summary>
        /// Reads width and height from a VML style string such as "width:100.5pt;height:50pt",
        /// giving 101 and 50 because each value is rounded up. Values in other units are skipped,
        /// and a later entry for the same key replaces an earlier one. Returns true only when both
        /// sizes were found in points; on false both outputs are 0.
        /// </summary>
        private static bool TryParseSizeFromStyle(string style, out int width, out int height)
        {
            int? widthParsed = null;
            int? heightParsed = null;

            var styleContent = style.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < styleContent.Length; ++i)
            {
                // Key and value are trimmed, so " width : 10pt" matches the same as "width:10pt",
                // and the key comparison ignores case.
                var keyValue = styleContent[i].Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToArray();
                var isWidth = keyValue[0].Equals("width", StringComparison.OrdinalIgnoreCase);
                var isHeight = keyValue[0].Equals("height", StringComparison.OrdinalIgnoreCase);
                if (isWidth || isHeight)
                {
                    // The invariant culture's decimal separator applies, and
                    // AllowDecimalPoint rejects any sign, so negative sizes are ignored.
                    if (keyValue[1].EndsWith("pt", StringComparison.OrdinalIgnoreCase) && double.TryParse(keyValue[1].Substring(0, keyValue[1].Length - 2), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var value))
                    {
                        if (isWidth)
                        {
                            widthParsed = (int)Math.Ceiling(value);
                        }
                        else if (isHeight)
                        {
                            heightParsed = (int)Math.Ceiling(value);
                        }
                    }
                }
            }

            // With only one of the two sizes, CreateImageFromObject falls back to an unsized
            // DocxPictureRun.
            if (widthParsed.HasValue && heightParsed.HasValue)
            {
                width = widthParsed.Value;
                height = heightParsed.Value;
                return true;
            }

            height = width = 0;
            return false;
        }

        /// <summary>
        /// Requires the document to have a main part with a style definitions part, whose styles
        /// are indexed by id once for the factory's lifetime.
        /// </summary>
        public DocxObjectFactory(WordprocessingDocument doc, DocxObjectTransformer transformer)
        {
            _transformer = transformer;
            _mainDocumentPart = doc.MainDocumentPart;
            _images = new Dictionary<string, ImagePart>();
            _imagesMapping = new Dictionary<string, string>();
            _documentStyles = _mainDocumentPart.StyleDefinitionsPart.RootElement.Descendants<Style>().ToDictionary(e => e.StyleId.Value, c => c);
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy; it holds only the images whose runs have
        /// already been enumerated.
        /// </summary>
        public IDictionary<string, ImagePart> GetImages()
        {
            return _images;
        }

        /// <summary>
        /// Converts one cell, merging borders from the table style, the table and the cell, and
        /// keeping each side whose merged border TableCellHelper.HasBorder accepts. The cell's
        /// properties element is dereferenced directly, so it must be present. Paragraph conversion
        /// is passed on as a lazy sequence.
        /// </summary>
        public DocxTableCell CreateTableCell(TableCell cell)
        {
            DocxTableCellBorder borders = DocxTableCellBorder.None;
            var cellBorders = GetTableCellBorders(cell.TableCellProperties);
            if (cellBorders != null)
            {
                if (TableCellHelper.HasBorder(cellBorders.LeftBorder))
                {
                    borders |= DocxTableCellBorder.Left;
                }

                if (TableCellHelper.HasBorder(cellBorders.TopBorder))
                {
                    borders |= DocxTableCellBorder.Top;
                }

                if (TableCellHelper.HasBorder(cellBorders.RightBorder))
                {
                    borders |= DocxTableCellBorder.Right;
                }

                if (TableCellHelper.HasBorder(cellBorders.BottomBorder))
                {
                    borders |= DocxTableCellBorder.Bottom;
                }
            }

            // 0 stands for no gridSpan; DeleteCellsForMerge treats it as a span of 1.
            var gridSpan = 0;
            if (cell.TableCellProperties.GridSpan != null)
            {
                gridSpan = cell.TableCellProperties.GridSpan.Val.Value;
            }

            var tableCellMargin = GetTableCellMargin(cell.TableCellProperties);

            // VerticalMerge is passed on unchanged; DeleteCellsForMerge later reads it to compute
            // rowspans and to drop continuation cells.
            return new DocxTableCell(
                borders, 
                TableCellHelper.GetVerticalAlign(cell.TableCellProperties.TableCellVerticalAlignment), 
                gridSpan, 
                cell.Elements<Paragraph>().Select(CreateParagraph),
                cell.TableCellProperties.VerticalMerge,
                tableCellMargin
            );
        }

        /// <summary>
        /// Lazy: cells are converted again each time this sequence is enumerated, and the same
        /// holds for the row sequence below.
        /// </summary>
        private IEnumerable<DocxTableCell> EnumerateTableCells(TableRow row)
        {
            return row.Elements<TableCell>().Select(CreateTableCell);
        }

        public DocxTableRow CreateTableRow(TableRow row)
        {
            return new DocxTableRow(EnumerateTableCells(row));
        }

        private IEnumerable<DocxTableRow> EnumerateTableRows(Table table)
        {
            return table.Elements<TableRow>().Select(CreateTableRow);
        }        

        /// <summary>
        /// Captures the first table properties and grid children before the rows are built, because
        /// cell creation and merge handling read them from fields. First throws when either child
        /// is absent, so a table needs both.
        /// </summary>
        public DocxTable CreateTable(Table table)
        {
            _tableProperties = (TableProperties)table.ChildElements.Where(e => 
                e is TableProperties
            )?.First();
            
            _tableGrid = (TableGrid) table.ChildElements.Where(e => 
                e is TableGrid
            )?.First();

            var res = new DocxTable(
                EnumerateTableRows(table)
            ); 
                                       
            // Rows are replaced by the merged result, in which vertically merged continuation
            // cells are removed and percentage widths are added.
            res.Rows = DeleteCellsForMerge(res);

            return res;
        }

        /// <summary>
        /// Builds a hyperlink from its visible runs. The target comes from the main part's
        /// hyperlink relationship with the element's id, is null when no such relationship exists,
        /// and is then rewritten by the transformer.
        /// </summary>
        public DocxHyperlink CreateHyperlink(Hyperlink hl)
        {
            var runs = hl.Elements<Run>().Where(r => !r.IsInvisible()).SelectMany(CreateRuns).ToList();
            var hyperlink = _mainDocumentPart.HyperlinkRelationships.FirstOrDefault(r => r.Id.Equals(hl.Id?.Value));
            var hyperlinkHref = hyperlink != null ? Convert.ToString(hyperlink.Uri) : null;
            return new DocxHyperlink(runs, _transformer.DoHyperlinkHrefTransform(hyperlinkHref));
        }

        /// <summary>
        /// Appends converted children in document order: visible runs expand to their elements,
        /// smart tags are unwrapped recursively, and hyperlinks become one element each. Other
        /// children, such as bookmarks, are dropped.
        /// </summary>
        private void PopulateRuns(OpenXmlElement container, List<IDocxElement> runs)
        {
            foreach (var el in container.Elements())
            {                
                if (el is Run run && !run.IsInvisible())
                {
                    runs.AddRange(CreateRuns(run));
                }

                // Open XML SDK 2.x has no SmartTagRun: a smart tag is an unknown element, whose
                // runs are read again inside a paragraph.
                if (el is OpenXmlUnknownElement smartTagRun && smartTagRun.LocalName == "smartTag")
                {                    
                    PopulateRuns(new Paragraph { InnerXml = smartTagRun.InnerXml }, runs);
                }

                if (el is Hyperlink hl)
                {
                    runs.Add(CreateHyperlink(hl));
                }
            }
        }

        /// <summary>
        /// Builds a paragraph from its style chain and runs. Direct alignment, first-line
        /// indentation and outline level, when present, override what the style chain gave. The
        /// outline level helper also sees the runs and returns a list flag that is passed on to
        /// DocxParagraph.
        /// </summary>
        public DocxParagraph CreateParagraph(Paragraph paragraph)
        {
            var textAlign = ParagraphHelper.GetTextAlign(paragraph);
            var indentation = ParagraphHelper.GetIndentation(paragraph);
            var paragraphStyle = GetStyle(paragraph);
            var runs = new List<IDocxElement>();
            PopulateRuns(paragraph, runs);
            var outlineLevel = ParagraphHelper.GetOutlineLevel(paragraph, paragraphStyle, runs, out var textBelongsToList);

            // A style is created only when there is something to set, so an unstyled plain
            // paragraph keeps a null style; when it stays null, all three values below are null
            // and no assignment is reached.
            if (paragraphStyle == null)
            {
                if (textAlign != null || indentation != null || outlineLevel != null)
                {
                    paragraphStyle = new DocxStyle();
                }
            }

            if (textAlign != null)
            {
                paragraphStyle.TextAlign = textAlign;
            }

            if (indentation != null)
            {
                paragraphStyle.FirstLineIndent = indentation;
            }

            if (outlineLevel != null)
            {
                paragraphStyle.OutlineLevel = outlineLevel;
            }

            return new DocxParagraph(paragraphStyle, runs, textBelongsToList);
        }

        /// <summary>
        /// Empty text yields null, which CreateRuns skips, so no empty text runs are emitted. The
        /// style object is shared by every text element of the same run.
        /// </summary>
        public virtual DocxTextRun CreateTextRun(Text e, DocxStyle style)
        {
            if (string.IsNullOrEmpty(e.InnerText))
            {
                return null;
            }

            return new DocxTextRun(e.InnerText, style);
        }

        /// <summary>
        /// Reads the graphic and size from an inline drawing, or else from an anchored one. Returns
        /// null unless the graphic holds a picture blip whose embed id resolves to an image part.
        /// The extent is in EMU and becomes points, so a 1905000 by 952500 extent gives 150 by 75.
        /// </summary>
        public virtual DocxDrawingRun CreateDrawingRun(Drawing drawing)
        {
            var graphic = drawing.Inline != null ? drawing.Inline.Graphic : drawing.Anchor.Elements<Graphic>().First();
            var extent = drawing.Inline != null ? drawing.Inline.Extent : drawing.Anchor.Extent;
            // Collects the blips of pictures in the graphic data; SingleOrDefault expects at most
            // one.
            var blip = graphic.GraphicData.Elements<DocumentFormat.OpenXml.Drawing.Pictures.Picture>().SelectMany(p => p.Elements<BlipFill>()).SelectMany(bf => bf.Elements<Blip>()).SingleOrDefault();
            if (blip == null)
            {
                return null;
            }

            var imagePart = _mainDocumentPart.GetPartById(blip.Embed.Value) as ImagePart;
            if (imagePart == null)
            {
                return null;
            }

            var source = SaveImage(imagePart);
            var width = EMUToPt(extent.Cx.Value);
            var height = EMUToPt(extent.Cy.Value);
            return new DocxDrawingRun(_transformer.DoImgSrcTransform(source), width, height);
        }

        /// <summary>
        /// Handles a VML image inside an embedded object: the first shape's first image data must
        /// resolve to an image part, or null is returned. A size is used only when the shape's
        /// style gives both width and height in points.
        /// </summary>
        public virtual IDocxElement CreateImageFromObject(EmbeddedObject obj)
        {
            var shape = obj.Elements<Shape>().FirstOrDefault();
            if (shape == null)
            {
                return null;
            }

            var imageData = shape.Elements<ImageData>().FirstOrDefault();
            if (imageData == null)
            {
                return null;
            }

            var imagePart = _mainDocumentPart.GetPartById(imageData.RelationshipId.Value) as ImagePart;
            if (imagePart == null)
            {
                return null;
            }

            var source = SaveImage(imagePart);

            if (shape.Style != null && TryParseSizeFromStyle(shape.Style.Value, out var width, out var height))
            {
                return new DocxDrawingRun(_transformer.DoImgSrcTransform(source), width, height);
            }

            return new DocxPictureRun(_transformer.DoImgSrcTransform(source));
        }

        /// <summary>
        /// Yields one picture run per VML image data that resolves to an image part. When the
        /// picture holds a group, only shapes of its first group are read, and shapes outside it
        /// are not. As an iterator, it saves images only while being enumerated.
        /// </summary>
        public virtual IEnumerable<DocxPictureRun> CreatePictureRuns(Picture picture)
        {
            var shapeGroup = picture.Elements<Group>().FirstOrDefault();
            var imageDataElements = shapeGroup == null
                ? picture.Elements<Shape>().SelectMany(s => s.Elements<ImageData>())
                : shapeGroup.Elements<Shape>().SelectMany(s => s.Elements<ImageData>());

            foreach (var imageData in imageDataElements)
            {
                if (_mainDocumentPart.GetPartById(imageData.RelationshipId.Value) is ImagePart imagePart)
                {
                    var source = SaveImage(imagePart);
                    yield return new DocxPictureRun(_transformer.DoImgSrcTransform(source));
                }
            }
        }

        /// <summary>
        /// Returns a stable relative path for an image part, keyed by the part URI so that an image
        /// referenced several times is stored once. A new path is "i/" followed by a fresh GUID and
        /// the extension MIMEHelper gives for the content type, and it is recorded in both
        /// dictionaries.
        /// </summary>
        protected virtual string SaveImage(ImagePart part)
        {
            var id = part.Uri.ToString();
            if (_imagesMapping.TryGetValue(id, out var res))
            {
                return res;
            }

            res = string.Join("/", "i", Guid.NewGuid() + MIMEHelper.GetExtension(part.ContentType));
            _images.Add(res, part);
            _imagesMapping.Add(id, res);
            return res;
        }

        /// <summary>
        /// Yields the elements of one run in order. Direct bold, italic and underline only switch a
        /// value on, so a direct false does not clear a value inherited from the run style. Text,
        /// drawings and embedded objects give at most one element each, VML pictures may give
        /// several, and other children are ignored. The style is computed when enumeration starts,
        /// not at call time.
        /// </summary>
        protected virtual IEnumerable<IDocxElement> CreateRuns(Run run)
        {
            var style = GetStyle(run);

            var bold = RunPropertiesHelper.GetOnOffValue<Bold>(run.RunProperties);
            if (bold == true)
            {
                style = style ?? new DocxStyle();
                style.Bold = true;
            }

            var italic = RunPropertiesHelper.GetOnOffValue<Italic>(run.RunProperties);
            if (italic == true)
            {
                style = style ?? new DocxStyle();
                style.Italic = true;
            }

            var underline = RunPropertiesHelper.GetUnderlineValue(run.RunProperties);
            if (underline == true)
            {
                style = style ?? new DocxStyle();
                style.Underline = true;
            }

            foreach (var el in run.Elements())
            {
                IDocxElement result = null;
                if (el is Text e)
                {
                    result = CreateTextRun(e, style);
                }
                else if (el is Drawing drawing)
                {
                    result = CreateDrawingRun(drawing);
                }
                else if (el is Picture picture)
                {
                    // Pictures yield their runs directly and skip the null check below.
                    foreach (var pictureRun in CreatePictureRuns(picture))
                    {
                        yield return pictureRun;
                    }

                    continue;
                }
                else if (el is EmbeddedObject embeddedObject)
                {
                    result = CreateImageFromObject(embeddedObject);
                }

                if (result != null)
                {
                    yield return result;
                }

                result = null;
            }
        }

        /// <summary>
        /// Returns null when the run names no character style, so unstyled runs carry no style
        /// object; otherwise resolves the chain starting at that id.
        /// </summary>
        protected virtual DocxStyle GetStyle(Run run)
        {
            var runStyle = run.RunProperties?.RunStyle;
            if (runStyle?.Val == null)
            {
                return null;
            }

            var res = new DocxStyle();
            var styleId = run.RunProperties.RunStyle.Val.Value;
            var visited = new HashSet<string>();
            BuildStyle(styleId, res, visited);

            return res;
        }
        /// <summary>
        /// Resolves the paragraph's style chain, then lets bold, italic and underline read from the
        /// paragraph properties switch those values on. A paragraph without properties or without a
        /// style id gets null here; CreateParagraph may still create a style for alignment,
        /// indentation or outline level.
        /// </summary>
        protected virtual DocxStyle GetStyle(Paragraph paragraph)
        {
            if (paragraph.ParagraphProperties == null) { return null; }

            var styleId = paragraph.ParagraphProperties.ParagraphStyleId;

            if (styleId == null)
            {
                return null;
            }

            var res = new DocxStyle();
            var visited = new HashSet<string>();
            BuildStyle(styleId.Val.Value, res, visited);
            var bold = ParagraphPropertiesHelper.GetOnOffValue<Bold>(paragraph.ParagraphProperties);
            if (bold == true)
            {
                res = res ?? new DocxStyle();
                res.Bold = true;
            }

            var italic = ParagraphPropertiesHelper.GetOnOffValue<Italic>(paragraph.ParagraphProperties);
            if (italic == true)
            {
                res = res ?? new DocxStyle();
                res.Italic = true;
            }

            var underline = ParagraphPropertiesHelper.GetUnderlineValue(paragraph.ParagraphProperties);
            if (underline == true)
            {
                res = res ?? new DocxStyle();
                res.Underline = true;
            }
            return res;
        }

        /// <summary>
        /// Fills only values still unset, so the first style in the walk that defines a value wins;
        /// when a helper returns null the value stays open for later styles. The walk is depth
        /// first: the style, then its linked style's chain, then its based-on chain. For A linked
        /// to B and based on C, with B based on D, the order is A, B, D, C. The visited set stops
        /// cycles, and an id with no matching style ends that branch.
        /// </summary>
        protected virtual void BuildStyle(string styleId, DocxStyle runStyle, HashSet<string> visited)
        {
            // Only top-level styles of the style part are searched, matched by exact,
            // case-sensitive id.
            var style = _mainDocumentPart.StyleDefinitionsPart.RootElement.Elements<Style>().FirstOrDefault(s => s.StyleId.Value.Equals(styleId));
            if (style == null)
            {
                return;
            }

            visited.Add(styleId);
            var styleRunProperties = style.StyleRunProperties;
            if (styleRunProperties != null)
            {
                if (!runStyle.Bold.HasValue)
                {
                    runStyle.Bold = RunPropertiesHelper.GetOnOffValue<Bold>(styleRunProperties);
                }

                if (!runStyle.Underline.HasValue)
                {
                    runStyle.Underline = RunPropertiesHelper.GetUnderlineValue(styleRunProperties);
                }

                if (!runStyle.Italic.HasValue)
                {
                    runStyle.Italic = RunPropertiesHelper.GetOnOffValue<Italic>(styleRunProperties);
                }
            }

            var styleParagraphProperties = style.StyleParagraphProperties;
            if (styleParagraphProperties != null)
            {
                if (styleParagraphProperties.OutlineLevel != null)
                {
                    if (!runStyle.OutlineLevel.HasValue)
                    {
                        runStyle.OutlineLevel = styleParagraphProperties.OutlineLevel.Val.Value;
                    }
                }

                if(!runStyle.TextAlign.HasValue)
                {
                    runStyle.TextAlign = ParagraphHelper.GetTextAlign(style);
                }
            }

            if (style.LinkedStyle != null && !visited.Contains(style.LinkedStyle.Val.Value))
            {
                BuildStyle(style.LinkedStyle.Val.Value, runStyle, visited);
            }

            if (style.BasedOn != null && !visited.Contains(style.BasedOn.Val.Value))
            {
                BuildStyle(style.BasedOn.Val.Value, runStyle, visited);
            }
        }
        /// <summary>
        /// Merges the four outer borders side by side, with the cell over the table over the table
        /// style. A cell side set to nil or none suppresses that side even when the table or style
        /// sets it. Sides are cloned so the result holds no nodes of the document tree, and an
        /// empty element is returned when no source sets any side.
        /// </summary>
        private TableCellBorders GetTableCellBorders(TableCellProperties tableCellProperties)
        {
            TableCellBorders cellBorders = new TableCellBorders();
            TableBorders tableStyleBorders = new TableBorders();

            // A table style id missing from the dictionary leaves an empty border set for the
            // style level.
            if (_tableProperties.TableStyle != null && 
                _tableProperties.TableStyle.Val != null && 
                _documentStyles.TryGetValue(_tableProperties.TableStyle.Val.Value, out Style cellStyle))
            {
                tableStyleBorders = cellStyle.StyleTableProperties?.TableBorders ?? new TableBorders();
            }

            var tableBorders = _tableProperties?.TableBorders ?? new TableBorders();
            var cellStyleBorders = tableCellProperties?.TableCellBorders ?? new TableCellBorders();

            FillBorder(tableStyleBorders.TopBorder, tableBorders.TopBorder, cellStyleBorders.TopBorder, cellBorders);
            FillBorder(tableStyleBorders.LeftBorder, tableBorders.LeftBorder, cellStyleBorders.LeftBorder, cellBorders);
            FillBorder(tableStyleBorders.BottomBorder, tableBorders.BottomBorder, cellStyleBorders.BottomBorder, cellBorders);
            FillBorder(tableStyleBorders.RightBorder, tableBorders.RightBorder, cellStyleBorders.RightBorder, cellBorders);

            return cellBorders;
        }

        /// <summary>
        /// Picks one border for one side by precedence; only the cell level is checked for nil and
        /// none, and a table or style border is copied as it is.
        /// </summary>
        private static void FillBorder(BorderType borderTypeStyle, BorderType borderTypeTable, BorderType borderTypeCells, TableCellBorders result)
        {
            if (borderTypeCells != null)
            {
                if (borderTypeCells.Val == BorderValues.Nil || borderTypeCells.Val == BorderValues.None)
                {
                    return;
                }

                result.Append(borderTypeCells.CloneNode(true));
            }
            else if (borderTypeTable != null)
            {
                result.Append(borderTypeTable.CloneNode(true));
            }
            else if (borderTypeStyle != null)
            {
                result.Append(borderTypeStyle.CloneNode(true));
            }
        }

        /// <summary>
        /// Merges top, start, bottom and end cell margins with the same cell over table over table
        /// style precedence as the borders. A cell margin of type nil suppresses that side.
        /// </summary>
        private TableCellMargin GetTableCellMargin(TableCellProperties tableCellProperties)
        {
            TableCellMargin res = new TableCellMargin();
            TableCellMarginDefault tableStyleMargin = new TableCellMarginDefault();

            if (_tableProperties.TableStyle != null &&
                _tableProperties.TableStyle.Val != null &&
                _documentStyles.TryGetValue(_tableProperties.TableStyle.Val.Value, out Style cellStyle))
            {
                tableStyleMargin = cellStyle.StyleTableProperties?.TableCellMarginDefault ?? new TableCellMarginDefault();
            }

            var tableMargin = _tableProperties?.TableCellMarginDefault ?? new TableCellMarginDefault();
            var cellStyleMargins = tableCellProperties?.TableCellMargin ?? new TableCellMargin();

            // Start and end are first derived from left and right so that margins given only as
            // left and right take part. When the table or its style defines margins, these are the
            // document's own elements, so the derived start and end margins are added to the
            // document tree.
            SetStartEndMargin(tableStyleMargin);
            SetStartEndMargin(tableMargin);

            FillMargin(tableStyleMargin.TopMargin, tableMargin.TopMargin, cellStyleMargins.TopMargin, res);
            FillMargin(tableStyleMargin.StartMargin, tableMargin.StartMargin, cellStyleMargins.StartMargin, res);
            FillMargin(tableStyleMargin.BottomMargin, tableMargin.BottomMargin, cellStyleMargins.BottomMargin, res);
            FillMargin(tableStyleMargin.EndMargin, tableMargin.EndMargin, cellStyleMargins.EndMargin, res);

            return res;
        }

        /// <summary>
        /// Supplies start/end margins from the left/right margins, which are taken as dxa
        /// (twentieths of a point; 108 dxa = 5.4 pt). If the left/right margin is absent as well,
        /// no start/end margin is added.
        /// </summary>
        private static void SetStartEndMargin(TableCellMarginDefault tableCellMarginDefault)
        {
            if (tableCellMarginDefault.StartMargin == null && tableCellMarginDefault.TableCellLeftMargin != null)
            {
                tableCellMarginDefault.StartMargin = new StartMargin()
                {
                    Type = TableWidthUnitValues.Dxa,
                    Width = new StringValue
                    {
                        Value = tableCellMarginDefault.TableCellLeftMargin?.Width?.InnerText
                    }
                };
            }

            if (tableCellMarginDefault.EndMargin == null && tableCellMarginDefault.TableCellRightMargin != null)
            {
                tableCellMarginDefault.EndMargin = new EndMargin()
                {
                    Type = TableWidthUnitValues.Dxa,
                    Width = new StringValue()
                    {
                        Value = tableCellMarginDefault.TableCellRightMargin?.Width?.InnerText
                    }
                };
            }
        }

        /// <summary>
        /// Same precedence as FillBorder; a cell margin typed nil suppresses the side, while table
        /// and style margins are copied as they are.
        /// </summary>
        private static void FillMargin(TableWidthType marginTypeStyle, TableWidthType marginTypeTable, TableWidthType marginTypeCells, TableCellMargin result)
        {
            if (marginTypeCells != null)
            {
                if (marginTypeCells.Type == TableWidthUnitValues.Nil)
                {
                    return;
                }

                result.Append(marginTypeCells.CloneNode(true));
            }
            else if (marginTypeTable != null)
            {
                result.Append(marginTypeTable.CloneNode(true));
            }
            else if (marginTypeStyle != null)
            {
                result.Append(marginTypeStyle.CloneNode(true));
            }
        }

        /// <summary>
        /// Lays each row out on the table grid, sets rowspans for vertical merges, drops merge
        /// continuation cells and adds percentage widths. Each cell fills as many grid positions as
        /// its span, with 0 counting as 1, cut to the columns left but never below 1: with 3 grid
        /// columns and spans 2 and 2, the row becomes a, a, b. A row with more cells than columns
        /// grows past the grid width.
        /// </summary>
        public IEnumerable<DocxTableRow> DeleteCellsForMerge(DocxTable docxTable)
        {
            var rows = docxTable.Rows.ToList();
            var trTc = new List<List<DocxTableCell>>();
            var gridColumnCount = _tableGrid.Elements<GridColumn>().Count();

            foreach(var row in rows)
            {
                var tcs = new List<DocxTableCell>();

                foreach(var cell in row.Cells)
                {
                    int span = cell.Span == 0 ? 1 : cell.Span; 
                    if (span > 0 && span > gridColumnCount - tcs.Count)
                    {
                        span = Math.Max(gridColumnCount - tcs.Count, 1);
                    }

                    for (var i = 0; i < span; i++)
                    {
                        tcs.Add(cell);
                    }
                }

                trTc.Add(tcs);
            }
            
            var trTcCount = trTc.Count;
            // A restart cell, with a vMerge value, gets a rowspan counting itself plus each
            // following row whose cell at the same grid position is a continuation, with vMerge
            // but no value. A restart cell spanning several columns is met at each of its
            // positions, and once its rowspan exceeds 1 it is not counted again. The restart cell
            // also gains a bottom border.
            for (var y = 0; y < trTcCount; y++) 
                for (var x = 0; x < trTc[y].Count; x++)
            {
                var mergeCell = trTc[y][x];
                
                if (mergeCell.VerticalMerge != null && 
                    mergeCell.VerticalMerge.Val != null && 
                    mergeCell.Rowspan <= 1)
                {
                    var rowspan = 1;
                    mergeCell.Borders |= DocxTableCellBorder.Bottom;
                    
                    for (var y1 = y + 1; y1 < trTcCount; y1++)
                    {
                        // The scan stops at a row too short to reach this position, at a cell
                        // without vMerge, or at another restart; restart, continue, continue, none
                        // gives a rowspan of 3.
                        if( x >= trTc[y1].Count ||
                            trTc[y1][x].VerticalMerge == null || 
                            trTc[y1][x].VerticalMerge.Val != null)
                        {
                            break;
                        }

                        rowspan++;
                    }

                    mergeCell.Rowspan = rowspan;
                }
            }

            // Continuation cells are removed only now, after the grid scan needed them; they stay
            // in trTc and still receive widths below.
            foreach(var row in rows)
            {
                row.Cells = row.Cells.Where(c => c.VerticalMerge == null || c.VerticalMerge.Val != null).ToArray();
            }


            var width = 0;
            var percentageWidtRow = new List<double>();

            // Sum of the grid column widths divided by 100 with integer division, so a column's
            // width divided by it is its percentage: widths 3000 and 6000 give 90, then 33.33 and
            // 66.67. A total below 100 gives 0, and then no percentages are made. Unparsable
            // widths count as 0 here and are skipped below.
            var sumColspan =_tableGrid.ChildElements.OfType<GridColumn>().Sum(e=>(int.TryParse(e.Width.Value, out width) == true ? width : 0)) / 100;

            
            foreach (var element in _tableGrid.ChildElements)
            {
                if (element is GridColumn gridColumn && int.TryParse(gridColumn.Width.Value, out width) && sumColspan > 0)
                {
                    percentageWidtRow.Add(Math.Round((double)width / sumColspan, 2));
                }
            }

            // Without percentages the merged rows are returned with their widths unchanged.
            if (percentageWidtRow.Count <= 0)
            {
                return rows;
            }

            // Each grid position adds its column's percentage to the cell there, so a cell
            // spanning several columns sums them: with 33.33 and 66.67, a cell across both gets
            // 100. Positions beyond the known columns add nothing.
            foreach (var trtc in trTc)
            {
                var i = 0;

                foreach(var cell in trtc)
                {
                    if (i >= percentageWidtRow.Count)
                    {
                        break;
                    }

                    cell.Width += percentageWidtRow[i];
                    i++;
                }
            }

            return rows;
        }
    }
}
