/*
 * Declares one check for an attempt with a given last protocol number.
 */
namespace Calvanex.Domain.Exam.NHibernate.Repositories {
	public interface IDisconnectedLastNumberForProtocolRepository {
		bool HasAttemptWithLastProtocolNumber(string protocolNumber);
	}
}
