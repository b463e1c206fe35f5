/*
 * Declares a single untyped, read-write value that implementers expose for editing.
 */
namespace Editing
{
    interface IEditValueHolder
    {
        object EditValue
        {
            get;
            set;
        }
    }
}
