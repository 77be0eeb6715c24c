/*
 * Describes which pages to convert: either all pages or a Start–End range. AllPages starts true,
 * and setting either bound switches to a range.
 */
namespace Calvanex.Courses.Ghostscript
{
    class GhostscriptPages
    {
        /// <summary>
        /// Конвертировать все доступные страницы
        /// </summary>
        public bool AllPages 
        { 
            get
            {
                return this._allPages;
            }
            set 
            {
                if (value)
                {
                    // Turning AllPages on resets both bounds to -1. Turning it off keeps whatever
                    // bounds were set before.
                    this._start = -1;
                    this._end = -1;
                }
                this._allPages = value;
            } 
        }

        /// <summary>
        /// Первая страница
        /// </summary>
        public int Start
        {
            get
            {
                return this._start;
            }
            set
            {
                // Setting Start alone still clears AllPages, so End keeps its previous value: 0
                // initially, or -1 after AllPages was turned on.
                this._allPages = false;
                this._start = value;
            }      
        }

        /// <summary>
        /// Последняя страница
        /// </summary>
        public int End
        {
            get
            {
                return this._end;
            }
            set
            {
                this._allPages = false;
                this._end = value;
            }
        }

        private bool _allPages = true;
        private int _start;
        private int _end;
    }
}
