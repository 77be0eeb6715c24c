/*
 * Maps exam attempts as a discriminated subclass that adds exam area, reason, proctoring and photo
 * columns, plus a responsible person reference cascaded on save.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class ExamAttemptSchemaMap : SubclassMap<ExamAttemptSchema>
    {
        public ExamAttemptSchemaMap()
        {
            // The enum is cast to int, so rows store its numeric value; renumbering AttemptType
            // members would make existing rows load as a different subclass.
            DiscriminatorValue((int)AttemptType.Exam);
            Map(a => a.ExamAreas);
            Map(a => a.KnowledgeControlReason).CustomType<KnowledgeControlReason>();
            Map(a => a.ProctoringStatus);
            Map(a => a.ProctoringScore);
            Map(a => a.ProctoringReportLink);
            Map(a => a.ProctoringMetrics);
            Map(a => a.ExamPhotoFixationUrl);
            Map(a => a.HasStartTimeBeenChangedViaProctoring);
            References(a => a.ResponsiblePersoneMapped,
                                    "ResponsiblePersonId").Cascade.SaveUpdate();
        }
    }
}
