/*
 * Renders an image as an img tag that is passed, with the stored width and height, through
 * CreateZoomer; it has no contents or closing tag, so both return null.
 */
namespace Calvanex.Courses.Docx
{
	internal class DocxPictureRun : DocxElementBase
    {
        public DocxPictureRun(string src, int width, int height)
        {
            Src = src;
            Width = width;
            Height = height;
        }
        
        public string Src { get; private set; }
        /// <summary>
        /// Width and Height are only read when the opening tag is built.
        /// </summary>
        private int Width { get; set; }
        private int Height { get; set; }

    	public override string GetOpeningTagHtml()
        {
            return CreateZoomer(string.Format(@"<img class=""original-picture"" src=""{0}""/>", Src), Width, Height);
        }

        public override string GetClosingTagHtml()
        {
            return null;
        }

        public override string GetContentsHtml()
        {
        	return null;
        }
    }
}
