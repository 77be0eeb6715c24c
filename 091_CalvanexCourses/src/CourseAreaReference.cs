/*
 * Serializable link from an area to a code string and an order, for places that point at an area
 * rather than own one.
 */
using ProtoBuf;

namespace Calvanex.Courses
{
	[ProtoContract]
	public class CourseAreaReference
	{
		private CourseAreaReference()
		{

		}

		public CourseAreaReference(CourseArea area, string areaCode, int order)
		{
			Area = area;
			AreaCode = areaCode;
			Order = order;
		}

		#region Properties
		[ProtoMember(1)]
		public CourseArea Area { get; protected set; }

		[ProtoMember(2)]
		public int Order { get; protected set; }

		[ProtoMember(3)]
		public string AreaCode { get; protected set; }

		#endregion
	}
}
