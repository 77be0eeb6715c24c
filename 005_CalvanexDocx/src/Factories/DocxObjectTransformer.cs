using System;

namespace Calvanex.Docx.Factories
{
    /// <summary>
    /// Трансформатор свойств документа.
    /// </summary>
    public class DocxObjectTransformer
    {
        /// <summary>
        /// Трансформер ссылки
        /// </summary>
        private Func<string, string> _hyperlinkHrefTransformer;

        /// <summary>
        /// Трансформер пути к изображению
        /// </summary>
        private Func<string, string> _imgSrcTransformer;

        /// <summary>
        /// Трансформер ссылок по умолчанию (возвращает ссылку)
        /// </summary>
        public static Func<string, string> DefaultHyperlinkHrefTransformer { get; private set; } = s => s ?? "javascript: void(0);";

        /// <summary>
        /// Трансформер путей к изображениям по умолчанию (возвращает путь)
        /// </summary>
        public static Func<string, string> DefaultImgSrcTransformer { get; private set; } = (s) => s;

        internal string DoHyperlinkHrefTransform(string href)
        {
            return (_hyperlinkHrefTransformer ?? DefaultHyperlinkHrefTransformer)(href);
        }

        /// <summary>
        /// Устанавливает трансформер ссылки
        /// </summary>
        /// <param name="transformer">Трансформер</param>
        public void TransformHyperlinkHref(Func<string, string> transformer)
        {
            _hyperlinkHrefTransformer = transformer;
        }

        internal string DoImgSrcTransform(string src)
        {
            return (_imgSrcTransformer ?? DefaultImgSrcTransformer)(src);
        }

        /// <summary>
        /// Устанавливает трансформер пути к изображению 
        /// </summary>
        /// <param name="transformer">Трансформер</param>
        public void TransformImgSrc(Func<string, string> transformer)
        {
            _imgSrcTransformer = transformer;
        }
    }
}
