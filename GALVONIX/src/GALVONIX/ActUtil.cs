namespace GALVONIX
{
    /// <summary>
    /// The left-out string table under the support record picker's name for it:
    /// Resources2.ResourceStrings, which answers with the id's own digits.
    /// </summary>
    internal static class ActUtil
    {
        internal static string Res(int id)
        {
            return Resources2.ResourceStrings.gbj(id);
        }
    }
}
