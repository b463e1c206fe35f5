/*
 * Shows tickets in a read-only grid, either every ticket filtered by user or, when CurrentContact
 * is set, only that contact's tickets. Every query, lookup and merge-field call runs through
 * mPRILEDOR, which this_Load creates before it sets _m_FilterChanged. DoQuery returns at once
 * until that flag is set, so the filter controls can be filled during loading without starting a
 * query. Each query rebuilds the grid from a list whose property descriptors come from the column
 * configuration in _m_Fields, then reapplies remembered column widths and the priority colouring
 * flag. The context menu and ribbon open tickets and contacts, merge Word templates with the
 * focused ticket, export to Excel, chart the rows and edit the column set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.UI;
using GALVONIX.GlobalConfig;
using GALVONIX.MSWordProcessor;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;

using OutlookManager = GALVONIX.OutlookProcessor.OutlookManager;

namespace GALVONIX
{
    public partial class TicketListForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Created in this_Load from the host's framework, so any code that queries or looks up
        /// tickets can only run after loading has started.
        /// </summary>
        CustomTableManager mPRILEDOR;
        ActApplication m_actApp;
        GlobalConfig.ConfigurationItem m_globalConfig;
        /// <summary>
        /// When true, closing skips saving the window position, size and last filter, but still
        /// saves the column configuration.
        /// </summary>
        bool mForceCloseWindow;
        /// <summary>
        /// Holds the most recently opened notes window; each open action creates a new one and
        /// overwrites this reference, and earlier windows stay open.
        /// </summary>
        EditTicketNotesForm _editTicketNotesForm;
        
        /// <summary>
        /// Stays false until this_Load has set up the filter controls; while it is false DoQuery
        /// returns without querying, so change events raised during setup are ignored.
        /// </summary>
        bool _m_FilterChanged;
        /// <summary>
        /// The configured columns, in display order: loaded or seeded in this_Load, replaced by
        /// doChangeCustomFields and written back to the configuration when the form closes.
        /// </summary>
        List<GridFieldMap> _m_Fields;
        /// <summary>
        /// Null until MergeTemplateToFolder runs; each merge action calls that method first and
        /// then uses this helper to build its merge table.
        /// </summary>
        MailMergeHelper _m_Helper;
        /// <summary>
        /// Recomputed by CheckPriorityColumn after every query; DeterminePriorityRowColor colours
        /// nothing while this is false.
        /// </summary>
        bool _m_ColorCodeByPriority;
        bool _m_ColorCodeByUrgency = true;
        /// <summary>
        /// Column widths by position, captured before a grid rebuild and reapplied afterwards; it
        /// is only held in memory.
        /// </summary>
        List<int> _m_ColumnWidths = new List<int>();
        Act.Framework.Contacts.Contact _m_CurrentContact;
        List<ActTicket> _ticketList;

        /// <summary>
        /// Must be set before the form is shown, because this_Load reads the framework, the user
        /// list and the current user from it.
        /// </summary>
        public ActApplication ApplicationHost
        {
            get { return m_actApp; }
            set { m_actApp = value; }
        }

        public GlobalConfig.ConfigurationItem GlobalConfig
        {
            get { return m_globalConfig; }
            set { m_globalConfig = value; }
        }

        /// <summary>
        /// Set by the caller before closing to skip saving the window settings in this_Closing.
        /// </summary>
        public bool ForceCloseWindow
        {
            get { return mForceCloseWindow; }
            set { mForceCloseWindow = value; }
        }

        /// <summary>
        /// Must be set before loading to switch the form to contact mode: queries are limited to
        /// this contact, the user filter is forced to "All" and the last filter is not saved on
        /// close.
        /// </summary>
        public Act.Framework.Contacts.Contact CurrentContact
        {
            get { return _m_CurrentContact; }
            set { _m_CurrentContact = value; }
        }

        public List<ActTicket> TicketList
        {
            get { return _ticketList; }
            set { _ticketList = value; }
        }

        // when form gets loaded
        void this_Load(object sender, EventArgs e)
        {
            // If loading or seeding the column configuration throws, the error is swallowed and
            // the default columns are shown.
            try
            {
                // A null result means no saved configuration exists; Seed then fills a new item
                // with default columns, so _m_Fields is never left null by this method.
                var columnConfig = new ColumnConfigurationManager().LoadConfig();
                if (columnConfig == null)
                {
                    columnConfig = new ColumnConfigurationItem { };
                    columnConfig.Seed();
                }

                _m_Fields = columnConfig.TicketFieldNames;
            }
            catch
            {
                var columnConfig = new ColumnConfigurationItem { };
                columnConfig.Seed();
                _m_Fields = columnConfig.TicketFieldNames;
            }

            grdRows.Cursor = Cursors.Hand;

            // These run before mPRILEDOR exists and before _m_FilterChanged is set, so the change
            // events they raise return from DoQuery without querying.
            cmbSortColumn.Text = "All";
            cmbSortDirection.Text = "All";

            // Every query goes through mPRILEDOR, so it must exist before _m_FilterChanged is set
            // below.
            mPRILEDOR = new CustomTableManager(this.ApplicationHost.ActFramework);

            // Fills the user filter and sets it to the current user; the change event this raises
            // is also ignored, because the flag is still false.
            LoadFilterUsers();

            // try setting the filter and stuff that we handle in this app
            try
            {
                // A saved location and size take effect here; any failure reading settings,
                // including the saved filter, is swallowed and the defaults stay in place.
                this.Location = Settings.Default.TicketListLocation;
                this.Size = Settings.Default.TicketListSize;

                if (!string.IsNullOrEmpty(Settings.Default.LastUsedFilter))
                {
                    // The saved filter replaces the current-user default chosen by
                    // LoadFilterUsers; a contact passed in then overrides both with "All".
                    cmbFilter.Text = Settings.Default.LastUsedFilter;
                }

                // if there is a contact, show the tickets of all users
                if (CurrentContact != null)
                {
                    cmbFilter.Text = "All";
                }
            }
            catch
            {
                // ignore
            }

            // From here on every filter change triggers a query, so this must come after mPRILEDOR
            // is created and the filter text is final.
            _m_FilterChanged = true;

            // This first query runs before LoadViewTypes has filled the status and priority lists,
            // so no status is checked and the priority text is still empty.
            DoQuery();

            LoadViewTypes();

            // In a drop-down list, setting the text selects the "All" entry added by LoadViewTypes
            // and raises SelectedIndexChanged, which runs a second query with the priority now
            // set.
            cmbPriority.Text = "All";
        }

        /// <summary>
        /// Handles keys before the focused control gets them: F5 re-runs the query (still gated by
        /// _m_FilterChanged) and Escape closes the form; returning true stops further key handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                DoQuery();
                return true;
            }
            else if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }

            // the method failed to find the appropriate handler so just pass control back to the parent class
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Fills the status and priority filters from mPRILEDOR. It is called once, after the first
        /// query, and appends items, so calling it again would add duplicates. A failure shows the
        /// error message and leaves both lists as far as they got.
        /// </summary>
        void LoadViewTypes()
        {
            try
            {
                List<string> allTicketStatus = mPRILEDOR.GetTicketStatusOptions();
                cmbTicketStatus.Items.AddRange(allTicketStatus.ToArray());

                List<string> allPriorities = mPRILEDOR.GetCategories();
                // "All" is added before the categories so it is the first entry.
                cmbPriority.Items.Add("All");
                cmbPriority.Items.AddRange(allPriorities.ToArray());
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error loading filter/sort types : \n" + ex.Message, global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lists "All" and then every active user's contact name, and selects the signed-in user's
        /// name unless a contact was passed in. cmbFilter is sorted, so "All" ends up in
        /// alphabetical place rather than first.
        /// </summary>
        void LoadFilterUsers()
        {
            // load all active users
            var users = this.ApplicationHost.ActFramework.Users.ActiveUsers.Select(x => x.Contact.ToString()).ToArray();
            cmbFilter.Items.Clear();
            cmbFilter.Items.Add("All");
            cmbFilter.Items.AddRange(users);

            cmbFilter.Text = this.ApplicationHost.ActFramework.CurrentUser.Contact.ToString();

            if (CurrentContact != null)
            {
                cmbFilter.Text = "All";
            }
        }

        #region View Click events

        /// <summary>
        /// Runs the query that fits the mode and then rebuilds the grid. Column widths are saved
        /// first only when forceQuery is true; with false, the widths saved by the previous query
        /// are reapplied by position to the new columns.
        /// </summary>
        private void DoQuery(bool forceQuery = true)
        {
            if (_m_FilterChanged == false) {
                return;
            }

            if (forceQuery)
            {
                SaveColumnWidths();
            }

            // cmbFilter.Text is passed as the user filter in both modes; in contact mode it was
            // set to "All" during loading.
            if (CurrentContact == null)
            {
                DoQueryForTickets(cmbFilter.Text);
            }
            else
            {
                DoQueryForContact(cmbFilter.Text);
            }

            // PrepareNewGridControl clears the columns on every query, so the colouring flag and
            // the widths must be recomputed and reapplied after the rebuild, not before.
            CheckPriorityColumn();
            RestoreColumnWidths();
        }

        /// <summary>
        /// Applies saved widths by position, the first width to the first column and so on. Once
        /// the saved list is longer than the current column set, the leftover widths raise and are
        /// skipped.
        /// </summary>
        void RestoreColumnWidths()
        {
            int index = 0;
            foreach (int width in _m_ColumnWidths)
            {
                try
                {
                    gridView.Columns[index].Width = width;
                    index++;
                }
                catch
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Replaces the list rather than appending to it, so the list always matches the column
        /// count at the time of the call.
        /// </summary>
        void SaveColumnWidths()
        {
            _m_ColumnWidths = new List<int>();

            foreach (GridColumn column in gridView.Columns)
            {
                _m_ColumnWidths.Add(column.Width);
            }
        }

        // rows are only colored when the priority column is shown
        void CheckPriorityColumn()
        {
            // The match ignores case, so a field named "Priority" or "PRIORITY" also turns on
            // colouring.
            foreach (GridColumn column in gridView.Columns)
            {
                if (column.FieldName.ToLower() == "priority")
                {
                    _m_ColorCodeByPriority = true;
                    return;
                }
            }

            _m_ColorCodeByPriority = false;
        }

        /// <summary>
        /// Adds one property descriptor per configured field, in _m_Fields order, to the record
        /// list before it is bound. A field that cannot be found is skipped. A map with a record
        /// type other than Contact or CustomField adds nothing.
        /// </summary>
        void LoadCustomColumns(CustomEntityList<CustomSubEntity> records)
        {
            foreach (GridFieldMap fieldMap in _m_Fields)
            {
                MutableEntityFieldDescriptor field = null;
                if (fieldMap.RecordType == CRecordType.Contact)
                {
                    field = mPRILEDOR.GetContactField(fieldMap.FieldName);
                    if (field != null)
                        records.FieldDescriptors.Add(new CustomPropertyDescriptor(field.DisplayName, field, CRecordType.Contact, field.PropertyType, typeof(CustomSubEntity)));
                }

                if (fieldMap.RecordType == CRecordType.CustomField)
                {
                    // Custom fields are looked up within the ticket tracker details template named
                    // by the constant, not across all custom tables.
                    field = mPRILEDOR.GetCEFDForTemplate(fieldMap.FieldName, Constants.CONST_TICKET_TRACKER_CEFD_DETAILS);
                    if (field != null)
                    {
                        Type propertyDescriptorType = null;

                        // A field whose lower-cased display name equals Constants.CheckBox is
                        // typed as Boolean, so the grid shows it as a check value instead of its
                        // stored property type.
                        if (field.DisplayName.ToLower() == Constants.CheckBox)
                        {
                            propertyDescriptorType = typeof(Boolean);
                        }
                        else
                        {
                            propertyDescriptorType = field.PropertyType;
                        }

                        records.FieldDescriptors.Add(new CustomPropertyDescriptor(field.DisplayName, field, CRecordType.CustomField, propertyDescriptorType, typeof(CustomSubEntity)));
                    }
                }
            }

            PrepareNewGridControl(records);
        }

        /// <summary>
        /// Rebinds the grid to the records through a new BindingSource. BeginUpdate and EndUpdate
        /// batch the changes so the grid redraws once. Clearing the columns first lets the grid
        /// build columns from the new descriptors.
        /// </summary>
        void PrepareNewGridControl(CustomEntityList<CustomSubEntity> records)
        {
            grdRows.BeginUpdate();
            gridView.Columns.Clear();
            
            BindingSource view = new BindingSource();
            view.DataSource = records;

            // Detaching the old source before attaching the new one makes the grid rebind fully
            // even when the list shape is unchanged.
            grdRows.DataSource = null;

            grdRows.DataSource = view;
            grdRows.EndUpdate();
            if (records != null)
            {
                // The group caption shows the count, for example 12 rows give "12 Record(s)"; a
                // null list gives "No records".
                grpList.Text = records.Count.ToString() + " Record(s)";
            }
            else
            {
                grpList.Text = "No records";
            }
        }

        /// <summary>
        /// Joins table and column names with a comma, for example table "T" and column "C" give
        /// "T,C".
        /// </summary>
        string GetValue(MutableEntityFieldDescriptor fld)
        {
            return fld.TableName + "," + fld.ColumnName;
        }

        void DisplayContact()
        {
        }

        void doGridClicked(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        void txtFilter_TextChanged(object sender, EventArgs e)
        {
            DoQuery();
        }

        /// <summary>
        /// These use Click rather than CheckedChanged, so clicking an option that is already
        /// selected still runs a query.
        /// </summary>
        void radPriority_Click(object sender, EventArgs e)
        {
            DoQuery();
        }

        void rdoUrgency_Click(object sender, EventArgs e)
        {
            DoQuery();
        }

        void rdoDueDate_Click(object sender, EventArgs e)
        {
            DoQuery();
        }

        void radPriority_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        void radUrgency_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        // when the user selects one of the filters
        void cbFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Raised when the user filter changes, including by code during loading, which DoQuery
            // ignores until the flag is set.
            DoQuery();
        }

        void grdRows_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Queries the current contact's tickets with every filter value on the form. The checked
        /// status items form the status list, and an empty list means no status was checked. The
        /// date pickers' values are passed even while the pickers are disabled.
        /// </summary>
        void DoQueryForContact(string filterType)
        {
            List<string> statusFilter = new List<string>();
            // The cast requires CheckBoxItems to be a List of CheckBoxComboBoxItem; any other
            // collection type throws InvalidCastException.
            foreach (PresentationControls.CheckBoxComboBoxItem item in ((List<PresentationControls.CheckBoxComboBoxItem>)cmbTicketStatus.CheckBoxItems))
            {
                if (item.Checked)
                {
                    statusFilter.Add((string)item.ComboBoxItem);
                }
            }

            CustomEntityList<CustomSubEntity> records = mPRILEDOR.GetContactServiceRecords(
                CurrentContact, filterType, radPriority.Checked, rdoUrgency.Checked, rdoDueDate.Checked,
                cmbSortDirection.Text, cmbSortColumn.Text, cbAlertActive.Checked,
                dtDateRangeFrom.Value, dtDateRangeTo.Value, rdoDateRange.Checked, statusFilter, cmbPriority.Text);
            LoadCustomColumns(records);
        }

        /// <summary>
        /// Same as DoQueryForContact but across all tickets, with filterType carrying the selected
        /// user name or "All".
        /// </summary>
        void DoQueryForTickets(string filterType)
        {
            List<string> statusFilter = new List<string>();
            foreach (PresentationControls.CheckBoxComboBoxItem item in ((List<PresentationControls.CheckBoxComboBoxItem>)cmbTicketStatus.CheckBoxItems))
            {
                if (item.Checked)
                {
                    statusFilter.Add((string)item.ComboBoxItem);
                }
            }

            CustomEntityList<CustomSubEntity> records = mPRILEDOR.GetAllServiceRecords(
                filterType,
                radPriority.Checked,
                rdoUrgency.Checked,
                rdoDueDate.Checked,
                cmbSortDirection.Text,
                cmbSortColumn.Text,
                cbAlertActive.Checked,
                dtDateRangeFrom.Value, dtDateRangeTo.Value,
                rdoDateRange.Checked,
                statusFilter, cmbPriority.Text);
            LoadCustomColumns(records);
        }

        // open the ticket notes of the selected ticket
        void doOpenTicket(object sender, System.EventArgs e)
        {
            try
            {
                // With no focused row this is null and reading its ID throws; the catch swallows
                // the error, so nothing opens.
                CustomSubEntity selectedObject = ((CustomSubEntity)(gridView.GetFocusedRow()));

                _editTicketNotesForm = new EditTicketNotesForm();
                _editTicketNotesForm.GlobalConfig = this.GlobalConfig;
                _editTicketNotesForm.ApplicationHost = ApplicationHost;
                _editTicketNotesForm.TicketID = selectedObject.ID;
                // Show is modeless, so several notes windows can be open at once.
                _editTicketNotesForm.Show();
            }
            catch
            {
                // ignore
            }
        }

        // open the customer
        void doShowCustomer(object sender, System.EventArgs e)
        {
            try
            {
                CustomSubEntity selectedObject = ((CustomSubEntity)(gridView.GetFocusedRow()));
                // The contact is found through the ticket ID, so it is the ticket's own contact
                // and not CurrentContact.
                Contact contact = mPRILEDOR.GetTicketContact(selectedObject.ID);

                if (contact == null)
                {
                    XtraMessageBox.Show("No contact on this ticket", global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The host application opens its own contact view; any exception from the lookup
                // or the display is swallowed.
                m_actApp.UIContactManager.ShowContact(contact);
            }
            catch
            {
                //ignore
            }
        }

        // the date range can only be used when the checkbox is set
        void cbAlertActive_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only toggles the pickers and does not query; the new alert state takes effect on the
            // next query.
            if (cbAlertActive.Checked == false)
            {
                dtDateRangeFrom.Enabled = false;
                dtDateRangeTo.Enabled = false;
            }
            else
            {
                dtDateRangeFrom.Enabled = true;
                dtDateRangeTo.Enabled = true;
            }
        }

        /// <summary>
        /// The sort column and sort direction lists are filled with "All", "Yes" and "No" in
        /// InitializeComponent, and their text is passed to the query as is.
        /// </summary>
        void cmbSortDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            DoQuery();
        }

        void cmbSortColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            DoQuery();
        }

        void doFormChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Reached from the ribbon Refresh button through doRefreshClick; F5 in ProcessCmdKey calls
        /// DoQuery directly.
        /// </summary>
        void doRefresh(object sender, EventArgs e)
        {
            DoQuery();
        }

        #endregion

        #region Export

        /// <summary>
        /// Offers "Tickets.xlsx" on the desktop as the default, writes the grid's current view to
        /// the chosen file and opens it with the program registered for .xlsx. A cancelled dialog
        /// does nothing, and any failure shows the full exception text.
        /// </summary>
        void doExportToExcel(object sender, System.EventArgs e)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                dialog.Filter = "Excel Workbook (*.xlsx)|*.xlsx";
                dialog.RestoreDirectory = true;
                dialog.FileName = "Tickets.xlsx";

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    gridView.ExportToXlsx(dialog.FileName);
                    // Lets pending window messages run so the form repaints after the dialog
                    // closes and before the external program starts.
                    System.Windows.Forms.Application.DoEvents();

                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = dialog.FileName;
                    // Shell execution is needed for Process.Start to open a document file through
                    // its file association rather than run it as a program.
                    startInfo.UseShellExecute = true;
                    Process.Start(startInfo);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error exporting to Excel : " + ex.ToString(), global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Context Menu Events

        void this_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // save the table location that we have
            try
            {
                if (!ForceCloseWindow)
                {
                    // When maximised or minimised, RestoreBounds holds the normal-state bounds;
                    // saving those keeps the next open from starting at the maximised size or
                    // off-screen position.
                    if (this.WindowState == FormWindowState.Normal)
                    {
                        Settings.Default.TicketListLocation = this.Location;
                    }
                    else
                    {
                        Settings.Default.TicketListLocation = this.RestoreBounds.Location;
                    }

                    // In contact mode the filter was forced to "All", so saving it would make the
                    // next non-contact open start on "All" instead of the user's choice.
                    if (CurrentContact == null)
                    {
                        Settings.Default.LastUsedFilter = cmbFilter.Text;
                    }

                    if (this.WindowState == FormWindowState.Normal)
                    {
                        Settings.Default.TicketListSize = this.Size;
                    }
                    else
                    {
                        Settings.Default.TicketListSize = this.RestoreBounds.Size;
                    }

                    Settings.Default.Save();
                }
            }
            catch
            {
                // ignore
            }

            // Runs even when ForceCloseWindow is set, so column changes are kept either way; a
            // failed save is ignored.
            try
            {
                new ColumnConfigurationManager().SaveConfig(new ColumnConfigurationItem
                {
                    TicketFieldNames = _m_Fields
                });
            }
            catch
            {
                // ignore
            }

            SaveColumnWidths();
        }

        void cmbTicketStatus_DropDown(object sender, EventArgs e)
        {
            // The rdoDateRange option shares a container with the other three options, so checking
            // it clears them; no query runs until another control triggers one.
            rdoDateRange.Checked = true;
        }

        void cmbTicketStatus_Click(object sender, EventArgs e)
        {
            rdoDateRange.Checked = true;
        }

        void gridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                GridView view = (GridView)sender;
                // MousePosition is in screen coordinates; CalcHitInfo needs grid-client
                // coordinates, so the point is converted first.
                System.Drawing.Point point = view.GridControl.PointToClient(Control.MousePosition);
                DoRowDoubleClick(view, point);
            }
            catch
            {
                // ignore
            }
        }

        // open the ticket notes when a row was double clicked
        void DoRowDoubleClick(GridView view, System.Drawing.Point point)
        {
            // Only a hit on a row or cell opens notes; double-clicks on headers, the find panel or
            // empty space do nothing.
            GridHitInfo info = view.CalcHitInfo(point);
            if (info.InRow || info.InRowCell)
            {
                // Reads the focused row rather than the row at the point, so the ticket opened is
                // whichever row holds focus after the clicks.
                CustomSubEntity selectedObject = ((CustomSubEntity)(gridView.GetFocusedRow()));

                _editTicketNotesForm = new EditTicketNotesForm();
                _editTicketNotesForm.GlobalConfig = this.GlobalConfig;
                _editTicketNotesForm.ApplicationHost = ApplicationHost;
                _editTicketNotesForm.TicketID = selectedObject.ID;
                _editTicketNotesForm.Show();
            }
        }

        // open up the column customization form
        void doChangeCustomFields(object sender, System.EventArgs e)
        {
            // Lets the user choose ticket and contact columns, then saves the new set and rebuilds
            // the grid. A failure in loading the field lists, the dialog or the save shows an
            // error and leaves _m_Fields unchanged.
            try
            {
                List<string> ticketFieldNames = mPRILEDOR.GetCustomTableFields();

                // get all the fields for this contact
                List<string> contactFields = mPRILEDOR.GetContactFields();

                CustomizeColumnsForm frm = new CustomizeColumnsForm();
                frm.CustomTableFields = ticketFieldNames;
                frm.ContactFields = contactFields;
                frm.SavedTicketFields = _m_Fields;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The configuration is saved before _m_Fields is replaced, so if the save
                    // throws the form keeps its old columns.
                    new ColumnConfigurationManager().SaveConfig(new ColumnConfigurationItem
                    {
                        TicketFieldNames = frm.SavedTicketFields
                    });

                    _m_Fields = frm.SavedTicketFields;

                    // Passing false skips saving the current widths, so the widths of the old
                    // column set are reapplied by position to the new columns.
                    DoQuery(false);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error updating custom fields : " + ex.Message, global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // create a new ticket for the current contact
        void doCreateNewTicket(object sender, System.EventArgs e)
        {
            try
            {
                CreateTicketForm form = new CreateTicketForm();
                // Uses the host's current contact, not this form's CurrentContact; with no current
                // contact, contact.ToString() throws and the message is shown.
                Contact contact = this.ApplicationHost.ApplicationState.CurrentContact;
                form.CurrentContact = contact;
                form.ContactName = contact.ToString();
                form.EMail = contact.ValidEmailAddress;
                form.Company = contact.Company;
                form.ApplicationHost = this.ApplicationHost;
                form.GlobalConfig = this.GlobalConfig;
                form.Show();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void this_ItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        // show the rows of the grid in a chart
        void doShowChart(object sender, System.EventArgs e)
        {
            // Copies the grid into a DataTable of strings, one column per grid field name and one
            // row per grid row, and shows it modally in the chart form.
            ChartForm chartForm = new ChartForm();
            DataTable table = new DataTable();
            List<string> columns = new List<string>();

            foreach (GridColumn column in gridView.Columns)
            {
                columns.Add(column.FieldName);
                table.Columns.Add(column.FieldName);
            }

            for (int rowIndex = 0; rowIndex < gridView.RowCount; rowIndex++)
            {
                DataRow row = table.NewRow();
                for (int columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
                {
                    // Each value is the cell's display text, so the chart receives values as
                    // formatted in the grid, not the underlying data.
                    row[table.Columns[columnIndex]] = gridView.GetRowCellDisplayText(rowIndex, table.Columns[columnIndex].ColumnName);
                }

                table.Rows.Add(row);
            }

            chartForm.Columns = columns;
            chartForm.DataSource = table;
            chartForm.ShowDialog();
        }

        /// <summary>
        /// These wrappers adapt ribbon ItemClick events to the EventArgs handlers, so menu and
        /// ribbon actions share one code path.
        /// </summary>
        void CreateNewTicketClicked(object sender, ItemClickEventArgs e)
        {
            doCreateNewTicket(sender, e);
        }

        void doRefreshClick(object sender, ItemClickEventArgs e)
        {
            doRefresh(sender, e);
        }

        void doExportToExcelClick(object sender, ItemClickEventArgs e)
        {
            doExportToExcel(sender, e);
        }

        void doShowChartClick(object sender, ItemClickEventArgs e)
        {
            doShowChart(sender, e);
        }

        // open the mail merge form for the selected ticket
        void doOpenMailMerge(object sender, System.EventArgs e)
        {
            // Opens the merge dialog for the focused ticket using its contact and the ticket row.
            // Nothing happens without a focused row, and any failure shows the exception message.
            try
            {
                CustomSubEntity selectedObject = ((CustomSubEntity)(gridView.GetFocusedRow()));
                if (selectedObject != null)
                {
                    // Must come before CreateMergeTable, because this call creates the _m_Helper
                    // used on the next lines.
                    var mergeLocation = MergeTemplateToFolder();
                    Contact currentContact = mPRILEDOR.GetTicketContact(selectedObject.ID);
                    System.Data.DataTable dataTableForMergeFields = _m_Helper.CreateMergeTable(currentContact, selectedObject, new Dictionary<string, string> { { Constants.CEFD_ServiceRecordsAssociatedWithContact_v2, Constants.CEFD_ServiceRecordsAssociatedWithContact_v2 } });

                    // Templates come from the templates folder when the configuration says they
                    // are stored in Act, otherwise from the configured shared folder.
                    var pathToUseForMergeTemplate = this.GlobalConfig.TemplateStoredInAct ? mergeLocation : this.GlobalConfig.TemplateSharedFolderPath;

                    MailMergeForm form = new MailMergeForm(pathToUseForMergeTemplate);
                    form.DataSource = dataTableForMergeFields;
                    form.TablesAndFields = GetTablesAndFields(mPRILEDOR);
                    form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // collect the fields of the contact and of every custom table
        Dictionary<string, List<string>> GetTablesAndFields(CustomTableManager manager)
        {
            // Builds a map from table display name to field names, with "Contact" first. On error
            // it shows a message and returns the entries added so far; a repeated display name
            // throws from Add and ends the loop there.
            Dictionary<string, List<string>> tablesAndFields = new Dictionary<string, List<string>>();

            try
            {
                List<CustomTableObject> tables = manager.GetAllCustomTables();
                tables.Insert(0, new CustomTableObject { Name = "Contact", DisplayName = "Contact" });

                List<string> contactFields = manager.GetContactFields();
                tablesAndFields.Add("Contact", contactFields);

                foreach (CustomTableObject table in tables)
                {
                    // The contact entry is already filled from GetContactFields, so any table
                    // named contact, in any case, is skipped here.
                    if (!(table.Name.ToLower() == "contact"))
                    {
                        List<string> fields = manager.GetAllFieldsByTableName(table.Name);
                        tablesAndFields.Add(table.DisplayName, new List<string>());

                        foreach (string field in fields)
                        {
                            tablesAndFields[table.DisplayName].Add(field);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error loading tables : " + ex.Message, global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return tablesAndFields;
        }

        /// <summary>
        /// Creates a new helper on each call, replacing the shared one, and returns its templates
        /// folder path.
        /// </summary>
        string MergeTemplateToFolder()
        {
            _m_Helper = new MailMergeHelper(this.ApplicationHost.ActFramework);
            return _m_Helper.GetTemplatesFolder();
        }

        void dropDown_Click(object sender, EventArgs args)
        {
        }

        // open the mail merge form and open the merged document afterwards
        void doMailMergeAndOpen(object sender, System.EventArgs e)
        {
            // Same as doOpenMailMerge, except that the merge form is told to open the merged
            // document afterwards.
            try
            {
                CustomSubEntity selectedObject = ((CustomSubEntity)(gridView.GetFocusedRow()));
                if (selectedObject != null)
                {
                    var mergeLocation = MergeTemplateToFolder();
                    Contact currentContact = mPRILEDOR.GetTicketContact(selectedObject.ID);
                    System.Data.DataTable dataTableForMergeFields = _m_Helper.CreateMergeTable(currentContact, selectedObject, new Dictionary<string, string> { { Constants.CEFD_ServiceRecordsAssociatedWithContact_v2, Constants.CEFD_ServiceRecordsAssociatedWithContact_v2 } });

                    var pathToUseForMergeTemplate = this.GlobalConfig.TemplateStoredInAct ? mergeLocation : this.GlobalConfig.TemplateSharedFolderPath;

                    MailMergeForm form = new MailMergeForm(pathToUseForMergeTemplate);
                    form.Open = true;
                    form.DataSource = dataTableForMergeFields;
                    form.TablesAndFields = GetTablesAndFields(mPRILEDOR);
                    form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void doManageTickets(object sender, ItemClickEventArgs e)
        {
            doChangeCustomFields(sender, e);
        }

        // merge a template with the selected ticket and open it in Word
        void doOpenTemplate(object sender, System.EventArgs e)
        {
            try
            {
                // Asks for a template, merges it with the focused ticket's data and opens the
                // result through WordManager. A cancelled dialog does nothing.
                CustomSubEntity selectedObject = ((CustomSubEntity)(gridView.GetFocusedRow()));
                if (selectedObject != null)
                {
                    var mergeLocation = MergeTemplateToFolder();
                    Contact currentContact = mPRILEDOR.GetTicketContact(selectedObject.ID);
                    System.Data.DataTable dataTableForMergeFields = _m_Helper.CreateMergeTable(currentContact, selectedObject, new Dictionary<string, string> { { Constants.CEFD_ServiceRecordsAssociatedWithContact_v2, Constants.CEFD_ServiceRecordsAssociatedWithContact_v2 } });

                    var pathToUseForMergeTemplate = this.GlobalConfig.TemplateStoredInAct ? mergeLocation : this.GlobalConfig.TemplateSharedFolderPath;

                    OpenFileDialog open = new OpenFileDialog();
                    open.Filter = Constants.DOC_FILE_FILTER;

                    // Existence is not checked here, so a typed name that does not exist fails
                    // later in LoadDocumentTemplate and is reported as a merge error.
                    open.CheckFileExists = false;
                    open.CheckPathExists = true;
                    open.DereferenceLinks = true;
                    open.ValidateNames = true;
                    open.AddExtension = true;

                    open.InitialDirectory = pathToUseForMergeTemplate;
                    if (open.ShowDialog() == DialogResult.OK)
                    {
                        // The output goes to one fixed file name in the temp folder, so each merge
                        // overwrites the previous one.
                        string output = Path.Combine(Path.GetTempPath(), "MailMergeOutput.doc");

                        using (var server = new RichEditDocumentServer())
                        {
                            server.LoadDocumentTemplate(open.FileName, DocumentFormat.Doc);
                            server.BeginUpdate();
                            server.Options.MailMerge.DataSource = dataTableForMergeFields;
                            server.MailMerge(output, DocumentFormat.Doc);
                        }

                        WordManager wordManager = new WordManager();

                        wordManager.CreateDocumentFromExistingFile(output);

                        try
                        {
                            // The temp file is deleted once WordManager has created the document
                            // from it; a failed delete is ignored.
                            File.Delete(output);
                        }
                        catch
                        {
                            //ignore
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error in merging : " + ex.ToString(), global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // merge a template with the selected ticket and send it by email
        void doOpenAndEmailTemplate(object sender, System.EventArgs e)
        {
            // Merges a chosen template with the focused ticket and hands the result to Outlook as
            // a mail item. The ticket contact's address is the main recipient, and the ticket's
            // users are the extra recipients.
            try
            {
                CustomSubEntity selectedObject = ((CustomSubEntity)(gridView.GetFocusedRow()));
                if (selectedObject != null)
                {
                    var mergeLocation = MergeTemplateToFolder();
                    Contact currentContact = mPRILEDOR.GetTicketContact(selectedObject.ID);
                    System.Data.DataTable dataTableForMergeFields = _m_Helper.CreateMergeTable(currentContact, selectedObject, new Dictionary<string, string> { { Constants.CEFD_ServiceRecordsAssociatedWithContact_v2, Constants.CEFD_ServiceRecordsAssociatedWithContact_v2 } });

                    var pathToUseForMergeTemplate = this.GlobalConfig.TemplateStoredInAct ? mergeLocation : this.GlobalConfig.TemplateSharedFolderPath;

                    OpenFileDialog open = new OpenFileDialog();
                    open.Filter = Constants.DOC_FILE_FILTER;

                    open.CheckFileExists = false;
                    open.CheckPathExists = true;
                    open.DereferenceLinks = true;
                    open.ValidateNames = true;
                    open.AddExtension = true;

                    open.InitialDirectory = pathToUseForMergeTemplate;
                    if (open.ShowDialog() == DialogResult.OK)
                    {
                        WordManager wordManager = null;
                        OutlookManager outlookManager = null;
                        var output = String.Empty;

                        // The inner try lets the temp-file delete below run even when merging or
                        // building the mail fails; those failures show "Error while processing
                        // email".
                        try
                        {
                            output = Path.Combine(Path.GetTempPath(), "MailMergeOutput.doc");
                            
                            using (var server = new RichEditDocumentServer())
                            {
                                server.LoadDocumentTemplate(open.FileName, DocumentFormat.Doc);
                                server.BeginUpdate();
                                server.Options.MailMerge.DataSource = dataTableForMergeFields;
                                server.MailMerge(output, DocumentFormat.Doc);
                            }

                            var additionalEmailList = new List<string> { };

                            var allUsers = this.ApplicationHost.ActFramework.Users.Users;
                            var emailTo = mPRILEDOR.GetTicketUsers(selectedObject.ID);
                            // Each ticket user name is trimmed and compared without case to every
                            // user's contact name, and each match adds that user's address. For
                            // example, an entry " abc " matches a user whose contact name is
                            // "ABC".
                            if (emailTo != null)
                            {
                                foreach (var singleselection in emailTo) {
                                    foreach (var singleUser in allUsers) {
                                        if (singleUser.Contact.ToString().ToLower() == singleselection.ToLower().Trim()) {
                                            additionalEmailList.Add(singleUser.Contact.ValidEmailAddress);
                                        }
                                    }
                                }
                            }

                            // The nested usings dispose the Outlook manager before the Word
                            // manager, after the mail item has been displayed.
                            using (wordManager = new WordManager())
                            {
                                using (outlookManager = new OutlookManager())
                                {
                                    var item = wordManager.GetMailItemFromDoc(output);
                                    // A ticket with no contact makes currentContact null; reading
                                    // its address then throws and the error is reported through
                                    // the inner catch.
                                    outlookManager.DisplayMailItem(item, new List<string> { currentContact.ValidEmailAddress }, additionalEmailList, "");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            XtraMessageBox.Show("Error while processing email " + ex.Message, global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        try
                        {
                            File.Delete(output);
                        }
                        catch
                        {
                            //ignore
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error in merging : " + ex.ToString(), global::Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void cmbPriority_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also raised when this_Load sets the priority to "All", which runs the form's second
            // query.
            DoQuery();
        }

        void gridView_RowStyle(object sender, RowStyleEventArgs e)
        {
        }

        #endregion

        // color code the background based on the priority of the ticket
        void DeterminePriorityRowColor(object sender, RowCellStyleEventArgs e)
        {
            // Called for each cell; it colours only cells of the priority column, and only while
            // CheckPriorityColumn found that column.
            if (!_m_ColorCodeByPriority)
            {
                return;
            }

            if (e.Column.FieldName.ToLower() != "priority")
            {
                return;
            }

            var ticketPriority = gridView.GetRowCellDisplayText(e.RowHandle, e.Column);

            // The first setting whose priority matches the display text ignoring case sets the
            // background. For example, the text "High" matches a setting "high". With no match,
            // the cell keeps its default appearance.
            foreach (ColorSettings setting in GlobalConfig.ColorSettings)
            {
                if (ticketPriority.ToLower() == setting.Priority.ToLower())
                {
                    e.Appearance.BackColor = setting.Color;
                    return;
                }
            }
        }

        void doConfigureTicketTrackerColumns(object sender, ItemClickEventArgs e)
        {
            // Shares doChangeCustomFields with the ribbon's manage-tickets button; the null
            // arguments are fine because that handler does not read them.
            doChangeCustomFields(null, null);
        }

        void gridView_Click(object sender, System.EventArgs e)
        {
        }
    }
}
