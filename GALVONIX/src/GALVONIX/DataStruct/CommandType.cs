namespace GALVONIX.DataStruct
{
    /// <summary>
    /// The commands between the e-mail add-in and the plug-in's TCP server, sent as numbers. The
    /// add-in's ribbon, its client and the server name the same command differently, so each
    /// group of names below is one value.
    /// </summary>
    public enum CommandType
    {
        Null = 0,
        Normal = 1,
        GoToContact = Normal,
        SearchTicketByContactID = Normal,
        GetID = 2,
        LookupContacts = GetID,
        GetNum = 3,
        CreateTicket = GetNum,
        SendIntoTicketingFromEmail = GetNum,
        Quit = 4,
    }
}
