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
        // The administration dialog: the ticket system whose remote-support fields (Layout tab)
        // are checked on save, the checks' messages and their caption.
        public const string REMOTE_SUPPORT_TICKET_SYSTEM = "lmir";
        public const string MISSING_NAME_MESSAGE = "Enter a name, or clear its Enabled box.";
        public const string MISSING_ICON_MESSAGE = "Enter an icon, or clear its Enabled box.";
        public const string MISSING_COLOR_MESSAGE = "Enter a color, or clear its Enabled box.";
        public const string MISSING_FONT_MESSAGE = "Enter a font, or clear its Enabled box.";
        public const string SETTINGS_CAPTION = "Settings";
    }
}
