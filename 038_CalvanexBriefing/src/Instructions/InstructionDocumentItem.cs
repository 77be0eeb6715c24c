/*
 * Wraps a document item stored in a course package. The constructor copies the name and order from
 * a stub and builds the item's child list by filtering the facade's items by the stub's child ids.
 * Both the parent lookup and the content-file lookup are deferred until they are first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Instructions
{
    public class InstructionDocumentItem : UniqueObject
    {
        PackageDirectory _directory;
        Lazy<PackageFile> _text;
        Lazy<InstructionDocumentItem> _parent;

        internal InstructionDocumentItem(Guid id, int version)
            : base(id, version)
        {
        }

        public InstructionDocumentItem(DocumentItemStub stub, IDocumentBasedFacade instructionFacade)
            : this(stub.Id, stub.Version)
        {
            _directory = instructionFacade.MaterialDirectory;
            Name = stub.Name;
            Order = stub.Order;
            // The flattened provider is preferred; if it is null, the facade's own Items provider
            // is used, and this same provider later resolves the parent id.
            var itemsProvider = instructionFacade.Items?.Flatten() ?? instructionFacade.Items;
            Items = !stub.Items.Any() 
                        ? new EmptyMemberProvider<InstructionDocumentItem>() 
                        : new FilterMemberProvider<InstructionDocumentItem>(itemsProvider, stub.Items);
            // An item whose stub has no parent id gets a null Parent.
            _parent = new Lazy<InstructionDocumentItem>(() => stub.Parent.HasValue ? itemsProvider.GetById(stub.Parent.Value) : null);
            // The text file is looked up at /content/ followed by the item's Id. A null result
            // means the item has no text; HasText reports this and RenderText writes nothing.
            _text = new Lazy<PackageFile>(() => _directory.GetFile("/content/" + Id));
        }

        public virtual void RenderText(Stream outputStream)
        {
            if (_text.Value == null) return;
            using (var stream = _text.Value.Open()) stream.CopyTo(outputStream);
        }

        public virtual string Name { get; private set; }

        public virtual int Order { get; private set; }

        public virtual bool HasText => _text.Value != null;

        public virtual bool HasItems => Items.Count > 0;

        public virtual ICourseMemberProvider<InstructionDocumentItem> Items { get; private set; }

        public virtual InstructionDocumentItem Parent => _parent.Value;
    }
}
