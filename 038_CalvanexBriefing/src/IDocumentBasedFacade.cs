/*
 * Disposable, uniquely identified view of a material package: its info, its tree of document
 * items, its file name, and streams for the source, the whole text and the heading.
 */
using System;
using System.IO;
using Calvanex.Briefing.Instructions;
using Calvanex.Courses;

namespace Calvanex.Briefing
{
    public interface IDocumentBasedFacade : IUnique, IDisposable, IMaterialDirectoryFacade
    {
        MaterialInfo MaterialInfo { get; }

        TreeMemberProvider<InstructionDocumentItem> Items { get; }

        string FileName { get; }

        Stream OpenSourceStream();

        Stream GetWholeText();

        Stream GetWholeHeading();
    }
}
