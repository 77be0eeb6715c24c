using System;

namespace Calvanex.Service.Contract.KnowledgeControl
{
    /// <summary>
    /// An employee as the knowledge-control answers name it.
    /// </summary>
    public class Employee
    {
        public Guid Id { get; set; }

        public string FullName { get; set; }
    }

    /// <summary>
    /// A profile as the knowledge-control answers name it.
    /// </summary>
    public class Profile
    {
        public int Id { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// One page of a listing (no page: everything).
    /// </summary>
    public class Page
    {
        public int? PageSize { get; set; }

        public int? PageNumber { get; set; }
    }
}
