/*
 * Builds a fully wired DefaultNotificationExecutor for a given node. It opens a local node context
 * by node name and shares its session manager, unit of work factory and repository factory across
 * the pieces. A native connection over that session serves the disconnected repositories, while a
 * PostgreSQL OrmLite connection factory serves settings, catalogue and node data. The executor is
 * returned wrapped in DisposableNotificationExecutorDecorator together with the session manager.
 */
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.GlobalStorage;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.ProfileResults;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;
using System;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultNotificationExecutorFactory :
        INotificationExecutorFactory
    {
        /// <summary>
        /// One logger is shared by every executor this factory creates, using the name and level
        /// given here.
        /// </summary>
        private static readonly log4net.ILog _logger = Log.CreateLogger("calvanex-notification-email-scheduler", "INFO");

        public INotificationExecutor Make(NodeData node)
        {
            LocalNodeContext localNodeContext = null;

            try
            {
                localNodeContext = new LocalNodeContextFactory().Create(node.Name);
                // The native connection wraps the node context's session manager, so the
                // disconnected repositories built from it use that node's session.
                var nativeDbConnection = new NativeDbConnectionBasedOnExternalSessionManager(localNodeContext.SessionManager);
                var calvanexConnectionFactory = DbConnectionFactoryFactoryResolver.ResolveBy(ModuleDatabaseProvider.PostgreSql).Create();
                var onceSentNotificationRepository = localNodeContext.RepositoryFactory.CreateFor<OnceSentNotification, int>();
                var emailNotificationSmtpSettingsProvider = new DefaultEmailNotificationSmtpSettingsProvider(new
                    DisconnectedProfileNamesRepository(nativeDbConnection),
                    new OrmLiteJsonStorage(calvanexConnectionFactory),
                    new OrmLiteSmtpSettingsRepository(calvanexConnectionFactory),
                    localNodeContext.UnitOfWorkFactory,
                    new OrmLiteNodeRepository(calvanexConnectionFactory),
                    localNodeContext.SessionManager);

                var nhibernateProfileResultsProvider = new NHibernateProfileResultsProvider(localNodeContext.RepositoryFactory,
                    new OrmLitePersonalCatalogueProvider(node, calvanexConnectionFactory),
                    new FlattenedProfileResultRepositoryWithJoinInMemory(nativeDbConnection),
                    new DisconnectedFlattenedProfileCourseRepository(nativeDbConnection));

                var disconnectedOnceSentNotificationRepository = new DisconnectedOnceSentNotificationRepository(nativeDbConnection);

                var defaultEmailNotificationsFactory = new DefaultEmailNotificationsFactory();
                // Sending goes through a service built on a PostgreSQL event store connection.
                var notificationService = new NotificationServiceBasedOnEventStore(new PostgreSqlEventStoreConnectionFactoryFactory().Create());
                var defaultNotificationExecutor = new DefaultNotificationExecutor(emailNotificationSmtpSettingsProvider,
                    localNodeContext.UnitOfWorkFactory,
                    nhibernateProfileResultsProvider,
                    disconnectedOnceSentNotificationRepository,
                    defaultEmailNotificationsFactory,
                    onceSentNotificationRepository,
                    notificationService,
                    _logger);

                return new DisposableNotificationExecutorDecorator(localNodeContext.SessionManager, defaultNotificationExecutor,
                    _logger);
            }
            catch (Exception exception)
            {
                // On any failure during wiring, the session manager is released if the context was
                // created, the exception is logged, and null is returned, so callers must handle a
                // null executor.
                localNodeContext?.SessionManager?.Release();

                _logger.Error($"{exception}");

                return null;
            }
        }
    }
}
