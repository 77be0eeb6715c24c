/*
 * Rebuilds the catalogue schema: it optionally drops the whole database, then drops and recreates
 * each listed table on a new connection.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using Calvanex.Domain.Catalogue.OrmLite.Schema;
    using ServiceStack.OrmLite;
    using System;

    public class OrmLiteCatalogueSchemaInitializer : ISchemaInitializer
    {
        public void CreateSchema(IDbConnectionFactoryFactory factory, bool createNew)
        {
            // A null factory is rejected before anything is dropped.
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            // createNew drops the entire database before any table work starts.
            if (createNew)
            {
                factory.DropDatabase();
            }
            using (var db = factory.Create().OpenDbConnection())
            {
                // This runs even when createNew is false, so every listed table is recreated and
                // its rows are lost. Tables are handled in the listed order.
                db.DropAndCreateTables(
                    typeof(Node),
                    typeof(AccessLevel),
                    typeof(GlobalStorageEntry),
                    typeof(Material),
                    typeof(UpdateEvent),
                    typeof(NormativeQuestionCacheEntry),
                    typeof(LdapPermissionRule),
                    typeof(LdapAuthScheme),
                    typeof(Profession),
                    typeof(UserMaterialCategory),
                    typeof(NormativeExcerpt),
                    typeof(NormativeExcerptTopic),
                    typeof(NormativeExcerptTopicQuestion),
                    typeof(Branch),
                    typeof(GeneratedByUserCoursePercent),
                    typeof(GeneratedFromNormativesTopicPercent),
                    typeof(ActiveMaterialOnNode),
                    typeof(SmtpSettings),
                    typeof(Tag),
                    typeof(SecurityEvent),
                    typeof(SystemEvent)
                    );
            }
        }
    }
}
