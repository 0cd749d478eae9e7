namespace DSMReferenceApp
{
    /// <summary>
    /// A link "Source depends on Element".
    /// </summary>
    public class Dependency : IDependency
    {
        public IElement Source { get; set; }
        public IElement Element { get; set; }
        public int Weight { get; set; }
        public bool Torn { get; set; }
        public double Score { get; set; }

        public Dependency(IElement source, IElement element, int weight)
        {
            Source = source;
            Element = element;
            Weight = weight;
        }

        /// <summary>
        /// Takes the link off the source's Dependencies and the element's BackDependencies.
        /// </summary>
        public void Remove()
        {
            Source.Dependencies.Remove(this);
            Element.BackDependencies.Remove(this);
        }
    }
}
