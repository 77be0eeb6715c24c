/*
 * Moves a profile's next exam date for one employee by reusing or creating a ProfileResultSchema
 * record inside one unit of work. It finds the newest live matching result and updates it in place
 * when it is temporary or of Default exam type. Otherwise it saves a new temporary result. Either
 * way the record is marked open, the work is committed and its Id is returned.
 */
using System;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    public class NHibernateProfileShiftingService : IProfileShiftingService
    {
        private readonly IUnitOfWorkFactory _uowFactory;
        private readonly IRepository<ProfileResultSchema, int> _repository;

        public NHibernateProfileShiftingService(
            IUnitOfWorkFactory uowFactory,
            IRepository<ProfileResultSchema, int> repository)
        {
            if (uowFactory == null)
                throw new ArgumentNullException("uowFactory");

            if (repository == null)
                throw new ArgumentNullException("repository");

            _uowFactory = uowFactory;
            _repository = repository;
        }

        public int ShiftProfile(ShiftProfileBase shiftProfileBase)
        {
            using (var uow = _uowFactory.Create())
            {
                // Takes the newest live match for this profile, employee and exam type: NextPass
                // results must still be open, Default results match whether closed or not, and
                // equal timestamps fall back to the higher Id.
                var result = _repository
                    .Where(r => r.ConcreteProfileId == shiftProfileBase.ProfileId
                        && r.ConcreteEmployeeId == shiftProfileBase.EmployeeId
                        && r.ExamType == shiftProfileBase.ExamType
                        && !r.IsDeleted
                        && ((r.ExamType == ProfileExamType.NextPass && !r.IsClosed) || r.ExamType == ProfileExamType.Default))
                    .OrderByDescending(r => r.Timestamp)
                    .ThenByDescending(r => r.Id)
                    .FirstOrDefault();

                // A new temporary record is made when nothing matched or the match is a
                // non-temporary NextPass result, which is left unchanged.
                if (result == null || !result.IsTemporary && result.ExamType != ProfileExamType.Default)
                {
                    result = new ProfileResultSchema
                    {
                        ConcreteEmployeeId = shiftProfileBase.EmployeeId,
                        ConcreteProfileId = shiftProfileBase.ProfileId,
                        NextDate = shiftProfileBase.ShiftDate,
                        IsTemporary = true,
                        Timestamp = DateTime.Now,
                        ExamType = shiftProfileBase.ExamType
                    };

                    _repository.Save(result);
                }
                else
                    result.NextDate = shiftProfileBase.ShiftDate;

                result.IsClosed = false;

                uow.Commit();

                return result.Id;
            }
        }
    }
}
