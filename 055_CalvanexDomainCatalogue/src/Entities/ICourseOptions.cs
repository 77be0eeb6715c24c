/*
 * Options for assembling a test: weights per course id and per topic name, how the topic weights
 * are read, the course type, and a material, profile or tag id.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities
{
    public interface ICourseOptions
    {
        IDictionary<Guid, double> CoursesDistribution { get; set; }


        IDictionary<string, double> TopicsDistribution { get; set; }
        /// <summary>
        /// Nullable, so the distribution type can be left unset.
        /// </summary>
        TopicDistributionType? TopicDistributionType { get; set; }
        MaterialCourseType MaterialCourseType { get; set; }

        Guid MaterialId { get; set; }

        int ProfileId { get; set; }
        int TagId { get; set; }
    }
}
