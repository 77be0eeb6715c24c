/*
 * Maps FlattenedResult onto the FlattenedResults database view and holds the SQL that creates that
 * view. The mapping is read only and is skipped by schema generation, so the view exists only if
 * GenerationScript is run against the database. Each mapped property must match a column that the
 * script produces, so renaming an alias in the script breaks the mapping. The script is written
 * for PostgreSQL and uses :: casts, string_agg and a quoted group table.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Views.Mapping
{
    public class FlattenedResultMap : ClassMap<FlattenedResult>
    {
        public FlattenedResultMap()
        {
            Table("FlattenedResults");
            // NHibernate never issues inserts, updates or deletes for this class, because its rows
            // come from a view.
            ReadOnly();
            // Stops schema export and schema update from creating a table named FlattenedResults.
            SchemaAction.None();
            Id(r => r.Id);
            // Read as the enum's number, which is the same number the script compares with 5 and
            // 6.
            Map(r => r.AttemptType).CustomType<AttemptType>();
            Map(r => r.TicketNumber);
            Map(r => r.ExamAreas);
            Map(r => r.IsFinished);
            Map(r => r.IsPassed);
            Map(r => r.StartTime);
            Map(r => r.FinishTime);
            // A column mapped to two properties must be non-writable on one of them; this copy
            // gives the employee Guid as text.
            Map(r => r.EmployeeIdAsString).Column("ConcreteEmployeeId").ReadOnly();
            Map(r => r.EmployeeId).Column("ConcreteEmployeeId");
            Map(r => r.EmployeeNumber);
            Map(r => r.EmployeeFullName);
            Map(r => r.EmployeeCompanyName);
            Map(r => r.EmployeeMainCompanyName);
            Map(r => r.EmployeeFullNameAndCompany);
            // The view fills this with the profile name for attempt type 6, and otherwise with the
            // course code, a space and the course name.
            Map(r => r.MaterialFullName);
            Map(r => r.CourseId);
            Map(r => r.LastProtocolNumber);
            Map(r => r.RegistryNumber);
            Map(r => r.Snils);
            Map(r => r.GroupName);
            Map(r => r.EmployeePlacementName);
            Map(r => r.StudyFlows);
            Map(r => r.ConcreteProfileId);
            Map(r => r.ProctoringStatus);
            Map(r => r.PreliminaryExamStatus);
            Map(r => r.ExamPhotoFixationUrl);
            Map(r => r.CachedEmployeeId);
            // Loads the profile row whose id the view exposes as profileId; null when no profile
            // result is linked.
            References(r => r.CachedProfile).Column("ProfileId");
        }

        /// <summary>
        /// Attempts join their cached employee with an inner join, so attempts without one are left
        /// out; every other join is a left join and yields nulls. Names are built with COALESCE so
        /// a null third name adds nothing: surname X, name Y and company Z give "X Y (Z)". The
        /// link, result and profile tables join to one another first and then to the attempt, so a
        /// partial link gives null profile columns. Study flows multiply the rows, and GROUP BY
        /// folds them back into one with string_agg. Every non-aggregated select expression is
        /// repeated in GROUP BY, so edit both together. Deleted attempts are filtered out.
        /// </summary>
        public const string GenerationScript = @"CREATE VIEW FlattenedResults AS 
                SELECT a.Id AS Id,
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
                    END), m.uniqueid, p.name, pr.concreteprofileid, cprof.id, e.id, mc.Name;"; 
    }
}
