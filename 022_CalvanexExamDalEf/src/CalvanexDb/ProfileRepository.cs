/*
 * Reads training profile data for one schema with raw Npgsql commands instead of EF queries.
 * GetFlatProfileAsync runs up to three queries in order on one command held in a field. These read
 * the profile's name, flags and material ids, then the activation-code settings only when a code
 * is required, then an employee's preparation-confirmation results. Each query's "@scope" token is
 * replaced with the escaped schema name, while ids are bound as parameters.
 */
using Microsoft.EntityFrameworkCore;
using Npgsql;
using NpgsqlTypes;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb
{
    /// <summary>
    /// Репозиторий профилей обучения
    /// </summary>
    public class ProfileRepository : IProfileRepository
    {
        /// <summary>
        /// These ids must stay identical to the literals in _settingSql, since ExecuteSettingSql
        /// matches the returned rows against them.
        /// </summary>
        private const string ActivationCode = "calvanex/config-profile/profile-activation-code";
        private const string ActivationCodeMessage = "calvanex/config-profile/profile-activation-code-message";
        private DbContextOptions<CalvanexNodeDbContext> _dbContextOptions;
        /// <summary>
        /// Each public method sets this when it creates its command, and the private helpers read
        /// it, so they run only while that command is alive.
        /// </summary>
        private DbCommand _command;
        /// <summary>
        /// GetFlatProfileAsync sets the escaped schema here first, and the helpers substitute it
        /// into their queries.
        /// </summary>
        private string _escapedScope;

        /// <summary>
        /// Returns one row per material in the profile and repeats the profile columns on each row.
        /// A profile with no materials returns no rows at all.
        /// </summary>
        private string _profileWithMaterialsSql = @"
select
	pc.materialId,
	pr.isactivationcoderequired,
	pr.ispreliminaryexamrequired,
	pr.name
from
	""@scope"".profilecourse pc
inner join ""@scope"".profile pr
    on
	pr.id = pc.profileId
where
	pc.profileId = @profileId";

        /// <summary>
        /// The left join yields at least one row per linked event of type
        /// RequiredPreparationConfirmation that has settings. An event with no result for this
        /// employee still gives a row, with NULL jsonsettings.
        /// </summary>
        private string _additionalEventResultsSql = @"
select aer.jsonsettings 
  from ""@scope"".additionalevent___profile aep
   join ""@scope"".additionalevent ae
        on
        ae.Id = aep.additionaleventid
            and ae.""type"" = 'RequiredPreparationConfirmation'
            and ae.jsonsettings is not null
	left join ""@scope"".additionaleventresults aer
		on aer.concreteadditionalevent = ae.id and aer.concreteemployeeid = @concreteemployeeid and aer.jsonsettings is not null
where aep.profileid  = @profileId";

        private string _profileSql = @"
SELECT
	pc.materialId,
	pr.isactivationcoderequired,
    pr.ispreliminaryexamrequired,
    pr.name
FROM
    ""@scope"".profilecourse pc
INNER JOIN ""@scope"".profile pr
    ON pr.id = pc.profileId
WHERE
    pc.profileId = @profileId";

        /// <summary>
        /// Fetches the activation code and its message, and either row may be absent.
        /// </summary>
        private string _settingSql = @"
SELECT
	s.id,
	s.value
FROM
	""@scope"".setting s
WHERE
    s.id = 'calvanex/config-profile/profile-activation-code' OR
    s.id = 'calvanex/config-profile/profile-activation-code-message'";

        public ProfileRepository(DbContextOptions<CalvanexNodeDbContext> dbContextOptions)
        {
            _dbContextOptions = dbContextOptions;
        }

        /// <summary>
        /// Получить Flat-версию профиля
        /// </summary>
        /// <param name="profileId">Идентификатор профиля</param>
        /// <param name="employeeId">Идентификатор сотрудника</param>
        /// <param name="scope">Скоуп</param>
        /// <returns>Flat-профиль</returns>
        public async Task<FlatProfile> GetFlatProfileAsync(int profileId, Guid employeeId, string scope)
        {
            _escapedScope = GroupRepository.EscapeIdentifier(scope);
            var fp = new FlatProfile();
            using (var context = new CalvanexNodeDbContext(_dbContextOptions, scope))
            {
                using (_command = context.Database.GetDbConnection().CreateCommand())
                {
                    // The helpers all share this one opened connection through the command.
                    await context.Database.OpenConnectionAsync().ConfigureAwait(false);
                    await ExecuteProfileSql(profileId, fp);

                    // The profile's flag decides whether the settings are read at all, and
                    // ExecuteSettingSql may clear the flag again when the stored code is NULL.
                    if (fp.IsActivationCodeRequired)
                    {
                        await ExecuteSettingSql(fp);
                    }

                    await ExecuteAdditionalEventResultsSql(profileId, employeeId, fp);
                }

                return fp;
            }
        }

        /// <summary>
        /// Returns the profile's material ids in row order, or an empty list when the profile has
        /// no materials or does not exist.
        /// </summary>
        public async Task<ICollection<Guid>> GetMaterialIdsAsync(int profileId, string scope)
        {
            var profileSql = _profileSql.Replace("@scope", GroupRepository.EscapeIdentifier(scope));
            using (var context = new CalvanexNodeDbContext(_dbContextOptions, scope))
            {
                var ids = new List<Guid>();
                using (_command = context.Database.GetDbConnection().CreateCommand())
                {
                    await context.Database.OpenConnectionAsync().ConfigureAwait(false);
                    _command.CommandText = profileSql;
                    _command.Parameters.Add(new NpgsqlParameter("@profileId", NpgsqlDbType.Integer)
                    {
                        Value = profileId
                    });
                    using (var result = await _command.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        while (await result.ReadAsync().ConfigureAwait(false))
                        {
                            ids.Add((Guid)result["materialId"]);
                        }
                    }
                }

                return ids;
            }
        }

        /// <summary>
        /// Fills the name and both flags from the first row only, since every row repeats them, and
        /// adds each row's material id. A profile with three materials gives three rows, one name
        /// read and three ids. With no rows, the profile fields keep their initial values.
        /// </summary>
        private async Task ExecuteProfileSql(int profileId, FlatProfile fp)
        {
            _command.CommandText = _profileWithMaterialsSql.Replace("@scope", _escapedScope);
            _command.Parameters.Add(new NpgsqlParameter("@profileId", NpgsqlDbType.Integer)
            {
                Value = profileId
            });
            using (var result = await _command.ExecuteReaderAsync().ConfigureAwait(false))
            {
                var firstRead = true;
                while (await result.ReadAsync().ConfigureAwait(false))
                {
                    if (firstRead)
                    {
                        fp.IsActivationCodeRequired = (bool)result["isactivationcoderequired"];
                        fp.IsPreliminaryExamRequired = (bool)result["ispreliminaryexamrequired"];
                        fp.Name = (string)result["name"];
                        firstRead = false;
                    }

                    fp.MaterialIds.Add((Guid)result["materialId"]);
                }
            }
        }

        private async Task ExecuteAdditionalEventResultsSql(int profileId,
            Guid employeeId,
            FlatProfile fp)
        {
            _command.CommandText = _additionalEventResultsSql.Replace("@scope", _escapedScope);
            _command.Parameters.Add(new NpgsqlParameter("@profileId", NpgsqlDbType.Integer)
            {
                Value = profileId
            });
            _command.Parameters.Add(new NpgsqlParameter("@concreteemployeeid", NpgsqlDbType.Uuid)
            {
                Value = employeeId
            });
            using (var result = await _command.ExecuteReaderAsync().ConfigureAwait(false))
            {
                while (await result.ReadAsync().ConfigureAwait(false))
                {
                    // A NULL result becomes an empty string, so the list has one entry per row.
                    // For example, two events where only one has a result give one JSON text and
                    // one "".
                    fp.JsonSettings.Add(result["jsonsettings"] == DBNull.Value
                        ? string.Empty
                        : (string)result["jsonsettings"]);
                }
            }
        }

        /// <summary>
        /// An activation-code row with a NULL value turns IsActivationCodeRequired off and leaves
        /// ActivationCode unset, while a missing row leaves the flag on. A NULL message becomes "",
        /// and a missing message row leaves ActivationMessage unset.
        /// </summary>
        private async Task ExecuteSettingSql(FlatProfile fp)
        {
            _command.CommandText = _settingSql.Replace("@scope", _escapedScope);
            using (var result = await _command.ExecuteReaderAsync().ConfigureAwait(false))
            {
                while (await result.ReadAsync().ConfigureAwait(false))
                {
                    var id = (string)result["id"];
                    if (string.Equals(id, ActivationCode))
                    {
                        if (result["value"] == DBNull.Value)
                        {
                            fp.IsActivationCodeRequired = false;
                        }
                        else
                        {
                            fp.ActivationCode = (string)result["value"];
                        }
                    }
                    else if (string.Equals(id, ActivationCodeMessage))
                    {
                        fp.ActivationMessage = result["value"] != DBNull.Value ? (string)result["value"] : "";
                    }
                }
            }
        }
    }
}
