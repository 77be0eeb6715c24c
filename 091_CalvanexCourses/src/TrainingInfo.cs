using System;
using System.Collections.Generic;

namespace Calvanex.Courses
{
	/// <summary>
	/// The header of a training package; Params holds what the package writer put there
	/// (e.g. "exerciseVariantsCount").
	/// </summary>
	[Serializable]
	public class TrainingInfo
	{
		public Guid Id { get; set; }

		public DateTime Timestamp { get; set; }

		public string Checksum { get; set; }

		public string Name { get; set; }

		public IDictionary<string, string> Params { get; set; }

		public string Code { get; set; }

		public int Version { get; set; }

		/// <summary>
		/// The number of exercise variants the package writer stored, 0 when absent.
		/// </summary>
		public int GetExerciseVariantsCountFromParams()
		{
			return Params != null && Params.TryGetValue("exerciseVariantsCount", out var value) && int.TryParse(value, out var count) ? count : 0;
		}
	}
}
