using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using ServiceStack.OrmLite;
using JALNOTIX.Core.Data;
using ServiceStack.Text;
using System.Data;
using Course = Calvanex.Domain.Catalogue.Entities.Course;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Keeps the RequiredPreparationConfirmation events of one course or training in step with its
    /// themes, in the schema of each node.
    /// </summary>
    public class DisconnectedActualizeEventsService : IDisconnectedActualizeEventsService
    {
        private readonly IDbConnectionFactory _connectionFactory;
        private readonly IMaterialThemesProvider<PrepareCourseMaterialTheme> _courseThemesProvider;
        private readonly IMaterialThemesProvider<PrepareTrainingMaterialTheme> _trainingThemesProvider;
        private readonly ICourseRepository _courseRepository;
        private readonly Common.IRepository<Node, Guid> _nodeRepository;
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _materialRepository;

        public DisconnectedActualizeEventsService(IDbConnectionFactory connectionFactory, 
            IMaterialThemesProvider<PrepareCourseMaterialTheme> courseThemesProvider, 
            IMaterialThemesProvider<PrepareTrainingMaterialTheme> trainingThemesProvider,  
            ICourseRepository courseRepository, 
            Common.IRepository<Node, Guid> nodeRepository,
            global::Calvanex.Core.IMaterialRepository<ICourseFacade> materialRepository)
        {
            if (connectionFactory == null) 
                throw new InvalidOperationException("connectionFactory");

            if (courseThemesProvider == null) 
                throw new ArgumentNullException("courseThemesProvider");

            if (trainingThemesProvider == null)
                throw new ArgumentNullException("trainingThemesProvider");

            if(courseRepository == null)
                throw new ArgumentNullException("courseRepository");

            if(nodeRepository == null)
                throw new ArgumentNullException("nodeRepository");

            if(materialRepository == null)
                throw new ArgumentNullException("materialRepository");


            _connectionFactory = connectionFactory;
            _courseThemesProvider = courseThemesProvider;
            _trainingThemesProvider = trainingThemesProvider;
            _courseRepository = courseRepository;
            _nodeRepository = nodeRepository;
            _materialRepository = materialRepository;
        }

        /// <summary>
        /// Opens its own connection and disposes it after the update, limited to the schema of the
        /// given node.
        /// </summary>
        public PreparationAdditionalEvent[] UpdateAdditionalEventsUsingSelfConnection(Guid materialId, string node)
        {
            using (var db = _connectionFactory.OpenDbConnection()) 
                return UpdateAdditionalEventsUsingExternalConnection(db, materialId, node); 
        }

        public PreparationAdditionalEvent[] UpdateAdditionalEventsUsingExternalConnection(IDbConnection db, Guid materialId, string node = null)
        {
            /* Обновление доп мероприятий без указания node
              Для всех нод, на которых есть эта программа:
              если у программы в темах не установлено ни одного обязательного модуля для подготовки, то удаление доп мероприятия, 
                      если такое существует
              если у программы в темах установлен хотя одни обязательный модуль для подготовки, 
                      то создание события, если его нет, в таком случае надо связать все профили, для которых автоматическое создание доп мероприятия и удалить старые связи
                      либо если есть актуализация темы 
              отдельно может быть назначение состояния обязаловки для модулей тренинга, 
                            которое приведет к тому, что у некоторые модулей "обязаловки" снимается, 
                            а для других "обязаловка" выставляется, здесь также обновляем
            */

            bool isUserAskSelfNodeActualization = !string.IsNullOrEmpty(node);

            string currentNodeName = PostgreSqlService.GetSchemaNameByForDefaultModule(node);

            // With a node, only its schema is processed. Otherwise every node from the repository
            // is processed.
            IEnumerable<string> schemaNames = isUserAskSelfNodeActualization ? new List<string>{currentNodeName} : _nodeRepository.GetAll().Select(n => PostgreSqlService.GetSchemaNameByForDefaultModule(n.Name)); 

            var course = _courseRepository.GetByUniqueId(materialId);

            List<IPassedMaterialTheme> themes = new List<IPassedMaterialTheme>();

            // A missing course with a node given removes its events on that node only and returns
            // an empty array.
            if (isUserAskSelfNodeActualization && course == null)
            {   
                /* Обновление доп мероприятия при обновлении стат свойств курса
                   если курса нет или у него не заполний taxoncountry или taxonprojects, 
                   необходимо удалить элементы на текущей ноде, они там априори не нужны, 
                   сругие ноды обновлять не нужно, т.е. не выполняем по ним обработку
                */ 

                var eventSchemaName = currentNodeName;

                var additionalEvents = GetAdditionalEventsByMaterialId(db, materialId, eventSchemaName);
                if(additionalEvents.Any())
                    DeleteAdditionalEvents(db, eventSchemaName, additionalEvents);
                
                return new PreparationAdditionalEvent[]{};
            }

            // Without a node, a missing course leaves the events of every node as they are.
            if (course == null)
                return new PreparationAdditionalEvent[]{};

            // Trainings and courses take their themes from different providers. Both lists are
            // reduced to IPassedMaterialTheme.
            if (course.IsTraining) 
            {
                themes = _trainingThemesProvider.GetFrom(course).OfType<IPassedMaterialTheme>().ToList();
            }
            else
            {
                if(!isUserAskSelfNodeActualization)
                {
                    using(var handler = _materialRepository.Load(course.FileName))
                    {
                    }
                }

                themes = _courseThemesProvider.GetFrom(course).OfType<IPassedMaterialTheme>().ToList();
            }

            var newEvents = new List<PreparationAdditionalEvent>();

            foreach (var schemaName in schemaNames)
            {
                // Events are looked up separately for each schema, since each node keeps its own
                // tables.
                newEvents.AddRange(UpdateAdditionalEventsOnNode(db, course, schemaName, themes, GetAdditionalEventsByMaterialId(db, materialId, schemaName)));
            }

            return newEvents.ToArray();
        }

        /// <summary>
        /// Выбрать все доп. мероприятия на узле, связанные с курсом
        /// </summary>
        /// <param name="materialid">идентификатор курса</param>
        /// <param name="nodeName">название узла</param>
        /// <returns>Список доп. мероприятий.</returns>
        private List<AdditionalEventShort> GetAdditionalEventsByMaterialId(IDbConnection db, Guid materialid, string nodeName)
        {
            // The material id lives inside jsonsettings, so every confirmation event on the node
            // is read and filtered in memory after deserializing.
            string query = "SELECT id, name, jsonsettings FROM \"" + nodeName + "\".additionalevent a " +
                           "WHERE a.\"type\" = 'RequiredPreparationConfirmation'";
            List<AdditionalEventShort> events = db.Query<AdditionalEventShort>(query);
            foreach(var e in events) e.Settings = JsonSerializer.DeserializeFromString<AdditionalEventSettings>(e.Jsonsettings);
            return events.Where(e => e.Settings.PrepareMaterialId == materialid).ToList();
        }

        /// <summary>
        /// Удалить доп мероприятия.
        /// </summary>
        /// <param name="db">подключение к бд</param>
        /// <param name="nodeName">название узла</param>
        /// <param name="events">удаляемые события</param>
        private void DeleteAdditionalEvents(IDbConnection db, string nodeName, List<AdditionalEventShort> events)
        {
            // Profile links are removed before the events so that no link row is left pointing at
            // a deleted event id. Both IN lists are built from the ids, so callers pass only
            // non-empty lists.
            string query = "DELETE FROM \"" + nodeName + "\".additionalevent___profile ap " +
                           "WHERE ap.additionaleventid IN (" + String.Join(", ", events.Select(e => e.Id)) + ")";
            db.ExecuteSql(query);

            query = "DELETE FROM \"" + nodeName + "\".additionalevent a " +
                    "WHERE a.id IN (" + String.Join(", ", events.Select(e => e.Id)) + ")";
            db.ExecuteSql(query);
        }

        /// <summary>
        /// Актуализация доп мероприятий на указанном узле
        /// </summary>
        /// <param name="material">материал</param>
        /// <param name="nodeName">название узла</param>
        /// <param name="themes">темы курса</param>
        /// <param name="events">доп мероприятия, которые связаны с материалом</param>
        /// <returns>Список доп. мероприятий, требующих актуализации</returns>
        private List<PreparationAdditionalEvent> UpdateAdditionalEventsOnNode(IDbConnection db, Course material, string nodeName, List<IPassedMaterialTheme> themes, List<AdditionalEventShort> events)
        {
            // An empty theme list also counts as having no required theme, so every event of the
            // material on this node is deleted and nothing is returned.
            if (!themes.Any(t => t.IsNotRequireToPasse == false))
            {
                // все темы всегда проставлены, т.е. они не нужны в связи с тем, что обязаловка уже назначена модулями, а не темами
                // если в них нет необходимости и они есть, то их нужно удалить
                if (events.Any())
                    DeleteAdditionalEvents(db, nodeName, events);
                return new List<PreparationAdditionalEvent>();
            }

            #region Событие и связанные с ним профили
            // нужно связать все профили, для которых автоматическое создание доп мероприятия и удалить старые связи
            string eventProfileQuery = $@"
SELECT pc.profileid 
FROM ""{nodeName}"".profilecourse pc
JOIN ""{nodeName}"".profile p ON pc.profileid = p.id AND p.autoprerareaditionaleventscreation
WHERE pc.materialid = '{material.MaterialId}'
	AND NOT EXISTS (SELECT 1 FROM ""{nodeName}"".additionalevent___profile ap WHERE ap.profileid = pc.profileid AND ap.additionaleventid = ANY(@eventIds))
";
            // A profile already linked to an additional event of this material is left out, so
            // repeated runs never link it a second time.
            List<int> eventProfiles = db.Query<int>(eventProfileQuery, new { eventIds = events.Select(e => e.Id).ToArray() });
            #endregion

            // Training events are judged only by their first theme. Course events compare themes
            // sorted by ThemeId with IdAndModulesComparer, so the stored theme order does not
            // matter.
            var actualizedEvents = (material.IsTraining
                ? events.Where(e => e.Settings.MaterialThemes.First().IsNotRequireToPasse != themes.First().IsNotRequireToPasse || 
                                    !(e.Settings.MaterialThemes.OfType<PrepareTrainingMaterialTheme>().First().IsTrainingHasScorm == themes.OfType<PrepareTrainingMaterialTheme>().First().IsTrainingHasScorm))
                : events.Where(
                    e =>
                    !e.Settings.MaterialThemes.OfType<PrepareCourseMaterialTheme>().OrderBy(t => t.ThemeId)
                      .SequenceEqual(themes.OfType<PrepareCourseMaterialTheme>().OrderBy(t => t.ThemeId), PrepareCourseMaterialTheme.IdAndModulesComparer))).ToList();
            
            // A new event is created only when the node has none for this material and at least
            // one profile needs linking. Its settings are written by the update loop below.
            if (!events.Any() && eventProfiles.Any())
            {
                /*Если есть профили, для которых создается авто доп мероприятите, и нет события, которое учитывает изменения параметра - 
                 создаем новое событие для связанных профилей, не актуализируем безуспешные*/
                int eventId;
                using (var insertEventsCmd = db.CreateCommand())
                {
                insertEventsCmd.CommandText = $@"
INSERT INTO ""{nodeName}"".additionalevent (type, name)
VALUES (
    '{AdditionalEventType.RequiredPreparationConfirmation}',
    '{EscapeSqlLiteral(String.Format(global::Calvanex.I18N.Calvanex.Profile.AdditionalEventForPreparation, (material.Name ?? "")))}'
)
RETURNING ID
";
                eventId = (int)insertEventsCmd.ExecuteScalar();
                }
                var newEvent = new AdditionalEventShort()
                {
                    Settings = new AdditionalEventSettings()
                    {
                        IsTraining = material.IsTraining,
                        PrepareMaterialId = material.MaterialId
                    },
                    Id = eventId,
                    Name = String.Format(global::Calvanex.I18N.Calvanex.Profile.AdditionalEventForPreparation, (material.Name ?? ""))
                };
                // Adding the event to both lists means the loop writes its settings and links its
                // profiles, and it appears in the result.
                events.Add(newEvent);
                actualizedEvents.Add(newEvent);
            }

            foreach (var even in events)
            {
                // Every event of the material gets the current themes, including events not
                // counted as actualized.
                even.Settings.MaterialThemes = themes;
                // Type info lets the stored themes deserialize back to their concrete classes,
                // which the OfType filters in this class rely on.
                JsConfig.IncludeTypeInfo = true;// важно! для получения корректного поля IsTraining
                even.Jsonsettings = JsonSerializer.SerializeToString(even.Settings);
                string updateEventQuery = $"UPDATE \"{nodeName}\".additionalevent SET jsonsettings='{EscapeSqlLiteral(even.Jsonsettings)}' WHERE id = {even.Id}";
                db.ExecuteSql(updateEventQuery);
                foreach (var profile in eventProfiles)
                {
                    // Each newly found profile is linked to every event of the material on this
                    // node.
                    db.ExecuteSql($"INSERT INTO \"{nodeName}\".additionalevent___profile (AdditionalEventId, ProfileId) VALUES ({even.Id}, {profile})");
                }
            }

            // Only created or changed events are returned. All of them passed through the loop
            // above, so their Jsonsettings is already filled.
            return actualizedEvents.Select(e => new PreparationAdditionalEvent()
            {
                Name = e.Name,
                JsonSettings = e.Jsonsettings
            }).ToList();
        }

        /// <summary>
        /// Doubles single quotes for a SQL string literal, e.g. it's becomes it''s. Null is
        /// returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Row shape for the id, name and jsonsettings columns. Settings is filled after the query
        /// by deserializing Jsonsettings.
        /// </summary>
        private class AdditionalEventShort
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Jsonsettings { get; set; }
            public AdditionalEventSettings Settings { get; set; }
        }
    }
}
