/*
 * Builds, for one catalogue node, a NormativesNodeIsolatedAccessor holding that node's normative,
 * excerpt, topic, profession and generated-branch repositories. The services shared by all nodes
 * come in through the constructor and are kept in protected properties. Create makes a NodeData
 * from the node's id, name and label and passes it to each factory method. Because the
 * repositories depend on each other, Create calls the factory methods in dependency order. Each
 * factory method is virtual, so a subclass can replace one piece and the wiring stays the same.
 * Every call to Create builds a fresh set of objects; nothing is cached between nodes.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Normatives {
    #region Using Directives

    using System;
    using Calvanex.Courses.Model.Dto;
    using JetBrains.Annotations;

    using Calvanex.Courses;
    using Calvanex.Courses.Generation.Generators.Course;
    using Calvanex.Courses.Generation.Tickets;
    using Calvanex.Core;
    using Calvanex.Domain.Catalogue.Catalogue;
    using Calvanex.Domain.Catalogue.Entities.Pseudo;
    using Calvanex.Domain.Catalogue.Normatives;
    using Calvanex.Domain.Catalogue.OrmLite.Repositories;
    using Calvanex.Domain.Common.Nodes;

    using JALNOTIX.Core;

    using ServiceStack.OrmLite;
    using ICourseService = Calvanex.Courses.Generation.Generators.Course.ICourseService;
    using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

    #endregion

    public class OrmLiteNormativesNodeIsolatedAccessorFactory : INormativesNodeIsolatedAccessorFactory {
        #region Properties
        /// <summary>
        /// Opens database connections for every OrmLite repository built here.
        /// </summary>
        protected IDbConnectionFactory ConnectionFactory { get; private set; }

        /// <summary>
        /// Used only by the course repository.
        /// </summary>
        protected INodesRepository NodesRepository { get; private set; }

        /// <summary>
        /// Shared by the normative, excerpt, topic and test-generator objects.
        /// </summary>
        protected global::Calvanex.Core.IMaterialRepository<INormativeFacade> NormativeFacadeRepository { get; private set; }

        /// <summary>
        /// Used only by the course repository.
        /// </summary>
        protected global::Calvanex.Core.IMaterialRepository<ICourseFacade> CourseFacadeRepository { get; private set; }

        protected IPredefinedCatalogueBranchesProvider PredefinedCatalogueBranchesProvider { get; private set; }

        /// <summary>
        /// Handed to the test generator.
        /// </summary>
        protected ICourseService CourseService { get; private set; }

        /// <summary>
        /// Handed to the test generator.
        /// </summary>
        protected IActivationNumberProvider ActivationNumberProvider { get; private set; }
        #endregion

        /// <summary>
        /// Every dependency is required and is checked eagerly, so a missing one fails here rather
        /// than later inside Create.
        /// </summary>
        public OrmLiteNormativesNodeIsolatedAccessorFactory(
            [NotNull] IDbConnectionFactory connectionFactory,
            [NotNull] IPredefinedCatalogueBranchesProvider predefinedCatalogueBranchesProvider,
            [NotNull] INodesRepository nodesRepository,
            [NotNull] global::Calvanex.Core.IMaterialRepository<INormativeFacade> normativeFacadeRepo,
            [NotNull] global::Calvanex.Core.IMaterialRepository<ICourseFacade> courseFacadeRepo,
            [NotNull] ICourseService courseService,
            [NotNull] IActivationNumberProvider activationNumberProvider) {
            if (connectionFactory == null) {
                throw new ArgumentNullException("connectionFactory");
            }

            if (predefinedCatalogueBranchesProvider == null) {
                throw new ArgumentNullException("predefinedCatalogueBranchesProvider");
            }

            if (nodesRepository == null) {
                throw new ArgumentNullException("nodesRepository");
            }

            if (normativeFacadeRepo == null) {
                throw new ArgumentNullException("normativeFacadeRepo");
            }

            if (courseFacadeRepo == null) {
                throw new ArgumentNullException("courseFacadeRepo");
            }

            if (courseService == null) {
                throw new ArgumentNullException("courseService");
            }

            if (activationNumberProvider == null) {
                throw new ArgumentNullException("activationNumberProvider");
            }

            this.ConnectionFactory = connectionFactory;
            this.PredefinedCatalogueBranchesProvider = predefinedCatalogueBranchesProvider;
            this.NormativeFacadeRepository = normativeFacadeRepo;
            this.CourseFacadeRepository = courseFacadeRepo;
            this.CourseService = courseService;
            this.NodesRepository = nodesRepository;
            this.ActivationNumberProvider = activationNumberProvider;
        }

        #region Factory Methods to Override

        /// <summary>
        /// This repository comes first in Create, since the topic and branches repositories take it
        /// as a dependency.
        /// </summary>
        protected virtual INormativeRepository CreateNormativeRepository(NodeData nodeData) {
            return new OrmLiteNormativeRepository(
                nodeData,
                this.ConnectionFactory,
                this.NormativeFacadeRepository);
        }

        protected virtual IContainerBranchRepository CreateContainerBranchRepository(NodeData nodeData) {
            return new OrmLiteContainerBranchRepository(nodeData, this.ConnectionFactory, this.PredefinedCatalogueBranchesProvider);
        }

        protected virtual ICourseRepository CreateCourseRepository(NodeData nodeData) {
            return new OrmLiteCourseRepository(nodeData, this.ConnectionFactory, this.CourseFacadeRepository, this.NodesRepository);
        }

        /// <summary>
        /// The courses, topics and container branches it receives are the ones Create built for the
        /// same node.
        /// </summary>
        protected virtual IGeneratedFromNormativesUserMaterialBranchFactory CreateBranchFactory(ICourseRepository courseRepository, INormativeExcerptTopicRepository topicRepository, IContainerBranchRepository containerBranchRepository) {
            return new OrmLite.Repositories.Lazy.LazyGeneratedFromNormativesUserMaterialBranchFactory(courseRepository, topicRepository, containerBranchRepository);
        }

        /// <summary>
        /// The only factory method that takes no NodeData; the ticket generator factory it returns
        /// does not depend on the node.
        /// </summary>
        protected virtual ITicketGeneratorFactory<TopicDto, Guid, TicketDto> CreateTicketGeneratorFactory() {
            return new SimpletTicketGeneratorFactory();
        }

        /// <summary>
        /// Unlike the repositories, this uses the normative facade repository and the course
        /// service, not the connection factory.
        /// </summary>
        protected virtual INormativeTestGenerator CreateTestGenerator(NodeData nodeData, ITicketGeneratorFactory<TopicDto, Guid, TicketDto> ticketGeneratorFactory) {
            return new OrmLiteNormativeTestGenerator(
                nodeData,
                this.NormativeFacadeRepository,
                ticketGeneratorFactory,
                this.CourseService,
                this.ActivationNumberProvider);
        }

        /// <summary>
        /// This repository is created last, since it needs the normative repository, the container
        /// branch repository, the branch factory and the test generator.
        /// </summary>
        protected virtual IGeneratedFromNormativesBranchRepository CreateBranchesRepository(NodeData nodeData, INormativeRepository normativeRepository, IContainerBranchRepository containerBranchRepo, IGeneratedFromNormativesUserMaterialBranchFactory branchFactory, INormativeTestGenerator testGenerator) {
            return new OrmLiteGeneratedFromNormativesBranchRepository(
                nodeData,
                this.ConnectionFactory,
                normativeRepository,
                containerBranchRepo,
                branchFactory,
                testGenerator);
        }

        protected virtual INormativeExcerptRepository CreateExcerptRepository(NodeData nodeData, INormativeExcerptTopicRepository topicRepo) {
            return new OrmLiteNormativeExcerptRepository(nodeData, this.ConnectionFactory, topicRepo, this.NormativeFacadeRepository);
        }

        protected virtual INormativeExcerptTopicRepository CreateTopicRepository(NodeData nodeData, INormativeRepository normativeRepo) {
            return new OrmLiteNormativeExcerptTopicRepository(nodeData, this.ConnectionFactory, normativeRepo, this.NormativeFacadeRepository);
        }

        protected virtual IProfessionRepository CreateProfessionRepository(NodeData nodeData) {
            return new OrmLiteProfessionRepository(this.ConnectionFactory, nodeData);
        }
        #endregion

        #region INormativesNodeIsolatedAccessorFactory Members

        /// <summary>
        /// All objects built below share this one NodeData, which ties the resulting accessor to a
        /// single node.
        /// </summary>
        public NormativesNodeIsolatedAccessor Create(Guid nodeId, string nodeName, string localNodeDistributionLabel) {
            var data = new NodeData(nodeId, nodeName, localNodeDistributionLabel);
            INormativeRepository normativeRepo = this.CreateNormativeRepository(data);
            // The topic repository needs the normative repository, so this order must be kept.
            INormativeExcerptTopicRepository topicRepo = this.CreateTopicRepository(data, normativeRepo);
            // The excerpt repository is built on top of the topic repository.
            INormativeExcerptRepository excerptRepo = this.CreateExcerptRepository(data, topicRepo);
            IProfessionRepository professionRepo = this.CreateProfessionRepository(data);

            // branches
            IContainerBranchRepository containerBranchRepo = this.CreateContainerBranchRepository(data);

            // normative tests
            ICourseRepository courseRepository = this.CreateCourseRepository(data);

            // Reuses the same topic repository instance that the accessor exposes.
            IGeneratedFromNormativesUserMaterialBranchFactory branchFactory =
                this.CreateBranchFactory(courseRepository, topicRepo, containerBranchRepo);

            ITicketGeneratorFactory<TopicDto, Guid, TicketDto> ticketGeneratorFactory = this.CreateTicketGeneratorFactory();
            // The ticket generator factory must exist before the test generator that uses it.
            INormativeTestGenerator testGenerator = this.CreateTestGenerator(data, ticketGeneratorFactory);

            // Takes the same normative and container branch repositories created above, so every
            // part works against the same node.
            IGeneratedFromNormativesBranchRepository branchesRepo = this.CreateBranchesRepository(data, normativeRepo, containerBranchRepo, branchFactory, testGenerator);

            // Course repository, branch factory and test generator are reachable only through the
            // branches repository.
            return new NormativesNodeIsolatedAccessor(normativeRepo, branchesRepo, excerptRepo, topicRepo, professionRepo);
        }
        #endregion
    }
}
