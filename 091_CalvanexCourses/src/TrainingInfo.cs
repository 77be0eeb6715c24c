using System;
using System.Collections.Generic;
using Calvanex.Courses.Model.Dto;
using ProtoBuf;

namespace Calvanex.Courses
{
	/// <summary>
	/// The header of a training package; Params holds what the package writer put there
	/// (e.g. "exerciseVariantsCount"). Its "/.info" holds fields 1-7 (as the package contract has
	/// them); themes, exercises and the SCORM module are files of their own.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class TrainingInfo
	{
		[ProtoMember(1)]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		public DateTime Timestamp { get; set; }

		[ProtoMember(3)]
		public string Checksum { get; set; }

		[ProtoMember(4)]
		public string Name { get; set; }

		[ProtoMember(5)]
		public IDictionary<string, string> Params { get; set; } = new Dictionary<string, string>();

		[ProtoMember(6)]
		public string Code { get; set; }

		[ProtoMember(7)]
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
