namespace GALVONIX
{
    /// <summary>
    /// Which tickets of a user to list: all, only closed ones, or only those not closed.
    /// </summary>
    public enum TicketStatus
    {
        All,
        Closed,
        Open,
    }
}
