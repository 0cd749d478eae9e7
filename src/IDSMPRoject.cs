using System.Collections.Generic;

namespace DSMReferenceApp
{
  /// <summary>
  /// An interface describing a DSM Project.
  /// </summary>
  public interface IDSMPRoject
  {
    /// <summary>
    /// The Model's title.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// A collection of the elements in the DSM.
    /// </summary>
    IList<IElement> Elements { get; }

    /// <summary>
    /// A collection of ISequences, which describe the order of the DSM.
    /// </summary>
    IList<ISequence> Sequences { get; }
  }
}
