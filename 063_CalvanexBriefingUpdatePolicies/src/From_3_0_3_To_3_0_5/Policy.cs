using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Data.Xml.Repository;
using NHibernate.Transform;
using NHibernate.Linq;
using JALNOTIX.Core.Data.Linq;
using Calvanex.Courses.Domain.Repositories;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Courses.Domain.Entities;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.IO;
using JALNOTIX.Core.Configuration;

namespace Calvanex.Briefing.UpdatePolicies.From_3_0_3_To_3_0_5
{
    [Policy("3.0.3", "3.0.5")]
	public class Policy : PolicyBase
	{
        
	}
}
