/*
 * Declares an empty public class with only a parameterless constructor.
 */
using Microsoft.Win32;

namespace DSMReferenceApp
{
    public class DSMFile
    {
        public DSMFile()
        {
        }
    }
}
