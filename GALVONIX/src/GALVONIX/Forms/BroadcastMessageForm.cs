using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace GALVONIX.Forms
{
    /// <summary>
    /// Dialog that asks for the text of a broadcast to colleagues. OK hands the text back in
    /// Message; the caller sends it.
    /// </summary>
    public class BroadcastMessageForm : XtraForm
    {
        private MemoEdit txtMessage;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public string Message { get => this.txtMessage.Text; }

        public BroadcastMessageForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtMessage = new MemoEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(12, 12);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(360, 100);
            this.txtMessage.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 122);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Send";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 122);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // BroadcastMessageForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 157);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BroadcastMessageForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Broadcast to colleagues";
            this.ResumeLayout(false);
        }
    }
}
