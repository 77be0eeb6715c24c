using System.Linq;
using System.Threading;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
	/// <summary>
	/// Последовательность очереди событий
	/// </summary>
	public static class EventQueueSequence
	{
		private static long _seq;
		/// <summary>
		/// Инкремент
		/// </summary>
		public static long Increment()
		{
			// Interlocked keeps concurrent increments unique within the process.
			return Interlocked.Increment(ref _seq);
		}

		/// <summary>
		/// Инициализация с помощью хранилища
		/// </summary>
		public static void Init(IRepository<EventSchema, int> repository)
		{
			// Must run before any Increment so new values continue after the highest stored Seq.
			// With an empty table the first value is 1. All Seq values are loaded to find the
			// maximum.
			var sequences = repository.Select(e => e.Seq).ToList();
			_seq = sequences.Any() ? sequences.Max(e => e) : 0;
		}
	}
}
