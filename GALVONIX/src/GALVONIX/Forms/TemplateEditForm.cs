/*
 * Modal DevExpress dialog for editing a text template. The caller sets Template, shows the form
 * and reads Template back after OK. On load the memo is filled from Template, and OK copies the
 * memo text back. Control names, captions and the title come from integer keys through
 * GetResourceText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace GALVONIX.Forms
{
    public partial class TemplateEditForm : XtraForm
    {
        /// <summary>
        /// Holds the caller's value until OK overwrites it with the memo text.
        /// </summary>
        private string template;
        private IContainer components;
        private SimpleButton okButton;
        private SimpleButton cancelButton;
        private MemoEdit templateMemo;

        public string Template
        {
            get
            {
                return template;
            }
            set
            {
                template = value;
            }
        }

        public TemplateEditForm()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Stored first: setting DialogResult closes the modal form, and callers read Template
            // once ShowDialog returns OK.
            Template = templateMemo.Text;
            DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // A modal form closed without a DialogResult reports Cancel, and Template keeps its
            // earlier value.
            Close();
        }

        private void TemplateEditForm_Load(object sender, EventArgs e)
        {
            // Template must be set before the form is shown; later assignments do not reach the
            // memo.
            templateMemo.Text = Template;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The memo is anchored on all four sides so it resizes with the form, while both buttons
        /// stay at the bottom-right corner.
        /// </summary>
        private void InitializeComponent()
        {
            okButton = new SimpleButton();
            cancelButton = new SimpleButton();
            templateMemo = new MemoEdit();
            ((ISupportInitialize)templateMemo.Properties).BeginInit();
            SuspendLayout();

            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(519, 404);
            okButton.Name = (string)GetResourceText(11824);
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Text = (string)GetResourceText(490);
            okButton.Click += new EventHandler(OkButton_Click);

            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.Location = new Point(600, 404);
            cancelButton.Name = (string)GetResourceText(504);
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = (string)GetResourceText(526);
            cancelButton.Click += new EventHandler(CancelButton_Click);

            templateMemo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            templateMemo.Location = new Point(12, 12);
            templateMemo.Name = (string)GetResourceText(47332);
            templateMemo.Size = new Size(663, 386);
            templateMemo.TabIndex = 2;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(687, 439);
            Controls.Add(templateMemo);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Name = (string)GetResourceText(47356);
            StartPosition = FormStartPosition.CenterParent;
            Text = (string)GetResourceText(7188);
            Load += new EventHandler(TemplateEditForm_Load);
            ((ISupportInitialize)templateMemo.Properties).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Callers cast the returned object to string.
        /// </summary>
        internal static object GetResourceText(int a)
        {
            return Resources2.ResourceStrings.gbj(a);
        }
    }
}
