/*
 * Sets a column length of 8000 on string properties whose length is still 0.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Instances;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
	public class StringColumnLengthConvention : IPropertyConvention, IPropertyConventionAcceptance
	{
		public void Accept(IAcceptanceCriteria<FluentNHibernate.Conventions.Inspections.IPropertyInspector> criteria)
		{
			// Both Expect conditions must hold, so a property that is not a string, or one with a
			// nonzero length, is skipped.
			criteria.Expect(x => x.Type == typeof(string))
				.Expect(x => x.Length == 0); // don't modify if it's already been changed from default
		}

		public void Apply(IPropertyInstance instance)
		{
			instance.Length(8000);
		}
	}
}
