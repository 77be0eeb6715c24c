/*
 * Holds an optional function that maps generated image names to src values; DoImgSrcTransform uses
 * it, or the identity default when it is unset or reset to null.
 */
using System;

namespace Calvanex.Courses.Generation.Html
{
    public class QuestionHtmlTransformer
    {
        private Func<string, string> _imgSrcTransform;

        public static Func<string, string> DefaultImgSrcTransform { get; private set; }

        static QuestionHtmlTransformer()
        {
            DefaultImgSrcTransform = s => s;
        }

        internal string DoImgSrcTransform(string src)
        {
            return (_imgSrcTransform ?? DefaultImgSrcTransform)(src);
        }

        public void TransformImgSrc(Func<string, string> transform)
        {
            _imgSrcTransform = transform;
        }
    }
}
