/*
 * Shows a dialog that lists Act! contacts and lets the user pick one. On load it finds the email,
 * first-name and last-name field descriptors by display name, looks up contacts whose email
 * closely matches any address in EmailList, and binds them to the grid. The text search replaces
 * the grid with contacts where any collection field, the email, the last name or the first name
 * begins with the typed text. OK stores the selected row's Contact and sets DialogResult.OK.
 * Framework and EmailList must be set before the form loads, because the Load handler uses both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Lookups;

using Keystroke.Utilities.Outlook;
using LogLevel = Keystroke.Utilities.LogLevel;
using Act.Framework.Contacts;

namespace AlteNia.OutlookAddin
{
    public class LookupContactsForm : Form
    {

        /// <summary>
        /// Read by the Load handler to build the first result list, so it must be filled before the
        /// form is shown.
        /// </summary>
        public List<string> EmailList { get; internal set; }

        /// <summary>
        /// Stays null until OK is clicked with a row selected, and is also null if that row's bound
        /// item is not a Contact.
        /// </summary>
        public Contact Contact { get; private set; }
        internal ActFramework Framework;

        private Logger log;
        
        private TextBox txtLookup;
        private Label lblLookupse;
        private Button btnLookup;
        private DataGridView lookupCtls;
        private Act.Framework.Contacts.ContactFieldDescriptor emailFieldDescriptor;
        private Act.Framework.Contacts.ContactFieldDescriptor firstNameFieldDescriptor;
        private Act.Framework.Contacts.ContactFieldDescriptor lastNameFieldDescriptor;
        private System.ComponentModel.IContainer components;
        private Button btnOK;
        private Button btnCancel;
        public LookupContactsForm()
        {
            InitializeComponent();
            log = Logger.GetInstance;
        }
        private void LookupContactsForm_Load(object sender, EventArgs e)
        {

            // The descriptors are resolved once here and reused by both lookups and by ShowCtl. A
            // name that is not found yields null and an error log entry.
            emailFieldDescriptor = GetContactFieldDescriptor("param_email");
            firstNameFieldDescriptor = GetContactFieldDescriptor("param_firstName");
            lastNameFieldDescriptor = GetContactFieldDescriptor("param_lastName");
            var lct = LookupContactsByEmail(EmailList);
            // list contacts
            ShowCtl(lct);
        }

        /// <summary>
        /// Adds the three descriptors to the list's FieldDescriptors, then binds the list with
        /// AutoGenerateColumns. Fill sizing runs last because the columns only exist once binding
        /// has generated them.
        /// </summary>
        private void ShowCtl(ContactList lct)
        {
            lct.FieldDescriptors.Add(firstNameFieldDescriptor);
            lct.FieldDescriptors.Add(lastNameFieldDescriptor);
            lct.FieldDescriptors.Add(emailFieldDescriptor);
            lookupCtls.AutoGenerateColumns = true;
            lookupCtls.DataSource = lct;
            FormatColumnsAutoSizeFill();
        }
        private void FormatColumnsAutoSizeFill() {
            foreach (DataGridViewColumn item in lookupCtls.Columns)
            {
                item.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }
        

        private void btnLookup_Click(object sender, EventArgs e)
        {
            ContactList lct;

            // Empty text returns early and leaves the previous results in the grid.
            if (string.IsNullOrEmpty(txtLookup.Text))
            {
                return;
            }
            lct = LookupContactsByCriteria(txtLookup.Text);

            // list contacts
            ShowCtl(lct);
        }
        private ContactList LookupContactsByCriteria(string criteria)
        {
            var emailCriteriaColumn = Framework.Lookups.GetCriteriaColumn(emailFieldDescriptor);
            var lastNameCriteriaColumn = Framework.Lookups.GetCriteriaColumn(lastNameFieldDescriptor);
            var firstNameCriteriaColumn = Framework.Lookups.GetCriteriaColumn(firstNameFieldDescriptor);
            // Every criterion except the last carries Or, and the last carries None to end the
            // chain. With two collection fields this gives five criteria: four with Or, then
            // firstName with None.
            var criterias = new List<Criteria>();
            foreach (var critCol in GetCollectionCtlCriteriaColumn())
            {
                criterias.Add(new Criteria(LogicalOperator.Or, 0, 0, critCol, OperatorEnum.BeginsWith, criteria));
            }
            criterias.Add(new Criteria(LogicalOperator.Or, 0, 0, emailCriteriaColumn, OperatorEnum.BeginsWith, criteria));
            criterias.Add(new Criteria(LogicalOperator.Or, 0, 0, lastNameCriteriaColumn, OperatorEnum.BeginsWith, criteria));
            criterias.Add(new Criteria(LogicalOperator.None, 0, 0, firstNameCriteriaColumn, OperatorEnum.BeginsWith, criteria));
            return Framework.Lookups.LookupContactsReplace(
                criterias.ToArray(),
                true,
                true).GetContacts(null);
        }
        /// <summary>
        /// Builds one criteria column for each field of type Collection, so the text search also
        /// matches values stored in those fields.
        /// </summary>
        private List<CriteriaColumn> GetCollectionCtlCriteriaColumn()
        {
            ContactFieldDescriptor[] fieldDescriptors = Framework.Contacts.GetContactFieldDescriptors();
            var critCol =new List<CriteriaColumn>();
            foreach (var item in fieldDescriptors)
            {
                if (item.ACTFieldType == Act.Framework.Database.FieldDataType.Collection)
                {
                    critCol.Add(Framework.Lookups.GetCriteriaColumn(item));
                }
            }
            return critCol;

        }
        /// <summary>
        /// The match ignores case and skips read-only fields, and the first match wins. For example
        /// "Param_Email" matches a writable field shown as "param_email".
        /// </summary>
        private ContactFieldDescriptor GetContactFieldDescriptor(string displayName)
        {
            ContactFieldDescriptor[] cfds = Framework.Contacts.GetContactFieldDescriptors();
            ContactFieldDescriptor result = null;
            for (int i = 0; i < cfds.Length; i++)
            {
                result = cfds[i];
                if (result.DisplayName.ToLower() == displayName.ToLower() && !result.IsReadOnly)
                {
                    return result;
                }
            }
            log.Log("Act! parameter unknown - " + displayName, LogLevel.ERROR);
            return null;
        }

        public ContactList LookupContactsByEmail(List<string> emails)
        {
            var emailCriteriaColumn = Framework.Lookups.GetCriteriaColumn(emailFieldDescriptor);
            var criterias = new List<Criteria>();
            foreach (var email in emails)
            {
                criterias.Add(new Criteria(LogicalOperator.Or, 0, 0, emailCriteriaColumn, OperatorEnum.IsClosestMatch, email));
            }
            criterias[criterias.Count - 1].LogicalOperator = LogicalOperator.None;
            return Framework.Lookups.LookupContactsReplace(criterias.ToArray(), true, true).GetContacts(null);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no selected row nothing happens and the dialog stays open.
            if (lookupCtls.SelectedRows == null) return;
            if (lookupCtls.SelectedRows.Count > 0)
            {
                Contact = lookupCtls.SelectedRows[0].DataBoundItem as Contact;
                // Setting DialogResult on a modal form closes it, so the click confirms the
                // pick.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting Contact or DialogResult.OK, so a caller that waits for OK
            // sees no pick.
            this.Close();
        }
        #region FormDesigner
        /// <summary>
        /// btnLookup is the AcceptButton, so pressing Enter runs the text search rather than
        /// confirming a pick with OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtLookup = new System.Windows.Forms.TextBox();
            this.lblLookupse = new System.Windows.Forms.Label();
            this.btnLookup = new System.Windows.Forms.Button();
            this.lookupCtls = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.lookupCtls)).BeginInit();
            this.SuspendLayout();
            // 
            // txtLookup
            // 
            this.txtLookup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLookup.Location = new System.Drawing.Point(62, 12);
            this.txtLookup.Name = "txtLookup";
            this.txtLookup.Size = new System.Drawing.Size(359, 20);
            this.txtLookup.TabIndex = 0;
            // 
            // lblLookupse
            // 
            this.lblLookupse.AutoSize = true;
            this.lblLookupse.Location = new System.Drawing.Point(9, 12);
            this.lblLookupse.Name = "lblLookupse";
            this.lblLookupse.Size = new System.Drawing.Size(44, 13);
            this.lblLookupse.TabIndex = 1;
            this.lblLookupse.Text = "Lookup:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(355, 408);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lookupCtls
            // 
            this.lookupCtls.AllowUserToAddRows = false;
            this.lookupCtls.AllowUserToDeleteRows = false;
            this.lookupCtls.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lookupCtls.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.lookupCtls.BackgroundColor = System.Drawing.SystemColors.Control;
            this.lookupCtls.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lookupCtls.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.lookupCtls.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lookupCtls.Location = new System.Drawing.Point(12, 51);
            this.lookupCtls.Name = "lookupCtls";
            this.lookupCtls.ReadOnly = true;
            this.lookupCtls.RowHeadersVisible = false;
            this.lookupCtls.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lookupCtls.Size = new System.Drawing.Size(490, 339);
            this.lookupCtls.TabIndex = 3;
            this.lookupCtls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // btnLookup
            // 
            this.btnLookup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLookup.Location = new System.Drawing.Point(427, 10);
            this.btnLookup.Name = "btnLookup";
            this.btnLookup.Size = new System.Drawing.Size(75, 23);
            this.btnLookup.TabIndex = 2;
            this.btnLookup.Text = "OK";
            this.btnLookup.UseVisualStyleBackColor = true;
            this.btnLookup.Click += new System.EventHandler(this.btnLookup_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(427, 408);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LookupContactsForm
            // 
            this.AcceptButton = this.btnLookup;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 443);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lookupCtls);
            this.Controls.Add(this.btnLookup);
            this.Controls.Add(this.lblLookupse);
            this.Controls.Add(this.txtLookup);
            this.Name = "LookupContactsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lookup";
            this.Load += new System.EventHandler(this.LookupContactsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lookupCtls)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion FormDesigner
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
