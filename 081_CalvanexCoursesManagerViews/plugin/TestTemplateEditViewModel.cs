using System;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.CoursesManager.ViewModels
{
    /// <summary>
    /// The generated test form of GeneratorTests/Edit: its source (course, profile or tag), name,
    /// category and ticket settings.
    /// </summary>
    public class TestTemplateEditViewModel : ITicketOptions
    {
        public Guid? MaterialId { get; set; }

        public int? ProfileId { get; set; }

        public int? TagId { get; set; }

        public string Name { get; set; }

        public string CategoryName { get; set; }

        public int TicketsAmount { get; set; }

        public int QuestionsInTicket { get; set; }

        public int AllowedMistakesCount { get; set; }

        public TopicDistributionType TopicDistributionType { get; set; }

        public MaterialCourseType MaterialCourseType { get; set; }

        public bool AllowViewCourses { get; set; }
    }
}
