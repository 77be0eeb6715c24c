/*
 * Resolves a report GUID to an IReportProvider and caches the result in CoursesCache. A lookup
 * checks the cache first, then reads the Report record inside a short read unit of work. It then
 * either instantiates a built-in provider type from this assembly that carries a matching
 * ReportGuidAttribute, or builds an ORL provider over a template file in the node's reports
 * folder. If any piece is missing it returns null and caches nothing.
 */
using System;
using System.IO;
using System.Linq;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Courses;
using Calvanex.Courses.Caching;

namespace Calvanex.Reporting
{
    public class ReportEngine : IReportEngine
    {
        /// <summary>
        /// Cache entry keyed by the report GUID with a fixed version of 1, the same key that the
        /// lookup builds.
        /// </summary>
        private class Entry : IUnique
        {
            public Entry(Guid id, IReportProvider provider)
            {
                Id = id;
                Version = 1;
                Provider = provider;
            }

            public IReportProvider Provider { get; private set; }

            #region IUnique Members

            public Guid Id { get; private set; }
            public int Version { get; private set; }

            #endregion

        }

        private IUnitOfWorkFactory _unitOfWork;
        private string _folder;

        public ReportEngine(IModule module)
        {
            _folder = CalvanexPaths.OfNode(module.Context.NodeName).Reports;
            _unitOfWork = module.Database.UnitOfWorkFactory;
        }

        public IReportProvider GetReportProvider(Guid guid)
        {
            var cached = CoursesCache.ObtainObject(new UniqueObject(guid, 1)) as Entry;

            if (cached != null)
                return cached.Provider;

            // When the factory is null, the repository is still queried, just without an explicit
            // unit of work.
            IUnitOfWork unitOfWork = null;

            if(_unitOfWork!=null)
                unitOfWork = _unitOfWork.CreateRead();

            string templatePath;
            bool isUserTemplate;
            ReportType reportType;
            string name;
                
            try
            {
                var rep = Repository.Of<Report>().FirstOrDefault(r=>r.Guid==guid);
                if (rep == null)
                    return null;
                templatePath = rep.TemplatePath;
                isUserTemplate = rep.IsUserTemplate;
                reportType = rep.ReportType;
                name = rep.Name;
            }
            finally
            {
                // The unit of work is disposed even on the early null return, and always before
                // any provider is built.
                if(unitOfWork!=null)
                    unitOfWork.Dispose();    
            }
            

            IReportProvider retVal;

            if (!isUserTemplate)
            {
                // SingleOrDefault throws if two exported provider types claim the same GUID.
                var store = typeof (ReportEngine).Assembly.GetExportedTypes()
                    .Where(t => typeof (IReportProvider).IsAssignableFrom(t))
                    .Where(t => t.GetCustomAttributes(typeof (ReportGuidAttribute), false).OfType<ReportGuidAttribute>()
                                    .Any(a => a.Guid.Equals(guid)))
                    .SingleOrDefault();
                if (store == null)
                    return null;
                // The provider type needs a public parameterless constructor for this call.
                retVal = (IReportProvider)Activator.CreateInstance(store);
            }
            else
            {
                var tempPath = Path.Combine(_folder, templatePath);
                if (!File.Exists(tempPath))
                    return null;
                if (reportType == ReportType.OrlProtocol)
                    retVal = new OrlProtocolProvider(tempPath, name);
                else
                    retVal = new OrlTemplateProvider(tempPath, reportType, name);
            }

            CoursesCache.Add(new Entry(guid, retVal));

            return retVal;
        }
    }
}
