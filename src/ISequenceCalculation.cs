using System.Collections.Generic;

namespace DSMReferenceApp
{
  /// <summary>
  /// An interface for a sequencing calculation.
  /// </summary>
  public interface ISequenceCalculation
  {
    /// <summary>
    /// Given a list of IElements, generates an array of integers in a sequence, in descending score order, and ascending weight order.
    /// </summary>
    /// <param name="elements">The list of elements to be calculated.</param>
    /// <param name="sequence">Out: the sequenced list.</param>
    /// <returns></returns>
    bool Perform(IList<IElement> elements, out int[] sequence);
  }
}
