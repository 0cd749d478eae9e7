using System;
using System.Collections.Generic;

namespace DSMReferenceApp
{
    /// <summary>
    /// An element of a DSM with its links to other elements and to attributes. Elements compare
    /// by Sequence.
    /// </summary>
    public class BaseElement : IElement, IComparable
    {
        private List<IDependency> _Dependencies = new List<IDependency>();
        private List<IDependency> _BackDependencies = new List<IDependency>();

        /// <summary>
        /// The element's end of its attribute links, kept by ElementAttribute and AttributeDependency.
        /// </summary>
        internal List<IAttributeDependency> AttributeList = new List<IAttributeDependency>();

        public string Name { get; set; }
        public string Input { get; set; }
        public string Output { get; set; }
        public float Weight { get; set; }
        public bool Integration { get; set; }
        public int Index { get; set; }
        public int Sequence { get; set; }
        public bool Visited { get; set; }
        public int Block { get; set; }
        public object ParallelParent { get; set; }
        public int ParallelShading { get; set; }

        /// <summary>
        /// The links this element is the source of.
        /// </summary>
        public List<IDependency> Dependencies { get { return _Dependencies; } }

        /// <summary>
        /// The links that point at this element.
        /// </summary>
        public List<IDependency> BackDependencies { get { return _BackDependencies; } }

        public IEnumerable<IAttributeDependency> Attributes { get { return AttributeList; } }

        /// <summary>
        /// Makes this element depend on element, or returns the link that already does.
        /// </summary>
        public IDependency AddDependency(IElement element, int weight)
        {
            IDependency dep = GetDependency(element);
            if (dep == null)
            {
                dep = new Dependency(this, element, weight);
                _Dependencies.Add(dep);
                element.BackDependencies.Add(dep);
            }
            return dep;
        }

        public IDependency GetDependency(IElement element)
        {
            return _Dependencies.Find(d => d.Element == element);
        }

        public bool IsDependentOn(IElement element)
        {
            return GetDependency(element) != null;
        }

        public void RemoveDependency(IDependency dependency)
        {
            dependency.Remove();
        }

        public void ClearDependencies()
        {
            foreach (IDependency dep in _Dependencies.ToArray())
                dep.Remove();
        }

        public bool HasAnyConnections()
        {
            return NumConnections() > 0;
        }

        public int NumConnections()
        {
            return _Dependencies.Count + _BackDependencies.Count;
        }

        /// <summary>
        /// Assigns the attribute to this element, or returns the standing assignment.
        /// </summary>
        public IAttributeDependency AddAttribute(IAttribute attr)
        {
            return attr.AddAttribute(this, 1);
        }

        public IAttributeDependency GetAttributeDependency(IAttribute attribute)
        {
            return AttributeList.Find(a => a.Attribute == attribute);
        }

        public void RemoveAttribute(IAttributeDependency dependency)
        {
            dependency.Remove();
        }

        public int NumAttributes()
        {
            return AttributeList.Count;
        }

        /// <summary>
        /// The IDs (Index + 1) of the elements this one depends on, comma separated; with all, of
        /// their precedents in turn as well, each once.
        /// </summary>
        public string CSVPrecedents(bool all)
        {
            List<IElement> found = new List<IElement>();
            Visited = true;
            for (int i = -1; i < found.Count && (i < 0 || all); i++)
            {
                IElement el = i < 0 ? this : found[i];
                foreach (IDependency dep in el.Dependencies)
                {
                    if (!dep.Element.Visited)
                    {
                        dep.Element.Visited = true;
                        found.Add(dep.Element);
                    }
                }
            }
            Visited = false;
            List<string> ids = new List<string>();
            foreach (IElement el in found)
            {
                el.Visited = false;
                ids.Add((el.Index + 1).ToString());
            }
            return string.Join(",", ids);
        }

        public int CompareTo(object obj)
        {
            return Sequence.CompareTo(((IElement)obj).Sequence);
        }
    }
}
