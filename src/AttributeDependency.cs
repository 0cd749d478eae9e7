namespace DSMReferenceApp
{
    /// <summary>
    /// The assignment of an attribute to an element.
    /// </summary>
    public class AttributeDependency : IAttributeDependency
    {
        public IElement Source { get; set; }
        public IAttribute Attribute { get; set; }
        public int Weight { get; set; }

        public AttributeDependency(IElement source, IAttribute attribute, int weight)
        {
            Source = source;
            Attribute = attribute;
            Weight = weight;
        }

        /// <summary>
        /// Takes the assignment off both the element and the attribute.
        /// </summary>
        public void Remove()
        {
            ((BaseElement)Source).AttributeList.Remove(this);
            ((ElementAttribute)Attribute).AttributeDependencyList.Remove(this);
        }
    }
}
