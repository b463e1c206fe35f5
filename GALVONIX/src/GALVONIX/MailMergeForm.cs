using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using GALVONIX.MSWordProcessor;

namespace GALVONIX
{
    /// <summary>
    /// Lists the templates of one folder, merges the picked one with DataSource and shows the
    /// merged document in the editor; with Open set, the merged document is also opened in the
    /// word processor. The editor's open, save and save-as commands start in that folder.
    /// </summary>
    public partial class MailMergeForm : XtraForm
    {
        /// <summary>
        /// The folder the editor's commands start in: the folder of the form created last.
        /// </summary>
        public static string TemplateFolder;

        private readonly string folder;

        public MailMergeForm(string folder)
        {
            InitializeComponent();
            this.folder = folder;
            TemplateFolder = folder;
        }

        public bool Open { get; set; }

        public DataTable DataSource { get; set; }

        /// <summary>
        /// The fields of each table, listed so that a double-click puts one in the document.
        /// </summary>
        public Dictionary<string, List<string>> TablesAndFields { get; set; }

        private void MailMergeForm_Load(object sender, EventArgs e)
        {
            richEditControl.Options.MailMerge.DataSource = DataSource;
            // A folder that is not set or does not exist lists no templates.
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.doc"))
                {
                    templatesListBox.Items.Add(Path.GetFileName(file));
                }
            }
            if (TablesAndFields != null)
            {
                foreach (KeyValuePair<string, List<string>> table in TablesAndFields)
                {
                    TreeNode node = fieldsTreeView.Nodes.Add(table.Key);
                    foreach (string field in table.Value)
                    {
                        node.Nodes.Add(field);
                    }
                }
            }
        }

        private void MergeButton_Click(object sender, EventArgs e)
        {
            if (templatesListBox.SelectedItem == null)
            {
                return;
            }
            // A fixed temp file name, as the ticket list uses, so each merge replaces the last one.
            string output = Path.Combine(Path.GetTempPath(), "MailMergeOutput.doc");
            RichEditDocumentServer server = new RichEditDocumentServer();
            server.LoadDocumentTemplate(Path.Combine(folder, (string)templatesListBox.SelectedItem), DocumentFormat.Doc);
            server.Options.MailMerge.DataSource = DataSource;
            server.MailMerge(output, DocumentFormat.Doc);
            richEditControl.LoadDocumentTemplate(output, DocumentFormat.Doc);
            if (Open)
            {
                using (WordManager wordManager = new WordManager())
                {
                    wordManager.CreateDocumentFromExistingFile(output);
                }
            }
        }

        // Merge fields are named as MailMergeHelper names the merge table's columns.
        private void FieldsTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                richEditControl.SelectedText = "{MERGEFIELD \"" + e.Node.Parent.Text.ToUpper() + ":" + e.Node.Text + "\"}";
            }
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            new CustomOpenDocumentCommand { Control = richEditControl }.Execute();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            new CustomSaveDocumentCommand { Control = richEditControl }.Execute();
        }

        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            new CustomSaveAsDocumentAsCommand { Control = richEditControl }.Execute();
        }
    }
}
