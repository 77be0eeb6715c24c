/*
 * Registers a root-level <bind bindingName="…" set="…"> under its name lowercased with the
 * invariant culture, so Initilalizer.Resolve can find it by name.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization
{
	public class NamedBindingHandler : BindingHandlerBase, ITopLevelBindingHandler
	{
		public NamedBindingHandler(IBindingHandlerFactory bindingHandlerFactory, IActivatorFactory activatorFactory, ISeeker assemblies)
			: base(bindingHandlerFactory, activatorFactory, assemblies)
		{ }
		
		public override bool CanHandle(XElement element)
		{
			return element.Parent.Equals(element.Document.Root) && base.CanHandle(element);
		}

		protected override IEnumerable<string> RequiredArguments
		{
			get
			{
				return new[] { "bindingName" };
			}
		}

		#region ITopLevelBindingHandler implementation
		public void Handle(XElement element, IRootBinding rootBinding)
		{
			var activator = CreateBinding(element);

			if(activator == null)
			{
				return;
			}

			var bindingName = element.Attribute(XName.Get("bindingName")).Value;

			// CreateBinding has already run, so a blank or whitespace-only name still loads the
			// set type (throwing when it is not found) and then registers nothing.
			if(string.IsNullOrEmpty(bindingName) || bindingName.Trim().Equals(string.Empty))
			{
				return;
			}

			var topName = bindingName.ToLowerInvariant();

			rootBinding.SetTopLevelBinding(topName, activator);
		}
		#endregion
	}
}
