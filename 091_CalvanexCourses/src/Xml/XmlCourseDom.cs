/*
 * Result of XmlCourseDomParser.Parse: the course code, name and topics, set only through the
 * constructor.
 */
using System.Collections.Generic;
using System.Xml;

namespace Calvanex.Courses.Xml {
	public class XmlCourseDom {

		public XmlCourseDom(string code, string name, IList<CourseTopic> topics) {
			Code = code;
			Name = name;
			Topics = topics;
		}

		public string Code { get; private set; }

		public string Name { get; private set; }

		public IList<CourseTopic> Topics { get; private set; }
	}
}
