namespace Resources2
{
    /// <summary>
    /// Stand-in for the left-out string table: every lookup answers with the id's own digits, so
    /// gbj(37502) gives "37502". Resources, host names and data that the code finds by such an id
    /// are named by the same digits.
    /// </summary>
    public static class ResourceStrings
    {
        public static string gbj(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string dbTxt(int id)
        {
            return gbj(id);
        }

        public static string GetString(int id)
        {
            return gbj(id);
        }
    }
}
