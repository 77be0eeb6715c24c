using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
	public class DefaultCascadeConvention : IReferenceConvention, IHasManyConvention, IHasManyToManyConvention
	{
		public void Apply(IManyToOneInstance instance)
		{
			instance.Cascade.All();
		}

		public void Apply(IOneToManyCollectionInstance instance)
		{
			instance.Cascade.All();
		}
		
		public void Apply(IManyToManyCollectionInstance instance)
		{
			instance.Cascade.All();
		}
	}
}
