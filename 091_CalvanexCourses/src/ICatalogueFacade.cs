/*
 * A loaded catalogue of one material type: its area tree, the areas each material belongs to, and
 * its file.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Courses {
	public interface ICatalogueFacade : IDisposable {
		DateTime TimeStamp {
			get;
		}

		CourseType CatalogueType {
			get;
		}

		IList<CourseAreaNode> Areas {
			get;
		}

		IDictionary<UniqueObject, CourseAreaNodeReference[]> MaterialMembership {
			get;
		}

		string FileName {
			get;
		}
	}
}
