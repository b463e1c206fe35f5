namespace GALVONIX
{
    partial class MailMergeForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel buttonsPanel;
        private DevExpress.XtraEditors.SimpleButton mergeButton;
        private DevExpress.XtraEditors.SimpleButton openButton;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraEditors.SimpleButton saveAsButton;
        private System.Windows.Forms.ListBox templatesListBox;
        private System.Windows.Forms.TreeView fieldsTreeView;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.mergeButton = new DevExpress.XtraEditors.SimpleButton();
            this.openButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveAsButton = new DevExpress.XtraEditors.SimpleButton();
            this.templatesListBox = new System.Windows.Forms.ListBox();
            this.fieldsTreeView = new System.Windows.Forms.TreeView();
            this.richEditControl = new DevExpress.XtraRichEdit.RichEditControl();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.mergeButton);
            this.buttonsPanel.Controls.Add(this.openButton);
            this.buttonsPanel.Controls.Add(this.saveButton);
            this.buttonsPanel.Controls.Add(this.saveAsButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonsPanel.Height = 34;
            this.buttonsPanel.Name = "buttonsPanel";
            // 
            // mergeButton
            // 
            this.mergeButton.Name = "mergeButton";
            this.mergeButton.Text = "Merge";
            this.mergeButton.Click += new System.EventHandler(this.MergeButton_Click);
            // 
            // openButton
            // 
            this.openButton.Name = "openButton";
            this.openButton.Text = "Open";
            this.openButton.Click += new System.EventHandler(this.OpenButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Name = "saveButton";
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // saveAsButton
            // 
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Text = "Save As";
            this.saveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // templatesListBox
            // 
            this.templatesListBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.templatesListBox.Name = "templatesListBox";
            this.templatesListBox.Width = 180;
            // 
            // fieldsTreeView
            // 
            this.fieldsTreeView.Dock = System.Windows.Forms.DockStyle.Right;
            this.fieldsTreeView.Name = "fieldsTreeView";
            this.fieldsTreeView.Width = 200;
            this.fieldsTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.FieldsTreeView_NodeMouseDoubleClick);
            // 
            // richEditControl
            // 
            this.richEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl.Name = "richEditControl";
            // 
            // MailMergeForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.richEditControl);
            this.Controls.Add(this.fieldsTreeView);
            this.Controls.Add(this.templatesListBox);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "MailMergeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mail Merge";
            this.Load += new System.EventHandler(this.MailMergeForm_Load);
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
