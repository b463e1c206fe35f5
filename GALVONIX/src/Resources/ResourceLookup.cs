namespace c
{
    /// <summary>
    /// The left-out string table under the word processor part's name for it:
    /// Resources2.ResourceStrings, which answers with the id's own digits.
    /// </summary>
    internal static class ResourceLookup
    {
        internal static object ey(int id)
        {
            return Resources2.ResourceStrings.gbj(id);
        }
    }
}
