/*
 * File kinds Docx, Pdf and Zip, valued 0 to 2.
 */
namespace Calvanex.Briefing
{
    public enum FileExtension
    {
        Docx,
        Pdf,
        Zip
    }
}
