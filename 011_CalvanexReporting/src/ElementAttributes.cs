/*
 * Optional per-element switches; null in any of them means the flag was not set.
 */
namespace Calvanex.Reporting
{
	public class ElementAttributes
	{
		public bool? SelectOthersWithSameName
		{
			get;
			set;
		}

		public bool? SelectDifferentVersionCourses
		{
			get;
			set;
		}

		public bool? FilterByPeriod
		{
			get;
			set;
		}
	}
}
