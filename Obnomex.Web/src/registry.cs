/*
 * Four static Hashtable fields shared process-wide; none are initialised here.
 */
using System.Collections;

internal class Registry
{
    internal static Hashtable EntryMap;
    internal static Hashtable LookupMap;
    internal static Hashtable IndexMap;
    internal static Hashtable ValueMap;
}
