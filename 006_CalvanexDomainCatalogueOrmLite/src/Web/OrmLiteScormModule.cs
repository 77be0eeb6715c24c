namespace Calvanex.Domain.Catalogue.OrmLite.Web
{
    using System;
    using System.Text.RegularExpressions;
    using System.Web;
    using Calvanex.Core;
    using Calvanex.Domain.Catalogue.OrmLite.Repositories;
    using JALNOTIX.Core;

    /// <summary>
    /// SCORM-модуль.
    /// </summary>
    public class OrmLiteScormModule : IHttpModule
    {
        /// <summary>
        /// Регулярное выражение для сопоставления запроса.
        /// </summary>
        private Regex _scormModuleUrl;

        /// <summary>
        /// Обработчик запроса для SCORM.
        /// </summary>
        private OrmLiteScormFileHandler _handler;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public OrmLiteScormModule()
        {
            // The module can only be created while a CalvanexMaterialsModule is executing, because
            // it takes the database provider, node data and material repositories from it.
            CalvanexMaterialsModule oms = PContext.ExecutingModule as CalvanexMaterialsModule;
            if (oms == null)
            {
                throw new InvalidOperationException("Can be used only with CalvanexMaterialsModule");
            }

            var connectionFactory = DbConnectionFactoryFactoryResolver.ResolveBy(oms.Context.DatabaseProvider).Create();
            var nodeRepository = new OrmLiteNodeRepository(connectionFactory);
            var courseRepository = new OrmLiteCourseRepository(oms.Context.NodeData, connectionFactory, oms.Materials.CourseRepository, nodeRepository);

            // One handler is shared by every request this module remaps. The handler declares
            // itself reusable.
            _handler = new OrmLiteScormFileHandler(courseRepository, oms.Materials.CourseRepository, oms.Materials.TrainingRepository);

            // This only decides whether to remap. The handler matches the URL again with its own
            // patterns and returns 404 for anything they reject.
            _scormModuleUrl = new Regex(@"^/?!/(personal-scorms\.ecp|scorms\.ecp|itranings\.ecp)/.+");
        }

        /// <summary>
        /// Освобождение занятых ресурсов внутри модуля.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Инициализация.
        /// </summary>
        /// <param name="context">Контекст.</param>
        public void Init(HttpApplication context)
        {
            // RemapHandler has to be called before handler mapping, so this hooks an event that
            // fires earlier than MapRequestHandler.
            context.PostResolveRequestCache += HandlePostResolveRequestCache;
        }

        /// <summary>
        /// Обработка события перенаправления запроса.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события.</param>
        private void HandlePostResolveRequestCache(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            if (context == null)
            {
                throw new InvalidOperationException();
            }

            if (_scormModuleUrl.IsMatch(context.Request.RawUrl))
            {
                context.RemapHandler(_handler);
            }
        }
    }
}
