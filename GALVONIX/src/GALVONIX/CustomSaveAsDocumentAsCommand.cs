/*
 * These three commands on a rich-edit control replace the built-in Save As, Save and Open actions
 * with Word .doc file dialogs that start in MailMergeForm.TemplateFolder. Open loads the chosen
 * file as a template, switches fields to show their results, and records the path as
 * CurrentFileName. Save writes straight to that recorded path if the file still exists; otherwise
 * it asks for a path and records it. Save As writes to the chosen file but leaves CurrentFileName
 * and Modified unchanged.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using System.IO;
using System.Windows.Forms;

namespace GALVONIX
{
    public class CustomSaveAsDocumentAsCommand : SaveDocumentAsCommand
    {
        protected override void ExecuteCore()
        {
            // OverwritePrompt asks before replacing an existing file, and AddExtension appends
            // .doc when the user types a bare name under the first filter.
            SaveFileDialog sFileDialog = new SaveFileDialog()
            {
                Filter = "Word (.doc)|*.doc|All files|*.*",
                FileName = "document.doc",
                CheckFileExists = false,
                CheckPathExists = true,
                OverwritePrompt = true,
                DereferenceLinks = true,
                ValidateNames = true,
                AddExtension = true
            };
            sFileDialog.InitialDirectory = MailMergeForm.TemplateFolder;
            // If the user cancels, nothing is written and the editor state stays as it was.
            if (sFileDialog.ShowDialog() != DialogResult.OK)
                return;
            ((RichEditControl)Control).SaveDocument(sFileDialog.FileName, DocumentFormat.Doc);
        }
    }
    public class CustomSaveDocumentCommand : SaveDocumentCommand
    {
        protected override void ExecuteCore()
        {
            var editor = (RichEditControl)Control;
            string fullFileName = editor.Options.DocumentSaveOptions.CurrentFileName;

            // File.Exists is false for a null or empty name and for a deleted file, so new or
            // moved documents fall through to the dialog.
            if (File.Exists(fullFileName))
            {
                editor.SaveDocument(fullFileName, DocumentFormat.Doc);
                // Modified is cleared only after SaveDocument returns, so a save that throws
                // leaves the document marked dirty.
                editor.Modified = false;
                return;
            }

            SaveFileDialog sFileDialog = new SaveFileDialog()
            {
                Filter = "Word (.doc)|*.doc|All files|*.*",
                FileName = "document.doc",
                CheckFileExists = false,
                CheckPathExists = true,
                OverwritePrompt = true,
                DereferenceLinks = true,
                ValidateNames = true,
                AddExtension = true
            };
            sFileDialog.InitialDirectory = MailMergeForm.TemplateFolder;

            if (sFileDialog.ShowDialog() != DialogResult.OK) return;

            editor.SaveDocument(sFileDialog.FileName, DocumentFormat.Doc);
            // Recording the chosen path lets later Save calls write there directly without a
            // dialog.
            editor.Options.DocumentSaveOptions.CurrentFileName = sFileDialog.FileName;
            editor.Modified = false;
        }
    }
    public class CustomOpenDocumentCommand : LoadDocumentCommand
    {

        protected override void ExecuteCore()
        {
            OpenFileDialog sFileDialog = new OpenFileDialog()
            {
                Filter = "Word (.doc)|*.doc|All files|*.*",
                CheckFileExists = true,
                CheckPathExists = true,
                DereferenceLinks = true,
                ValidateNames = true,
                AddExtension = true,
            };
            sFileDialog.InitialDirectory = MailMergeForm.TemplateFolder;
            if (sFileDialog.ShowDialog() != DialogResult.OK) 
                return;
            ((RichEditControl)Control).LoadDocumentTemplate(sFileDialog.FileName, DocumentFormat.Doc);
            // This runs after loading, so fields in the template display their results rather than
            // their codes.
            new ShowAllFieldResultsCommand((RichEditControl)Control).Execute();
            RichEditControl editor = (RichEditControl)Control;
            // This is the path CustomSaveDocumentCommand reuses to overwrite the opened file.
            editor.Options.DocumentSaveOptions.CurrentFileName = sFileDialog.FileName;
            editor.Modified = false;
        }

    }
}
