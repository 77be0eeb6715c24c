/*
 * Declares fetching flattened event records by batch size and removing one record.
 */
using Calvanex.Domain.Exam.NHibernate.Events;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories {
	public interface IDisconnectedFlattenedEsEventRepository {
		ICollection<FlattenedEsEvent> Fetch(int batchSize);
		void Remove(FlattenedEsEvent e);
	}
}
