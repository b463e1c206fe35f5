// Stand-in for the shared office library (Microsoft.Office.Core): the ribbon interfaces the
// add-in implements and receives, and the mail envelope of a word processor document.
namespace Microsoft.Office.Core
{
    // A ribbon's source: the host asks for the ribbon XML of one of its windows by id.
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    // The ribbon as shown by the host; handed to the ribbon's onLoad callback.
    public interface IRibbonUI
    {
    }

    // The control whose callback is called: its id, and the window item it acts on.
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
    }

    public class MsoEnvelope
    {
        public object Item { get; } = new Microsoft.Office.Interop.Outlook.MailItem();
    }
}
