using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Возвращает признак наличия попытки с таким номером протокола на предыдущей ступени аттестации
    /// </summary>
	public class DisconnectedLastNumberForProtocolRepository : IDisconnectedLastNumberForProtocolRepository
    {
        /// <summary>
        /// Нативное подключение к базе данных
        /// </summary>
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// Конструктор для отсоединенного репозитория
        /// </summary>
        /// <param name="nativeDbConnection">Подключение к БД</param>
        public DisconnectedLastNumberForProtocolRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <inheritdoc />
        public bool HasAttemptWithLastProtocolNumber(String protocolNumber)
        {
            if (string.IsNullOrEmpty(protocolNumber))
            {
                return false;
            }

            var sql = @"
SELECT 1 
FROM attempts 
WHERE lastprotocolnumber = @ProtocolNumber 
AND isdeleted = false
LIMIT 1";
            var parameters = new Dictionary<string, object> { { "ProtocolNumber", protocolNumber } };

            int attempt = _nativeDbConnection.GetList<int>(sql, parameters,
                reader => reader.GetInt32(0)).FirstOrDefault();

            // No row gives 0 from FirstOrDefault, so the selected constant 1 is what marks a found
            // attempt.
            return attempt == 1;
        }
    }
}
