using System.Collections.Generic;

namespace Calvanex.Docx.Helpers
{
    /// <summary>
    /// File extensions of document images. Types a browser does not show are converted to PNG
    /// (ImageConversionStream), so they get ".png".
    /// </summary>
    public static class MIMEHelper
    {
        private static readonly IDictionary<string, string> BrowserImages = new Dictionary<string, string>
        {
            { "image/png", ".png" },
            { "image/jpeg", ".jpg" },
            { "image/gif", ".gif" },
            { "image/svg+xml", ".svg" },
        };

        public static string GetExtension(string contentType)
        {
            return BrowserImages.TryGetValue(contentType, out var extension) ? extension : ".png";
        }

        public static bool IsBrowserImage(string contentType)
        {
            return BrowserImages.ContainsKey(contentType);
        }
    }
}
