/*
 * Extracts an item's password-protected zip into its in folder, reading entry names as code page
 * 866. On any failure it deletes the item's working folder and rethrows.
 */
using Calvanex.Sub.Domain.Entities;
using Ionic.Zip;
using System.Text;

namespace Calvanex.Sub.Domain.Implementations;

public class DefaultZipArchiveService : IZipArchiveService
{
    public void Unzip(CoursesUpdateQueueItem coursesUpdateQueueItem)
    {
        try
        {
            using var zipFile = new ZipFile(coursesUpdateQueueItem.ZipFilePath, Encoding.GetEncoding("cp866"));

            zipFile.Password = coursesUpdateQueueItem.GetArchivePassword();

            zipFile.ExtractAll(coursesUpdateQueueItem.FetchInDirectoryPath());
        }
        catch (Exception)
        {
            coursesUpdateQueueItem.RemoveMainDirectory();
            throw;
        }
    }
}
