namespace GALVONIX.Controls
{
    partial class CustomerNotesControl
    {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.MemoEdit notesMemoEdit;

        private DevExpress.XtraEditors.SimpleButton copyButton;

        private DevExpress.XtraEditors.LabelControl notesAreaLabel;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.notesMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.copyButton = new DevExpress.XtraEditors.SimpleButton();
            this.notesAreaLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.notesMemoEdit.Properties)).BeginInit();
            this.SuspendLayout();
            this.notesMemoEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Bottom | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.notesMemoEdit.Location = new System.Drawing.Point(3, 22);
            this.notesMemoEdit.Name = "notesMemoEdit";
            this.notesMemoEdit.Size = new System.Drawing.Size(219, 119);
            this.notesMemoEdit.TabIndex = 0;
            this.copyButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.copyButton.Location = new System.Drawing.Point(147, 144);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(75, 23);
            this.copyButton.TabIndex = 1;
            this.copyButton.Text = "Copy";
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            this.notesAreaLabel.Location = new System.Drawing.Point(3, 3);
            this.notesAreaLabel.Name = "notesAreaLabel";
            this.notesAreaLabel.Size = new System.Drawing.Size(77, 13);
            this.notesAreaLabel.TabIndex = 3;
            this.notesAreaLabel.Text = "Notes Area";
            this.notesAreaLabel.DoubleClick += new System.EventHandler(this.CopyNotesToClipboard);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.notesAreaLabel);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.notesMemoEdit);
            this.Name = "CustomerNotesControl";
            this.Size = new System.Drawing.Size(225, 170);
            ((System.ComponentModel.ISupportInitialize)(this.notesMemoEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #region Static Constructor
        
        static CustomerNotesControl()
        {
        }
        #endregion
    }
}
