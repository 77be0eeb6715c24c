namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    using System;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Extensions;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Schema;

    /// <summary>
    /// DisconnectedProfileResultForShiftingFilter class.
    /// </summary>
    public class DisconnectedProfileResultForShiftingFilter
    {
        /// <summary>
        /// Gets or sets the employee id.
        /// </summary>
        /// <value>The employee id.</value>
        public List<Guid> EmployeeIds { get; set; }
        /// <summary>
        /// Gets or sets the profile id.
        /// </summary>
        /// <value>The profile id.</value>
        public List<int> ProfileIds { get; set; }
        /// <summary>
        /// Gets or sets the type of the exam.
        /// </summary>
        /// <value>The type of the exam.</value>
        public ProfileExamType ExamType { get; set; }
    }

    /// <summary>
    /// Дто для профиля
    /// </summary>
    public class ProfileResultDto
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the concrete employee identifier.
        /// </summary>
        /// <value>The concrete employee identifier.</value>
        public Guid ConcreteEmployeeId { get; set; }
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The concrete profile identifier.</value>
        public int ConcreteProfileId { get; set; }
        /// <summary>
        /// Gets or sets the is temporary.
        /// </summary>
        /// <value>The is temporary.</value>
        public bool IsTemporary { get; set; }
        /// <summary>
        /// Gets or sets the type of the exam.
        /// </summary>
        /// <value>The type of the exam.</value>
        public ProfileExamType ExamType { get; set; }
        /// <summary>
        /// Gets or sets the next date.
        /// </summary>
        /// <value>The next date.</value>
        public DateTime NextDate { get; set; }
        /// <summary>
        /// Gets or sets the is closed.
        /// </summary>
        /// <value>The is closed.</value>
        public bool IsClosed { get; set; }
    }

    public class DisconnectedProfileResultSchemaRepositoryForShifting : BaseReadDisconnectedEntityRepositoryWithParams<ProfileResultDto>, IDisconnectedProfileResultSchemaRepositoryForShifting
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisconnectedProfileResultSchemaRepositoryForShifting"/> class.
        /// </summary>
        /// <param name="nativeDbConnection">Represents a native database connection.</param>
        public DisconnectedProfileResultSchemaRepositoryForShifting(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "ProfileResults") { }

        /// <summary>
        /// Gets all entities.
        /// </summary>
        /// <param name="params">Represents array of params.</param>
        /// <returns>Returns collection with all entities of specified type.</returns>
        public override ICollection<ProfileResultDto> GetAll(params object[] @params)
        {
            var query = @"
SELECT
    DISTINCT ON (
		pr.ConcreteEmployeeId,
		pr.ConcreteProfileId
	) ConcreteEmployeeId || '#*#' ||
    pr.Id || '#*#' ||
    pr.ConcreteProfileId || '#*#' ||
    pr.IsTemporary || '#*#' ||
    pr.ExamType AS Value
FROM " + _table + @" AS pr
";

            var filter = TryGetDisorderedParamOrDefault<DisconnectedProfileResultForShiftingFilter>(@params);

            return _nativeDbConnection
                .GetList(
                    query + " " +
                    MakeWhereClause(filter) + " " +
                    "ORDER BY pr.ConcreteEmployeeId, pr.ConcreteProfileId, pr.timestamp desc, pr.id desc")
                .Select(e =>
                {
                    var answerSchemaArr = SplitEntityOnProperties(e);

                    return new ProfileResultDto
                    {
                        Id = int.Parse(answerSchemaArr[1]),
                        ConcreteEmployeeId = Guid.Parse(answerSchemaArr[0]),
                        ConcreteProfileId = int.Parse(answerSchemaArr[2]),
                        IsTemporary = answerSchemaArr[3] != "empty" ? bool.Parse(answerSchemaArr[3]) : false,
                        ExamType = (ProfileExamType)Enum.Parse(typeof(ProfileExamType), answerSchemaArr[4]),
                    };
                })
                .ToList();
        }

        /// <summary>
        /// Inserts the specified entity.
        /// </summary>
        /// <param name="entities">Represents array of entities.</param>
        public void Insert(params ProfileResultDto[] entities)
        {
            ExecuteBatch(entities, 10, e =>
                $@"
INSERT INTO {_table} (ConcreteEmployeeId, ConcreteProfileId, NextDate, IsTemporary, IsDeleted, Timestamp, ExamType, IsClosed, ManualFinish)
VALUES ('{e.ConcreteEmployeeId}', {e.ConcreteProfileId}, '{e.NextDate.ToString("yyyy-MM-dd HH:mm:ss")}', '{(e.IsTemporary ? "true" : "false")}', '{"false"}', '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}', '{(int)e.ExamType}', '{(e.IsClosed ? "true" : "false")}', '{"false"}')
");
        }

        /// <summary>
        /// Updates the specified entity.
        /// </summary>
        /// <param name="entities">Represents array of entities.</param>
        public void Update(params ProfileResultDto[] entities)
        {
            ExecuteBatch(entities, 10, e => $"UPDATE {_table} SET NextDate = '{e.NextDate.ToString("yyyy-MM-dd HH:mm:ss")}', IsClosed = '{(e.IsClosed ? "true" : "false")}' WHERE Id = {e.Id}");
        }

        /// <summary>
        /// Makes sql where clause.
        /// </summary>
        /// <param name="filter">Represents filter.</param>
        /// <returns>Returns sql where clause.</returns>
        private string MakeWhereClause(DisconnectedProfileResultForShiftingFilter filter)
        {
            const string DefaultWhere = "WHERE pr.IsDeleted = false";

            if (filter == null)
            {
                return DefaultWhere;
            }

            var conditions = new List<string>();
            conditions.Add($@"pr.ExamType = {(int)filter.ExamType}");
            if (filter.EmployeeIds?.Any(g => g != Guid.Empty) == true)
            {
                conditions.Add("pr.ConcreteEmployeeId IN ('" + string.Join("', '", filter.EmployeeIds) + "')");
            }
            if (filter.ProfileIds?.Any(s => s != default(int)) == true)
            {
                conditions.Add("pr.ConcreteProfileId IN (" + string.Join(", ", filter.ProfileIds) + ")");
            }

            if (conditions.Any())
            {
                return DefaultWhere + " AND " + string.Join(" AND ", conditions);
            }

            return DefaultWhere;
        }
    }
}
