/*
 * A plain property bag for an operation's status: progress and success flags, an error code and
 * message, two Guids, courses and an offline flag.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using System;

    public class LaunchedOperationsResponse
    {
        public bool IsInProcess { get; set; }
        public int Error { get; set; }
        public string Message { get; set; }
        public bool IsSuccessful { get; set; }
        public Guid Seed { get; set; }
        public Guid Id { get; set; }
        public string[] Courses { get; set; }
        public bool IsOffline { get; set; }
    }
}
