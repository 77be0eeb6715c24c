/*
 * Holds a copy of an area's id, name and order plus a list of child nodes, so a tree of areas can
 * be serialized from the top down without parent links.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses
{
	[ProtoContract]
	public class CourseAreaNode : UniqueObject
	{
		private CourseAreaNode()
		{

		}

		/// <summary>
		/// Starts with an empty, writable child list for the caller to fill.
		/// </summary>
		public CourseAreaNode(CourseArea area) : this(area.Id, area.Name, area.Order, new List<CourseAreaNode>())
		{
		}

		public CourseAreaNode(Guid id, string name, int order, IList<CourseAreaNode> areas)
				: base(id)
		{
			Name = name;
			Order = order;
			Areas = areas;
		}
		/// <summary>
		/// Copies the sequence into a new list, whereas the IList overload stores the given list
		/// itself.
		/// </summary>
		public CourseAreaNode(Guid id, string name, int order, IEnumerable<CourseAreaNode> areas)
				: this(id, name, order, new List<CourseAreaNode>(areas))
		{
		}

		#region Properties
		[ProtoMember(1)]
		public override Guid Id
		{
			get { return base.Id; }
			protected set { base.Id = value; }
		}

		[ProtoMember(2)]
		public string Name { get; protected set; }

		[ProtoMember(3)]
		public int Order { get; protected set; }

		[ProtoMember(4)]
		public IList<CourseAreaNode> Areas { get; protected set; }

		#endregion
	}
}
