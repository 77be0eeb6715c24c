/*
 * Parses course XML from a stream and exposes a question HTML transformer.
 */
using System.IO;
using System.Xml.Serialization;

namespace Calvanex.Courses.Xml {
	public interface IXmlCourseDomParser {
		QuestionHtmlTransformer Transformer {
			get;
		}

		XmlCourseDom Parse(Stream fileName);
	}
}
