/*
 * Keeps SMTP settings rows and moves them between the entity and the schema type through one
 * generic Copy, which can fill either type because the schema row is itself a kind of
 * SmtpSettings. Add and Update open a connection per call, as the other OrmLite repositories here
 * do. GetCurrent and SetCurrent do not use the table at all: they go through a JSON storage keyed
 * by node id and type. Rename and UsSetForAllNodesFlagExcept change single columns without reading
 * the row first.
 */
using System;
using Calvanex.Domain.Catalogue.OrmLite.GlobalStorage;
using Calvanex.Domain.Catalogue.Smtp;
using JALNOTIX.Core.Logging;
using ServiceStack.OrmLite;
using SmtpSettings = Calvanex.Domain.Catalogue.Entities.SmtpSettings;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// The SMTP settings (SmtpSettings table). The settings current on a node are a copy kept in the
    /// node's global storage under the SmtpSettings type (as the 5.4.3 update policy reads and
    /// writes them), so GetCurrent gives settings with Id 0 when a node has none.
    /// </summary>
    public class OrmLiteSmtpSettingsRepository : OrmLiteRepository<SmtpSettings, Schema.SmtpSettings, int>, ISmtpSettingsRepository
    {
        public OrmLiteSmtpSettingsRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        /// <summary>
        /// Read rows come back as plain settings, so that the copy stored as a node's current
        /// settings is of the settings type itself.
        /// </summary>
        protected override SmtpSettings MapEntity(Schema.SmtpSettings dto)
        {
            // The row is copied into a new SmtpSettings rather than returned as is, even though it
            // already is one.
            return Copy(dto, new SmtpSettings());
        }

        protected virtual Schema.SmtpSettings UnmapEntity(SmtpSettings entity)
        {
            return Copy(entity, new Schema.SmtpSettings());
        }

        /// <summary>
        /// Copies every settings field, Id included, and returns the target so both mappers can
        /// build and fill it in one expression; a field missing here is lost on both read and
        /// write. The password moves in its encrypted form only.
        /// </summary>
        private static T Copy<T>(SmtpSettings from, T to) where T : SmtpSettings
        {
            to.Id = from.Id;
            to.Name = from.Name;
            to.TransportType = from.TransportType;
            to.ServerName = from.ServerName;
            to.ServerPort = from.ServerPort;
            to.Login = from.Login;
            to.EncryptedPassword = from.EncryptedPassword;
            to.SenderEmail = from.SenderEmail;
            to.Upcoming = from.Upcoming;
            to.EarlyAccessUpcoming = from.EarlyAccessUpcoming;
            to.Overdue = from.Overdue;
            to.IncludeLoginAndPasswordIntoNotifications = from.IncludeLoginAndPasswordIntoNotifications;
            to.EmployeeEmailNotificationSalutation = from.EmployeeEmailNotificationSalutation;
            to.EmployeeEmailNotificationPassProfileExam = from.EmployeeEmailNotificationPassProfileExam;
            to.EmployeeEmailNotificationExamsList = from.EmployeeEmailNotificationExamsList;
            to.SupervisorsEmailNotificationSalutation = from.SupervisorsEmailNotificationSalutation;
            to.EmployeeNotificationSubject = from.EmployeeNotificationSubject;
            to.SupervisorNotificationSubject = from.SupervisorNotificationSubject;
            to.StudyFlowEmployeeNotificationSubject = from.StudyFlowEmployeeNotificationSubject;
            to.StudyFlowSupervisorNotificationSubject = from.StudyFlowSupervisorNotificationSubject;
            to.ForAllNodes = from.ForAllNodes;
            to.UseSsl = from.UseSsl;
            to.NotifyOptionNumber = from.NotifyOptionNumber;
            to.DisableAutomaticSending = from.DisableAutomaticSending;
            return to;
        }

        public override int Add(SmtpSettings entity)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                db.Insert(UnmapEntity(entity));
                // The new id comes from the same connection right after the insert and is written
                // back onto the caller's entity.
                entity.Id = (int)db.GetLastInsertId();
                return entity.Id;
            }
        }

        public override void Update(SmtpSettings entity)
        {
            _log.TryLogOperation(entity.Id, JALNOTIX.Core.Data.RepositoryAction.Update);
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                db.Update(UnmapEntity(entity));
            }
        }

        public SmtpSettings GetCurrent(Guid nodeId)
        {
            // A new storage object is made on each call from the same connection factory; a node
            // with no stored settings gets a settings object with Id 0 rather than a table row.
            return new OrmLiteJsonStorage(ConnectionFactory).Get<SmtpSettings>(nodeId);
        }

        public void SetCurrent(Guid nodeId, SmtpSettings currentSettings)
        {
            // Writes the whole settings object for the node to the JSON storage; the SmtpSettings
            // table is left unchanged.
            new OrmLiteJsonStorage(ConnectionFactory).Set(currentSettings, nodeId);
        }

        public void Rename(int id, string name)
        {
            _log.TryLogOperation(id, JALNOTIX.Core.Data.RepositoryAction.Update);
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // Only the Name column is written, for the row whose Id matches; every other
                // column keeps its value, and an unknown id changes no rows.
                db.UpdateOnly(new Schema.SmtpSettings { Name = name }, s => s.Name, s => s.Id == id);
            }
        }

        public SmtpSettings GetSmtpSettingsByName(string name)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // When no row has the name the result is null; if several rows share it, only one
                // of them is returned.
                var dto = db.FirstOrDefault<Schema.SmtpSettings>(s => s.Name == name);
                return dto == null ? null : MapEntity(dto);
            }
        }

        public void UsSetForAllNodesFlagExcept(int settingsId)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // Clears ForAllNodes on every row but settingsId in a single statement; the row
                // with settingsId keeps whatever value it already has.
                db.Update<Schema.SmtpSettings>(new { ForAllNodes = false }, s => s.Id != settingsId);
            }
        }
    }
}
