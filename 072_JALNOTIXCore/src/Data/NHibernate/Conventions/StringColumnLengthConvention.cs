/*
 * Gives string properties whose length was left unset, reported as 0, a column length of 8000.
 * Both acceptance criteria must hold, so properties of other types or with an explicit length are
 * left alone.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;
using NHibernate.Type;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
    public class
        StringColumnLengthConvention : IPropertyConvention, IPropertyConventionAcceptance
    {
        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            criteria
                .Expect(x => x.Type == typeof(string))
                .Expect(x => x.Length == 0);
        }

        public void Apply(IPropertyInstance instance)
        {
            instance.Length(8000);
        }
    }
}
