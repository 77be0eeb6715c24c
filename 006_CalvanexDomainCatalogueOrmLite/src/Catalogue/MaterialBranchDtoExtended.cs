/*
 * Flattens a MaterialBranchDto into a shape with partly lower-case property names. The constructor
 * copies matching values one by one, renaming some, such as FileName to file, UniqueId to guid and
 * Locked to locked.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using Calvanex.Domain.Catalogue.Entities.Pseudo;
    using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
    using System;

    public class MaterialBranchDtoExtended
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string source { get; set; }
        public Guid guid { get; set; }
        public string file { get; set; }
        public bool locked { get; set; }
        public ExamReadiness examReadiness { get; set; }
        public int? preparationReadinessPercent { get; set; }
        public bool? examCanBePassedToday { get; set; }
        public bool? prepareIsAlwaysAvailable { get; set; }
        public bool? isActivationCodeRequired { get; set; }
        public int? ParentId { get; set; }
        public int Order { get; set; }
        public int? QuestionsCount { get; set; }
        public int? TicketsCount { get; set; }
        public bool? HasScorms { get; set; }
        public bool? HasDocuments { get; set; }
        public bool? IsSharedGlobally { get; set; }
        public Guid? CreatorNodeId { get; set; }
        public MaterialBranchSharingState sharingState { get; set; }
        public string MaterialBranchArea { get; set; }
        /// <summary>
        /// ExpressTestLink, TestExamLink, PreparationExamTestsAccess, IsTraining and
        /// StudyTimeAsString are not set by the constructor, so they stay null or false until a
        /// caller fills them.
        /// </summary>
        public string ExpressTestLink { get; set; }
        public string TestExamLink { get; set; }
        public bool PreparationExamTestsAccess { get; set; }
        public bool IsTraining { get; set; }
        public bool? IsQuestionnaire { get; set; }
        public TimeSpan? StudyTime { get; set; }
        public string StudyTimeAsString { get; set; }

        /// <summary>
        /// orig is read without a null check, so a null argument throws NullReferenceException.
        /// Nullable values are copied as they are, so a null QuestionsCount stays null.
        /// </summary>
        public MaterialBranchDtoExtended(MaterialBranchDto orig)
        {
            code = orig.Code;
            CreatorNodeId = orig.CreatorNodeId;
            examCanBePassedToday = orig.ExamCanBePassedToday;
            examReadiness = orig.ExamReadiness;
            file = orig.FileName;
            HasDocuments = orig.HasDocuments;
            HasScorms = orig.HasScorms;
            id = orig.Id;
            isActivationCodeRequired = orig.IsActivationCodeRequired;
            IsSharedGlobally = orig.IsSharedGlobally;
            locked = orig.Locked;
            MaterialBranchArea = orig.MaterialBranchArea;
            name = orig.Name;
            Order = orig.Order;
            ParentId = orig.ParentId;
            preparationReadinessPercent = orig.PreparationReadinessPercent;
            prepareIsAlwaysAvailable = orig.PrepareIsAlwaysAvailable;
            QuestionsCount = orig.QuestionsCount;
            sharingState = orig.SharingState;
            source = orig.Source;
            TicketsCount = orig.TicketsCount;
            guid = orig.UniqueId;
            IsQuestionnaire = orig.IsQuestionnaire;
            StudyTime = orig.StudyTime;
        }
    }
}
