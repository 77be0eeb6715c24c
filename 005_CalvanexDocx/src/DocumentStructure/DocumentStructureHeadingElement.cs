/*
 * Base for heading nodes built from a paragraph. It keeps the paragraph style's outline level,
 * builds the name lazily through the subclass's GetName, and yields its subtree from an enumerator
 * that must first be handed in with SetSubTreeEnumerator. Enumeration clears that enumerator when
 * it ends, so the subtree can be walked only once for each enumerator set.
 */
using Calvanex.Docx.Elements;
using System;
using System.Collections.Generic;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Базовый класс для заголовка
    /// </summary>
    public abstract class DocumentStructureHeadingElement : DocumentStructureHierarchicalElement
    {
        private Lazy<string> _name;
        internal IEnumerator<DocumentElement> Enumerator;

        internal DocumentStructureHeadingElement(DocxParagraph element)
            : base(element)
        {
            _name = new Lazy<string>(GetName);
            // Reads OutlineLevel.Value directly, so the paragraph must have a style with an
            // outline level, or construction throws.
            OutlineLevel = element.Style.OutlineLevel.Value;
        }

        /// <summary>
        /// Уровень вложенности
        /// </summary>
        public int OutlineLevel { get; private set; }

        /// <summary>
        /// Имя
        /// </summary>
        public virtual string Name
        {
            get
            {
                return _name.Value;
            }
        }

        public override IEnumerable<DocumentElement> EnumerateSubTree()
        {
            if (Enumerator == null)
            {
                throw new InvalidOperationException("No subtree enumerator");
            }

            while (Enumerator.MoveNext())
            {
                yield return Enumerator.Current;
            }

            Enumerator = null;
        }

        /// <summary>
        /// Возвращает имя
        /// </summary>
        /// <returns>Имя</returns>
        protected abstract string GetName();

        internal void SetSubTreeEnumerator(IEnumerator<DocumentElement> elements)
        {
            Enumerator = elements;
        }
    }
}
