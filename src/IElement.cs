using System.Collections.Generic;

namespace DSMReferenceApp
{
  /// <summary>
  /// General interface for any elements that can be put into a DSM.
  /// </summary>
  public interface IElement
  {
    /// <summary>
    /// The name of the element.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// If the element is inputted into something else.
    /// </summary>
    string Input { get; set; }

    /// <summary>
    /// If the element resulted in an output.
    /// </summary>
    string Output { get; set; }

    /// <summary>
    /// The weight of the element.
    /// </summary>
    float Weight { get; set; }

    /// <summary>
    /// Whether or not the element is orignated from MMatrix.ExcelManager, used for integrating new models to preserve weights.
    /// </summary>
    bool Integration { get; set; }

    /// <summary>
    /// The element's live dependencies.
    /// </summary>
    List<IDependency> Dependencies { get; }
    /// <summary>
    /// The element's collapsed dependencies (not including ones for plaques adjacent to this one).
    /// </summary>
    List<IDependency> BackDependencies { get; }

    /// <summary>
    /// The index in the Matrix+Design sequence.
    /// </summary>
    int Index { get; set; }
    /// <summary>
    /// The sequence in the Matrix+Design.
    /// </summary>
    int Sequence { get; set; }

    /// <summary>
    /// Returns an enumerable collection of Attribute Dependencies.
    /// </summary>
    IEnumerable<IAttributeDependency> Attributes { get; }

    /// <summary>
    /// Returns an Attribute Dependency between this element and the specified attribute. If there is not one, null is returned.
    /// </summary>
    /// <param name="attribute">The attribute to search for.</param>
    /// <returns>An Attribute Dependency or null.</returns>
    IAttributeDependency GetAttributeDependency(IAttribute attribute);

    /// <summary>
    /// Creates a dependency between this element and the specified Element.
    /// </summary>
    /// <param name="element">The element dependent on this one.</param>
    /// <param name="weight">The weight of the dependency.</param>
    /// <returns>An IDependency.</returns>
    IDependency AddDependency(IElement element, int weight);

    /// <summary>
    /// Adds an Attribute to this element.
    /// </summary>
    /// <param name="attr">The attribute being added.</param>
    /// <returns>An Attribute Dependency object or null.</returns>
    IAttributeDependency AddAttribute(IAttribute attr);

    /// <summary>
    /// Removes the specified Attribute Dependency.
    /// </summary>
    void RemoveAttribute(IAttributeDependency dependency);

    /// <summary>
    /// Removes the specified IDependency.
    /// </summary>
    void RemoveDependency(IDependency dependency);

    /// <summary>
    /// Removes all IDependency elements.
    /// </summary>
    void ClearDependencies();

    /// <summary>
    /// Returns the number of attributes for this element.
    /// </summary>
    int NumAttributes();

    /// <summary>
    /// Returns an IDependency for the specified element if it exists. Returns null if not.
    /// </summary>
    /// <param name="element"></param>
    IDependency GetDependency(IElement element);

    /// <summary>
    /// Returns true if this Element is dependent on the assigned element.
    /// </summary>
    bool IsDependentOn(IElement element);

    /// <summary>
    /// Returns true if this Element has any dependencies.
    /// </summary>
    bool HasAnyConnections();

    /// <summary>
    /// Returns the total number of connections.
    /// </summary>
    int NumConnections();

    /// <summary>
    /// Determines whether or not an Element is "visited," used in graph walking.
    /// </summary>
    bool Visited { get; set; }

    /// <summary>
    /// Block that the Element is ranked into.
    /// </summary>
    int Block { get; set; }

    /// <summary>
    /// Returns a string describing all of the element's precedents.
    /// </summary>
    /// <param name="all">Whether or not to get all, or only direct, precedents.</param>
    string CSVPrecedents(bool all);

    /// <summary>
    /// Used for Parallel Block Removal, assigned after the sequencing calculation.
    /// </summary>
    object ParallelParent { get; set; }
    /// <summary>
    /// Used for Parallel Block Removal, assigned after the sequencing calculation.
    /// </summary>
    int ParallelShading { get; set; }
  }
}
