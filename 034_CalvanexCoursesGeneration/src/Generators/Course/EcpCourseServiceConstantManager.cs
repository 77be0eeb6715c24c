/*
 * Anchor is a format string: string.Format(Anchor, 3) gives <a id="a3"></a>. NextAnchorSignature
 * is the prefix that every such anchor starts with.
 */
using System.Collections.Concurrent;

using Calvanex.Courses.Generation.Tickets.Format;

namespace Calvanex.Courses.Generation.Generators.Course
{
    public static class EcpCourseServiceConstantManager
    {
        public const string Anchor = "<a id=\"a{0}\"></a>";
        public const string NextAnchorSignature = "<a id=\"";
    }
}
