/*
 * Base row shape for Branches that the other branch DTOs extend, holding identity, order, code,
 * parent link, creator, sharing flag and the ticket settings exposed through ITicketOptions.
 * Aliases map short property names onto the longer prefixed column names.
 */
using Calvanex.Domain.Catalogue.Entities;
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class UserMaterialBranchShortDto : ITicketOptions
    {
        /// <summary>
        /// OrmLite treats Id as an auto-increment primary key, so inserts omit it and the database
        /// assigns the value.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        public Guid UniqueId { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }

        [Alias("MaterialBranchCode")]
        public string Code { get; set; }

        /// <summary>
        /// ParentId is a plain int here, while ContainerBranchDto reads the same column as
        /// nullable.
        /// </summary>
        public int ParentId { get; set; }

        [Alias("UserMaterialBranchCreatorNodeId")]
        public Guid CreatorNodeId { get; set; }

        [Alias("UserMaterialBranchIsSharedGlobally")]
        public bool IsSharedGlobally { get; set; }

        [Alias("UserMaterialBranchQuestionsInTicket")]
        public int QuestionsInTicket { get; set; }

        [Alias("UserMaterialBranchAllowedMistakesCount")]
        public int AllowedMistakesCount { get; set; }

        [Alias("UserMaterialBranchTicketsAmount")]
        public int TicketsAmount { get; set; }

        /// <summary>
        /// Versions count is carried on every branch row, and UpdateGeneratedVersionsCount writes
        /// the same column.
        /// </summary>
        [Alias("UserMaterialBranchGeneratedVersionsCount")]
        public int GeneratedVersionsCount { get; set; }

        [Alias("CreatedByUserMaterialBranchTopicsDistributionType")]
        public TopicDistributionType? TopicsDistributionType { get; set; }

        /// <summary>
        /// The only virtual member, with no alias, so it maps to a column of the same name.
        /// </summary>
        public virtual MaterialCourseType? CreatedByUserMaterialBranchType { get; set; }
    }
}
