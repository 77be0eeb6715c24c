/*
 * Turns materials or course descriptions into a tree of nested name, nodes and materials objects,
 * ordered by Order at each level. Local materials hang under the chain of their CatalogueNode
 * category; course descriptions hang under every parent area they list, so one course can appear
 * in several branches. Category and area nodes are cached by id and their parents are created
 * recursively, so shared ancestors become single nodes under an unnamed root. State builds up
 * across Build calls on the same instance.
 */
namespace Calvanex.UI.LearningCenter.Helpers {
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Calvanex.Domain.LearningCenter.Entities;
  using Calvanex.Courses;

  public class CatalogueTreeBuilder {
    protected class Element {
      private Material _material;

      private CourseInfo _info;
      private string _path;
      private IDictionary<Guid, Tuple<int, DateTime, string>> _installed;

      public Element(Material material) {
        _material = material;
        Order = _material.Order;
      }

      public Element(Tuple<string, CourseInfo> info, int order, IDictionary<Guid, Tuple<int, DateTime, string>> installed) {
        _path = info.Item1;
        _info = info.Item2;
        _installed = installed;
        Order = order;
      }

      public int Order { get; set; }

      /// <summary>
      /// A local material becomes an int-id stub whose locked flag follows the policy, and a course
      /// description becomes a string-id stub marked installed or not; an element with neither
      /// yields an empty object.
      /// </summary>
      public object ToObject(LockingPolicy policy) {
        // Course e Normative
        if(_material != null) {
          var course = _material as Course;
          var normative = _material as Normative;
          // Locking: NoTicketsAndScorms and NoQuestions lock courses with zero tickets and no
          // SCORM packages, NoTickets locks any course with zero tickets, NoQuestions also locks
          // normatives with zero questions, and NoLocking locks nothing; a ticketless course with
          // SCORM packages is locked only under NoTickets.
          return new MaterialStub<int> {
            id = _material.Id,
            guid = _material.MaterialId,
            code = _material.Code ?? "",
            name = _material.Name,
            source = _material.Source,
            locked = (
                      (policy == LockingPolicy.NoTicketsAndScorms || policy == LockingPolicy.NoQuestions)
                      && course != null && course.TicketsCount == 0 && !course.HasScorms
                    )
                    || (
                      policy == LockingPolicy.NoTickets
                      && course != null && course.TicketsCount == 0
                    )
                    || (
                      policy == LockingPolicy.NoQuestions
                      && normative != null && normative.QuestionsCount == 0
                    )
          };
        }

        // CourseInfo
        if(_info != null) {
          // The id is the path string from the tuple; the icon shows whether the course's Guid is
          // among the installed materials.
          return new MaterialStub<string> {
            id = _path,
            guid = _info.Id,
            code = _info.Code,
            name = _info.Name,
            source = _info.Source,
            iconClass = _installed.ContainsKey(_info.Id) ? "icon icon-success" : "icon icon-fail",
            locked = false
          };
        }

        return new object();
      }

      private class MaterialStub<T> {
        public T id { get; set; }
        public Guid guid { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public CourseSource source { get; set; }

        public bool locked { get; set; }
        public string iconClass { get; set; }
      }
    }

    private class NodeStub {
      public string name { get; set; }
      public IEnumerable<object> nodes { get; set; }
      public IEnumerable<object> materials { get; set; }
    }

    protected class Node {
      public Node() {
        Nodes = new List<Node>();
        Materials = new List<Element>();
      }

      public Node(CatalogueNode node) : this() {
        Name = node.Name;
        Order = node.Order;
      }

      public int Order { get; set; }
      public string Name { get; set; }
      public IList<Node> Nodes { get; private set; }
      public IList<Element> Materials { get; private set; }

      /// <summary>
      /// The unnamed root gives only its children; a node with materials gives them plus its
      /// children, or null when it has none; any other node gives its name and a possibly empty
      /// child list. The ordered sequences are lazy and are produced only when enumerated.
      /// </summary>
      public object ToObject(LockingPolicy policy) {
        if(string.IsNullOrEmpty(Name))
          return new NodeStub {
            nodes = Nodes.OrderBy(n => n.Order).Select(n => n.ToObject(policy))
          };

        if(Materials.Count > 0)
          return new NodeStub {
            name = Name,
            materials = Materials.OrderBy(m => m.Order).Select(m => m.ToObject(policy)),
            nodes = Nodes.Count > 0 ? Nodes.OrderBy(n => n.Order).Select(n => n.ToObject(policy)) : null
          };

        return new NodeStub {
          name = Name,
          nodes = Nodes.OrderBy(n => n.Order).Select(n => n.ToObject(policy))
        };
      }

    }

    /// <summary>
    /// Keyed by CatalogueNode id for local materials; the Guid cache below is keyed by CourseArea
    /// id, so the two trees share only the root.
    /// </summary>
    private IDictionary<int, Node> _materialsCache;
    private IDictionary<Guid, Node> _coursesCache;

    private Node _root;

    public CatalogueTreeBuilder() {
      _coursesCache = new Dictionary<Guid, Node>();
      _materialsCache = new Dictionary<int, Node>();
      _root = new Node();
    }

    protected virtual Node GetNode(CatalogueNode catalogueNode) {
      Node node;
      if(_materialsCache.TryGetValue(catalogueNode.Id, out node))
        return node;

      node = new Node(catalogueNode);
      // A null from GetNode, which an override could return, falls back to the root, as does a
      // node with no parent.
      var parent = catalogueNode.Parent == null ? _root : (GetNode(catalogueNode.Parent) ?? _root);
      parent.Nodes.Add(node);
      _materialsCache.Add(catalogueNode.Id, node);
      return node;
    }

    private Node GetNode(CourseArea courseArea) {
      Node node;
      if(_coursesCache.TryGetValue(courseArea.Id, out node))
        return node;

      node = new Node { Name = courseArea.Name, Order = courseArea.Order };
      var parent = courseArea.Parent != null ? GetNode(courseArea.Parent) : _root;
      parent.Nodes.Add(node);
      _coursesCache.Add(courseArea.Id, node);
      return node;
    }

    private void Add(Material material) {
      var node = GetNode(material.Category);
      node.Materials.Add(new Element(material));
    }

    private void Add(Tuple<string, CourseInfo> material, IDictionary<Guid, Tuple<int, DateTime, string>> installed) {
      // One element per parent area reference, each carrying that reference's order, so the same
      // course sorts independently in each branch.
      foreach(var reference in material.Item2.ParentAreas) {
        var node = GetNode(reference.Area);
        node.Materials.Add(new Element(material, reference.Order, installed));
      }
    }

    public object Build(IEnumerable<Material> materials, LockingPolicy policy) {
      foreach(var material in materials)
        Add(material);

      return _root.ToObject(policy);
    }

    public object Build(IEnumerable<Tuple<string, CourseInfo>> materials, IDictionary<Guid, Tuple<int, DateTime, string>> installed, LockingPolicy policy) {
      foreach(var material in materials)
        Add(material, installed);

      return _root.ToObject(policy);
    }
  }
}
