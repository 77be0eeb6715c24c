/*
 * Returns every MaterialBranchWithExamAreasDto row whose MaterialBranchArea is not null, filtering
 * in SQL rather than in memory. Each GetAll call opens its own connection from the injected
 * factory and disposes it before returning.
 */
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using ServiceStack.OrmLite;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories {
    public class MaterialBranchWithExamAreasRepository : IMaterialBranchWithExamAreasRepository {
        private readonly IDbConnectionFactory _dbConnectionFactory;
        public MaterialBranchWithExamAreasRepository(IDbConnectionFactory dbConnectionFactory) {
            _dbConnectionFactory = dbConnectionFactory;
        }

        public ICollection<MaterialBranchWithExamAreasDto> GetAll() {
            using (var db = _dbConnectionFactory.OpenDbConnection()) {
                return db.Query<MaterialBranchWithExamAreasDto>("MaterialBranchArea IS NOT NULL");
            }
        }
    }
}
