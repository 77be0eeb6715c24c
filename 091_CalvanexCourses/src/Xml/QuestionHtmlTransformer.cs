/*
 * Holds an optional per-instance image source rewriter. DoImgSrcTransform applies it, or the
 * static identity function when none is set, so passing null to TransformImgSrc restores the
 * default.
 */
using System;

namespace Calvanex.Courses.Xml {
  public class QuestionHtmlTransformer {
    public static Func<string, string> DefaultImgSrcTransform { get; private set; }

    static QuestionHtmlTransformer() {
      DefaultImgSrcTransform = (s) => s;
    }

    private Func<string, string> _imgSrcTransform;

    internal string DoImgSrcTransform(string src) {
      return (_imgSrcTransform ?? DefaultImgSrcTransform)(src);
    }
    
    public void TransformImgSrc(Func<string, string> transform) {
      _imgSrcTransform = transform;
    }
  }
}
