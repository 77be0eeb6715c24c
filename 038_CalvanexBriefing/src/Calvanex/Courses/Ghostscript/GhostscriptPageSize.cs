/*
 * Holds a page size given either as explicit dimensions or as a member of GhostscriptPageSizes.
 * The two are exclusive, because setting one resets the other.
 */
using System.Drawing;

namespace Calvanex.Courses.Ghostscript
{
    class GhostscriptPageSize
    {
        /// <summary>
        /// Задает размер страницы вручную
        /// </summary>
        public Size Manual 
        { 
            get 
            {
                return _manual;
            }
            set 
            {
                this._fixed = GhostscriptPageSizes.UNDEFINED;
                this._manual = value;
            }
        }

        /// <summary>
        /// Определяет размер страницы из списка
        /// </summary>
        public GhostscriptPageSizes Native
        {
            get
            {
                return _fixed;
            }
            set 
            {
                this._fixed = value;
                this._manual = new Size(0, 0);
            }
        }

        /// <summary>
        /// _fixed starts at the enum's default value and _manual at 0×0 until one of the setters
        /// runs.
        /// </summary>
        private GhostscriptPageSizes _fixed;
        private Size _manual;
    }
}
