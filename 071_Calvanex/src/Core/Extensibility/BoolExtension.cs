/*
 * Reads a boolean setting from extension XML and resolves several registrations of it to one
 * value. Each BoolExtension takes an integer "force" attribute and a boolean "value" attribute.
 * The container returns the value of the item with the highest force, computed once on the first
 * GetValue call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Core.Extensibility
{
	public class BoolExtension : ICustomExtension
	{
		public bool Value { get; set; }
		internal int Force { get; set; }

		static int GetIntOrDefault(XElement e, string name)
		{
			XAttribute a = e.Attribute(XName.Get(name));
			int b;
			if (a == null || !int.TryParse(a.Value, out b))
				b = 0;
			return b;
		}

		static bool? GetBoolOrNull(XElement e, string name)
		{
			XAttribute a = e.Attribute(XName.Get(name));

			bool b;
			// A missing or unparsable attribute gives null, which Parse turns into false; "TRUE"
			// parses as true, but "1" does not.
			if (a == null || !bool.TryParse(a.Value.ToLower(), out b))
				return null;
			return b;
		}

		public void Parse(XElement element)
		{
			Force = GetIntOrDefault(element, "force");
			Value = GetBoolOrNull(element, "value").GetValueOrDefault();
		}
	}

	public class BoolExtensionContainer : ExtensionContainer<BoolExtension>
	{
		private Lazy<bool> _value;
		public BoolExtensionContainer()
		{
			// OrderByDescending is stable, so on equal force the first registered item wins, and
			// no items gives false. Items added after the first GetValue are not seen.
			_value = new Lazy<bool>(() => Items.OrderByDescending(i => i.Force).Select(i => i.Value).FirstOrDefault());
		}

		public override BoolExtension CreateExtension(string alias, JALNOTIX.Core.IModule module)
		{
			return new BoolExtension();
		}

		public virtual bool GetValue()
		{
			return _value.Value;
		}
	}

}
