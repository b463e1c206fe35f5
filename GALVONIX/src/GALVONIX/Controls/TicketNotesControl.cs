using DevExpress.XtraEditors;

namespace GALVONIX.Controls
{
    /// <summary>
    /// The ticket notes field's editor: a memo whose text is the EditValue.
    /// </summary>
    public class TicketNotesControl : MemoEdit, Editing.IEditValueHolder
    {
    }
}
