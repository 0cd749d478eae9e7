namespace DSMReferenceApp
{
  /// <summary>
  /// A sequence in a DSM model.
  /// </summary>
  public interface ISequence
  {
    /// <summary>
    /// The name of the sequence.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The array that describes the order of the DSM.
    /// </summary>
    int[] Order { get; }

    /// <summary>
    /// Changes the array size, inserting and dropping values as needed. For use with integrating new elements and attributes.
    /// </summary>
    /// <param name="newlen">The new length of Order.</param>
    /// <returns>The current ISequence after the adjustment.</returns>
    ISequence AdjustLength(int newlen);
  }
}
