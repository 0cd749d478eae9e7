namespace DSMReferenceApp
{
  /// <summary>
  /// An interface for an Attribute Dependency.
  /// </summary>
  public interface IAttributeDependency
  {
    /// <summary>
    /// The source element (or parent).
    /// </summary>
    IElement Source { get; set; }
    /// <summary>
    /// The attribute on which Source is weighted.
    /// </summary>
    IAttribute Attribute { get; set; }
    /// <summary>
    /// The weight between the source and the target.
    /// </summary>
    int Weight { get; set; }
    /// <summary>
    /// Removes the dependency between the parent and the attribute.
    /// </summary>
    void Remove();
  }
}
