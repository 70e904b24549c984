/*
 * Holds a collection of strings, created empty with the holder.
 */
using System.Collections.Specialized;

internal class StringListHolder
{
    // Fields
    internal StringCollection Values = new StringCollection();
}
