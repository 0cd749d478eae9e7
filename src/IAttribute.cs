using System.Collections.Generic;

namespace DSMReferenceApp
{
  /// <summary>
  /// An interface representing an Attribute.
  /// </summary>
  public interface IAttribute : IElement
  {
    /// <summary>
    /// The ID of the Attribute, constructed by MMatrix.ExcelManager.
    /// </summary>
    string ID { get; set; }

    /// <summary>
    /// Creates and returns a new IAttributeDependency object with the specified parameters.
    /// </summary>
    /// <param name="element">The other element being dependent on this Attribute.</param>
    /// <param name="weight">The dependency weight between the parent element and this element.</param>
    /// <returns></returns>
    IAttributeDependency AddAttribute(IElement element, int weight);

    /// <summary>
    /// Provides an IEnumerable collection of attribute dependencies between the parent Element and the Attribute.
    /// </summary>
    IEnumerable<IAttributeDependency> AttributeDependencies { get; }

    /// <summary>
    /// Removes the specified attribute dependency from this Attribute.
    /// </summary>
    /// <param name="dependency"></param>
    void RemoveAttribute(IAttributeDependency dependency);

    /// <summary>
    /// Returns an attribute dependency, if there is one, between the Attribute and the specified element.
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    IAttributeDependency GetAttribute(IElement element);

    /// <summary>
    /// Returns the number of attributes.
    /// </summary>
    /// <returns></returns>
    int NumAttributes();
  }
}
