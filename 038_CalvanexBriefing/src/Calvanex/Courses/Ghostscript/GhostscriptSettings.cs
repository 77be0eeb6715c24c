using System.Drawing;

namespace Calvanex.Courses.Ghostscript
{
    class GhostscriptSettings
    {
        public GhostscriptSettings()
        {
            this.Page = new GhostscriptPages();
            this.Size = new GhostscriptPageSize();
        }

        /// <summary>
        /// Определяет устройство конвертации
        /// </summary>
        public GhostscriptDevices Device { get; set; }

        /// <summary>
        /// Определяет диапазон извлекаемых страниц 
        /// </summary>
        public GhostscriptPages Page { get; set; }

        /// <summary>
        /// Определяет качество изображения
        /// </summary>
        public Size Resolution { get; set; }

        /// <summary>
        /// Определяет размеры страницы
        /// </summary>
        public GhostscriptPageSize Size { get; set; }
    }
}
