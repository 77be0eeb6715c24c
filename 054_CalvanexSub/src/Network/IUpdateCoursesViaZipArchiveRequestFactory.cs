using Microsoft.AspNetCore.Http;
using Calvanex.Sub.Models;

namespace Calvanex.Sub.Network
{
    /// <summary>
    /// Saves the uploaded zip archive and makes the update request of it.
    /// </summary>
    public interface IUpdateCoursesViaZipArchiveRequestFactory
    {
        Task<UpdateCoursesViaZipArchive> MakeAsync(HttpRequest request, CancellationToken cancellationToken);
    }
}
