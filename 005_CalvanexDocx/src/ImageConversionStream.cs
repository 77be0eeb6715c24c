using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Calvanex.Docx.Helpers;
using DocumentFormat.OpenXml.Packaging;

namespace Calvanex.Docx
{
    /// <summary>
    /// The content of a document image: as stored when a browser shows its type, else converted to
    /// PNG (the extension MIMEHelper gives it).
    /// </summary>
    internal class ImageConversionStream : MemoryStream
    {
        public ImageConversionStream(ImagePart part)
            : base(Read(part), false)
        {
        }

        private static byte[] Read(ImagePart part)
        {
            using (var source = part.GetStream(FileMode.Open, FileAccess.Read))
            using (var result = new MemoryStream())
            {
                if (MIMEHelper.IsBrowserImage(part.ContentType))
                {
                    source.CopyTo(result);
                }
                else
                {
                    using (var image = Image.FromStream(source))
                    {
                        image.Save(result, ImageFormat.Png);
                    }
                }

                return result.ToArray();
            }
        }
    }
}
