/*
 * Deletes course materials through a material-deletion repository, each call inside its own unit
 * of work. Whenever a deletion returns a non-empty error message, a DeleteCourse event holding
 * that message and the material id is saved in the same unit of work, so it is committed together
 * with the deletion. After deleting one material by Guid, or after a batch in which at least one
 * concrete material was removed, the catalogue's material availability is refreshed. Deleting by
 * branch never triggers that refresh.
 */
using System;
using JALNOTIX.Core;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.Exam.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Services
{
    public class CourseDeletionServiceWorkingWithEventStore : ICourseDeletionService
    {
        /// <summary>
        /// Endpoint name passed into every DeleteCourse event this class creates.
        /// </summary>
        private const string InnerJournalEndpoint = "calvanex-enterprise-monolit-app-inner-journal";

        readonly JALNOTIX.Core.Data.IRepository<Calvanex.Domain.Exam.NHibernate.Schema.EventSchema,int> _eventRepo;
        private readonly JALNOTIX.Core.Data.IUnitOfWorkFactory _uowFactory;
        private readonly IDisconnectedMaterialDeletionRepository _deleteMaterialRepo;

        public CourseDeletionServiceWorkingWithEventStore(JALNOTIX.Core.Data.IRepository<Calvanex.Domain.Exam.NHibernate.Schema.EventSchema,int> eventRepo, JALNOTIX.Core.Data.IUnitOfWorkFactory uowFactory, IDisconnectedMaterialDeletionRepository deleteMaterialRepo)
        {
            this._uowFactory = uowFactory;
            this._deleteMaterialRepo = deleteMaterialRepo;
            this._eventRepo = eventRepo;
        }
        /// <summary>
        /// The repository returns a tuple of material id and error message; only the message
        /// decides whether an event is written.
        /// </summary>
        public void Delete(int branchId, bool onlyFromActiveMaterials)
        {
            using (var uow = this._uowFactory.Create())
            {
                var result = this._deleteMaterialRepo.Delete(branchId, onlyFromActiveMaterials);

                var materialId = result.Item1;
                var errorMessage = result.Item2;

                // A null or empty message counts as success, so no event is saved.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    _eventRepo.Save(EventSchema.Create(EventType.DeleteCourse, new { ErrorMessage = errorMessage, MaterialId = materialId }, InnerJournalEndpoint), true, false);
                }

                uow.Commit();
            }
        }

        public void Delete(Guid materialId)
        {
            using (var uow = this._uowFactory.Create())
            {
                var errorMessage = this._deleteMaterialRepo.Delete(materialId);

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    _eventRepo.Save(EventSchema.Create(EventType.DeleteCourse, new { ErrorMessage = errorMessage, MaterialId = materialId }, InnerJournalEndpoint), true, false);
                }

                uow.Commit();
            }

            // Runs after the using block, so the refresh happens only once Commit has returned
            // without throwing.
            this.UpdateCatalogue();
        }

        public void DeleteConcreteMaterials(int[] ids)
        {
            // Latches to true once any material in the batch reports it was deleted.
            bool isCatalogeUpdateNeeded = false;

            using (var uow = this._uowFactory.Create())
            {
                foreach (int id in ids)
                {
                    var result = this._deleteMaterialRepo.DeleteConcreteMaterial(id);

                    var materialId = result.Item1;
                    var errorMessage = result.Item2;
                    
                    var isMaterialDeleted = result.Item3;

                    // Later false results cannot clear the flag: for results false, true, false it
                    // ends true and the catalogue is updated once.
                    if (!isCatalogeUpdateNeeded)
                    {
                        isCatalogeUpdateNeeded = isMaterialDeleted;
                    }

                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        _eventRepo.Save(EventSchema.Create(EventType.DeleteCourse, new { ErrorMessage = errorMessage, MaterialId = materialId }, InnerJournalEndpoint), true, false);
                    }
                }
                // One commit covers every deletion and every event in the batch.
                uow.Commit();
            }

            if (isCatalogeUpdateNeeded)
            {
                this.UpdateCatalogue();
            }
        }

        /// <summary>
        /// Sets UpdateStarted in the stored catalogue info, runs the availability update, then
        /// reads the info again instead of reusing the first copy before clearing the flag. If
        /// UpdateMaterialsAvailability throws, the stored flag stays true.
        /// </summary>
        private void UpdateCatalogue()
        {
            var catalogueInfo = CatalogueService.GetCatalogueFileInfo();
            catalogueInfo.UpdateStarted = true;
            CatalogueService.SetCatalogueFileInfo(catalogueInfo);

            CatalogueService.UpdateMaterialsAvailability();

            catalogueInfo = CatalogueService.GetCatalogueFileInfo();
            catalogueInfo.UpdateStarted = false;
            CatalogueService.SetCatalogueFileInfo(catalogueInfo);
        }
    }
}
