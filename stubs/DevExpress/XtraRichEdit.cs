// Stand-in for the UI control library's rich-text editor (DevExpress.XtraRichEdit): a document
// server and an editor control that load, save and mail-merge documents. Documents are in the
// stand-in's own plain format: UTF-8 text in which a merge field is written {MERGEFIELD Name}
// (a name with spaces in quotes: {MERGEFIELD "Ticket Number"}). A mail merge writes one copy
// of the template per record of the data source, fields replaced by the record's values,
// copies separated by a form feed.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, Doc, Mht }

    public class RichEditMailMergeOptions
    {
        /// <summary>The records to merge: a table, binding source or list.</summary>
        public object DataSource { get; set; }
    }

    public class DocumentSaveOptions
    {
        public string CurrentFileName { get; set; }
    }

    public class RichEditControlOptions
    {
        public RichEditMailMergeOptions MailMerge { get; } = new RichEditMailMergeOptions();
        public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
    }

    /// <summary>What the editor's commands work on.</summary>
    public interface IRichEditControl { }

    /// <summary>Loads, saves and mail-merges a document without showing it.</summary>
    public class RichEditDocumentServer : IRichEditControl, IDisposable
    {
        public RichEditDocumentServer() { Document = new Document(Options.MailMerge); }

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public Document Document { get; }

        public void LoadDocumentTemplate(string fileName, DocumentFormat format) { Document.Text = MergeEngine.Read(fileName); }

        public void MailMerge(string fileName, DocumentFormat format) { Document.MailMerge(fileName, format); }

        public void BeginUpdate() { }

        public void Dispose() { }
    }

    /// <summary>Shows and edits a document as text. With field results shown (see
    /// ShowAllFieldResultsCommand) the text shows the first record's values in place of the merge
    /// fields, and saving keeps the fields.</summary>
    public class RichEditControl : RichTextBox, IRichEditControl
    {
        bool showFieldResults;

        public RichEditControl()
        {
            Document = new Document(Options.MailMerge);
            Document.Changed += (s, e) => ShowDocument();
        }

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public Document Document { get; }

        internal bool ShowFieldResults
        {
            get { return showFieldResults; }
            set
            {
                TakeText();
                showFieldResults = value;
                ShowDocument();
            }
        }

        void ShowDocument()
        {
            Text = showFieldResults ? MergeEngine.MergeFirstRecord(Document.Text, Options.MailMerge.DataSource) : Document.Text;
        }

        /// <summary>Edits typed while the fields are shown as codes are the document's text.</summary>
        void TakeText()
        {
            if (!showFieldResults)
                Document.SetText(Text);
        }

        public void LoadDocumentTemplate(string fileName, DocumentFormat format)
        {
            Document.Text = MergeEngine.Read(fileName);
            Modified = false;
        }

        public void SaveDocument(string fileName, DocumentFormat format)
        {
            TakeText();
            MergeEngine.Write(fileName, Document.Text);
        }
    }

    /// <summary>Reads and writes documents, and fills merge fields from data records.</summary>
    internal static class MergeEngine
    {
        static readonly Regex MergeField = new Regex("\\{\\s*MERGEFIELD\\s+(?:\"([^\"]*)\"|([^\\s}\"]+))[^}]*\\}");

        internal static string Read(string fileName) { return File.ReadAllText(fileName, Encoding.UTF8); }

        internal static void Write(string fileName, string text) { File.WriteAllText(fileName, text, Encoding.UTF8); }

        /// <summary>One merged copy per record; no records, the template as it is.</summary>
        internal static string Merge(string template, object dataSource)
        {
            IList records = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
            if (records == null || records.Count == 0)
                return template;
            PropertyDescriptorCollection fields = ListBindingHelper.GetListItemProperties(dataSource);
            return string.Join("\f", records.Cast<object>().Select(record => MergeRecord(template, fields, record)));
        }

        internal static string MergeFirstRecord(string template, object dataSource)
        {
            IList records = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
            if (records == null || records.Count == 0)
                return template;
            return MergeRecord(template, ListBindingHelper.GetListItemProperties(dataSource), records[0]);
        }

        /// <summary>A field that the record lacks, or whose value is null, gives empty text.</summary>
        static string MergeRecord(string template, PropertyDescriptorCollection fields, object record)
        {
            return MergeField.Replace(template, m =>
            {
                PropertyDescriptor field = fields.Find(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value, true);
                object value = field?.GetValue(record);
                return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            });
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public class MailMergeOptions
    {
        public object DataSource { get; set; }
    }

    /// <summary>A document: its text, with merge fields, and the merge options of its owner.</summary>
    public class Document
    {
        readonly RichEditMailMergeOptions mailMerge;
        string text = "";

        internal Document(RichEditMailMergeOptions mailMerge) { this.mailMerge = mailMerge; }

        internal event EventHandler Changed;

        /// <summary>The document's text with its merge fields.</summary>
        internal string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void SetText(string value) { text = value ?? ""; }

        public MailMergeOptions CreateMailMergeOptions()
        {
            return new MailMergeOptions { DataSource = mailMerge.DataSource };
        }

        /// <summary>Merges with the owner's mail-merge data source.</summary>
        public void MailMerge(string fileName, DocumentFormat format)
        {
            MergeEngine.Write(fileName, MergeEngine.Merge(text, mailMerge.DataSource));
        }
    }
}

namespace DevExpress.XtraRichEdit.Commands
{
    /// <summary>A command on an editor: Execute runs ExecuteCore. Control is the editor it works
    /// on, given to the constructor or set by whoever runs the command.</summary>
    public class RichEditCommand
    {
        protected RichEditCommand() { }

        protected RichEditCommand(IRichEditControl control) { Control = control; }

        public IRichEditControl Control { get; set; }

        public void Execute() { ExecuteCore(); }

        protected virtual void ExecuteCore() { }
    }

    public class SaveDocumentAsCommand : RichEditCommand
    {
        public SaveDocumentAsCommand() { }
        public SaveDocumentAsCommand(IRichEditControl control) : base(control) { }
    }

    public class SaveDocumentCommand : RichEditCommand
    {
        public SaveDocumentCommand() { }
        public SaveDocumentCommand(IRichEditControl control) : base(control) { }
    }

    public class LoadDocumentCommand : RichEditCommand
    {
        public LoadDocumentCommand() { }
        public LoadDocumentCommand(IRichEditControl control) : base(control) { }
    }

    /// <summary>Shows the merge fields' results (the first record's values) instead of their
    /// codes.</summary>
    public class ShowAllFieldResultsCommand : RichEditCommand
    {
        public ShowAllFieldResultsCommand(IRichEditControl control) : base(control) { }

        protected override void ExecuteCore()
        {
            if (Control is RichEditControl editor)
                editor.ShowFieldResults = true;
        }
    }
}

namespace DevExpress.XtraRichEdit.Services
{
    // Imported by the settings dialog; nothing in it is used.
    internal class ServicesNamespace { }
}
