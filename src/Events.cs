using System;

namespace DSMReferenceApp
{
  // Defines an event handler.
  public delegate void ElementActivatedEventHandler(Object sender, ElementEventArgs e);
}
