using DevExpress.XtraEditors;

namespace GALVONIX.Controls
{
    /// <summary>
    /// The ticket number field's editor: shows the number, which the ticket editor never saves.
    /// </summary>
    public class TicketNumberControl : TextEdit, Editing.IEditValueHolder
    {
        public TicketNumberControl()
        {
            ReadOnly = true;
        }
    }
}
