/*
 * Subscription operations: catalogue refresh, course updates started from internet or a zip
 * archive, building an update request, checking launched operations and cancelling. The start
 * methods return a SubscriptionResponse.
 */
using System;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface ISubscriptionService
    {
        SubscriptionResponse UpdateCatalogViaInternet();
        SubscriptionResponse StartUpdateCoursesViaInternet(string[] courses, Guid seed, string userLogin);
        string MakeUpdateCoursesRequest(string[] courses);
        SubscriptionResponse StartUpdateCoursesViaZipArchive(string zipArchiveFilePath, Guid seed);
        LaunchedOperationsResponse CheckLaunchedOperations();
        SubscriptionResponse CancelOperation();
    }
}
