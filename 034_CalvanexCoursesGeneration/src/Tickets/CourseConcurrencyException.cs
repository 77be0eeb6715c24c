/*
 * Exception type with no message or data of its own.
 */
using System;

namespace Calvanex.Courses.Generation.Tickets
{
	public class CourseConcurrencyException: Exception
	{
		public CourseConcurrencyException()
		{
		}
	}
}
