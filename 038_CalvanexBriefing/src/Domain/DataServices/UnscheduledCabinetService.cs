/*
 * Counts and lists unscheduled briefing test results that are linked to the logins of a session.
 * Each query joins BriefingTestResult to LoginResult on the worker id, then filters the results
 * with NonRegularBriefingIsActualSpecification. Anonymous sessions produce zero or an empty query.
 * GetBriefingsCount is built on GetBriefings. GetRemainingForBriefing and GetBriefingForWorker
 * each build their own join, and they filter on a briefing id and an optional briefing type, where
 * null matches any type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Briefing.Domain.DataServices
{
    /// <summary>
    /// Служба для получения количества пройденных инструктажей
    /// </summary>
    public class UnscheduledCabinetService
    {
        #region Static

        private static NativeDbConnectionBasedOnSessionManager _nativeDbConnection =
            new NativeDbConnectionBasedOnSessionManager();

        #endregion

        /// <summary>
        /// Считает сколько было пройдено инструктажей указанной сессии
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <returns>Количество пройденных инструктажей в данной сессии</returns>
        public virtual int GetBriefingsCount(Session session)
        {
            // The count is of distinct (briefing id, briefing type) pairs, not of results. For
            // example, three results for briefing 5 of type A and one of type B give 2. An
            // anonymous session returns 0 without querying.
            return session.IsAnonymous 
                ? 0 
                : GetBriefings(session)
                    .GroupBy(b => new {Id = b.Briefing.Id, b.BriefingType })
                    .Select(g => g.Count())
                    .AsEnumerable()
                    .Count();
        }

        /// <summary>
        /// Возвращает говый запрос по получению результатов внеплановых инструктажей, 
        /// у которых Worker является зарегистрированным пользователем
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <returns>Готовый запрос по получению результатов внеплановых инструктажей</returns>
        public virtual IQueryable<BriefingTestResult> GetBriefings(Session session)
        {
            // An empty queryable, rather than null, lets callers keep composing LINQ on the
            // result.
            if (session.IsAnonymous)
                return Enumerable.Empty<BriefingTestResult>().AsQueryable();

            IRepository<BriefingTestResult, int> briefingTestResultRepository = Repository.Of<BriefingTestResult>();
            IRepository<LoginResult, int> loginResultRepository = Repository.Of<LoginResult>();

            // A result matches through any login of its worker, and only the login's session is
            // compared. So a worker with two logins in this session yields each result twice,
            // which the grouping in GetBriefingsCount folds together.
            return (from btr in briefingTestResultRepository
                  join l in loginResultRepository on btr.Worker.Id equals l.Worker.Id
                  select new { SessionId = l.Session.Id, Result = btr })
                .Where(e => e.SessionId == session.Id)
                .WhereSpecification(o => o.Result, new NonRegularBriefingIsActualSpecification())
                .Select(o => o.Result);
        }

        /// <summary>
        /// Возвращает All-запросы остающихся рабочих для заданного внепланового инструктажа.
        /// </summary>
        /// <param name="sessionId">Id сессии, в которой были пройдены инструктажи</param>
        /// <param name="briefingId">Id требуемого инструктажа</param>
        /// <param name="briefingType">Тип инструктажа</param>
        public virtual IEnumerable<LoginResult> GetRemainingForBriefing(int sessionId, int briefingId, BriefingType? briefingType)
        {
            // Eager fetching loads the Worker, its Professions and each Profession with the
            // logins, so callers get them populated.
            var loginsQuery = Repository.Of<LoginResult>()
                .Fetch(x => x.Worker)
                .ThenFetchMany(w => w.Professions)
                .ThenFetch(p => p.Profession);

            var briefingTestResultRepository = Repository.Of<BriefingTestResult>();
            
          // The filters run in the database, and everything after ToList runs in memory. For each
          // worker, the joined pair with the earliest ActualDate is kept. Each group has at least
          // one element, so FirstOrDefault yields a value there. The pair's login is then taken,
          // and Distinct drops logins that are equal by LoginResult's own equality.
          return
                (from l in loginsQuery
                    join r in briefingTestResultRepository on l.Worker.Id equals r.Worker.Id
                    select new {Result = r, Login = l})
                .Where(o => o.Login.Session.Id == sessionId
                      && !o.Login.Session.IsAnonymous
                      && o.Result.Briefing.Id == briefingId
                      && (briefingType == null || o.Result.BriefingType == briefingType))
                .WhereSpecification(o => o.Result, new NonRegularBriefingIsActualSpecification())
                .ToList()
                .GroupBy(
                    o => o.Result.Worker.Id,
                    (id, group) => group
                        .OrderBy(o => o.Result.ActualDate)
                        .FirstOrDefault())
                .Select(o => o.Login)
                .Distinct();
          
        }

        /// <summary>
        /// Возвращает last-запрос внепланового инструктажа для заданного сотрудника.
        /// </summary>
        /// <param name="workerId">Id сотрудника</param>
        /// <param name="briefingId">Id требуемого инструктажа</param>
        /// <param name="briefingType">Тип инструктажа</param>
        public virtual BriefingTestResult GetBriefingForWorker(int workerId, int briefingId, BriefingType? briefingType)
        {
            IRepository<BriefingTestResult, int> briefingTestResultRepository = Repository.Of<BriefingTestResult>();
            IRepository<LoginResult, int> loginResultRepository = Repository.Of<LoginResult>();

            // The worker is matched through the login, and only non-anonymous sessions count.
            // Sorting by ActualDate ascending and taking the first gives the result with the
            // earliest date. The method returns null when nothing matches.
            return (from btr in briefingTestResultRepository
                    join l in loginResultRepository on btr.Worker.Id equals l.Worker.Id
                    select new { Result = btr, Login = l })
                .Where(o => !o.Login.Session.IsAnonymous
                       && o.Result.Briefing.Id == briefingId
                       && o.Login.Worker.Id == workerId
                       && (briefingType == null || o.Result.BriefingType == briefingType))
                .WhereSpecification(o => o.Result, new NonRegularBriefingIsActualSpecification())
                .Select(o => o.Result)
                .OrderBy(o => o.ActualDate)
                .FirstOrDefault();


        }
    }
}
