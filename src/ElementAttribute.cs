using System.Collections.Generic;

namespace DSMReferenceApp
{
    /// <summary>
    /// An attribute that is assigned to elements; it is also an element of the attribute DSM.
    /// </summary>
    public class ElementAttribute : BaseElement, IAttribute
    {
        /// <summary>
        /// The attribute's end of its assignments to elements.
        /// </summary>
        internal List<IAttributeDependency> AttributeDependencyList = new List<IAttributeDependency>();

        public string ID { get; set; }

        /// <summary>
        /// The elements this attribute is assigned to.
        /// </summary>
        public IEnumerable<IAttributeDependency> AttributeDependencies { get { return AttributeDependencyList; } }

        /// <summary>
        /// Assigns this attribute to element, seen from both ends, or returns the standing assignment.
        /// </summary>
        public IAttributeDependency AddAttribute(IElement element, int weight)
        {
            IAttributeDependency dep = GetAttribute(element);
            if (dep == null)
            {
                dep = new AttributeDependency(element, this, weight);
                AttributeDependencyList.Add(dep);
                ((BaseElement)element).AttributeList.Add(dep);
            }
            return dep;
        }

        public IAttributeDependency GetAttribute(IElement element)
        {
            return AttributeDependencyList.Find(a => a.Source == element);
        }

        /// <summary>
        /// The number of elements this attribute is assigned to.
        /// </summary>
        public new int NumAttributes()
        {
            return AttributeDependencyList.Count;
        }
    }
}
