/*
 * Describes one test as listed: identity, display name, locator, sharing status, activity, a
 * percentage, file name, checksum, version and question count.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    /// <summary>
    /// Класс описывает тест
    /// </summary>
    public class TestEntry
    {
        public virtual Guid UniqueId { get; set; }

        public virtual string EntryName { get; set; }

        public virtual string Locator { get; set; }

        public virtual SharingStatus SharingStatus { get; set; }

        public virtual Boolean IsActive { get; set; }

        public virtual double Percent { get; set; }

        public virtual string FileName { get; set; }

        /// <summary>
        /// Checksum, Version, Id and QuestionsCount are not virtual, unlike the properties above.
        /// </summary>
        public String Checksum { get; set; }

        public Int32 Version { get; set; }

        public Int32 Id { get; set; }
        
        public int QuestionsCount { get; set; }
    }
}
