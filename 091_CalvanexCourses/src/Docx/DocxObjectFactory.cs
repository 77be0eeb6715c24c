using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Calvanex.Courses.Docx
{
    using OVml = DocumentFormat.OpenXml.Vml;
    using ODrawing = DocumentFormat.OpenXml.Drawing;
    using OPictures = DocumentFormat.OpenXml.Drawing.Pictures;

	internal class DocxObjectFactory
    {
        private MainDocumentPart _mainDocumentPart;
        private IDictionary<string, ImagePart> _images;
        private IDictionary<string, string> _imagesMapping;
        private DocxObjectTransformer _transformer;
        
        /// <summary>
        /// Converts English Metric Units to Typographic Points
        /// 914400 EMU = 1 inch = 72pt
        /// </summary>
        /// <param name="emu"></param>
        /// <returns></returns>
        private static int EMUToPt(long emu)
        {
            return (int)(emu * 72f / 914400f);
        }

        /// <summary>
        /// Processes size style attribute to extract the width and the height values in points.
        /// </summary>
        /// <param name="style"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static bool TryParseSizeFromStyle(string style, out int width, out int height)
        {
            int? w = null, h = null;

            var styleProps = style.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string styleProp in styleProps)
            {
                var tokens = styleProp.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Trim()).ToArray();

                var isWidthProp = tokens[0].Equals("width", StringComparison.OrdinalIgnoreCase);
                var isHeightProp = tokens[0].Equals("height", StringComparison.OrdinalIgnoreCase);

                if (!(isWidthProp || isHeightProp))
                    continue;

                if (!tokens[1].EndsWith("pt", StringComparison.OrdinalIgnoreCase))
                    continue;

                double size;
                if (!double.TryParse(tokens[1].Substring(0, tokens[1].Length - 2),
                    System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out size))
                    continue;

                if (isWidthProp)
                {
                    // round the value up to int to prevent cases when the size is
                    // 13,49999999999999 rendered as 13pt instead of 14
                    w = (int)Math.Ceiling(size);
                }
                else if (isHeightProp)
                {
                    h = (int)Math.Ceiling(size);
                }

            }

            if (w != null && h != null)
            {
                width = w.Value;
                height = h.Value;
                return true;
            }

            width = height = 0;
            return false;
        }

        public DocxObjectFactory(WordprocessingDocument doc, DocxObjectTransformer transformer)
        {
            _transformer = transformer;

            _mainDocumentPart = doc.MainDocumentPart;
            _images = new Dictionary<string, ImagePart>();
            _imagesMapping = new Dictionary<string, string>();
        }

        public IDictionary<string, ImagePart> GetImages()
        {
            return _images;
        }

        public DocxTableCell CreateTableCell(TableCell cell, DocxTableCell correspondingCell, DocxTableCell previousCell)
        {
            var paragraphs = cell.Elements<Paragraph>().Select(p => CreateParagraph(p));

            DocxTableCellBorder border = DocxTableCellBorder.None;
            var borders = cell.TableCellProperties.TableCellBorders;
            if (borders != null)
            {
                // We skip left border if the cell is not the 1st in its row,
                // because the previous cell will already have the right border if any,
                // and that same border will be visible as the left border of this cell.
                if (TableCellHelper.HasBorder(borders.LeftBorder) &&
                    (previousCell == null || !previousCell.Borders.HasFlag(DocxTableCellBorder.Right)))
                {
                    border |= DocxTableCellBorder.Left;
                }

                // We skip top border if the cell is not in the 1st row of the table,
                // because the cell above this one will already have the top border if any,
                // and that same border will be visible as the bottom border of the cell above.
                if (TableCellHelper.HasBorder(borders.TopBorder) &&
                    (correspondingCell == null || !correspondingCell.Borders.HasFlag(DocxTableCellBorder.Bottom)))
                {
                    border |= DocxTableCellBorder.Top;
                }

                if (TableCellHelper.HasBorder(borders.RightBorder))
                {
                    border |= DocxTableCellBorder.Right;
                }

                if (TableCellHelper.HasBorder(borders.BottomBorder))
                {
                    border |= DocxTableCellBorder.Bottom;
                }
            }

            int colspan = 0;


            if (cell.TableCellProperties.GridSpan != null)
            {
                colspan = cell.TableCellProperties.GridSpan.Val.Value;
            }

            int width = 0;
            var cellWidth = cell.TableCellProperties.TableCellWidth;
            if (cellWidth != null && cellWidth.Width != null && int.TryParse(cellWidth.Width.Value, out width))
                width /= 20; //twips to points
            DocxTableCellVerticalAlign valign = TableCellHelper.GetVerticalAlign(cell.TableCellProperties.TableCellVerticalAlignment);

            return new DocxTableCell(border, valign, colspan, width, paragraphs);
        }

        private IEnumerable<DocxTableCell> EnumerateTableCells(TableRow row, DocxTableRow previousRow)
        {
            DocxTableCell previousCell = null;
            int i = 0;
            foreach (var c in row.Elements<TableCell>())
            {
                DocxTableCell correspondingCell = null;
                if (previousRow != null)
                    correspondingCell = previousRow.Cells.ElementAtOrDefault(i) ?? previousRow.Cells.Last();

                previousCell = CreateTableCell(c, correspondingCell, previousCell);
                i++;
                yield return previousCell;
                correspondingCell = null;
            }
        }

        public DocxTableRow CreateTableRow(TableRow row, DocxTableRow previousRow)
        {
            return new DocxTableRow(EnumerateTableCells(row, previousRow));
        }

        private IEnumerable<DocxTableRow> EnumerateTableRows(Table table)
        {
            DocxTableRow previousRow = null;
            foreach (var r in table.Elements<TableRow>())
            {
                previousRow = CreateTableRow(r, previousRow);
                yield return previousRow;
            }
        }

        public DocxTable CreateTable(Table table)
        {
            return new DocxTable(EnumerateTableRows(table));
        }

        public DocxHyperlink CreateHyperlink(DocumentFormat.OpenXml.Wordprocessing.Hyperlink hl)
        {
            IEnumerator<OpenXmlElement> oeEnumerator = hl.Elements().GetEnumerator();
            var runs = new List<IDocxElement>();
            while (oeEnumerator.MoveNext())
            {
                var run = oeEnumerator.Current as Run;
                if (run != null && !RunHelper.IsInvisible(run))
                {
                    runs.AddRange(CreateRuns(run, oeEnumerator));
                }
            }

            var rel = _mainDocumentPart.HyperlinkRelationships
                .FirstOrDefault(r => r.Id.Equals(hl.Id));

            var href = rel != null ? System.Convert.ToString(rel.Uri) : null;

            return new DocxHyperlink(runs, _transformer.DoHyperlinkHrefTransform(href));
        }

        private void PopulateRuns(OpenXmlElement container, List<IDocxElement> runs)
        {
            IEnumerator<OpenXmlElement> oeEnumerator = container.Elements().GetEnumerator();
            while (oeEnumerator.MoveNext())
            {
                var child = oeEnumerator.Current;
                var smartTagRun = child as SmartTagRun;
                if (smartTagRun != null)
                {
                    PopulateRuns(smartTagRun, runs);
                }

                var hyperlink = child as Hyperlink;
                if (hyperlink != null)
                {
                    runs.Add(CreateHyperlink(hyperlink));
                }

                var run = child as Run;
                if (run != null && !RunHelper.IsInvisible(run))
                {
                    runs.AddRange(CreateRuns(run, oeEnumerator));
                }
            }
        }

        public DocxParagraph CreateParagraph(Paragraph paragraph)
        {
            DocxTextAlign? textAlign = ParagraphHelper.GetTextAlign(paragraph);
            int? indentation = ParagraphHelper.GetIndentation(paragraph);

            /* get paragraph's style */
            DocxStyle style = GetStyle(paragraph);

            var runs = new List<IDocxElement>();
            PopulateRuns(paragraph, runs);

            bool outlineFromRun;
            int? outlineLevel = ParagraphHelper.GetOutlineLevel(paragraph, style, runs, out outlineFromRun);

            // create new style if paragraph has specific formatting but does not have style
            if (style == null && (textAlign.HasValue || indentation.HasValue || outlineLevel.HasValue))
            {
                style = new DocxStyle();
            }

            if (textAlign != null)
            {
                style.TextAlign = textAlign;
            }
            if (indentation != null)
            {
                style.FirstLineIndent = indentation;
            }
            if (outlineLevel != null)
            {
                style.OutlineLevel = outlineLevel;
            }

            return new DocxParagraph(style, runs, outlineFromRun);
        }

        public virtual DocxTextRun CreateTextRun(Text e, DocxStyle style)
        {
            if (string.IsNullOrEmpty(e.InnerText))
                return null;

            return new DocxTextRun(e.InnerText, style);
        }

        public virtual DocxDrawingRun CreateDrawingRun(DocumentFormat.OpenXml.Wordprocessing.Drawing drawing)
        {
            var graphic = drawing.Inline != null
                ? drawing.Inline.Graphic
                : drawing.Anchor.Elements<ODrawing.Graphic>().First();
            var extent = drawing.Inline != null
                ? drawing.Inline.Extent
                : drawing.Anchor.Extent;

            var blip = graphic.GraphicData.Elements<OPictures.Picture>()
                .SelectMany(p => p.Elements<OPictures.BlipFill>())
                .SelectMany(bf => bf.Elements<ODrawing.Blip>())
                .SingleOrDefault();

            if (blip == null)
                return null;

            var imgPart = _mainDocumentPart.GetPartById(blip.Embed.Value) as ImagePart;
            if (imgPart == null)
                return null;

            var imgSrc = SaveImage(imgPart);
            var width = EMUToPt(extent.Cx.Value);
            var height = EMUToPt(extent.Cy.Value);

            return new DocxDrawingRun(_transformer.DoImgSrcTransform(imgSrc), width, height); // pt
        }

        /// <summary>
        /// Creates image from MS Equation Editor which appears as EmbeddedObject.
        /// </summary>
        /// <returns></returns>
        public virtual IDocxElement CreateImageFromObject(EmbeddedObject obj)
        {
            var shape = obj.Elements<OVml.Shape>().FirstOrDefault();
            if (shape == null)
                return null;

            var imgData = shape.Elements<OVml.ImageData>().FirstOrDefault();

            if (imgData == null) return null;

            var imgPart = _mainDocumentPart.GetPartById(imgData.RelationshipId.Value) as ImagePart;
            if (imgPart == null) return null;

            var src = SaveImage(imgPart);

            int width = 0, height = 0;

            if (shape.Style != null && TryParseSizeFromStyle(shape.Style.Value, out width, out height))
            {
                return new DocxDrawingRun(_transformer.DoImgSrcTransform(src), width, height);
            }

            return new DocxPictureRun(_transformer.DoImgSrcTransform(src), width, height);
        }

        /// <summary>
        /// Creates image from canvas.
        /// Drawn images in Word documents are stored in VML format. VML format is being deprecated
        /// by Microsoft, but no better alternative is yet available for this case to extract picture's properties.
        /// Word stores worked out graphics in two formats: VML and new one. This method exports pictures from
        /// legacy VML format. DrawingRun class exports images from the new format.
        /// </summary>
        /// <param name="picture"></param>
        /// <returns></returns>
		public virtual IEnumerable<DocxPictureRun> CreatePictureRuns(Picture picture)
		{
			var group = picture.Elements<OVml.Group>().FirstOrDefault();
			var shapes = group == null ? picture.Elements<OVml.Shape>() : group.Elements<OVml.Shape>();
		    foreach (var shape in shapes)
		    {
		        var imgData = shape.Elements<OVml.ImageData>().FirstOrDefault();
		        if (imgData == null)
		        {
		            continue;
		        }
                
		        var picturePart = _mainDocumentPart.GetPartById(imgData.RelationshipId.Value) as ImagePart;

                if (picturePart == null)
                    continue;

                int width = 0, height = 0;

                if (shape.Style != null)
                {
                    TryParseSizeFromStyle(shape.Style.Value, out width, out height);
                }

                string src = SaveImage(picturePart);

                yield return new DocxPictureRun(_transformer.DoImgSrcTransform(src), width, height);
            }
        }

        /// <summary>
        /// Creates Docx run for a field that spans multiple runs. A field like that contains 
        /// an instruction and result of the instruction (for example page number). Fields are indicated
        /// by FieldChar elements. Every field has a FieldChar with FieldCharType=Begin and
        /// corresponding FieldChar with FieldCharType=End.
        /// Instruction is specified using FieldCode elements which are also children of Run.
        /// </summary>
        /// <param name="enumerator"></param>
        /// <returns></returns>
        public virtual IDocxElement CreateComplexFieldRun(IEnumerator<OpenXmlElement> enumerator)
        {
            if (enumerator == null)
            {
                throw new ArgumentNullException("enumerator");
            }

            var fieldResultRuns = new List<IDocxElement>();
            var fieldInstructions = new List<FieldCode>();

            while (enumerator.MoveNext())
            {
                var child = enumerator.Current;
                if (child is Run)
                {
                    fieldInstructions.AddRange(child.Elements<FieldCode>());

                    // we either encountered a fieldCode element or FieldChar of type End
                    if (child.Elements<FieldCode>().Count() > 0 ||
                        child.Elements<FieldChar>().Any(fc => fc.FieldCharType == FieldCharValues.End))
                    {
                        return new DocxComplexField(fieldInstructions, fieldResultRuns, _transformer);
                    }

                    // if we have not yet encountered a fieldCode element then the run contains part of
                    // the field result
                    fieldResultRuns.AddRange(CreateRuns((Run)child, enumerator));
                }
                else if (child is Paragraph)
                {
                    fieldResultRuns.Add(CreateParagraph((Paragraph)child));
                }
            }

            throw new InvalidOperationException("Failed to create complex field - " +
                "corresponding FieldChar of FieldCharType = FieldCharValues.End is not found.");
        }

        protected virtual string SaveImage(ImagePart part)
        {
            var uri = part.Uri.ToString();
            string id;
            if (_imagesMapping.TryGetValue(uri, out id))
            {
                return id;
            }

            id = string.Join("/", "i",  Guid.NewGuid().ToString() + MIMEHelper.GetExtension(part.ContentType));
            
            _images.Add(id, part);
            _imagesMapping.Add(uri, id);

            return id;
        }

        protected virtual IEnumerable<IDocxElement> CreateRuns(Run run, IEnumerator<OpenXmlElement> enumerator)
        {
            if (run == null)
            {
                throw new ArgumentNullException("run");
            }

            DocxStyle style = GetStyle(run);
            /* bold, italic, underline are handled at the run level, we must make sure style is not null */
            var isBold = RunPropertiesHelper.GetOnOffValue<Bold>(run.RunProperties);
            if (isBold == true)
            {
                style = style ?? new DocxStyle();
                style.Bold = true;
            }

            var isItalic = RunPropertiesHelper.GetOnOffValue<Italic>(run.RunProperties);
            if (isItalic == true)
            {
                style = style ?? new DocxStyle();
                style.Italic = true;
            }

            var isUnderline = RunPropertiesHelper.GetUnderlineValue(run.RunProperties);
            if (isUnderline == true)
            {
                style = style ?? new DocxStyle();
                style.Underline = true;
            }

            /* create content */
            foreach (var e in run.Elements())
            {
                IDocxElement result = null;
                if (e is Text)
                {
                    result = CreateTextRun((Text)e, style);
                }
                else if (e is DocumentFormat.OpenXml.Wordprocessing.Drawing)
                {
                    result = CreateDrawingRun((DocumentFormat.OpenXml.Wordprocessing.Drawing)e);
                }
                else if (e is DocumentFormat.OpenXml.Wordprocessing.Picture)
                {
                    foreach (var pict in CreatePictureRuns((DocumentFormat.OpenXml.Wordprocessing.Picture)e))
                    {
                        yield return pict;
                    }
                }
                else if (e is DocumentFormat.OpenXml.Wordprocessing.EmbeddedObject)
                {
                    result = CreateImageFromObject((DocumentFormat.OpenXml.Wordprocessing.EmbeddedObject)e);
                }
                else if (e is FieldChar)
                {
                    var fc = (FieldChar)e;
                    // start of field spanning multiple runs
                    if (fc.FieldCharType == FieldCharValues.Begin)
                    {
                        result = CreateComplexFieldRun(enumerator);
                    }
                }

                if (result != null)
                {
                    yield return result;
                }
                result = null;
            }
        }

        protected virtual DocxStyle GetStyle(Run run)
        {
            if (run.RunProperties == null || run.RunProperties.RunStyle == null || run.RunProperties.RunStyle.Val == null)
                return null;

            var runStyle = new DocxStyle();

            var styleId = run.RunProperties.RunStyle.Val.Value;
            var visited = new HashSet<string>();

            BuildStyle(styleId, runStyle, visited);
            return runStyle;
        }

        protected virtual DocxStyle GetStyle(Paragraph paragraph)
        {
            if (paragraph.ParagraphProperties == null)
                return null;

            var style = paragraph.ParagraphProperties.ParagraphStyleId;

            if (style == null)
                return null;

            var paragraphStyle = new DocxStyle();
            var visited = new HashSet<string>();

            BuildStyle(style.Val.Value, paragraphStyle, visited);

            if (ParagraphPropertiesHelper.GetOnOffValue<Bold>(paragraph.ParagraphProperties) == true)
            {
                paragraphStyle = paragraphStyle ?? new DocxStyle();
                paragraphStyle.Bold = true;
            }

            if (ParagraphPropertiesHelper.GetOnOffValue<Italic>(paragraph.ParagraphProperties) == true)
            {
                paragraphStyle = paragraphStyle ?? new DocxStyle();
                paragraphStyle.Italic = true;
            }

            if (ParagraphPropertiesHelper.GetUnderlineValue(paragraph.ParagraphProperties) == true)
            {
                paragraphStyle = paragraphStyle ?? new DocxStyle();
                paragraphStyle.Underline = true;
            }

            return paragraphStyle;
        }

        /// <summary>
        /// Constructs a style for a Run by resolving and accumulating styles from linked and parent styles.
        /// </summary>
        /// <param name="styleId">Style id of the style to be resolved. If the style does not exist then the method does nothing.</param>
        /// <param name="runStyle">Style to be constructed.</param>
        /// <param name="visited">Collection of styles that were already resolved</param>
        protected virtual void BuildStyle(string styleId, DocxStyle runStyle, HashSet<string> visited)
        {
            var style = _mainDocumentPart.StyleDefinitionsPart.RootElement.Elements<DocumentFormat.OpenXml.Wordprocessing.Style>()
                .FirstOrDefault(s => s.StyleId.Value.Equals(styleId));

            if (style == null) return;

            visited.Add(styleId);
            
            /* style can be based on another style and be a part of linked style */
            var runProperties = style.StyleRunProperties;
            if (runProperties != null)
            {
                if (runStyle.Bold == null)
                {
                    runStyle.Bold = RunPropertiesHelper.GetOnOffValue<Bold>(runProperties);
                }
                if (runStyle.Underline == null)
                {
                    runStyle.Underline = RunPropertiesHelper.GetUnderlineValue(runProperties);
                }
                if (runStyle.Italic == null)
                {
                    runStyle.Italic = RunPropertiesHelper.GetOnOffValue<Italic>(runProperties);
                }
            }

            var paragraphProps = style.StyleParagraphProperties;
            if (paragraphProps != null)
            {
                if (paragraphProps.OutlineLevel != null && runStyle.OutlineLevel == null)
                {
                    runStyle.OutlineLevel = paragraphProps.OutlineLevel.Val.Value;
                }
                if (runStyle.TextAlign == null)
                {
                    runStyle.TextAlign = ParagraphHelper.GetTextAlign(style);
                }
            }

            /* get style from the referenced style (e.g. caption's run props may be inherited from code) */
            if (style.LinkedStyle != null && !visited.Contains(style.LinkedStyle.Val.Value))
            {
                BuildStyle(style.LinkedStyle.Val.Value, runStyle, visited);
            }

            /* get style from the parent style */
            if (style.BasedOn != null && !visited.Contains(style.BasedOn.Val.Value))
            {
                BuildStyle(style.BasedOn.Val.Value, runStyle, visited);
            }
		}
    }
}
