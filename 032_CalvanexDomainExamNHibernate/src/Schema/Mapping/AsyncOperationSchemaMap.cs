/*
 * Maps asynchronous operation records to the AsyncOperations table. The creator, start, finish and
 * success columns are required, and both message columns are optional.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class AsyncOperationSchemaMap: ClassMap<AsyncOperationSchema>
    {
        public AsyncOperationSchemaMap()
        {
            Table("AsyncOperations");
            // Assigned keys are never generated, so the caller must set Id before saving.
            Id(e=> e.Id).GeneratedBy.Assigned();  
            Map(e => e.CreatedBy ).Not.Nullable();
            Map(e => e.IsStarted).Not.Nullable();
            Map(e => e.IsFinished).Not.Nullable();
            Map(e => e.Message);
            Map(e => e.MessageToLog);
            Map(e => e.Success).Not.Nullable();
        }
    }
}
