using System.Windows.Forms;

namespace AlteNia.OutlookAddin
{
    /// <summary>
    /// Asks for the CRM database name, user name and password; OK answers Yes, which the ribbon
    /// takes as the sign to save them.
    /// </summary>
    public class ConfigureDatabaseForm : Form
    {
        public TextBox tbDatabaseName;
        public TextBox tbUsername;
        public TextBox tbPassword;
        private Button btnOK;
        private Button btnCancel;

        public ConfigureDatabaseForm()
        {
            InitializeComponent();
        }

        #region FormDesigner
        private void InitializeComponent()
        {
            this.tbDatabaseName = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            string[] labels = { "Database:", "User name:", "Password:" };
            string[] names = { "tbDatabaseName", "tbUsername", "tbPassword" };
            TextBox[] boxes = { this.tbDatabaseName, this.tbUsername, this.tbPassword };
            for (int i = 0; i < boxes.Length; i++)
            {
                this.Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(12, 15 + i * 28), AutoSize = true });
                boxes[i].Location = new System.Drawing.Point(90, 12 + i * 28);
                boxes[i].Size = new System.Drawing.Size(230, 20);
                boxes[i].Name = names[i];
                this.Controls.Add(boxes[i]);
            }
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(164, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Yes;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(245, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // ConfigureDatabaseForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(334, 135);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureDatabaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion FormDesigner
    }
}
