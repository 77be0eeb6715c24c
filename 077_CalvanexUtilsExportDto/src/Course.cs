/*
 * Describes one course material for export. It holds its identity (integer id, material Guid,
 * checksum, path, version), code, names and ordering, and its category. It also carries an active
 * flag, counts of tickets, documents and questions, a last-modified time, a file name and an error
 * limit.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Course
    {
        public int Id { get; set; }

        public Guid MaterialId { get; set; }

        public DateTime Timestamp { get; set; }

        public string Checksum { get; set; }

        public string Path { get; set; }

        public int Version { get; set; }

        public string Code { get; set; }

        public string AreaCode { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// Category Guid, name and order are repeated on each course instead of kept in a separate
        /// type; the Guid is Guid.Empty if never set.
        /// </summary>
        public Guid CategoryUniqueId { get; set; }

        public string CategoryName { get; set; }

        public int CategoryOrder { get; set; }

        public bool IsActive { get; set; }


        public int TicketsCount { get; set; }

        public bool HasScorms { get; set; }

        public int DocumentsCount { get; set; }

        public int QuestionsCount { get; set; }

        public DateTime LastModified { get; set; }

        public string FileName { get; set; }

        public int MaxErrors { get; set; }
    }
}
