/*
 * Carries one IElement as event data, set once through the constructor.
 */
using System;

namespace DSMReferenceApp
{
    public class ElementEventArgs : EventArgs
    {
        public IElement Element;
        public ElementEventArgs(IElement element)
        {
            Element = element;
        }
    }
}
