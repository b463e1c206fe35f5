namespace Outlook_Add_in
{
    /// <summary>
    /// The client's strings, whose resource file was left out: each string's value is its own name.
    /// </summary>
    internal static class Strings
    {
        internal static string LOOKUP_NAME_FIELD_NAME => nameof(LOOKUP_NAME_FIELD_NAME);
        internal static string LOOKUP_TITLE_FIELD_NAME => nameof(LOOKUP_TITLE_FIELD_NAME);
        internal static string CLIENT_GETFIELD_ERROR => nameof(CLIENT_GETFIELD_ERROR);
    }
}
