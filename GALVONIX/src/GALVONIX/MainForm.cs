/*
 * Load reads the stored item, or a new empty one, and shows its user name and decrypted password.
 * OK writes both back, encrypts the password, and saves the whole item, which keeps its other
 * values.
 */
using System;
using System.Windows.Forms;
using Configuration;
using Keystroke.Utilities;

namespace GALVONIX
{
    /// <summary>
    /// Setup: asks for the user name and password that the plug-in keeps in the credentials
    /// store, the password encrypted. Other values in the store (the e-mail add-in's database)
    /// are kept.
    /// </summary>
    public class MainForm : Form
    {
        private ConfigurationItem configItem;
        private TextBox usernameTextBox;
        private TextBox passwordTextBox;
        private Button okButton;
        private Button cancelButton;

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // If the store returns null, a new item is used, so OK always has an item to save.
            configItem = new ConfigurationStore().Load() ?? new ConfigurationItem();
            usernameTextBox.Text = configItem.Username;
            // For a new item the password is null or empty, and DecryptString then gives "".
            passwordTextBox.Text = new SimpleAES().DecryptString(configItem.Password);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            configItem.Username = usernameTextBox.Text;
            configItem.Password = new SimpleAES().EncryptToString(passwordTextBox.Text);
            new ConfigurationStore().Save(configItem);
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "User name:", Location = new System.Drawing.Point(12, 15), AutoSize = true });
            this.Controls.Add(new Label { Text = "Password:", Location = new System.Drawing.Point(12, 43), AutoSize = true });
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.Location = new System.Drawing.Point(90, 12);
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new System.Drawing.Size(230, 20);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(90, 40);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(230, 20);
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(164, 72);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(245, 72);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // MainForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(334, 107);
            this.Controls.Add(this.usernameTextBox);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
