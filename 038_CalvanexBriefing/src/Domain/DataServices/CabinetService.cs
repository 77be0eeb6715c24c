/*
 * Works out which briefings, instructions, incidents and documents a session still has to go
 * through, as counts, as lists, and as the logins of workers still due for one item. Anonymous
 * sessions skip the per-worker checks and get every active item of the kind. Other sessions read
 * matrix or schedule views joined to login results by worker id, then filter each row by when it
 * was last passed. The UnlimitedAccess configuration flag switches briefings and instructions from
 * the periodic specification to a simple rule: not yet passed, or last passed before today.
 * Adverts use their own subdivision and upload-date rules and ignore that flag.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Data.Specifications;

using Calvanex.Core;
using DateTime = System.DateTime;

using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Briefing.Domain.Views;

using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter;

namespace Calvanex.Briefing.Domain.DataServices
{
	/// <summary>
	/// Has no instance state; the only field is static and shared, and every other repository or
	/// connection is created inside the call that uses it.
	/// </summary>
	public class CabinetService
	{
        /// <summary>
        /// Shared by all instances and calls, but only GetRemainingForBriefing uses it; the other
        /// disconnected repositories each get a new connection.
        /// </summary>
        private static NativeDbConnectionBasedOnSessionManager _nativeDbConnection = new NativeDbConnectionBasedOnSessionManager();

		#region Methods

		// Инструктажи (брифинги)

        public virtual int GetBriefingsCount(Session session)
        {
            // Taken once so every row is compared against the same date even if the query runs
            // across midnight.
            DateTime today = DateTime.Today;
            var sessionId = session.Id;
            var unlimitedAccess = UnlimitedAccess();

            // A new repository with its own connection on each call.
            var matrixViewRepo = GetBriefingMatrixViewRepository();
            
            // Прошедшие не анонимно
            if(!session.IsAnonymous)
            {
                // The Where below uses a statement-body lambda, which cannot become an expression
                // tree, so it binds to Enumerable.Where and the filter runs in memory over all
                // rows GetAll returns for the session.
                return matrixViewRepo.GetAll(new BriefingMatrixViewFilter
                                             {  
                                                    SessionId = sessionId
                                             })
                                     .Where(o => 
                                              {
                                                  // Without unlimited access, and for Schedule
                                                  // briefings in any case, the profession period
                                                  // decides actuality. Otherwise a passed row counts
                                                  // only if LastPassed is before today: passed
                                                  // yesterday counts again, passed today does not.
                                                  if (!unlimitedAccess || o.Briefing.CustomizableBriefingType == CustomizableBriefingType.Schedule)
                                                      return new PeriodicIsActualToPassSpecification<BriefingMatrixView>(o.ProfessionPeriod).IsSatisfiedBy(o);
                                              
                                                  if(o.IsPassed)
                                                      return o.LastPassed < today;
                                                  else
                                                      return true;
                                              })
                                     .Select(b => b.Briefing.Id)
                                     .Distinct()
                                     .Count();
            }

            // Актуальные анонимно
            return Repository.Of<Entities.Briefing>()
                             .Count(b => b.IsActive && b.Professions.Any());
        }

		/// <summary>
		/// Lists what GetBriefingsCount counts, ordered by name, using the same rule written as a
		/// ternary.
		/// </summary>
		public virtual IQueryable<Entities.Briefing> GetBriefings(Session session)
		{
			DateTime today = DateTime.Today;
            var sessionId = session.Id;
			bool unlimitedAccess = UnlimitedAccess();

            var matrixViewRepo = GetBriefingMatrixViewRepository();

            // Прошедшие не анонимно
			if(!session.IsAnonymous)
			{
                // AsQueryable wraps the already fetched rows, so the Where, OrderBy and Distinct
                // that follow still run in memory.
                return matrixViewRepo.GetAll(new BriefingMatrixViewFilter
				                             {  
                                                    SessionId = sessionId
				                             })
                                     .AsQueryable()
						             .Where(o => unlimitedAccess &&
                                                 o.Briefing.CustomizableBriefingType != CustomizableBriefingType.Schedule
                                                     ? (!o.IsPassed || o.LastPassed < today)
                                                     : new PeriodicIsActualToPassSpecification<BriefingMatrixView>(o.ProfessionPeriod).IsSatisfiedBy(o))
                                     .Select(o => o.Briefing)
						             .OrderBy(b => b.Name)
						             .Distinct(Entities.Briefing.NameComparer);
			}

			// Актуальные анонимно
			return Repository.Of<Entities.Briefing>()
                         .Where(b => b.IsActive && b.Professions.Any())
						 .OrderBy(b => b.Name);
		}

		/// <summary>
		/// Returns the logins of this session whose workers still have the given briefing due,
		/// using the same actuality rule as GetBriefings.
		/// </summary>
		public virtual IQueryable<LoginResult> GetRemainingForBriefing(int sessionId, int briefingId)
		{
            DateTime today = DateTime.Today;
            
            var matrixViewRepo = GetBriefingMatrixViewRepository();
            bool unlimitedAccess = UnlimitedAccess();

            // The matrix rows are already limited to the session here; the Where after the join
            // also checks the login's own session.
            var userBriefingMatrixView = matrixViewRepo.GetAll(new BriefingMatrixViewFilter { SessionId = sessionId })
                                                       .AsQueryable();

			// Сессии
            var extendedLoginResultRepo = new DisconnectedLoginResultExtendedRepository(_nativeDbConnection);
            var sessionLogins = extendedLoginResultRepo.GetAll(new DisconnectedLoginResultFilter
                                                               {
                                                                   SessionId = sessionId
                                                               });

            // The join is on worker id, so a worker with several logins in the session yields one
            // pair per login; the final Distinct removes repeated logins.
            return userBriefingMatrixView.Join(sessionLogins,
                                               m => m.Worker.Id,
                                               l => l.Worker.Id,
                                               (m, l) => new
                                                         {
                                                             Session = l.Session,
                                                             Row = m,
                                                             Login = l
                                                         })
                                          .Where(o => o.Session.Id == sessionId && o.Row.Briefing.Id == briefingId)
				                          .Where(o => unlimitedAccess &&
                                                      o.Row.Briefing.CustomizableBriefingType != CustomizableBriefingType.Schedule
                                                          ? (!o.Row.IsPassed || o.Row.LastPassed < today)
                                                          : new PeriodicIsActualToPassSpecification<BriefingMatrixView>(o.Row.ProfessionPeriod).IsSatisfiedBy(o.Row))
                                          .Select(o => o.Login)
			                              .Distinct();
		}

        /// <summary>
        /// Counts distinct instruction ids from InstructionScheduleView for the session, or all
        /// active instructions for an anonymous session.
        /// </summary>
        public virtual int GetInstructionsCount(Session session)
        {
            var sessionId = session.Id;
            var unlimitedAccess = UnlimitedAccess();
            var today = DateTime.Today;
            // The soft date moves today forward by DefaultDaysBeforeBriefingAllowed days, and the
            // next line moves it back by DefaultBriefingPeriod months. With values of 5 days and
            // 12 months, on 10 March the dates are 15 March and 15 March of the year before.
            var todaySpecificationSoft = DateTime.Today.AddDays(BriefingApplication.DefaultDaysBeforeBriefingAllowed);
            var todaySpecification = todaySpecificationSoft.AddMonths(-BriefingApplication.DefaultBriefingPeriod);

            if (!session.IsAnonymous)
            {
                // Unlike the briefing count, the session filter and predicate are expression
                // lambdas on the repository query, not an in-memory pass.
                return Repository.Of<InstructionScheduleView>()
                                 .Where(i => i.Session.Id == sessionId)
                                 .Where(o => unlimitedAccess
                                                 ? (!o.IsPassed || o.LastPassed < today)
                                                 : new PeriodicInstructionIsActualToPass<InstructionScheduleView>(todaySpecificationSoft, todaySpecification).IsSatisfiedBy(o))
                                 .Select(i => i.Instruction.Id)
                                 .Distinct()
                                 .Count();
            }

            return Repository.Of<Entities.Instruction>().Count(i => i.IsActive);
        }

		/// <summary>
		/// Unlike the count, reads InstructionMatrixView joined to LoginResult on worker id rather
		/// than InstructionScheduleView.
		/// </summary>
		public virtual IQueryable<Entities.Instruction> GetInstructions(Session session)
		{
            var sessionId = session.Id;
			var unlimitedAccess = UnlimitedAccess();
            var matrixViewRepo = Repository.Of<InstructionMatrixView>();
            var loginResultRepo = Repository.Of<LoginResult>();
		    var today = DateTime.Today;
            var todaySpecificationSoft = DateTime.Today.AddDays(BriefingApplication.DefaultDaysBeforeBriefingAllowed);
            var todaySpecification = todaySpecificationSoft.AddMonths(-BriefingApplication.DefaultBriefingPeriod);
            
            // Прошедшие не анонимно
            if(!session.IsAnonymous)
            {
                // Pairing every matrix row with every login of the same worker and then keeping
                // this session's logins limits the rows to workers in the session.
                return matrixViewRepo.Join(loginResultRepo,
                    m => m.Worker.Id,
                    l => l.Worker.Id,
                    (m, l) => new
                              {
                                  Session = l.Session,
                                  Row = m
                              })
                              .Where(o => o.Session.Id == sessionId)
                              .Where(o => unlimitedAccess
                                              ? (!o.Row.IsPassed || o.Row.LastPassed < today)
                                              : new PeriodicInstructionIsActualToPass<InstructionMatrixView>(todaySpecificationSoft, todaySpecification).IsSatisfiedBy(o.Row))
                              .Select(o => o.Row.Instruction)
                              .OrderBy(i => i.Name)
                              .Distinct();
            }

            // Актуальные анонимно
			return Repository.Of<Entities.Instruction>()
				             .Where(i => i.IsActive)
				             .OrderBy(i => i.Name);
		}

		/// <summary>
		/// Same join and rule as GetInstructions, narrowed to one instruction and returning the
		/// matching logins instead of instructions.
		/// </summary>
		public virtual IQueryable<LoginResult> GetRemainingForInstruction(int sessionId, int instructionId)
		{
			var matrixViewRepo = Repository.Of<InstructionMatrixView>();
            var loginResultRepo = Repository.Of<LoginResult>();
			bool unlimitedAccess = UnlimitedAccess();
            var today = DateTime.Today;
            var todaySpecificationSoft = DateTime.Today.AddDays(BriefingApplication.DefaultDaysBeforeBriefingAllowed);
            var todaySpecification = todaySpecificationSoft.AddMonths(-BriefingApplication.DefaultBriefingPeriod);

            return matrixViewRepo.Join(loginResultRepo,
			                    m => m.Worker.Id,
			                    l => l.Worker.Id,
			                    (m, l) => new
			                              {
			                                  Session = l.Session,
			                                  Row = m,
						                      Login = l
			                              })
                                  .Where(o => o.Session.Id == sessionId && o.Row.Instruction.Id == instructionId)
				                  .Where(o => unlimitedAccess
                                                  ? (!o.Row.IsPassed || o.Row.LastPassed < today)
                                                  : new PeriodicInstructionIsActualToPass<InstructionMatrixView>(todaySpecificationSoft, todaySpecification).IsSatisfiedBy(o.Row))
				                  .Select(o => o.Login)
				                  .Distinct();
		}

		// Аварии и Документы

        public virtual int GetIncidentsCount(Session session) { return GetAdvertsCount(session, AdvertType.Incident); }

        /// <summary>
        /// When isDistinctByAdvertId is true, non-anonymous results keep one row per advert id;
        /// anonymous sessions ignore the flag.
        /// </summary>
        public virtual IQueryable<Advert> GetIncidents(Session session, bool isDistinctByAdvertId) { return GetAdverts(session, AdvertType.Incident, isDistinctByAdvertId); }

        public virtual IQueryable<LoginResult> GetRemainingForIncident(int sessionId, int incidentId) { return GetRemainingForAdvert(sessionId, incidentId, AdvertType.Incident); }
        
        public virtual int GetDocumentsCount(Session session) { return GetAdvertsCount(session, AdvertType.Document); }

        public virtual IQueryable<Advert> GetDocuments(Session session, bool isDistinctByAdvertId) { return GetAdverts(session, AdvertType.Document, isDistinctByAdvertId); }

        public virtual IQueryable<LoginResult> GetRemainingForDocument(int sessionId, int documentId) { return GetRemainingForAdvert(sessionId, documentId, AdvertType.Document); }

		/// <summary>
		/// Dispatches on the runtime type of the item and, for adverts, on their Type. A null item,
		/// or one matching none of these cases, ends in the ArgumentException.
		/// </summary>
		public IQueryable<LoginResult> GetRemaining(Session session, Entity<int> result)
		{
			if(result is Entities.Briefing)
				return this.GetRemainingForBriefing(session.Id, result.Id);

			if (result is Entities.Instruction)
				return this.GetRemainingForInstruction(session.Id, result.Id);

		    var adv = result as Advert;
		    if (adv != null && adv.Type == AdvertType.Incident)
				return this.GetRemainingForIncident(session.Id, adv.Id);

            var doc = result as Advert;
            if (doc != null && doc.Type == AdvertType.Document)
                return this.GetRemainingForDocument(session.Id, doc.Id);

            throw new ArgumentException("result");
		}

        /// <summary>
        /// Unlike briefings and instructions, no UnlimitedAccess check is made here.
        /// </summary>
        private static IQueryable<LoginResult> GetRemainingForAdvert(int sessionId, int advertId, AdvertType type)
        {
            var matrixViewRepo = GetAdvertMatrixViews(type);
            var loginResultRepo = Repository.Of<LoginResult>();

            // The matrix views come already limited to the advert type, subdivision and upload
            // date, then are joined to login results on worker id and narrowed to the session and
            // the advert.
            return matrixViewRepo.Join(loginResultRepo,
                                       m => m.Worker.Id,
                                       l => l.Worker.Id,
                                       (m, l) => new
                                                 {
                                                     Session = l.Session,
                                                     Row = m,
                                                     Login = l
                                                 })
                                  .Where(o => o.Session.Id == sessionId && o.Row.Advert.Id == advertId)
                                  .WhereAnySpecification(b => 
                                                          {
                                                              // Two specifications are passed to
                                                              // WhereAnySpecification: one on the joined session,
                                                              // the other on the matrix row.
                                                              return new[]
                                                                     { 
																	     b.Spec<Session, SessionIsAnonymousSpecification>(o => o.Session, new SessionIsAnonymousSpecification()),
                                                                         b.Spec<AdvertMatrixView, PassableIsActualToPass<AdvertMatrixView>>(o => o.Row, 
                                                                             new PassableIsActualToPass<AdvertMatrixView>())
                                                                     };
                                                          })
                                  .Select(o => o.Login)
                                  .Distinct();
        }

        /// <summary>
        /// An anonymous session gets every active advert of the type by name. Otherwise adverts
        /// come from a disconnected repository filtered by the session's worker ids and an end
        /// date.
        /// </summary>
        private static IQueryable<Advert> GetAdverts(Session session, AdvertType type, bool isDistinctByAdvertId)
        {
            if(session.IsAnonymous)
                return Repository.Of<Advert>()
                                 .Where(i => i.IsActive && i.Type == type)
                                 .OrderBy(i => i.Name);

            // The configuration is read through the executing module's session manager, which
            // requires its Database to implement ISessionManagerProvider; otherwise the cast
            // throws InvalidCastException.
            var conf = Config.Get<CalvanexConfiguration>(((ISessionManagerProvider)PContext.ExecutingModule.Database).GetSessionManager());

            var repo = new DisconnectedAdvertRepository(new NativeDbConnectionBasedOnSessionManager());

            // Built from year, month and day, so the time part is midnight, as with
            // DateTime.Today.
            var today = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
            // With AdvertAccessInDays at 7 and today 1 June, EndDate is 8 June.
            var endDate = today.AddDays(conf.AdvertAccessInDays);

            var filter = new AdvertFilter 
            {
                WorkerIds = session.Logins.Select(e => e.Worker.Id).ToArray(),
                SessionId = session.Id,
                AdvertType = type,
                EndDate = endDate
            };

            // Grouping by Id and taking the first of each group drops repeated rows for the same
            // advert, for example one per worker. It runs after GetAll, and the result is not
            // ordered by name.
            return isDistinctByAdvertId ? 
                    repo.GetAll(filter).GroupBy(a => a.Id).Select(g => g.First()).AsQueryable() : 
                    repo.GetAll(filter).AsQueryable();
        }

        /// <summary>
        /// The first Where keeps only the requested advert type. The next keeps adverts with no
        /// subdivisions, or rows whose worker belongs to one of them. The last keeps rows for
        /// adverts marked ForAllWolkers; other adverts only for workers created on or before the
        /// advert's upload date.
        /// </summary>
        private static IQueryable<AdvertMatrixView> GetAdvertMatrixViews(AdvertType type)
        {
           var matrixViewRepo = Repository.Of<AdvertMatrixView>();

            // Advert для подразделений
            return matrixViewRepo.Where(e => e.AdvertType == type)
                                 .Where(m => m.Advert.Subdivisions.Count == 0 ||
                                            m.Advert.Subdivisions.Contains(m.Worker.Subdivision))
                                 .Where(e => e.Advert.ForAllWolkers || !e.Advert.ForAllWolkers && e.Worker.CreateDate <= e.Advert.UploadDate);
        }

        /// <summary>
        /// A non-anonymous session counts adverts deduplicated by id; an anonymous one counts
        /// active adverts of the type.
        /// </summary>
        private static int GetAdvertsCount(Session session, AdvertType type)
        {
            if(!session.IsAnonymous)
                return GetAdverts(session, type, true).Count();

			return Repository.Of<Advert>()
                             .Count(i => i.IsActive && i.Type == type);
        }

        /// <summary>
        /// Each call opens its own connection wrapper instead of using the shared static one.
        /// </summary>
        private static DisconnectedWorkerScheduledBriefingRepository GetBriefingMatrixViewRepository()
        {
            return new DisconnectedWorkerScheduledBriefingRepository(new NativeDbConnectionBasedOnSessionManager());
        }
		/// <summary>
		/// Reads the configuration on every call, so a changed flag takes effect at the next query
		/// build; GetAdverts reads its configuration through an explicit session manager instead.
		/// </summary>
		private static bool UnlimitedAccess() { return Config.Get<CalvanexConfiguration>().UnlimitedAccess; }

		#endregion
	
	}
}
