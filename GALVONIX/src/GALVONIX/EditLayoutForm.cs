using System;
using System.Data;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.UI;
using DevExpress.XtraDataLayout;
using FieldLayout;

namespace GALVONIX
{
    /// <summary>
    /// Edits the ticket editor's layout: its fields laid out as the editor lays them out, the
    /// layout file at LayoutPath applied on opening and written back on OK.
    /// </summary>
    public class EditLayoutForm : Form
    {
        private DataLayoutControl layoutControl;
        private Button okButton;
        private Button cancelButton;

        public EditLayoutForm()
        {
            InitializeComponent();
        }

        public string LayoutPath { get; set; }

        /// <summary>
        /// The ticket editor's own fields, then the ticket table's, one layout item each, named as
        /// the ticket editor names them.
        /// </summary>
        private void RetrieveTicketFields()
        {
            layoutControl.DataSource = FieldEditorBinder.BuildColumnTable();
            layoutControl.RetrieveFields();
            ActApplication host = this.FindApplication() as ActApplication;
            DataTable ticket = new DataTable();
            foreach (CustomEntityFieldDescriptor field in new CustomTableManager(host.ActFramework).GetServiceFields())
            {
                ticket.Columns.Add(field.DisplayName);
            }
            layoutControl.DataSource = ticket;
            layoutControl.RetrieveFields();
        }

        /// <summary>
        /// Writes the layout the ticket editor has with no layout stored.
        /// </summary>
        internal void SaveDefaultLayout(string path)
        {
            RetrieveTicketFields();
            layoutControl.SaveLayoutToXml(path);
        }

        private void EditLayoutForm_Load(object sender, EventArgs e)
        {
            RetrieveTicketFields();
            layoutControl.RestoreLayoutFromXml(LayoutPath);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            layoutControl.SaveLayoutToXml(LayoutPath);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.layoutControl = new DevExpress.XtraDataLayout.DataLayoutControl();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.layoutControl.Location = new System.Drawing.Point(12, 12);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Size = new System.Drawing.Size(560, 400);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(416, 424);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(497, 424);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // EditLayoutForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(584, 459);
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "EditLayoutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ticket Layout";
            this.Load += new System.EventHandler(this.EditLayoutForm_Load);
            this.ResumeLayout(false);
        }
    }
}
