/*
 * Returns the cached company record whose name and INN match a company, taken from an in-memory
 * collection, or creates one and adds it, so later calls with the same values get the same object
 * back.
 */
namespace Calvanex.Domain.Exam.NHibernate.Factories.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calvanex.Domain.Exam.NHibernate.Schema;
    using Calvanex.Domain.LearningCenter.Entities;

    /// <summary>Interacting with data source</summary>
    public class DisconnectedCachedCompanyFactory : IDisconnectedCachedCompanyFactory
    {
        /// <summary>Interacting with data source</summary>
        private readonly ICollection<CachedCompanySchema> _cachedCompanyRepository;

        /// <summary>Initializes a new instance of the <see cref="DisconnectedCachedCompanyFactory"/> class.</summary>
        /// <param name="cachedCompanyRepository">Interacting with data source</param>
        public DisconnectedCachedCompanyFactory(ICollection<CachedCompanySchema> cachedCompanyRepository)
        {
            _cachedCompanyRepository = cachedCompanyRepository;
        }

        /// <summary>Create or update company</summary>
        /// <param name="company">New reference</param>
        /// <returns>Entity</returns>
        public CachedCompanySchema GetOrCreateCachedCompany(Company company)
        {
            // A null INN is stored and matched as an empty string, so a company with no INN
            // matches a cached record whose INN is "" and no second record is added for it; the
            // employee lookup turns a null INN into "" the same way.
            var inn = company.INN ?? string.Empty;

            var existCompany = _cachedCompanyRepository.FirstOrDefault(c => c.Name == company.Name && c.INN == inn);

            if (existCompany != null)
            {
                return existCompany;
            }

            var companySchema = new CachedCompanySchema()
                    {
                        Id = default(global::System.Int32),
                        Name = company.Name,
                        INN = inn
                    };
            _cachedCompanyRepository.Add(companySchema);
            
            return companySchema;
        }
    }
}
