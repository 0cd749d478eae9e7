namespace DSMReferenceApp
{
  /// <summary>
  /// A dependency between two Elements in a DSM.
  /// </summary>
  public interface IDependency
  {
    /// <summary>
    /// The element containing the dependency (parent).
    /// </summary>
    IElement Source { get; set; }
    /// <summary>
    /// The element being acted on (child).
    /// </summary>
    IElement Element { get; set; }
    /// <summary>
    /// The weight between the two elements.
    /// </summary>
    int Weight { get; set; }
    
    /// <summary>
    /// Determines whether or not a dependency is "asymmetric triangulation" or "tearing."
    /// Used in calculations.
    /// </summary>
    bool Torn { get; set; }
    
    /// <summary>
    /// Removes the dependency from both ends of the export.
    /// </summary>
    void Remove();
    
    /// <summary>
    /// The calculated weight by an ISequenceCalculation.
    /// </summary>
    double Score { get; set; }
    
  }
}
