/*
 * Attribute applicable only to properties, carrying a single name set at construction.
 */
using System;

namespace Calvanex.Reporting
{
	[AttributeUsage(AttributeTargets.Property)]
	public class ValuePropertyAttribute : Attribute
	{
		public string Name { get; private set; }
		public ValuePropertyAttribute(string name)
		{
			this.Name = name;
		}
	}
}
