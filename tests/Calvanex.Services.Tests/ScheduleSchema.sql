-- The tables of a node's schema that the exam schedule reads (the columns its views name), and
-- the views themselves as the learning-center schema initializer (092) creates them. Run with the
-- node's schema as search path.
CREATE TABLE "group" (id serial PRIMARY KEY, name text, isactive boolean NOT NULL DEFAULT true, responsibleemail text);
CREATE TABLE company (id serial PRIMARY KEY, name text, inn text, isactive boolean NOT NULL DEFAULT true);
CREATE TABLE placement (id serial PRIMARY KEY, name text, isactive boolean NOT NULL DEFAULT true);
CREATE TABLE appointment (id serial PRIMARY KEY, name text, isactive boolean NOT NULL DEFAULT true, groupid integer);
CREATE TABLE employee (
    id uuid PRIMARY KEY, name text, surname text, givenname text, login text, password text, number text,
    email text, snils text, birthday timestamp, uilocale text, groupid integer, companyid integer, placementid integer,
    isactive boolean NOT NULL DEFAULT true, isanonymous boolean NOT NULL DEFAULT false,
    donotinheritindirectprofiles boolean NOT NULL DEFAULT false, isabsent boolean NOT NULL DEFAULT false,
    isnotificationsdisabled boolean NOT NULL DEFAULT false,
    additionalproperty_0 text, additionalproperty_1 text, additionalproperty_2 text, additionalproperty_3 text, additionalproperty_4 text);
CREATE TABLE profile (
    id serial PRIMARY KEY, name text, alternativename text, periodicity integer NOT NULL DEFAULT 0, tags text,
    responsibleemail text, examarea text, examearlyaccessindays integer NOT NULL DEFAULT 0,
    excludefromemailnotifications boolean NOT NULL DEFAULT false, allowclosewithunsatisfactoryresults boolean NOT NULL DEFAULT false,
    finishprofilesafterproctoringresultreceived boolean NOT NULL DEFAULT false);
CREATE TABLE employee___profile (employeeid uuid, profileid integer);
CREATE TABLE group___profile (groupid integer, profileid integer);
CREATE TABLE company___profile (companyid integer, profileid integer);
CREATE TABLE appointment___profile (appointmentid integer, profileid integer);
CREATE TABLE appointment___employee (appointmentid integer, employeeid uuid);
CREATE TABLE profileresults (
    id serial PRIMARY KEY, concreteemployeeid uuid, concreteprofileid integer, datepassed timestamp, nextdate timestamp,
    examtype integer NOT NULL DEFAULT 0, isclosed boolean NOT NULL DEFAULT false, isdeleted boolean NOT NULL DEFAULT false,
    ispassed boolean, istemporary boolean NOT NULL DEFAULT false, protocolnumber text, "timestamp" timestamp NOT NULL DEFAULT now());

-- View: LastScheduledExam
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
    pr.id desc;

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
               "group" g ON e.GroupId = g.Id AND g.IsActive = true
               LEFT JOIN
               Company com ON e.CompanyId = com.Id AND com.IsActive = true
               LEFT JOIN
               Placement pl ON e.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap ON e.Id = ap.EmployeeId
               LEFT JOIN
               Appointment a ON ap.AppointmentId = a.Id AND a.IsActive
           )
     WHERE e.IsActive;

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
               "group" g ON eg.GroupId = g.Id
               LEFT JOIN
               Company com ON eg.CompanyId = com.Id AND com.IsActive = true
               LEFT JOIN
               Placement pl ON eg.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap ON eg.Id = ap.EmployeeId
               LEFT JOIN
               Appointment a ON ap.AppointmentId = a.Id AND a.IsActive
           )
     WHERE eg.IsActive AND g.IsActive;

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
               "group" g ON e.GroupId = g.Id AND g.IsActive = true
               LEFT JOIN
               Placement pl ON e.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap ON e.Id = ap.EmployeeId
               LEFT JOIN
               Appointment a ON ap.AppointmentId = a.Id AND a.IsActive
           )
     WHERE e.IsActive;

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
               "group" g ON e.GroupId = g.Id AND g.IsActive = true
               LEFT JOIN
               Company com ON e.CompanyId = com.Id AND com.IsActive = true
               LEFT JOIN
               Placement pl ON e.PlacementId = pl.Id AND pl.IsActive = true
               LEFT JOIN
               Appointment___Employee ap2 ON e.Id = ap2.EmployeeId
               LEFT JOIN
               Appointment a ON ap2.AppointmentId = a.Id
           )
     WHERE e.IsActive AND a.IsActive;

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
               "group" g ON e.GroupId = g.Id AND g.IsActive = true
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
           ProfileResults.IsDeleted = false;
