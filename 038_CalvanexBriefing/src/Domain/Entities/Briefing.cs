/*
 * Represents a briefing whose content (text, headings, streams, themes, questions) is read on
 * demand from a facade loaded from Path by one loader shared by all instances. Most content
 * members go through GetValue, which yields the type's default when no facade loads. Questions use
 * a separately cached question facade instead. For a briefing without Path, that facade is built
 * from the instruction paths of its instruction set. GetQuestionsForAnswers picks the question
 * source from IsCustomizable and Path, then keeps only questions the given answers refer to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using ServiceStack.Text;

namespace Calvanex.Briefing.Domain.Entities
{
	public class Briefing : Entity<int>, IPermanent, ILockable, Calvanex.Briefing.Briefings.IBriefingFacade, INamedEntity, ICode
	{
		/// <summary>
		/// The facade factory reads Path only when _facade.Value is first used. That result, null
		/// included, is kept for the instance's life, so setting Path afterwards does not reload
		/// it.
		/// </summary>
		public Briefing()
		{
			CreateDate = DateTime.Now;
			IsActive = true;
			_facade = new Lazy<Calvanex.Briefing.Briefings.IBriefingFacade>(
				() =>
				{
					if (_loader.Value == null) return null;
					return _loader.Value.Load(Path);
				});

			Professions = new List<Profession>();
			AttachedInstructions = new HashSet<Instruction>();
			AttachedBriefings = new HashSet<Briefing>();
		}

		/// <summary>
		/// Created on first use and shared by every Briefing.
		/// </summary>
		private static Lazy<IMaterialLoader<Calvanex.Briefing.Briefings.IBriefingFacade>> _loader = new Lazy<IMaterialLoader<Calvanex.Briefing.Briefings.IBriefingFacade>>(() => new EbpBriefingLoader());
		private Lazy<Calvanex.Briefing.Briefings.IBriefingFacade> _facade;

		/// <summary>
		/// The result is cached once non-null. Without Path, the method takes the first
		/// BriefingInstructionSet pointing at this briefing's Id and builds an EipBriefingFacade
		/// over its instruction paths in listed order. With Path, it reuses the loaded briefing
		/// facade.
		/// </summary>
		private IQuestionFacade GetQuestionFacade()
		{
			if (_questionFacade == null)
			{
				if (string.IsNullOrEmpty(Path))
				{
					var instructionsPath = Repository.Of<BriefingInstructionSet>()
												  .FirstOrDefault(i => i.Briefing.Id == this.Id)
												  .Instructions
												  .Select(x => x.Path)
												  .ToArray();

					_questionFacade = new EipBriefingFacade(instructionsPath);
				}
				else
				{
					_questionFacade = _facade.Value;
				}
			}
			return _questionFacade;
		}

		/// <summary>
		/// With no loaded facade, reference results are null and value results such as Version are
		/// 0.
		/// </summary>
		private TResult GetValue<TResult>(Func<Calvanex.Briefing.Briefings.IBriefingFacade, TResult> func)
		{
			if (_facade.Value == null) return default(TResult);
			return func(_facade.Value);
		}

		public virtual string Name { get; set; }
		public virtual string AlternativeName { get; set; }
		public virtual Guid UniqueId { get; set; }
		public virtual string StreamingHeadingList { get; set; }
		public virtual bool HasStreamingContent { get; set; }

		public virtual string Code { get; set; }

		public virtual string Path { get; set; }

		public virtual int QuestionsInTicket { get; set; }
		public virtual int MaxErrors { get; set; }

		public virtual ICollection<Profession> Professions { get; set; }

		public virtual bool IsCustomizable { get; set; }

		public virtual CustomizableBriefingType CustomizableBriefingType { get; set; }

		public virtual ICollection<Instruction> AttachedInstructions { get; set; }

		public virtual ICollection<Briefing> AttachedBriefings { get; set; }

		public virtual bool IsActive { get; set; }
		public virtual bool IsLocked { get; set; }
		public virtual DateTime CreateDate { get; set; }

		public override string ToString()
		{
			return Name;
		}

		#region IUnique Members

		/// <summary>
		/// The explicit IUnique members come from the loaded facade, so this Guid is unrelated to
		/// the entity's int Id.
		/// </summary>
		Guid IUnique.Id
		{
			get { return GetValue(f => f.Id); }
		}

		int IUnique.Version
		{
			get { return GetValue(f => f.Version); }
		}

		#endregion

		public virtual void Dispose()
		{
			
		}

		public virtual Stream OpenSourceStream()
		{
			return GetValue(f => f.OpenSourceStream());
		}

		public virtual Stream GetWholeText()
		{
			return GetValue(f => f.GetWholeText());
		}

		public virtual Stream GetWholeHeading()
		{
			return GetValue(f => f.GetWholeHeading());
		}

		public virtual Stream GetStreamingContent()
		{
			return GetValue(f => f.GetStreamingContent());
		}

		public virtual PackageDirectory MaterialDirectory
		{
			get { return GetValue(f => f.MaterialDirectory); }
		}

		public virtual MaterialInfo MaterialInfo
		{
			get { return GetValue(f => f.MaterialInfo); }
		}

		public virtual TreeMemberProvider<Calvanex.Briefing.Instructions.InstructionDocumentItem> Items
		{
			get { return GetValue(f => f.Items); }
		}

		public virtual string FileName
		{
			get { return GetValue(f => f.FileName); }
		}

		/// <summary>
		/// Questions come from GetQuestionFacade, so a briefing with an empty Path can still list
		/// questions taken from its instructions.
		/// </summary>
		public virtual ICourseMemberProvider<BriefingQuestion> Questions
		{
			get
			{
				var questionFacade = GetQuestionFacade();
				return questionFacade == null ? null : questionFacade.Questions;
			}
		}

		public virtual ICourseMemberProvider<Calvanex.Briefing.Briefings.BriefingTheme> Themes
		{
			get { return GetValue(f => f.Themes); }
		}
		
		private IQuestionFacade _questionFacade;

		/// <summary>
		/// Each profession contributes its AlternativeName unless that is blank, otherwise its
		/// Name; blank results are dropped. For example, ("", "Welder") and ("Op", "Operator") give
		/// "Welder,Op".
		/// </summary>
		public virtual string GetAllProfessionsAsString()
		{
			var professionAsStrings = Professions
				.Select(e => !string.IsNullOrWhiteSpace(e.AlternativeName) ? e.AlternativeName : e.Name)
				.Where(p => !string.IsNullOrWhiteSpace(p))
				.ToList();

			return string.Join(",", professionAsStrings);
		}

		/// <summary>
		/// Возвращает вопросы, на которые даны ответы givenAnswers.
		/// Если IsCustomizable, вопросы берутся из инструктажей и инструкций, на которые ссылается givenAnswers.InstructionReferenceInfo;
		/// если Path пуст, вопросы берутся из активных инструкций с кодами из givenAnswers.InstructionReferenceInfo;
		/// иначе вопросы берутся из Questions.
		/// </summary>
		/// <param name="givenAnswers">результат сдачи теста</param>
		public virtual List<BriefingQuestion> GetQuestionsForAnswers(GivenAnswer[] givenAnswers)
		{
			List<BriefingQuestion> allQuestionsForAnswers;
			if (IsCustomizable)
			{
				allQuestionsForAnswers = new List<BriefingQuestion>();
				if (givenAnswers.Length != 0)
				{
					// Grouping collapses all answers from one briefing into one key whatever their
					// instruction, while answers without a briefing are keyed by instruction. For
					// example, {B=5,I=1}, {B=5,I=2}, {I=7}, {I=7} leave two lookups: briefing 5
					// and instruction 7.
					var instructionReferenceInfos = givenAnswers.Select(x => JsonSerializer.DeserializeFromString<InstructionReferenceInfo>(x.InstructionReferenceInfo))
										   .GroupBy(x => new { x.BriefingId, InstructionId = x.BriefingId != null ? null : x.InstructionId })
										   .Select(g => g.First())
										   .ToList();

					var instructions = Repository.Of<Instruction>();
					var briefings = Repository.Of<Briefing>();

					// Ids not found in the repository are skipped. Questions from several sources
					// are appended as they are, so repeats stay.
					foreach (var instructionReferenceInfo in instructionReferenceInfos)
					{
						if(instructionReferenceInfo.BriefingId != null)
						{
							var briefing = briefings.FirstOrDefault(x => x.Id == instructionReferenceInfo.BriefingId);

							if(briefing!=null)
								allQuestionsForAnswers.AddRange(briefing.Questions);
						}
						else if(instructionReferenceInfo.InstructionId != null)
						{
							var instruction = instructions.FirstOrDefault(x=>x.Id == instructionReferenceInfo.InstructionId);

							if(instruction!=null)
								allQuestionsForAnswers.AddRange(instruction.Questions);
						}
					}

				}
			}
			else if (string.IsNullOrEmpty(Path))
			{
				if (givenAnswers.Length != 0)
				{
					// In this branch answers are matched by instruction code against
					// Instruction.Number, and only active instructions count.
					var instrctionsCodes = givenAnswers.Select(x => JsonSerializer.DeserializeFromString<InstructionReferenceInfo>(x.InstructionReferenceInfo).InstructionCode)
													   .Distinct()
													   .ToList();

					// The first ToList runs the filtered query; SelectMany then reaches each
					// instruction's questions in memory.
					allQuestionsForAnswers = Repository.Of<Instruction>().Where(x => instrctionsCodes.Contains(x.Number) && x.IsActive).ToList()
													   .SelectMany(x => x.Questions)
													   .ToList();
				}
				else
				{
					allQuestionsForAnswers = new List<BriefingQuestion>();
				}
			}
			else
			{
				allQuestionsForAnswers = Questions.ToList();
			}

			// A question is kept when any answer's QuestionUniqueId equals its Id; the result
			// follows the source order, not the answer order.
			return allQuestionsForAnswers.Where(q => givenAnswers.Any(a => a.QuestionUniqueId == q.Id)).ToList();
		} 

		/// <summary>
		/// Reading _facade.Value loads the facade if it has not been loaded yet, so this call can
		/// trigger a load before disposing.
		/// </summary>
		public virtual void ForceDisposeFacade()
		{
			if (_facade.Value != null)
			{
				_facade.Value.Dispose();
			}
		}

		/// <summary>
		/// A null or whitespace StreamingHeadingList gives an empty collection rather than null.
		/// </summary>
		public virtual ICollection<StreamingHeadingListItem> GetStreamingHeadingList()
		{
			if (string.IsNullOrWhiteSpace(StreamingHeadingList))
			{
				return new System.Collections.ObjectModel.Collection<StreamingHeadingListItem>();
			}

			return JsonSerializer.DeserializeFromString<System.Collections.ObjectModel.Collection<StreamingHeadingListItem>>(StreamingHeadingList);
		}

		public static IEqualityComparer<Briefing> NameComparer { get; } = new NameEqualityComparer();

		/// <summary>
		/// Two briefings are equal if they are the same instance, or if both are non-null, have the
		/// same runtime type and an ordinally equal Name, with two null names counting as equal. A
		/// null Name hashes to 0, consistent with Equals.
		/// </summary>
		private sealed class NameEqualityComparer : IEqualityComparer<Briefing>
		{
			public bool Equals(Briefing x, Briefing y)
			{
				if (ReferenceEquals(x, y)) return true;
				if (ReferenceEquals(x, null)) return false;
				if (ReferenceEquals(y, null)) return false;
				if (x.GetType() != y.GetType()) return false;
				return string.Equals(x.Name, y.Name);
			}

			public int GetHashCode(Briefing obj)
			{
				return obj.Name == null ? 0 : obj.Name.GetHashCode();
			}
		}
	}
}
