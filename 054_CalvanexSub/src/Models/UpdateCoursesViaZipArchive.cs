/*
 * Input for offline zip updates, filled from JSON or from a multipart upload.
 */
namespace Calvanex.Sub.Models
{
    public class UpdateCoursesViaZipArchive
    {
        public string? ClientId { get; set; }
        public string? ZipPasswordSalt { get; set; }
        public string? ZipFilePath { get; set; }
        public string? Seed { get; set; }
    }
}
