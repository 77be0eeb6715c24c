/*
 * Defines serializable course areas, each with an id, a name, an ordering number and an optional
 * parent area. The static constructor builds five fixed areas: two top-level ones and three
 * beneath them. CreateNormativeExamArea adds new areas under the normative one.
 */
using System;
using ProtoBuf;

namespace Calvanex.Courses
{
	[ProtoContract]
	public class CourseArea : UniqueObject
	{
		#region Static fields


		public static CourseArea PersonalNormativeArea { get; private set; }

		public static CourseArea PersonalNormativeDefaultExamArea { get; private set; }

		public static CourseArea PersonalKnowledgeArea { get; private set; }

		public static CourseArea PersonalUploadedExamArea { get; private set; }

		public static CourseArea PersonalGeneratedExamArea { get; private set; }

		#endregion


		#region .ctor

		/// <summary>
		/// Each parent is created before its children because its property is read as a constructor
		/// argument below; reordering would pass null and make the child top-level.
		/// </summary>
		static CourseArea()
		{
			PersonalNormativeArea = new CourseArea(
					new Guid("4011fcba-54c5-4d78-9fcd-ab4b765f99f1"),
					I18N.Courses.Courses.PersonalNormativeArea,
					850000, null);
			// Int32.MaxValue is the largest Order any area can have, above every other fixed area.
			PersonalNormativeDefaultExamArea = new CourseArea(
					new Guid("61b22bb0-0b38-4fa0-978f-28261ac5f4a9"),
					I18N.Courses.Courses.PersonalNormativeDefaultExamArea,
					Int32.MaxValue, PersonalNormativeArea);
			PersonalKnowledgeArea = new CourseArea(
					new Guid("82dda1aa-fc45-4bb8-9bdb-f9830c395999"),
					I18N.Courses.Courses.PersonalKnowledgeArea,
					900000, null);
			PersonalUploadedExamArea = new CourseArea(
					new Guid("cb852fff-d2f1-45e4-a9a8-f836547fdc52"),
					I18N.Courses.Courses.PersonalUploadedExamArea,
					1000, PersonalKnowledgeArea);
			PersonalGeneratedExamArea = new CourseArea(
					new Guid("e4baa1ce-1d7c-4f70-8268-9b04fe4ddd47"),
					I18N.Courses.Courses.PersonalGeneratedExamArea,
					2000, PersonalKnowledgeArea);
		}

		#endregion


		#region Constructors & Destructors

		public static CourseArea CreateNormativeExamArea(string name)
		{
			// Order is whole minutes taken from DateTime.UtcNow. For example, 1,200,000,000,000
			// ticks divided by 600,000,000 ticks per minute gives 2,000, so areas made later get
			// an equal or larger Order.
			return new CourseArea(Guid.NewGuid(), name, (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute), PersonalNormativeArea);
		}

		private CourseArea()
		{
		}

		public CourseArea(Guid id, string name, int order, CourseArea parentArea)
				: base(id)
		{
			Name = name;
			Parent = parentArea;
			Order = order;
		}

		#endregion


		#region Properties

		[ProtoMember(1)]
		public override Guid Id
		{
			get { return base.Id; }
			protected set { base.Id = value; }
		}

		[ProtoMember(2)]
		public string Name { get; private set; }

		[ProtoMember(3)]
		public CourseArea Parent { get; private set; }

		[ProtoMember(4)]
		public int Order { get; private set; }

		#endregion
	}
}
