namespace GALVONIX
{
    /// <summary>
    /// Names the plug-in's parts share. The ticket table is the host's custom table "Service";
    /// a ticket's "Support" field holds the Guid of its linked record in the "Support" table.
    /// </summary>
    public static partial class Constants
    {
        public const string CONST_TICKET_TRACKER_CEFD_DETAILS = "Service";
        public const string CEFD_ServiceRecordsAssociatedWithContact_v2 = "Support";

        // A ticket table field of this display name (compared in lower case) shows as a check box.
        public const string CheckBox = "checkbox";
        public const string DOC_FILE_FILTER = "Word Documents (*.doc)|*.doc";
    }
}
