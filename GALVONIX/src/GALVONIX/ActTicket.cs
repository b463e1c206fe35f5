/*
 * Holds one ticket identifier as a Guid, which can be read and set through a public property.
 */
using System;
using System.Runtime.CompilerServices;

namespace GALVONIX
{
    public class ActTicket
    {
        public Guid TicketID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActTicket() { }
    }
}
