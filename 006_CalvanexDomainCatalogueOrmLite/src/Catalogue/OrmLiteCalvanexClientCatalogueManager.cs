/*
 * Catalogue manager for the Calvanex client that passes every dependency straight to
 * OrmLiteLearningCenterCatalogueManager and keeps all of its behavior except one step.
 * ActualizeInitialBranches is overridden with an empty body, so whatever the base class would do
 * to initial branches on the open connection never runs for this client.
 */
using System.Data;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class OrmLiteCalvanexClientCatalogueManager : OrmLiteLearningCenterCatalogueManager
    {
        public OrmLiteCalvanexClientCatalogueManager(JALNOTIX.Core.NodeData node
            , IDbConnectionFactoryFactory factory
            , global::Calvanex.Core.IMaterialRepository<ICourseFacade> coursesRepository
            , global::Calvanex.Core.IMaterialRepository<INormativeFacade> normativesRepository
            , global::Calvanex.Core.IMaterialRepository<ITrainingFacade> trainingsRepository
            , IPredefinedCatalogueBranchesProvider predefinedCatalogueBranchesProvider
            , IActivationNumberProvider activationNumberProvider
            , IAdoNetUpdateEventLogger eventLogger
            , ISystemEventRepository<Entities.SystemEvent> systemEventRepository)
            : base(node, factory, coursesRepository, normativesRepository, trainingsRepository,
                predefinedCatalogueBranchesProvider, activationNumberProvider, eventLogger, systemEventRepository)
        {
        }

        /// <summary>
        /// The db connection is received but not touched, so no initial branches are created or
        /// updated here.
        /// </summary>
        protected override void ActualizeInitialBranches(IDbConnection db)
        {
            //Skip base behavior
        }
    }
}
