/*
 * Checks an uploaded icon's extension, shrinks the icon to a fixed 32×32 and writes it to the
 * platform icons folder, then hands the name and path to CustomIconsCache. ResizeAndSave runs the
 * flow: GetImageFormatGuid checks the format, a static lock guards folder creation, and Delete
 * removes the previous icon. SVG is then rewritten as XML by ResizeSVG, while raster files are
 * redrawn through ResizeImage. FormatIsCorrect applies the same extension test for callers.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using Calvanex.Courses.Caching;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Extensions;
    using ServiceStack.Text;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Prepare = Calvanex.I18N.Calvanex.Prepare;

    public class CustomIconsStore : ICustomIconsStore
    {
        /// <summary>
        /// Maps extensions to GDI+ format Guids, with jpg and jpeg sharing one entry. An extension
        /// that is not listed comes back as Guid.Empty.
        /// </summary>
        private readonly Dictionary<string, Guid> _guidsOfImageFomats;

        /// <summary>
        /// Every saved icon, raster or SVG, gets these dimensions, and the source aspect ratio is
        /// not kept.
        /// </summary>
        private const int WidthIcon = 32;
        private const int HeightIcon = 32;

        public CustomIconsStore()
        {
            _guidsOfImageFomats = new Dictionary<string, Guid>()
            {
                { "jpg", ImageFormat.Jpeg.Guid },
                { "jpeg", ImageFormat.Jpeg.Guid },
                { "bmp", ImageFormat.Bmp.Guid },
                { "png", ImageFormat.Png.Guid }
            };
        }

        public void ResizeAndSave(HttpPostedFileBase file, string iconFileName, string oldFileName)
        {
            var fileExt = Path.GetExtension(file.FileName).Replace(".", "").ToLowerInvariant();
            var format = GetImageFormatGuid(fileExt);
            // SVG has no GDI+ format Guid, so it is let through by name. For example, "gif" maps
            // to Guid.Empty and throws here before anything on disk changes.
            if (format == Guid.Empty && fileExt != "svg")
            {
                throw new Exception(Prepare.InvalidImageFormat);
            }
            // Only the folder existence check and creation are serialized, through the static
            // _lock shared by every instance.
            lock (_lock)
            {
                if (!Directory.Exists(PlatformPaths.Default.Icons))
                {
                    Directory.CreateDirectory(PlatformPaths.Default.Icons);
                }
            }

            // The old icon is removed by base name, so every file with that name and any extension
            // goes. For example, "abc.png" deletes both abc.png and abc.svg.
            if (!string.IsNullOrEmpty(oldFileName))
            {
                Delete(Path.GetFileNameWithoutExtension(oldFileName));
            }
            // iconFileName is used exactly as given. The bytes written follow the uploaded file's
            // format, not this name's extension.
            var destinationFilePath = Path.Combine(PlatformPaths.Default.Icons, iconFileName);
            using (var stream = file.InputStream)
            {
                if (fileExt == "svg")
                {
                    var svgDoc = XDocument.Load(stream);
                    ResizeSVG(svgDoc, WidthIcon, HeightIcon);
                    svgDoc.Save(destinationFilePath);
                }
                else
                {
                    using (Image image = Image.FromStream(stream))
                    using (var bitmap = ResizeImage(image, WidthIcon, HeightIcon))
                    {
                        // Encodes in the upload's own format, rebuilt from its Guid in
                        // _guidsOfImageFomats.
                        bitmap.Save(destinationFilePath, new ImageFormat(format));
                    }
                }
            }
            CustomIconsCache.Add(iconFileName, destinationFilePath);
        }

        public void Delete(string fileName)
        {
            if (!Directory.Exists(PlatformPaths.Default.Icons))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(PlatformPaths.Default.Icons, fileName + ".*"))
            {
                File.Delete(file);
            }
        }

        public bool FormatIsCorrect(string fileName)
        {
            var extemsion = Path.GetExtension(fileName).Replace(".", "");
            return GetImageFormatGuid(extemsion) != Guid.Empty || extemsion == "svg";
        }

        /// <summary>
        /// Stretches the whole source into a width×height bitmap with bicubic sampling. The caller
        /// owns and disposes the returned Bitmap.
        /// </summary>
        private Bitmap ResizeImage(Image image, int width, int height)
        {
            var destRect = new Rectangle(0, 0, width, height);
            var dstBitmap = new Bitmap(width, height);

            // Copies the source DPI so the saved file reports the upload's resolution.
            dstBitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(dstBitmap))
            {
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    // TileFlipXY mirrors edge pixels during sampling, which stops the transparent
                    // outside from bleeding into the edges.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }
            return dstBitmap;
        }

        /// <summary>
        /// Sets width and height on the first svg element in the SVG namespace and strips size
        /// declarations from its inline style. For example, "width:100px; fill:red" becomes
        /// "fill:red". Any declaration containing width or height, stroke-width included, is
        /// dropped.
        /// </summary>
        private void ResizeSVG(XDocument svg, int widthIcon, int heightIcon)
        {
            var root = svg.Descendants(XName.Get("svg", "http://www.w3.org/2000/svg")).FirstOrDefault();
            var width = root.Attribute("width");
            var height = root.Attribute("height");
            var style = root.Attribute("style");

            if (width == null)
            {
                root.Add(new XAttribute("width", widthIcon));
            }
            else
            {
                root.SetAttributeValue("width", widthIcon);
            }

            if (height == null)
            {
                root.Add(new XAttribute("height", heightIcon));
            }
            else
            {
                root.SetAttributeValue("height", heightIcon);
            }

            if (style != null)
            {
                var newStyle = string.Join("; ", style.Value
                .Split(";")
                .Where(s => !s.Contains("width") && !s.Contains("height"))
                .Select(s => s.Trim()));
                style.SetValue(newStyle);
            }
        }

        /// <summary>
        /// Lower-cases and trims before the lookup, so " PNG" matches png.
        /// </summary>
        private Guid GetImageFormatGuid(string extemsion)
        {
            extemsion = extemsion.ToLower().Trim();
            return _guidsOfImageFomats.ContainsKey(extemsion) ? _guidsOfImageFomats[extemsion] : Guid.Empty;
        }

        private static object _lock = new object();
    }
}
