/*
 * Parser contract: reads a stream into an InfoPathCourseDom and exposes its question HTML
 * transformer.
 */
namespace Calvanex.Courses.Generation.InfoPath
{
    public interface IInfoPathCourseDomParser
    {
        Html.QuestionHtmlTransformer Transformer { get; }

        InfoPathCourseDom Parse(System.IO.Stream fileName);
    }
}
