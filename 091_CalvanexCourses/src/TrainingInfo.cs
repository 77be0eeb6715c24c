using System;
using System.Collections.Generic;
using Calvanex.Courses.Model.Dto;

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

		public IDictionary<string, string> Params { get; set; } = new Dictionary<string, string>();

		public string Code { get; set; }

		public int Version { get; set; }

		public ScormReferenceDto Scorm { get; set; }

		public int ExerciseVariantsCount { get; set; }

		public int AcceptableFailCount { get; set; }

		public bool DontShuffleQuestions { get; set; }

		public bool MaterialNotRequireConfirm { get; set; }

		public bool IsTrainingIncludeIntoCourse { get; set; }

		public List<TrainingThemeDto> Themes { get; set; }

		public List<ExerciseDto> Exercises { get; set; }

		/// <summary>
		/// A copy without its exercises and themes: what the training's checksum is taken over.
		/// </summary>
		public TrainingInfo CloneWithoutExercisesAndThemes()
		{
			var clone = (TrainingInfo)MemberwiseClone();
			clone.Exercises = null;
			clone.Themes = null;
			return clone;
		}

		/// <summary>
		/// The number of exercise variants the package writer stored, 0 when absent.
		/// </summary>
		public int GetExerciseVariantsCountFromParams()
		{
			return Params != null && Params.TryGetValue("exerciseVariantsCount", out var value) && int.TryParse(value, out var count) ? count : 0;
		}
	}
}
