/*
 * Persists LDAP authentication scheme records through OrmLite and reads or sets which scheme is
 * current for a node. Writes turn the entity into a schema row with UnmapEntity and hand it to
 * OrmLite, while reads fetch a schema row and pass it through MapEntity. The current scheme is not
 * kept by this repository's own queries. It lives in per-node configuration objects in
 * GlobalConfiguration, one type for system users and one for employees, and both paths throw
 * unless GlobalConfiguration is available.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Ldap
{
    using System;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.Ldap;
    using Calvanex.Domain.Catalogue.OrmLite.Repositories;
    using Calvanex.Domain.Common;
    using Calvanex.Domain.Common.Nodes;
    using Calvanex.Domain.Common.Security;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Logging;
    using ServiceStack.OrmLite;

    public class OrmLiteLdapAuthSchemeRepository : OrmLiteRepository<LdapAuthScheme, Schema.LdapAuthScheme, int>, ILdapAuthSchemeRepository
    {
        public OrmLiteLdapAuthSchemeRepository(IDbConnectionFactory connectionFactory)
            : base(connectionFactory)
        {
        }

        /// <summary>
        /// Returns the loaded schema row as the entity directly; unlike UnmapEntity, no
        /// field-by-field copy is made in this direction.
        /// </summary>
        protected override LdapAuthScheme MapEntity(Schema.LdapAuthScheme dto)
        {
            return dto;
        }

        private static Schema.LdapAuthScheme UnmapEntity(LdapAuthScheme dto)
        {
            // Copies every scheme property into a new row, including Id and the already encrypted
            // password, so Update can write the complete record.
            return new Schema.LdapAuthScheme()
            {
                Id = dto.Id,
                Name = dto.Name,
                AuthProvider = dto.AuthProvider,
                ServerName = dto.ServerName,
                ServerPort = dto.ServerPort,
                BaseDN = dto.BaseDN,
                GroupDN = dto.GroupDN,
                Login = dto.Login,
                EncryptedPassword = dto.EncryptedPassword,
                ObjectGuidField = dto.ObjectGuidField,
                LoginField = dto.LoginField,
                FullNameField = dto.FullNameField,
                NameField = dto.NameField,
                SurnameField = dto.SurnameField,
                GivenNameField = dto.GivenNameField,
                IsLockedField = dto.IsLockedField,
                CompanyField = dto.CompanyField,
                PlacementField = dto.PlacementField,
                ProfessionField = dto.ProfessionField,
                EmailField = dto.EmailField,
                NumberField = dto.NumberField,
                SnilsField = dto.SnilsField,
                BirthdayField = dto.BirthdayField,
                LocaleField = dto.LocaleField,
                IsPublic = dto.IsPublic,
                IsEnabled = dto.IsEnabled,
                UseSsl = dto.UseSsl,
                ImportOnlyActiveUsers = dto.ImportOnlyActiveUsers,
                SyncFieldBitMask = dto.SyncFieldBitMask
            };
        }

        public override void Update(LdapAuthScheme entity)
        {
            // The update is logged before any database work, so the entry is written even if the
            // write later fails.
            Log.TryLogOperation(_log, entity.Id, RepositoryAction.Update);

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                var dbo = UnmapEntity(entity);

                // OrmLite's Update matches the row by primary key, so entity.Id must identify an
                // existing scheme, and every column is overwritten with the entity's values.
                db.Update(dbo);
            }
        }

        public override int Add(LdapAuthScheme entity)
        {
            int id;
            // Insert and the identity read share one connection and transaction, so
            // GetLastInsertId returns the key generated by this insert; the long it returns is
            // narrowed to int.
            using (var db = this.ConnectionFactory.OpenDbConnection())
            using (var tran = db.OpenTransaction())
            {
                var dbo = UnmapEntity(entity);

                db.Insert(dbo);
                id = (int)db.GetLastInsertId();

                // Without this commit the disposed transaction rolls back, and the returned id
                // would point at no row.
                tran.Commit();
            }

            return id;
        }

        public LdapAuthScheme GetByIdOrDefault(int id)
        {
            Schema.LdapAuthScheme dbo;

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                dbo = db.GetByIdOrDefault<Schema.LdapAuthScheme>(id);
                // Returns null while the connection is still open; the using block still closes it
                // on this early exit.
                if (dbo == null) return null;
            }

            return MapEntity(dbo);
        }

        public LdapAuthScheme GetByNameOrDefault(string name)
        {
            Schema.LdapAuthScheme dbo;

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                // The match ignores case and surrounding spaces on both sides, e.g. a stored name
                // "Main AD" is found for " main ad ".
                dbo = db.FirstOrDefault<Schema.LdapAuthScheme>(e => e.Name.Trim().ToLower() == name.Trim().ToLower());
                if (dbo == null) return null;
            }

            return MapEntity(dbo);
        }

        public LdapAuthScheme GetCurrentForSystemUsers(Guid nodeId)
        {
            return GetCurrent<LdapSystemUserConfiguration>(nodeId);
        }

        public LdapAuthScheme GetCurrentForEmployers(Guid nodeId)
        {
            return GetCurrent<LdapEmployeeConfiguration>(nodeId);
        }

        public void SetCurrentFromSystemUsers(LdapAuthScheme currentScheme, Guid nodeId)
        {
            SetCurrent<LdapSystemUserConfiguration>(currentScheme, nodeId);
        }

        public void SetCurrentFromEmployers(LdapAuthScheme currentScheme, Guid nodeId)
        {
            SetCurrent<LdapEmployeeConfiguration>(currentScheme, nodeId);
        }

        public void Rename(int id, string name)
        {
            Log.TryLogOperation(_log, id, RepositoryAction.Update);

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                // Writes only the Name column of the row whose Id matches; the other properties of
                // the new object are ignored, and an unknown id changes no rows.
                db.UpdateOnly(new Schema.LdapAuthScheme { Name = name }, e => e.Name, e => e.Id == id);
            }
        }

        private static LdapAuthScheme GetCurrent<TLdapConfiguration>(Guid nodeId) where TLdapConfiguration : LdapConfiguration, new()
        {
            if (!GlobalConfiguration.Available)
                throw new InvalidOperationException("GlobalConfiguration is not initialized");

            // Reads the configuration of the requested type stored for the node and returns the
            // scheme it holds.
            var configuration = GlobalConfiguration.Get<TLdapConfiguration>(nodeId);

            return ((LdapConfiguration)configuration).AuthScheme;
        }

        private static void SetCurrent<TLdapConfiguration>(LdapAuthScheme currentScheme, Guid nodeId) where TLdapConfiguration : LdapConfiguration, new()
        {
            if (!GlobalConfiguration.Available)
                throw new InvalidOperationException("GlobalConfiguration is not initialized");

            // Builds a fresh configuration with only AuthScheme set, so the object passed to Set
            // carries default values for any other properties.
            var configuration = new TLdapConfiguration();
            ((LdapConfiguration)configuration).AuthScheme = currentScheme;

            GlobalConfiguration.Set(configuration, nodeId);
        }
    }
}
