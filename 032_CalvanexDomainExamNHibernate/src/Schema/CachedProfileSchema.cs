/*
 * Stores a cached profile with an int key and keeps its courses and additional events as schema
 * lists, exposed through the base Courses and AdditionalEvents properties. It also computes a
 * display name and a list of exam areas parsed from JSON text.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;
using ServiceStack.Text;
using ServiceStack;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedProfileSchema : CachedProfile, IEntity<int>
    {
        public CachedProfileSchema()
        {
            CoursesMapped = new List<CachedCourseSchema>();
            AdditionalEventsMapped = new List<CachedAdditionalEventSchema>();
        }

        public virtual int Id { get; set; }

        /// <summary>
        /// Falls back to Name when AlternativeName is null, empty or whitespace: "  " gives Name,
        /// while "Short" gives "Short".
        /// </summary>
        public virtual string DisplayName => string.IsNullOrWhiteSpace(AlternativeName) ? Name : AlternativeName;

        public virtual string CoursesHash { get; set; }
        public virtual IList<CachedCourseSchema> CoursesMapped { get; set; }

        public override IEnumerable<CachedCourse> Courses
        {
            get
            {
                return CoursesMapped;
            }
        }

        public virtual IList<CachedAdditionalEventSchema> AdditionalEventsMapped { get; set; }

        public override IEnumerable<CachedAdditionalEvent> AdditionalEvents
        {
            get
            {
                return AdditionalEventsMapped;
            }
        }

        /// <summary>
        /// Parses ExamArea with ServiceStack on every read and caches nothing; the text ["A","B"]
        /// yields two strings.
        /// </summary>
        public virtual IEnumerable<string> ExamAreas => ExamArea.FromJson<IEnumerable<string>>();

        #region IEntity

        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion IEntity
    }
}
