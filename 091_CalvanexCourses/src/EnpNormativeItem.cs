/*
 * Builds normative document items from package stubs and links them into a tree. Each item copies
 * its number, name and order, and takes its questions and child items as views filtered by the
 * stub's id lists. It resolves its parent and its text file lazily on first use.
 * TreeMemberProvider wraps a provider of all items, so its base is built from the root ids while
 * lookups by id reach any depth.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses
{
	public class NormativeDocumentItem : UniqueObject
	{
		#region Instance fields

		private PackageDirectory _directory;
		private Lazy<PackageFile> _text;
		private Lazy<NormativeDocumentItem> _parent;

		#endregion

		internal NormativeDocumentItem(Guid id, int version) : base(id, version)
		{
		}

		public NormativeDocumentItem(DocumentItemStub stub, INormativeFacade normativeFacade)
				: this(stub.Id, stub.Version)
		{
			_directory = normativeFacade.NormativeDirectory;

			Number = stub.Number;
			Name = stub.Name;
			Order = stub.Order;

			Questions = stub.Questions.Any()
					? (ICourseMemberProvider<NormativeQuestion>)new FilterMemberProvider<NormativeQuestion>(
							normativeFacade.Questions, stub.Questions)
					: new EmptyMemberProvider<NormativeQuestion>();

			var itemsBasket = normativeFacade.Items;
			ICourseMemberProvider<NormativeDocumentItem> itemsProvider = 
				itemsBasket == null ? 
				normativeFacade.Items : 
				itemsBasket.Flatten();

			// Child and parent ids are looked up in the flattened provider, so items below the top
			// level can be found.
			Items = stub.Items.Any()
					? (ICourseMemberProvider<NormativeDocumentItem>)new FilterMemberProvider<NormativeDocumentItem>(
							itemsProvider, stub.Items)
					: new EmptyMemberProvider<NormativeDocumentItem>();


			_parent = new Lazy<NormativeDocumentItem>(() => stub.Parent.HasValue ? itemsProvider.GetById(stub.Parent.Value) : null);

			// The file sits at "/texts/" followed by the id in Guid's default hyphenated format;
			// HasText and OpenText both force this lookup.
			_text = new Lazy<PackageFile>(() => _directory.GetFile("/texts/" + Id.ToString()));
		}

		public virtual Stream OpenText()
		{
			if (_text.Value == null)
				return null;
			return _text.Value.Open();
		}

		#region Properties

		public virtual string Number { get; private set; }

		public virtual string Name { get; private set; }

		public virtual int Order { get; private set; }

		public virtual bool HasText { get { return _text.Value != null; } }

		public virtual bool HasItems { get { return this.Items.Count > 0; } }
		
		public virtual bool HasQuestions { get { return this.Questions.Count > 0; } }

		public virtual ICourseMemberProvider<NormativeQuestion> Questions { get; private set; }

		public virtual ICourseMemberProvider<NormativeDocumentItem> Items {get;private set;}

		public virtual NormativeDocumentItem Parent { get { return _parent.Value; } }

		/// <summary>
		/// The top item of this item's chain of parents (the item itself when it has no other parent).
		/// </summary>
		public virtual NormativeDocumentItem Root {
			get {
				var item = this;
				// Stops at an item without a parent or one that names itself as its parent, so a
				// self-reference does not loop.
				while (item.Parent != null && item.Parent.Id != item.Id)
					item = item.Parent;
				return item;
			}
		}

		#endregion
	}

	public class TreeMemberProvider<TMember> : FilterMemberProvider<TMember> where TMember : class, IUnique
	{
		private ICourseMemberProvider<TMember> _items;

		public TreeMemberProvider(ICourseMemberProvider<TMember> items, IEnumerable<Guid> root) : base(items, root)
		{
			_items = items;
		}

		public ICourseMemberProvider<TMember> Flatten()
		{
			return _items;
		}

		/// <summary>
		/// GetById and Contains consult the full provider passed to the constructor, not the base
		/// built from root ids.
		/// </summary>
		public override TMember GetById(Guid guid)
		{
			return _items.GetById(guid);
		}

		public override bool Contains(Guid guid)
		{
			return _items.Contains(guid);
		}
	}
}
