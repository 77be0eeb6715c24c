/*
 * Sets up a fresh learning-center database for a node. It creates PostgreSQL reporting views,
 * indexes and a table, then seeds a default exam settings record, profile, group and study flow.
 * Next it loads the course catalogue and builds profiles from it, writes the configuration
 * records, and lets plugin modules initialize. InitializeBeforeNodeCreated runs most of this in
 * one unit of work and then generates compiled requirement files. InitializeAfterNodeCreated only
 * logs the current schema versions. On the default node the catalogue schema, node record, users,
 * branches and global storage are also created, while other nodes only read the catalogue file to
 * map courses to exam areas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Nodes;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.GlobalStorage;
using Calvanex.Domain.Catalogue.OrmLite.Security;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Properties;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Services;
using IOrmLiteSchemaInitializer = Calvanex.Domain.Catalogue.OrmLite.ISchemaInitializer;

namespace Calvanex.Domain.LearningCenter
{
    using Course = Calvanex.Domain.Catalogue.Entities.Course;
    /// <summary>
    /// Implements the JALNOTIX schema initializer through the two public Initialize methods. Almost
    /// every other step is protected virtual, so a derived initializer can replace individual
    /// stages without copying the order in which they run.
    /// </summary>
    public class LearningCenterSchemaInitializerBase : JALNOTIX.Core.Data.ISchemaInitializer
    {
        /// <summary>
        /// Used for the catalogue and users schemas and for the connection that records schema
        /// versions after the node is created.
        /// </summary>
        private readonly IDbConnectionFactoryFactory _dbConnectionFactoryFactory;
        private readonly IUserRepository _userRepository;
        /// <summary>
        /// Enumerated at the end of the before-node stage so plugin modules can initialize, and
        /// passed to the file generator.
        /// </summary>
        private readonly IModulePluginsContext _pluginsContext;
        /// <summary>
        /// Supplies the distribution info that labels the default node, and is passed to the file
        /// generator.
        /// </summary>
        private readonly IModuleContext _moduleContext;
        /// <summary>
        /// Creates the catalogue schema, only on the default node.
        /// </summary>
        private readonly IOrmLiteSchemaInitializer _catalogueSchemaInitializer;
        /// <summary>
        /// Creates predefined branches, merges catalogue files and raises CourseInitialized for
        /// each course while materials are initialized.
        /// </summary>
        private readonly ICatalogueManager _catalogueManager;
        /// <summary>
        /// Creates the users schema, the default access level and the default user data for a node.
        /// </summary>
        private readonly IUsersSchemaInitializer _usersSchemaInitializer;
        /// <summary>
        /// Turns the courses and normatives init files into catalogue objects.
        /// </summary>
        private readonly ICatalogueSerializer _catalogueSerializer;
        /// <summary>
        /// Persists the node record built by CreateDefaultNode.
        /// </summary>
        private readonly INodeInitializer _nodeInitializer;
        /// <summary>
        /// Passed to the users schema initializer when it creates the default access level.
        /// </summary>
        private readonly Calvanex.Domain.Common.IRepository<AccessLevel, int> _accessLevelRepo;


        /// <summary>
        /// Throws ArgumentNullException for each of the eight services checked below. moduleContext
        /// and pluginsContext are stored without a check.
        /// </summary>
        public LearningCenterSchemaInitializerBase(
            IModuleContext moduleContext,
            IDbConnectionFactoryFactory dbConnectionFactoryFactory,
            IUserRepository userRepository,
            IOrmLiteSchemaInitializer catalogueSchemaInitializer,
            ICatalogueManager catalogueManager,
            IUsersSchemaInitializer usersSchemaInitializer,
            ICatalogueSerializer catalogueSerializer,
            INodeInitializer nodeInitializer,
            IModulePluginsContext pluginsContext,
            Calvanex.Domain.Common.IRepository<AccessLevel, int> accessLevelRepo)
        {
            if (dbConnectionFactoryFactory == null)
            {
                throw new ArgumentNullException(nameof(dbConnectionFactoryFactory));
            }

            if (userRepository == null)
            {
                throw new ArgumentNullException(nameof(userRepository));
            }

            if (catalogueSchemaInitializer == null)
            {
                throw new ArgumentNullException(nameof(catalogueSchemaInitializer));
            }

            if (catalogueManager == null)
            {
                throw new ArgumentNullException(nameof(catalogueManager));
            }

            if (usersSchemaInitializer == null)
            {
                throw new ArgumentNullException(nameof(usersSchemaInitializer));
            }

            if (catalogueSerializer == null)
            {
                throw new ArgumentNullException(nameof(catalogueSerializer));
            }

            if (nodeInitializer == null)
            {
                throw new ArgumentNullException(nameof(nodeInitializer));
            }

            if (accessLevelRepo == null)
            {
                throw new ArgumentNullException(nameof(accessLevelRepo));
            }

            _dbConnectionFactoryFactory = dbConnectionFactoryFactory;
            _userRepository = userRepository;
            _catalogueSchemaInitializer = catalogueSchemaInitializer;
            _catalogueManager = catalogueManager;
            _usersSchemaInitializer = usersSchemaInitializer;
            _catalogueSerializer = catalogueSerializer;
            _nodeInitializer = nodeInitializer;
            _accessLevelRepo = accessLevelRepo;
            _moduleContext = moduleContext;
            _pluginsContext = pluginsContext;
        }

        /// <summary>
        /// Saves the four default entities in dependency order and returns them. The caller then
        /// adds catalogue courses to the profile and writes the ids of the group and study flow
        /// into the configuration.
        /// </summary>
        protected virtual InitializeSystemResult InitializeSystem(
            JALNOTIX.Core.Data.IRepository<Profile, int> profileRepo,
            JALNOTIX.Core.Data.IRepository<ExamSettings, int> examSettingsRepo,
            JALNOTIX.Core.Data.IRepository<Group, int> groupRepo,
            JALNOTIX.Core.Data.IRepository<StudyFlow, Guid> flowRepo)
        {
            var examSettings = new ExamSettings
            {
                Name = I18N.Domain.LearningCenter.DefaultExamSettings,
                ExamTimeRestriction = ExamTimeLimit._45mins,
            };
            // Saved before the group that references it.
            examSettingsRepo.Save(examSettings);

            var profile = new Profile
            {
                Name = I18N.Domain.LearningCenter.DefaultProfileName,
            };
            profileRepo.Save(profile);

            // Read once so the group's exam window and the study flow's dates use the same year.
            // For year Y both run from 1 January of Y to 1 January of Y+10.
            var today = DateTime.Today;

            var group = new Group
            {
                Name = I18N.Domain.LearningCenter.DefaultGroupName,
                Description = I18N.Domain.LearningCenter.DefaultGroupDescription,
                ExamSettings = examSettings,
                ExamBeginDate = new DateTime(today.Year, 1, 1),
                ExamEndDate = new DateTime(today.Year + 10, 1, 1),
                DurationOfExam = 1,
                AllowExam = true,
                AllowExamPreparation = true
            };

            // The profile is linked before the group is saved, so the link is stored with the
            // group.
            group.AddProfile(profile);
            groupRepo.Save(group);

            // The Guid id is generated here rather than by the repository, so it is known before
            // the save.
            var studyFlow = new StudyFlow
            {
                Id = Guid.NewGuid(),
                Name = I18N.Domain.StudyFlow.NewDefaultStudyFlow,
                CloudUrl = CloudInformation.DefaultUrl,
                BeginDate = new DateTime(today.Year, 1, 1),
                EndDate = new DateTime(today.Year + 10, 1, 1),
            };

            flowRepo.Save(studyFlow, true, false);

            return new InitializeSystemResult { DefaultExamSettings = examSettings, DefaultProfile = profile, DefaultGroup = group, DefaultStudyFlow = studyFlow };
        }

        /// <summary>
        /// Runs inside the unit of work opened by InitializeBeforeNodeCreated, and every DDL
        /// statement goes through the same sessionManager. The order is raw SQL objects first, then
        /// seeded entities, then the catalogue, then the branchareas view (which needs catalogue
        /// tables), then configuration and plugins. The plain CREATE VIEW and CREATE INDEX
        /// statements have no IF NOT EXISTS, so this expects a schema where those objects do not
        /// yet exist.
        /// </summary>
        protected virtual void MakeInitializationsBeforeNodeCreated(NodeData node, string defaultLocale,
            ISessionManager sessionManager, IRepositoryFactory repositoryFactory)
        {
            // One row per non-deleted attempt, with its employee, course, ticket, companies,
            // placement, group and profile result. Study flow names are collected into one
            // comma-separated value by string_agg, so every other selected expression is repeated
            // verbatim in GROUP BY; a new column has to be added there too. ThirdName and the
            // company part are appended only when not null. Surname S, Name N, no third name and
            // company C gives "S N (C)". Attempt type 6 takes the cached profile name as
            // MaterialFullName, others use "code name", and type 5 sets PreliminaryExamStatus.
            PostgreSql.ExecuteNonQuery("CREATE VIEW FlattenedResults AS " +
                    @"SELECT a.Id AS Id,
                       a.AttemptType AS AttemptType,
                       a.ExamAreas AS ExamAreas,
                       t.Number AS TicketNumber,
                       a.IsFinished AS IsFinished,
                       a.IsPassed AS IsPassed,
                       a.StartTime AS StartTime,
                       a.FinishTime AS FinishTime,
                       a.LastProtocolNumber AS LastProtocolNumber,
                       a.RegistryNumber AS RegistryNumber,
                       a.ConcreteEmployeeId AS ConcreteEmployeeId,
                       a.ExamPhotoFixationUrl AS ExamPhotoFixationUrl,
                       (e.Surname || ' ' || e.Name || COALESCE(' ' || e.ThirdName::text, '') ) AS EmployeeFullName,
                       e.Number AS EmployeeNumber,
                       e.Snils AS Snils,
                       c.Name AS EmployeeCompanyName,
                       eg.Name AS GroupName,
                       (CASE WHEN c.Id IS NULL THEN (e.Surname || ' ' || e.Name || COALESCE(' ' || e.ThirdName::text, '') ) ELSE (e.Surname || ' ' || e.Name || COALESCE(' ' || e.ThirdName::text, '') || COALESCE(' (' || c.Name::text || ')', '') ) END) AS EmployeeFullNameAndCompany,
                       (CASE WHEN a.attempttype = 6 THEN cprof.name ELSE (m.code || ' '::text) || m.name END) AS MaterialFullName,
                       m.uniqueid AS CourseId,
                       p.Name AS EmployeePlacementName,
                       string_agg(sf.name, ', '::text) AS studyflows,
                       pr.concreteprofileid,
                       a.proctoringstatus,
                       cprof.id as profileId,
                       CASE WHEN a.AttemptType = 5 THEN true ELSE false END AS PreliminaryExamStatus,
                       e.id AS cachedemployeeid,
                       mc.Name AS EmployeeMainCompanyName
                  FROM attempts a
                       INNER JOIN
                       CachedEmployees e ON a.EmployeeId = e.Id
                       LEFT OUTER JOIN
                       CachedCourses m ON a.CourseId = m.Id
                       LEFT OUTER JOIN
                       CachedTickets t ON t.Id = a.TicketId
                       LEFT OUTER JOIN
                       CachedCompanies c ON e.CompanyId = c.Id
                       LEFT OUTER JOIN
                       CachedPlacements p ON e.PlacementId = p.Id
                       LEFT OUTER JOIN
                       Employee ee ON a.ConcreteEmployeeId = ee.Id
                       LEFT OUTER JOIN
					   ""group"" eg ON ee.GroupId = eg.Id
					   LEFT JOIN
					   studyflow___employee sfe ON a.concreteemployeeid = sfe.employeeid
					   LEFT JOIN
					   studyflows sf ON sfe.studyflowid = sf.id
                       LEFT JOIN 
                       profileresultattempts pra
                       INNER JOIN 
                       profileresults pr ON pr.id = pra.profileresultschemaid
                       INNER JOIN 
                       cachedprofiles cprof ON cprof.id = pr.profileid
                       ON pra.examattemptschemaid = a.id
                       LEFT OUTER JOIN
                       CachedCompanies mc ON a.MainCompanyId = mc.Id
                 WHERE a.isdeleted = false
                 GROUP BY a.id, a.attempttype, a.examareas, t.number, a.isfinished, a.ispassed, a.starttime, a.finishtime, a.lastprotocolnumber, a.registrynumber, a.concreteemployeeid, a.ExamPhotoFixationUrl, (((e.surname || ' '::text) || e.name) || COALESCE(' '::text || e.thirdname, ''::text)), e.number, e.snils, c.name, eg.name, (
					   CASE
					        WHEN c.id IS NULL THEN ((e.surname || ' '::text) || e.name) || COALESCE(' '::text || e.thirdname, ''::text)
					        ELSE(((e.surname || ' '::text) || e.name) || COALESCE(' '::text || e.thirdname, ''::text)) || COALESCE((' ('::text || c.name) || ')'::text, ''::text)
					   END), 
                       (CASE 
                            WHEN a.attempttype = 6 THEN cprof.name
                            ELSE (m.code || ' '::text) || m.name
                        END), m.uniqueid, p.name, pr.concreteprofileid, cprof.id, e.id, mc.Name;"
                    , sessionManager);

            // Unions the four ways an employee gets a profile: directly (priority 0), through the
            // group (1), through an appointment (2) and through the company (3). The Id is
            // employee_profile_priority, so employee 7 holding profile 3 through the group gets
            // "7_3_1". Changed is the later of the employee's ChangeInProfileEntitiesDate and the
            // profile's ChangeInCoursesDate. The same pair reached two ways stays as two rows
            // because Id and Priority differ.
            PostgreSql.ExecuteNonQuery(@"CREATE VIEW EmployeeProfileCache AS SELECT (ep.EmployeeId || '_' || ep.ProfileId || '_0') AS Id, ep.EmployeeId AS EmployeeId, ep.ProfileId AS ProfileId, (CASE WHEN e.ChangeInProfileEntitiesDate >= pr.ChangeInCoursesDate THEN e.ChangeInProfileEntitiesDate ELSE pr.ChangeInCoursesDate END) AS Changed, pr.Periodicity AS Periodicity,  '0' AS Priority FROM ( Employee___Profile ep INNER JOIN Employee e ON ep.EmployeeId = e.Id INNER JOIN Profile pr ON ep.ProfileId = pr.Id) UNION SELECT (eg.Id || '_' || gp.ProfileId || '_1') AS Id, eg.Id AS EmployeeId, gp.ProfileId AS ProfileId, (CASE WHEN eg.ChangeInProfileEntitiesDate >= pr.ChangeInCoursesDate THEN eg.ChangeInProfileEntitiesDate ELSE pr.ChangeInCoursesDate END) AS Changed, pr.Periodicity AS Periodicity,  '1' AS Priority FROM ( Group___Profile gp INNER JOIN Employee eg ON gp.GroupId = eg.GroupId INNER JOIN Profile pr ON gp.ProfileId = pr.Id) UNION SELECT (ea.EmployeeId || '_' || a.ProfileId || '_2') AS Id, ea.EmployeeId AS EmployeeId, a.ProfileId AS ProfileId, (CASE WHEN e.ChangeInProfileEntitiesDate >= pr.ChangeInCoursesDate THEN e.ChangeInProfileEntitiesDate ELSE pr.ChangeInCoursesDate END) AS Changed, pr.Periodicity AS Periodicity,  '2' AS Priority FROM ( Appointment___Profile a INNER JOIN Appointment___Employee ea ON a.AppointmentId = ea.AppointmentId INNER JOIN Employee e ON ea.EmployeeId = e.Id INNER JOIN Profile pr ON a.ProfileId = pr.Id) UNION SELECT (e.Id || '_' || c.ProfileId || '_3') AS Id, e.Id AS EmployeeId, c.ProfileId AS ProfileId, (CASE WHEN e.ChangeInProfileEntitiesDate >= pr.ChangeInCoursesDate THEN e.ChangeInProfileEntitiesDate ELSE pr.ChangeInCoursesDate END) AS Changed, pr.Periodicity AS Periodicity,  '3' AS Priority FROM ( Company___Profile c INNER JOIN Employee e ON c.CompanyId = e.CompanyId INNER JOIN Profile pr ON c.ProfileId = pr.Id); ", sessionManager);

            // DISTINCT ON keeps the first row per employee and profile in ORDER BY order. That is
            // the result with the newest timestamp, with ties going to the highest id, among
            // non-deleted results of exam type 0.
            PostgreSql.ExecuteNonQuery(@"-- View: LastScheduledExam
CREATE VIEW LastScheduledExam AS
SELECT
	distinct on (
		pr.ConcreteEmployeeId,
		pr.ConcreteProfileId
	) concreteemployeeid,
	pr.concreteprofileid,
	pr.datepassed,
	pr.nextdate,
	0 as examtype,
	pr.isclosed,
	pr.id AS profileresultid,
	pr.isPassed,
	pr.protocolnumber
FROM
    profileresults pr
WHERE
    pr.isdeleted = false
	and pr.examtype = 0
ORDER BY
	pr.concreteemployeeid,
    pr.concreteprofileid,
    pr.timestamp desc,
    pr.id desc;", sessionManager);

            // One row per finished, non-deleted attempt of type 1 whose course belongs to a
            // profile. ProfileCourse.MaterialId is matched to CachedCourses.UniqueId, and attempts
            // are joined by the cached course's internal Id. The Id joins course, employee,
            // profile and attempt.
            PostgreSql.ExecuteNonQuery(@"CREATE VIEW FinishedCoursesByProfile AS SELECT (cc.UniqueId || '_' || a.ConcreteEmployeeId || '_' || pc.ProfileId || '_' || a.Id) AS Id, cc.UniqueId AS MaterialUniqueId, a.Id AS AttemptId, a.FinishProfilesAfterProctoringResultReceived, a.ProctoringStatus, a.ConcreteEmployeeId AS ConcreteEmployeeId, pc.ProfileId AS ProfileId, a.FinishTime AS FinishTime, a.IsPassed AS IsPassed FROM ProfileCourse pc INNER JOIN CachedCourses cc ON cc.UniqueId = pc.MaterialId INNER JOIN Attempts a ON a.CourseId = cc.Id WHERE a.AttemptType = 1 AND a.IsFinished = true AND a.IsDeleted <> true ", sessionManager);

            // Directly assigned profiles of active employees. The employee's group must exist and
            // be active, while an inactive or missing company, placement or appointment just
            // yields nulls. The unconditional join to Appointment___Employee produces one row per
            // appointment link, so an employee with two appointments appears twice per profile.
            PostgreSql.ExecuteNonQuery(@"
CREATE VIEW EmployeeProfilesByEmployeesPartition AS
    SELECT (ep.EmployeeId || '_' || ep.ProfileId || '_0') AS Id,
           ep.EmployeeId AS EmployeeId,
           e.IsAnonymous AS IsAnonymous,
           e.DoNotInheritIndirectProfiles AS DoNotInheritIndirectProfiles,
           (e.Surname || ' ' || e.Name || COALESCE(' ' || e.GivenName::text, '') ) AS EmployeeFullName,
           ep.ProfileId AS ProfileId,
           p.Name AS ProfileName,
           p.AlternativeName AS ProfileAlternativeName,
           p.Periodicity AS Periodicity,
           com.Name AS CompanyName,
           com.Inn AS CompanyInn,
           pl.Name AS PlacementName,
           g.Name AS GroupName,
           a.Name AS AppointmentName,
           a.Id AS AppointmentId,
           p.Tags,
           p.ResponsibleEmail AS ProfileResponsibleEmail,
           g.ResponsibleEmail AS GroupResponsibleEmail,
           e.Email AS EmployeeEmail,
           g.Id AS GroupId,
           p.ExamEarlyAccessInDays,
           e.Login, 
           e.Password,
           e.additionalproperty_0 AS EmployeeAdditionalProperty_0,
           e.additionalproperty_1 AS EmployeeAdditionalProperty_1,
           e.additionalproperty_2 AS EmployeeAdditionalProperty_2,
           e.additionalproperty_3 AS EmployeeAdditionalProperty_3,
           e.additionalproperty_4 AS EmployeeAdditionalProperty_4,
           p.ExamArea AS ProfileExamArea,
           p.ExcludeFromEmailNotifications AS ExcludeFromEmailNotifications,
           e.Snils,
           e.Birthday,
           e.IsAbsent,
           e.UILocale,
           e.IsNotificationsDisabled AS IsEmployeeNotificationsDisabled,
           e.Name AS employeeName,
		   e.Surname AS employeeSurname,
		   e.GivenName AS employeeGivenName,
           p.FinishProfilesAfterProctoringResultReceived,
           e.Number AS employeeNumber
      FROM (
               Employee___Profile ep
               INNER JOIN
               Employee e ON ep.EmployeeId = e.Id
               INNER JOIN
               Profile p ON ep.ProfileId = p.Id
               INNER JOIN
               ""group"" g ON e.GroupId = g.Id AND g.IsActive = true
               LEFT JOIN
               Company com ON e.CompanyId = com.Id AND com.IsActive = true
               LEFT JOIN
               Placement pl ON e.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap ON e.Id = ap.EmployeeId
               LEFT JOIN
               Appointment a ON ap.AppointmentId = a.Id AND a.IsActive
           )
     WHERE e.IsActive;", sessionManager);

            // Profiles inherited through the employee's group. The group's IsActive is tested in
            // WHERE instead of the join, which has the same filtering effect. The Id uses the same
            // '_0' suffix as the direct partition, so it depends only on employee and profile.
            PostgreSql.ExecuteNonQuery(@"
CREATE VIEW EmployeeProfilesByGroupsPartition AS
    SELECT (eg.Id || '_' || gp.ProfileId || '_0') AS Id,
           eg.Id AS EmployeeId,
           eg.IsAnonymous AS IsAnonymous,
           eg.DoNotInheritIndirectProfiles AS DoNotInheritIndirectProfiles,
           (eg.Surname || ' ' || eg.Name || COALESCE(' ' || eg.GivenName::text, '') ) AS EmployeeFullName,
           gp.ProfileId AS ProfileId,
           p.Name AS ProfileName,
           p.AlternativeName AS ProfileAlternativeName,
           p.Periodicity AS Periodicity,
           com.Name AS CompanyName,
           com.Inn AS CompanyInn,
           pl.Name AS PlacementName,
           g.Name AS GroupName,
           a.Name AS AppointmentName,
           a.Id AS AppointmentId,
           p.Tags,
           p.ResponsibleEmail AS ProfileResponsibleEmail,
           g.ResponsibleEmail AS GroupResponsibleEmail,
           eg.Email AS EmployeeEmail,
           eg.additionalproperty_0 AS EmployeeAdditionalProperty_0,
           eg.additionalproperty_1 AS EmployeeAdditionalProperty_1,
           eg.additionalproperty_2 AS EmployeeAdditionalProperty_2,
           eg.additionalproperty_3 AS EmployeeAdditionalProperty_3,
           eg.additionalproperty_4 AS EmployeeAdditionalProperty_4,
           g.Id AS GroupId,
           p.ExamEarlyAccessInDays,
           eg.Login, 
           eg.Password,
           p.ExamArea AS ProfileExamArea,
           p.ExcludeFromEmailNotifications AS ExcludeFromEmailNotifications,
           eg.Snils,
           eg.Birthday,
           eg.IsAbsent,
           eg.UILocale,
           eg.IsNotificationsDisabled AS IsEmployeeNotificationsDisabled,
           eg.Name AS employeeName,
		   eg.Surname AS employeeSurname,
		   eg.GivenName AS employeeGivenName,
           p.FinishProfilesAfterProctoringResultReceived,
           eg.Number AS employeeNumber
      FROM (
               Group___Profile gp
               INNER JOIN
               Employee eg ON gp.GroupId = eg.GroupId
               INNER JOIN
               Profile p ON gp.ProfileId = p.Id
               INNER JOIN
               ""group"" g ON eg.GroupId = g.Id
               LEFT JOIN
               Company com ON eg.CompanyId = com.Id AND com.IsActive = true
               LEFT JOIN
               Placement pl ON eg.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap ON eg.Id = ap.EmployeeId
               LEFT JOIN
               Appointment a ON ap.AppointmentId = a.Id AND a.IsActive
           )
     WHERE eg.IsActive AND g.IsActive;", sessionManager);

            // Profiles inherited through the company. Unlike the other partitions, the company
            // join is inner with IsActive, so employees of inactive companies get no rows here.
            PostgreSql.ExecuteNonQuery(@"
CREATE VIEW EmployeeProfilesByCompaniesPartition AS
    SELECT (e.Id || '_' || c.ProfileId || '_0') AS Id,
           e.Id AS EmployeeId,
           e.IsAnonymous AS IsAnonymous,
           e.DoNotInheritIndirectProfiles AS DoNotInheritIndirectProfiles,
           (e.Surname || ' ' || e.Name || COALESCE(' ' || e.GivenName::text, '') ) AS EmployeeFullName,
           c.ProfileId AS ProfileId,
           pr.Name AS ProfileName,
           pr.AlternativeName AS ProfileAlternativeName,
           pr.Periodicity AS Periodicity,
           com.Name AS CompanyName,
           com.Inn AS CompanyInn,
           pl.Name AS PlacementName,
           g.Name AS GroupName,
           a.Name AS AppointmentName,
           a.Id AS AppointmentId,
           pr.Tags,
           pr.ResponsibleEmail AS ProfileResponsibleEmail,
           g.ResponsibleEmail AS GroupResponsibleEmail,
           e.Email AS EmployeeEmail,
           e.additionalproperty_0 AS EmployeeAdditionalProperty_0,
           e.additionalproperty_1 AS EmployeeAdditionalProperty_1,
           e.additionalproperty_2 AS EmployeeAdditionalProperty_2,
           e.additionalproperty_3 AS EmployeeAdditionalProperty_3,
           e.additionalproperty_4 AS EmployeeAdditionalProperty_4,
           g.Id AS GroupId,
           pr.ExamEarlyAccessInDays,
           e.Login, 
           e.Password,
           pr.ExamArea AS ProfileExamArea,
           pr.ExcludeFromEmailNotifications AS ExcludeFromEmailNotifications,
           e.Snils,
           e.Birthday,
           e.IsAbsent,
           e.UILocale,
           e.IsNotificationsDisabled AS IsEmployeeNotificationsDisabled,
           e.Name AS employeeName,
		   e.Surname AS employeeSurname,
		   e.GivenName AS employeeGivenName,
           pr.FinishProfilesAfterProctoringResultReceived,
           e.Number AS employeeNumber
      FROM (
               Company___Profile c
               INNER JOIN
               Employee e ON c.CompanyId = e.CompanyId
               INNER JOIN
               Profile pr ON c.ProfileId = pr.Id
               INNER JOIN
               Company com ON e.CompanyId = com.Id AND com.IsActive = true
               INNER JOIN
               ""group"" g ON e.GroupId = g.Id AND g.IsActive = true
               LEFT JOIN
               Placement pl ON e.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap ON e.Id = ap.EmployeeId
               LEFT JOIN
               Appointment a ON ap.AppointmentId = a.Id AND a.IsActive
           )
     WHERE e.IsActive;", sessionManager);

            // Profiles granted by an appointment the employee holds. The second link ap2 lists
            // every appointment of that employee, and WHERE a.IsActive keeps only rows where that
            // listed appointment is active. AppointmentName and AppointmentId can therefore name a
            // different appointment from the one that granted the profile.
            PostgreSql.ExecuteNonQuery(@"
CREATE VIEW EmployeeProfilesByAppointmentsPartition AS
    SELECT (ea.EmployeeId || '_' || ap.ProfileId || '_0') AS Id,
           ea.EmployeeId AS EmployeeId,
           e.IsAnonymous AS IsAnonymous,
           e.DoNotInheritIndirectProfiles AS DoNotInheritIndirectProfiles,
           (e.Surname || ' ' || e.Name || COALESCE(' ' || e.GivenName::text, '') ) AS EmployeeFullName,
           ap.ProfileId AS ProfileId,
           pr.Name AS ProfileName,
           pr.AlternativeName AS ProfileAlternativeName,
           pr.Periodicity AS Periodicity,
           com.Name AS CompanyName,
           com.Inn AS CompanyInn,
           pl.Name AS PlacementName,
           g.Name AS GroupName,
           a.Name AS AppointmentName,
           a.Id AS AppointmentId,
           pr.Tags,
           pr.ResponsibleEmail AS ProfileResponsibleEmail,
           g.ResponsibleEmail AS GroupResponsibleEmail,
           e.Email AS EmployeeEmail,
           e.additionalproperty_0 AS EmployeeAdditionalProperty_0,
           e.additionalproperty_1 AS EmployeeAdditionalProperty_1,
           e.additionalproperty_2 AS EmployeeAdditionalProperty_2,
           e.additionalproperty_3 AS EmployeeAdditionalProperty_3,
           e.additionalproperty_4 AS EmployeeAdditionalProperty_4,
           g.Id AS GroupId,
           pr.ExamEarlyAccessInDays,
           e.Login, 
           e.Password,
           pr.ExamArea AS ProfileExamArea,
           pr.ExcludeFromEmailNotifications AS ExcludeFromEmailNotifications,
           e.Snils,
           e.Birthday,
           e.IsAbsent,
           e.UILocale,
           e.IsNotificationsDisabled AS IsEmployeeNotificationsDisabled,
           e.Name AS employeeName,
		   e.Surname AS employeeSurname,
		   e.GivenName AS employeeGivenName,
           pr.FinishProfilesAfterProctoringResultReceived,
           e.Number AS employeeNumber
      FROM (
               Appointment___Profile ap
               INNER JOIN
               Appointment___Employee ea ON ap.AppointmentId = ea.AppointmentId
               INNER JOIN
               Employee e ON ea.EmployeeId = e.Id
               INNER JOIN
               Profile pr ON ap.ProfileId = pr.Id
               INNER JOIN
               ""group"" g ON e.GroupId = g.Id AND g.IsActive = true
               LEFT JOIN
               Company com ON e.CompanyId = com.Id AND com.IsActive = true
               LEFT JOIN
               Placement pl ON e.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap2 ON e.Id = ap2.EmployeeId
               LEFT JOIN
               Appointment a ON ap2.AppointmentId = a.Id
           )
     WHERE e.IsActive AND a.IsActive;", sessionManager);

            // Built from profile results rather than assignments: only temporary, non-deleted
            // results with ExamType above 0, for active employees in active groups. The Id is
            // employee_profile_examtype. Periodicity is fixed at 0 and Shifted at 1, so these rows
            // line up with the partition columns while carrying NextDate and DatePassed.
            PostgreSql.ExecuteNonQuery(@"
CREATE VIEW SpecificProfileResultsPartition AS
    SELECT (ConcreteEmployeeId || '_' || ConcreteProfileId || '_' || ExamType) AS Id,
           ConcreteEmployeeId AS EmployeeId,
           e.IsAnonymous AS IsAnonymous,
           (e.Surname || ' ' || e.Name || COALESCE(' ' || e.GivenName::text, '') ) AS EmployeeFullName,
           ConcreteProfileId AS ProfileId,
           p.Name AS ProfileName,
           p.AlternativeName AS ProfileAlternativeName,
           0 AS Periodicity,
           com.Name AS CompanyName,
           com.Inn AS CompanyInn,
           pl.Name AS PlacementName,
           g.Name AS GroupName,
           a.Name AS AppointmentName,
           a.Id AS AppointmentId,
           NextDate AS NextDate,
           1 AS Shifted,
           ExamType AS ExamType,
           p.Tags,
           DatePassed,
           p.ResponsibleEmail AS ProfileResponsibleEmail,
           g.ResponsibleEmail AS GroupResponsibleEmail,
           e.Email AS EmployeeEmail,
           e.additionalproperty_0 AS EmployeeAdditionalProperty_0,
           e.additionalproperty_1 AS EmployeeAdditionalProperty_1,
           e.additionalproperty_2 AS EmployeeAdditionalProperty_2,
           e.additionalproperty_3 AS EmployeeAdditionalProperty_3,
           e.additionalproperty_4 AS EmployeeAdditionalProperty_4,
           g.Id AS GroupId,
           p.ExamEarlyAccessInDays,
           e.Login, 
           e.Password,
           p.ExamArea AS ProfileExamArea,
           p.ExcludeFromEmailNotifications AS ExcludeFromEmailNotifications,
           e.Snils,
           e.Birthday,
           profileresults.id AS profileresultid,
           e.IsAbsent,
           e.UILocale,
           e.IsNotificationsDisabled AS IsEmployeeNotificationsDisabled,
           e.Name AS employeeName,
           e.Surname AS employeeSurname,
           e.GivenName AS employeeGivenName,
           p.allowclosewithunsatisfactoryresults,
           profileresults.ispassed,
           p.FinishProfilesAfterProctoringResultReceived,
           e.Number AS employeeNumber
      FROM (
               ProfileResults
               INNER JOIN
               Employee e ON ConcreteEmployeeId = e.Id AND e.IsActive = true
               JOIN
               Profile p ON ConcreteProfileId = p.Id
               JOIN
               ""group"" g ON e.GroupId = g.Id AND g.IsActive = true
               LEFT JOIN
               Company com ON e.CompanyId = com.Id AND com.IsActive = true
               LEFT JOIN
               Placement pl ON e.PlacementId = pl.Id  AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap ON e.Id = ap.EmployeeId
               LEFT JOIN
               Appointment a ON ap.AppointmentId = a.Id AND a.IsActive
           )
     WHERE ProfileResults.ExamType > 0 AND 
           ProfileResults.IsTemporary = true AND 
           ProfileResults.IsDeleted = false;", sessionManager);

            // Index the employee foreign keys used by the partition and cache views above, attempt
            // question tasks by attempt, and employees by surname.
            PostgreSql.ExecuteNonQuery(@"
CREATE INDEX index_group_profile_groupId
ON Group___Profile (GroupId);

CREATE INDEX index_employee_groupId
ON Employee (GroupId);

CREATE INDEX index_employee_companyId
ON Employee (CompanyId);

CREATE INDEX index_employee_placementId
ON Employee (PlacementId);

CREATE INDEX index_attemptQuestionTasks_attemptId
ON AttemptQuestionTasks (AttemptId);

CREATE INDEX index_employee_surname
ON Employee (Surname);
", sessionManager);

            // Unlike the views, this uses IF NOT EXISTS, so an existing report_operation table is
            // left as it is.
            PostgreSql.ExecuteNonQuery(@"
CREATE TABLE IF NOT EXISTS report_operation (
    operationid uuid NOT NULL,
    attemptid uuid NOT NULL,
    ""timestamp"" timestamp DEFAULT now() NULL,
    isprimaryattempt bool DEFAULT false NULL,
    rownumber int4 DEFAULT NULL
);", sessionManager);

            // Starts from active root groups and appends each active child's name after a
            // backslash. Root > Sales > North yields the path "Root\Sales\North". A group below an
            // inactive group is never reached, even if it is active itself.
            PostgreSql.ExecuteNonQuery(@"
CREATE VIEW grouptree AS
    WITH RECURSIVE tree AS (
       SELECT g.id, g.""name"", g.""name"" AS PATH
         FROM ""group"" g
        WHERE g.parentgroupid IS NULL
          AND g.isactive

        UNION

        SELECT g2.id, g2.""name"", t.PATH || '\' || g2.""name"" AS PATH
         FROM ""group"" g2, tree t
        WHERE g2.parentgroupid = t.id
          AND g2.isactive
    )
    SELECT* FROM tree;
", sessionManager);

            // All repositories come from the same factory, so the saves below join the current
            // unit of work.
            var profilesRepo = repositoryFactory.CreateFor<Profile, int>();
            var profileCoursesRepo = repositoryFactory.CreateFor<ProfileCourse, int>();
            var appointmentRepo = repositoryFactory.CreateFor<Appointment, int>();
            var examRulesRepo = repositoryFactory.CreateFor<ExamSettings, int>();
            var groupRepo = repositoryFactory.CreateFor<Group, int>();
            var studyFlowRepo = repositoryFactory.CreateFor<StudyFlow, Guid>();
            // This storage gets its connection factory from the static PostgreSQL resolver, not
            // from the injected _dbConnectionFactoryFactory.
            var globalStorage = new OrmLiteJsonStorage(DbConnectionFactoryFactoryResolver.ResolveBy(ModuleDatabaseProvider.PostgreSql).Create());

            new DisconnectedProfileNamesRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));

            // Runs before the catalogue so the default profile exists when collected courses are
            // added to it.
            var initializedEntities = InitializeSystem(profilesRepo, examRulesRepo, groupRepo, studyFlowRepo);

            InitializeCatalogue(node, initializedEntities.DefaultProfile, profilesRepo, appointmentRepo, globalStorage);

            // This reads "CalvanexCatalogue".branches. On the default node those tables are created
            // by the catalogue schema initializer inside InitializeCatalogue, so the view has to
            // come after it. Roots are level 1 with an empty area. Each node below a level-2 node
            // takes that node's name, and deeper nodes inherit it: Root > Energy > Sub > Leaf
            // gives Sub and Leaf the area "Energy". Levels 1 and 2 keep ''.
            PostgreSql.ExecuteNonQuery(@"
CREATE OR REPLACE VIEW ""CalvanexCatalogue"".branchareas
AS WITH RECURSIVE tree AS (
         SELECT b.id,
            b.uniqueid,
            b.name,
            ''::text AS area_name,
            1 AS lvl
           FROM ""CalvanexCatalogue"".branches b
          WHERE b.parentid IS NULL
        UNION
         SELECT b2.id,
            b2.uniqueid,
            b2.name,
                CASE
                    WHEN t.lvl = 2 THEN t.name
                    ELSE t.area_name
                END AS area_name,
            t.lvl + 1 AS lvl
           FROM ""CalvanexCatalogue"".branches b2,
            tree t
          WHERE b2.parentid = t.id
        )
 SELECT DISTINCT tree.uniqueid,
    tree.area_name
   FROM tree;
", sessionManager);
            // Starts as RequestForRegistration. It switches to IndividualRequestForRegistration
            // only when the executing module is a LearningCenterModule whose activation key info
            // is present and marks an internet version. A null key or any other module keeps the
            // default.
            var registrationType = RegistrationType.RequestForRegistration;

            if (PContext.ExecutingModule is LearningCenterModule learningCenterModule)
            {
                var activationKeyInfo = learningCenterModule.Activation.GetActivationKeyInfo();

                if (activationKeyInfo != null && activationKeyInfo.IsInternetVersion)
                {
                    registrationType = RegistrationType.IndividualRequestForRegistration;
                }
            }

            // Both the default group and the default LMS group point at the one seeded group. The
            // study flow id and locale come from the seeded flow and the caller's defaultLocale.
            var calvanexConfig = new CalvanexConfiguration
            {
                DefaultGroup = initializedEntities.DefaultGroup.Id,
                DefaultLmsGroup = initializedEntities.DefaultGroup.Id,
                DefaultStudyFlow = initializedEntities.DefaultStudyFlow.Id,
                RegistrationType = registrationType,
                UILocale = defaultLocale,
                DetermineGroupsByExamPeriod = true,
                DetermineStudyFlowsByExamPeriod = true,
                ExamAccessType = ExamAccessType.CatalogueAccess,
            };
            // Called before Config.Set, so changes made by a derived class are what gets stored.
            OnPrepareCalvanexConfiguration(calvanexConfig);
            Config.Set(calvanexConfig, sessionManager);

            // Stores per-field display and edit flags as a JSON string. Surname, Name and Login
            // are the fields marked IsRequired.
            Config.Set(new UserConfiguration
            {
                UserFieldsSettings = "{\"Surname\":{\"NotDisplay\":true,\"NotEdit\":true,\"IsRequired\":true,\"NotTransferToAnotherSystem\":true},\"Name\":{\"NotDisplay\":true,\"NotEdit\":true,\"IsRequired\":true},\"GivenName\":{\"NotDisplay\":true,\"NotEdit\":true},\"Login\":{ \"NotDisplay\":true,\"NotEdit\":true,\"IsRequired\":true},\"Password\":{ \"NotDisplay\":true,\"NotEdit\":true},\"Company\":{ \"NotDisplay\":true,\"NotEdit\":true,\"NotTransferToAnotherSystem\":true},\"Number\":{ \"NotDisplay\":true,\"NotEdit\":true},\"Placement\":{ \"NotDisplay\":true,\"NotEdit\":true,\"NotTransferToAnotherSystem\":true},\"Appointments\":{ \"NotDisplay\":true,\"NotEdit\":true,\"NotTransferToAnotherSystem\":true},\"Email\":{ \"NotDisplay\":true,\"NotEdit\":true,\"NotTransferToAnotherSystem\":true},\"Snils\":{ \"NotTransferToAnotherSystem\":true},\"Birthday\":{ \"NotTransferToAnotherSystem\":true}}"
            }, sessionManager);
            // Local time at the moment of initialization.
            var baseConfig = new BaseConfiguration
            {
                InstallationTime = DateTime.Now,
            };
            // Like the other hook, it runs before the record is stored.
            OnPrepareBaseConfiguration(baseConfig);
            Config.Set(baseConfig, sessionManager);
            
            // Runs last, after all configuration is written. Only plugins that are PluginModule
            // instances are called, each with the same session and repository factory, so their
            // work commits or fails with this unit of work.
            foreach (var plugin in _pluginsContext.GetPlugins().OfType<PluginModule>())
            {
                plugin.InitializeModule(sessionManager, repositoryFactory);
            }
        }

        /// <summary>
        /// Writes the catalogue and exam schema versions from application settings to the update
        /// event log. It uses its own connection from the injected factory, which is disposed once
        /// the entry is written.
        /// </summary>
        protected virtual void MakeInitializationsAfterNodeCreated(NodeData node, ISessionManager sessionManager, IRepositoryFactory repositoryFactory)
        {
            var dbConnectionFactory = _dbConnectionFactoryFactory.Create();
            var eventLogger = new OrmLiteUpdateEventLogger(dbConnectionFactory);

            int catalogueSchemaVersion = Properties.Settings.Default.CurrentCatalogueSchemaVersion;
            int examSchemaVersion = Properties.Settings.Default.CurrentExamSchemaVersion;
            using (var dbConnection = dbConnectionFactory.OpenDbConnection())
            {
                eventLogger.LogSchemaUpdated(dbConnection, catalogueSchemaVersion, examSchemaVersion);
            }
        }

        /// <summary>
        /// Commit is reached only if the initialization returns normally; an exception leaves the
        /// unit of work uncommitted when it is disposed. The requirement files are generated
        /// afterwards, outside the unit of work.
        /// </summary>
        public virtual void InitializeBeforeNodeCreated(NodeData node, string defaultLocale, ISessionManager sessionManager,
            IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory)
        {
            using (var unitOfWork = uowFactory.Create())
            {
                MakeInitializationsBeforeNodeCreated(node, defaultLocale, sessionManager, repositoryFactory);
                unitOfWork.Commit();
            }

            var fileGenerator = new FileGenerator(_moduleContext, _pluginsContext);
            fileGenerator.EnsureCompiledRequirements();
        }

        /// <summary>
        /// Same commit pattern as the before-node stage, wrapping only the schema version logging.
        /// </summary>
        public virtual void InitializeAfterNodeCreated(NodeData node, ISessionManager sessionManager,
            IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory)
        {
            using (var unitOfWork = uowFactory.Create())
            {
                MakeInitializationsAfterNodeCreated(node, sessionManager, repositoryFactory);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// The node is labelled with the distribution's company name and listens on the default
        /// port from node settings. Derived classes can return another node type.
        /// </summary>
        protected virtual Node CreateDefaultNode()
        {
            var distributionInfo = _moduleContext.DistributionInfoProvider.Get();
            return new DefaultNode
            {
                DistributionLabel = distributionInfo.CompanyName,
                Port = NodesSettings.Default.DefaultPort,
            };
        }

        /// <summary>
        /// Node record first, then users, since the default user data is created for that node.
        /// </summary>
        private void InitializeDefaultNode()
        {
            var node = CreateDefaultNode();
            _nodeInitializer.Initialize(node);

            InitializeUsers(node);
        }

        /// <summary>
        /// With a proxy, the node listens on CalvanexPort and publishes NginxPort as ProxyPort.
        /// Without one, the default port from CreateDefaultNode stays.
        /// </summary>
        private void InitializeDefaultNodeOnProxy(NodeData nodeData)
        {
            var node = CreateDefaultNode();
            if (nodeData.IsUseProxy)
            {
                node.Port = nodeData.CalvanexPort;
                node.ProxyPort = nodeData.NginxPort;
            }
            
            _nodeInitializer.Initialize(node);

            InitializeUsers(node);
        }

        /// <summary>
        /// Does nothing without a proxy. Otherwise it reads the stored ProxyServerSettings, copies
        /// three flags from the node data and writes them back, so UseProxyServer is always true
        /// when stored here.
        /// </summary>
        private void InitializeProxyServer(NodeData nodeData, OrmLiteJsonStorage globalStorage)
        {
            if (!nodeData.IsUseProxy)
            {
                return;
            }

            var settings = globalStorage.Get<ProxyServerSettings>();
            
            settings.UseProxyServer = nodeData.IsUseProxy;
            settings.DenyAccessApi = nodeData.IsDenyAccessApi;
            settings.LimitingAuthenticationAttempts = nodeData.IsLimitingAuthenticationAttempts;

            globalStorage.Set(settings);
        }

        /// <summary>
        /// The schema must exist before the access level and default data are written into it.
        /// </summary>
        protected virtual void InitializeUsers(Node node)
        {
            _usersSchemaInitializer.CreateSchema(_dbConnectionFactoryFactory, false);
            _usersSchemaInitializer.CreateDefaultAccessLevel(_accessLevelRepo);
            _usersSchemaInitializer.FillDefaultData(_userRepository, node);
        }

        /// <summary>
        /// One profile per exam area. All three change timestamps get the same creationTime, the
        /// periodicity comes from settings, and the name is the area inserted into a localized
        /// template.
        /// </summary>
        protected virtual Profile CreateAreaProfile(string area, DateTime creationTime)
        {
            return new Profile
            {
                ExamArea = area,
                AdditionalEventsLastModified = creationTime,
                ChangeInCoursesDate = creationTime,
                CourseLastReswitched = creationTime,
                Periodicity = JALNOTIX.Core.Properties.Settings.Default.DefaultExamAreaProfilesPeriodicity,
                Name = String.Format(I18N.Domain.LearningCenter.AreaProfileNameTemplate, area),
            };
        }

        /// <summary>
        /// Keeps the raw profession text in AlternativeName and the templated text in Name, and
        /// sets no ExamArea.
        /// </summary>
        protected virtual Profile CreateProfessionProfile(string profession, DateTime creationTime)
        {
            return new Profile
            {
                AdditionalEventsLastModified = creationTime,
                ChangeInCoursesDate = creationTime,
                CourseLastReswitched = creationTime,
                Periodicity = JALNOTIX.Core.Properties.Settings.Default.DefaultProfessionProfilesPeriodicity,
                AlternativeName = profession,
                Name = String.Format(I18N.Domain.LearningCenter.ProfessionProfileNameTemplate, profession)
            };
        }

        /// <summary>
        /// Reads the "ProfessionsBinding" metadata value, splits it on '|', drops empty pieces and
        /// trims each one. "A|B||A" yields A, B and A; the second A reuses the profile created for
        /// the first. Keys are matched with the dictionary's default string comparer, so "a" and
        /// "A" make two profiles. Courses without this metadata are ignored.
        /// </summary>
        private void PopulateProfessionBindings(IDictionary<string, Profile> professionsBinding, IDictionary<string, string> metadata, Course course)
        {
            string professionBindingStr;
            if (metadata.TryGetValue("ProfessionsBinding", out professionBindingStr))
            {
                var professions =
                    professionBindingStr
                        .Split(new[] {'|'}, StringSplitOptions.RemoveEmptyEntries)
                        .Select(p => p.Trim());

                foreach (var profession in professions)
                {
                    Profile professionProfile;
                    if (!professionsBinding.TryGetValue(profession, out professionProfile))
                    {
                        professionProfile = CreateProfessionProfile(profession, DateTime.Now);
                        professionsBinding.Add(profession, professionProfile);
                    }

                    // Stops the same course being added twice when a profession repeats in the
                    // list or the course is reported again.
                    if (professionProfile.Courses.All(c => c.MaterialId != course.MaterialId))
                    {
                        professionProfile.AddCourse(course.MaterialId);
                    }
                }
            }
        }

        /// <summary>
        /// Courses with no entry in the mapping belong to no branch that has an area and are
        /// skipped. Each area gets a single profile shared by every course in it. A course in areas
        /// X and Y is added to both profiles.
        /// </summary>
        private void PopulateExamAreaProfiles(IDictionary<string, Profile> profiles, IDictionary<Guid, HashSet<string>> coursesInAreas, Course course)
        {
            HashSet<string> areas;
            if (!coursesInAreas.TryGetValue(course.MaterialId, out areas))
            {
                return;
            }

            foreach (var area in areas)
            {
                Profile areaProfile;
                if (!profiles.TryGetValue(area, out areaProfile))
                {
                    areaProfile = CreateAreaProfile(area, DateTime.Now);
                    profiles.Add(area, areaProfile);
                }
                if (!areaProfile.Courses.Any(c => c.MaterialId == course.MaterialId))
                {
                    areaProfile.AddCourse(course.MaterialId);
                }
            }
        }

        /// <summary>
        /// Called once per CourseInitialized event. Three independent settings decide whether the
        /// course joins the default profile, the profession profiles and the area profiles.
        /// coursesInAreas is null on a non-default node with no courses catalogue file, and the
        /// area step is then skipped.
        /// </summary>
        protected virtual void FillCourseInitializationCollections(Course material,
            IDictionary<string, string> materialMetadata, IDictionary<Guid, HashSet<string>> coursesInAreas,
            HashSet<Guid> allCourses,
            IDictionary<string, Profile> profiles, IDictionary<string, Profile> professionsBinding)
        {
            if (Calvanex.Domain.LearningCenter.Properties.SchemaInitializationSettings.Default.TurnAllCoursesInDefaultProfile)
            {
                allCourses.Add(material.MaterialId);
            }

            if (Calvanex.Domain.LearningCenter.Properties.SchemaInitializationSettings.Default.PreCreateDefaultProfessionProfiles)
            {
                PopulateProfessionBindings(professionsBinding, materialMetadata, material);
            }

            if (Calvanex.Domain.LearningCenter.Properties.SchemaInitializationSettings.Default.PreCreateDefaultExamAreaProfiles
                && coursesInAreas != null)
            {
                PopulateExamAreaProfiles(profiles, coursesInAreas, material);
            }
        }


        /// <summary>
        /// Called only on the default node after branches are set up. It does nothing unless
        /// overridden.
        /// </summary>
        protected virtual void InitializeEventStore()
        {
        }

        /// <summary>
        /// Only when the catalogue JSON init file exists does it store a CatalogueFileInfo record.
        /// The record holds the update file name, the current time and UpdateStarted set to false.
        /// </summary>
        protected virtual void InitializeGlobalStorage(OrmLiteJsonStorage globalStorage)
        {
            if (File.Exists(CalvanexPaths.Default.CatalogJsonInitFile))
            {
                globalStorage.Set(new CatalogueFileInfo
                {
                    FileName = CalvanexPaths.Default.CatalogJsonUpdateFileName,
                    LastUpdate = DateTime.Now,
                    UpdateStarted = false,
                });
            }
        }

        /// <summary>
        /// Sets up the catalogue and turns the courses it reports into profiles and appointments.
        /// The default node also creates the catalogue schema, node record, users, predefined
        /// branches and global storage entries. Other nodes only read the courses file to learn
        /// course areas. The collections are filled by the CourseInitialized handler and used after
        /// InitializeMaterials returns.
        /// </summary>
        protected virtual void InitializeCatalogue(NodeData node, Profile defaultProfile,
            JALNOTIX.Core.Data.IRepository<Profile, int> profilesRepo, JALNOTIX.Core.Data.IRepository<Appointment, int> appointmentRepo, OrmLiteJsonStorage globalStorage)
        {
            var isDefaultNode = NodeData.IsDefaultNode(node);
            var allCourses = new HashSet<Guid>();
            var profiles = new Dictionary<string, Profile>();
            var professionsBinding = new Dictionary<string, Profile>();
            // Stays null on a non-default node without a courses catalogue file.
            IDictionary<Guid, HashSet<string>> coursesInAreas = null;

            if (isDefaultNode)
            {
                // Created first because branches, users and the later branchareas view all need
                // the catalogue tables.
                _catalogueSchemaInitializer.CreateSchema(_dbConnectionFactoryFactory, true);

                // Without a proxy the node keeps the default port. With one, the proxy ports are
                // applied and the proxy settings are stored.
                if (!node.IsUseProxy)
                {
                    InitializeDefaultNode();
                }
                else
                {
                    InitializeDefaultNodeOnProxy(node);
                    InitializeProxyServer(node, globalStorage);
                }

                // Also produces the course-to-area mapping used by the handler below.
                InitializeCatalogueBranches(profilesRepo, out coursesInAreas);

                InitializeEventStore();

                InitializeGlobalStorage(globalStorage);

            }
            else
            {
                var cat = ReadCoursesCatalogue();
                if (cat != null)
                {
                    coursesInAreas = GetCoursesInAreasMapping(cat);
                }
            }

            // The lambda captures the local collections, so each course event adds to them while
            // InitializeMaterials runs.
            EventHandler < Domain.Catalogue.Catalogue.MaterialInitializedEventArgs<Course>> handler = (o, e) => FillCourseInitializationCollections(e.Material, e.Metadata, coursesInAreas, allCourses, profiles, professionsBinding);
            _catalogueManager.CourseInitialized += handler;
            // The finally block unsubscribes even if initialization throws, so later
            // CourseInitialized events do not reach these collections.
            try
            {
                _catalogueManager.InitializeMaterials(MaterialType.Course, !isDefaultNode);
            }
            finally
            {
                if (handler != null)
                {
                    _catalogueManager.CourseInitialized -= handler;
                }
            }

            // The HashSet already holds each course id once, so each is added to the default
            // profile once.
            foreach (var courseUniqueId in allCourses)
            {
                defaultProfile.AddCourse(courseUniqueId);
            }

            // Only area profiles are saved through profilesRepo here. Profession profiles are
            // attached to appointments below.
            foreach (var profile in profiles.Values)
            {
                profilesRepo.Save(profile);
            }

            // Creates one active, non-private appointment per profession, named after it and
            // holding that profession's profile.
            foreach (var profileBinding in professionsBinding)
            {
                var appointment = new Appointment
                {
                    IsActive = true,
                    IsPrivate = false,
                    Name = profileBinding.Key
                };
                appointment.AddProfile(profileBinding.Value);
                appointmentRepo.Save(appointment);
            }
        }

        /// <summary>
        /// Walks every material branch of the catalogue and maps the branch's UniqueId to the set
        /// of areas it appears under, skipping blank areas. A course listed under branches with
        /// areas A, A and B maps to {A, B}. The keys are later looked up by course.MaterialId.
        /// </summary>
        protected virtual IDictionary<Guid, HashSet<string>> GetCoursesInAreasMapping(Domain.Catalogue.Entities.Catalogue cat)
        {
            var coursesInAreas = new Dictionary<Guid, HashSet<string>>();
            Domain.Catalogue.Catalogue.CatalogueTreeWalker.ForEachMaterialBranch(cat, b => 
            {
                if (String.IsNullOrWhiteSpace(b.Area))
                {
                    return;
                }
                HashSet<string> areas;
                if (!coursesInAreas.TryGetValue(b.UniqueId, out areas))
                {
                    areas = new HashSet<string>();
                    coursesInAreas.Add(b.UniqueId, areas);
                }
                areas.Add(b.Area);
            });
            return coursesInAreas;
        }

        /// <summary>
        /// Returns null when the courses init file is absent. Otherwise it returns whatever the
        /// serializer produced from the file, and the stream is closed on exit.
        /// </summary>
        protected virtual Domain.Catalogue.Entities.Catalogue ReadCoursesCatalogue()
        {
            Domain.Catalogue.Entities.Catalogue catalogue = null;
            if (File.Exists(CalvanexPaths.Default.CoursesCatalogueInitFile))
            {
                using (var inStream = File.OpenRead(CalvanexPaths.Default.CoursesCatalogueInitFile))
                {
                    catalogue = _catalogueSerializer.Deserialize(inStream);
                }
            }
            return catalogue;
        }

        /// <summary>
        /// Predefined branches are created before any file is merged. The courses catalogue is
        /// merged with true and the normatives catalogue with false. Without a courses file,
        /// coursesInAreas is an empty dictionary rather than null, so area profiles are simply not
        /// created.
        /// </summary>
        protected virtual void InitializeCatalogueBranches(JALNOTIX.Core.Data.IRepository<Profile, int> profilesRepo,
            out IDictionary<Guid, HashSet<string>> coursesInAreas)
        {
            _catalogueManager.InitializePredefinedBranches();

            coursesInAreas = new Dictionary<Guid, HashSet<string>>();
            var cat = ReadCoursesCatalogue();
            if (cat != null)
            {
                coursesInAreas = GetCoursesInAreasMapping(cat);
                _catalogueManager.ActualizeCatalogue(cat, true);
            }

            if (File.Exists(CalvanexPaths.Default.NormativesCatalogueInitFile))
            {
                Domain.Catalogue.Entities.Catalogue normatives = null;
                using (var inStream = File.OpenRead(CalvanexPaths.Default.NormativesCatalogueInitFile))
                {
                    normatives = _catalogueSerializer.Deserialize(inStream);
                }

                if (normatives != null)
                {
                    _catalogueManager.ActualizeCatalogue(normatives, false);
                }
            }
        }

        /// <summary>
        /// Добавить метод для корректировки настроек конфигурации
        /// для внедрения в решениях собственных модулей
        /// </summary>
        protected virtual void OnPrepareBaseConfiguration(BaseConfiguration config)
        { }

        /// <summary>
        /// Called just before the configuration is stored, so a derived class can change any value
        /// set above.
        /// </summary>
        protected virtual void OnPrepareCalvanexConfiguration(CalvanexConfiguration config)
        { }

        /// <summary>
        /// Carries the seeded entities from InitializeSystem to the catalogue and configuration
        /// steps.
        /// </summary>
        protected class InitializeSystemResult
        {
            public Profile DefaultProfile { get; set; }
            public ExamSettings DefaultExamSettings { get; set; }
            public Group DefaultGroup { get; set; }
            public StudyFlow DefaultStudyFlow { get; set; }
        }
    }
}
