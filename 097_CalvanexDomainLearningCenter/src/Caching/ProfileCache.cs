/*
 * Holds in memory the exam settings of profiles and the module-wide registration configuration.
 * Profiles are kept in a ConcurrentDictionary that is filled from the database on first request
 * and is replaced through AddOrUpdateProfile. The configuration is loaded lazily on the first
 * access to any configuration property and is changed in place by UpdateConfiguration. Callers get
 * plain stub copies instead of database entities.
 */
using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Web.Mvc;
using NotPersistedEnums = Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.LearningCenter.Caching
{
    public static class ProfileCache
    {
        /// <summary>
        /// Keyed by profile id; a value may be null when the id was not found in the database.
        /// </summary>
        private static ConcurrentDictionary<int, IProfile> _profiles;
        private static IUnitOfWorkFactory _unitOfWorkFactory;

        static ProfileCache()
        {
            // The configuration is not read here: Lazy defers the database query until the first
            // property access, and the default Lazy mode runs the loader only once across threads.
            _configuration = new Lazy<ConfigurationStub>(LoadConfiguration);
            _profiles = new ConcurrentDictionary<int, IProfile>();
            _unitOfWorkFactory = JALNOTIX.Core.PContext.ExecutingModule.Database.UnitOfWorkFactory;
        }

        /// <summary>
        /// Copies five settings from the stored CalvanexConfiguration into a stub, inside a read
        /// unit of work.
        /// </summary>
        private static ConfigurationStub LoadConfiguration()
        {
            using (var uow = _unitOfWorkFactory == null ? null : _unitOfWorkFactory.CreateRead())
            {
                var dbConfig = Config.Get<CalvanexConfiguration>(null);
                var config = new ConfigurationStub();

                config.RegistrationType = dbConfig.RegistrationType;
                config.DetermineGroupsByExamPeriod = dbConfig.DetermineGroupsByExamPeriod;
                config.ExamGroups = dbConfig.ExamGroups;
                config.DefaultProfileId = dbConfig.DefaultProfile;
                config.RequireGivenName = dbConfig.RequireGivenName;

                return config;
            }
        }

        /// <summary>
        /// Forces the lazy load first if it has not yet run, then overwrites the same five values
        /// on the shared stub, so readers see the new settings without a reload.
        /// </summary>
        public static void UpdateConfiguration(CalvanexConfiguration config)
        {
            _configuration.Value.DefaultProfileId = config.DefaultProfile;
            _configuration.Value.RegistrationType = config.RegistrationType;
            _configuration.Value.DetermineGroupsByExamPeriod = config.DetermineGroupsByExamPeriod;
            _configuration.Value.ExamGroups = config.ExamGroups;
            _configuration.Value.RequireGivenName = config.RequireGivenName;
        }

        /// <summary>
        /// Null profiles and unsaved ones with Id 0 are ignored. Add and update use the same
        /// factory, so an existing entry is always replaced by a new stub with the current values.
        /// </summary>
        public static void AddOrUpdateProfile(Profile dbProfile)
        {
            if (dbProfile == null || dbProfile.Id == 0)
                return;

            var factory = new Func<int, IProfile>(key => new ProfileStub()
            {
                ExamTimeRestriction = dbProfile.ExamTimeRestriction,
                ExamTimeLimit = dbProfile.ExamTimeLimit,
                AllowNavigateQuestions = dbProfile.AllowNavigateQuestions,
                RandomAnswersOrder = dbProfile.RandomAnswersOrder,
                UILocale = dbProfile.UILocale,
                AllowExamPreparation = dbProfile.AllowExamPreparation,
                AllowExam = dbProfile.AllowExam
            });

            // The update delegate ignores the old value and builds a fresh stub from dbProfile.
            _profiles.AddOrUpdate(dbProfile.Id, factory, (key, old) => factory(key));
        }

        public static IProfile GetProfile(int id)
        {
            // On a miss the profile is read from the database. A missing id stores null, so later
            // calls return null without querying again until AddOrUpdateProfile replaces the
            // entry. Under contention GetOrAdd may run the loader more than once.
            return _profiles.GetOrAdd(id, key =>
            {
                using (var uow = _unitOfWorkFactory == null ? null : _unitOfWorkFactory.CreateRead())
                {
                    var dbProfile = Repository.Of<Profile>().GetById(id);
                    if (dbProfile == null)
                        return null;

                    return new ProfileStub()
                    {
                        ExamTimeRestriction = dbProfile.ExamTimeRestriction,
                        ExamTimeLimit = dbProfile.ExamTimeLimit,
                        AllowNavigateQuestions = dbProfile.AllowNavigateQuestions,
                        RandomAnswersOrder = dbProfile.RandomAnswersOrder,
                        UILocale = dbProfile.UILocale,
                        AllowExamPreparation = dbProfile.AllowExamPreparation,
                        AllowExam = dbProfile.AllowExam,
                    };
                }
            });
        }

        public static NotPersistedEnums.RegistrationType RegistrationType
        {
            get { return _configuration.Value.RegistrationType; }
        }

        public static bool DetermineGroupsByExamPeriod
        {
            get { return _configuration.Value.DetermineGroupsByExamPeriod; }
        }

        public static IEnumerable<int> ExamGroups
        {
            get { return _configuration.Value.ExamGroups; }
        }

        public static bool RequireGivenName
        {
            get { return _configuration.Value.RequireGivenName; }
        }

        public static int DefaultProfileId
        {
            get { return _configuration.Value.DefaultProfileId; }
        }

        public static IProfile DefaultProfile
        {
            // Goes through GetProfile, so it may load from the database and may return null.
            get { return GetProfile(_configuration.Value.DefaultProfileId); }
        }

        private static Lazy<ConfigurationStub> _configuration;

        /// <summary>
        /// A plain copy of the seven exam settings of a Profile entity.
        /// </summary>
        class ProfileStub : IProfile
        {
            public NotPersistedEnums.ExamTimeLimit ExamTimeRestriction { get; set; }

            public int? ExamTimeLimit { get; set; }

            public bool AllowNavigateQuestions { get; set; }

            public bool RandomAnswersOrder { get; set; }

            public string UILocale { get; set; }

            public bool AllowExamPreparation { get; set; }
            public bool AllowExam { get; set; }
        }

        class ConfigurationStub
        {
            public NotPersistedEnums.RegistrationType RegistrationType { get; set; }
            public bool DetermineGroupsByExamPeriod { get; set; }
            public IEnumerable<int> ExamGroups { get; set; }
            public int DefaultProfileId { get; set; }
            public bool RequireGivenName { get; set; }
        }
    }
}
