// Stand-in for the word processor's object model (Microsoft.Office.Interop.Word): plain classes
// with the members WordManager uses. The word processor itself is not here (WordManager starts it
// through COM); a document's mail envelope holds an e-mail client mail item.
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdPromptToSaveChanges = -2,
        wdSaveChanges = -1,
        wdDoNotSaveChanges = 0
    }

    public class Application
    {
        public Documents Documents { get; } = new Documents();
        public bool Visible { get; set; }

        public void Activate() { }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Documents
    {
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return new Document();
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return new Document();
        }
    }

    public class Document
    {
        public Microsoft.Office.Core.MsoEnvelope MailEnvelope { get; } = new Microsoft.Office.Core.MsoEnvelope();

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }
}
