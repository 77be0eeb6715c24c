/*
 * Describes a normative entry by its question and item counts, and lets callers render its items
 * into a given stream.
 */
using System;

namespace Calvanex.Domain.LearningCenter.Caching
{
    using System.IO;
    using Calvanex.Domain.LearningCenter.Entities;

    public interface INormativeEntry
    {
        Int32 QuestionsCount { get; }
        Int32 ItemsCount { get; }
        void RenderItems(Stream s);
    }
}
