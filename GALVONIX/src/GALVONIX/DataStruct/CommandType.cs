namespace GALVONIX.DataStruct
{
    /// <summary>
    /// The commands between the e-mail add-in and the plug-in's TCP server, sent as numbers.
    /// </summary>
    public enum CommandType
    {
        Null = 0,
        GoToContact = 1,
        LookupContacts = 2,
        CreateTicket = 3,
        Quit = 4,
    }
}
