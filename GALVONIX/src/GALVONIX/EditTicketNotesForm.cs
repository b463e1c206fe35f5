/*
 * Loads one service ticket, the custom record keyed by TicketID, into a data layout whose editors
 * are looked up by the tag on their layout item, and saves the edited values back through
 * CustomTableManager. The Load handler creates that manager, builds the layout and only then fills
 * fields, the contact, the contract box, the remaining hours and the forms menu, so every later
 * handler depends on Load having run. ApplicationHost, GlobalConfig and TicketID are read from
 * Load onward and must be set before the form is shown. The ribbon and the buttons also attach
 * contacts and support contracts, schedule an activity, merge a Word document into an Outlook
 * message and open mailto links for configured forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using Act.Shared.Collections;
using Act.UI.Contacts;
using GALVONIX.GlobalConfig;
using FieldLayout;
using Resources;

namespace GALVONIX
{
    public partial class EditTicketNotesForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Null until loadContactDetails fills it from the ticket or the contact picker replaces
        /// it. Its first entry is treated as the main contact, and the whole list is passed to
        /// UpdateServiceRecord on save.
        /// </summary>
        private ContactList contactList;
        internal Act.UI.ActApplication ApplicationHost;
        /// <summary>
        /// Created anew in each Load. Every handler below calls it, so none of them can run before
        /// the form has loaded.
        /// </summary>
        private CustomTableManager customTableManager;
        private string _sessionCode;
        private GlobalConfig.ConfigurationItem _globalConfig;
        /// <summary>
        /// Replaced on each getTemplatesFolder call. The email handler uses the instance left by
        /// the call it makes just before CreateMergeTable.
        /// </summary>
        private MailMergeHelper mailMergeHelper;
        private string _ticketOwners;
        /// <summary>
        /// When true, saveTicket notifies every listed owner, not only owners missing from the
        /// stored list.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// Key of the service record that every read, write, attach and delete on this form uses.
        /// </summary>
        private Guid ticketID;
        public string SessionCode
        {
            get { return _sessionCode; }
            internal set { _sessionCode = value; }
        }
        public GlobalConfig.ConfigurationItem GlobalConfig
        {
            get { return _globalConfig; }
            set { _globalConfig = value; }
        }
        public bool IsNew
        {
            get { return _isNew; }
            set { _isNew = value; }
        }
        /// <summary>
        /// The owner list is the ticket's stored owners, read at load and kept at each notifying
        /// save, so a save treats only owners not yet listed as added.
        /// </summary>
        public EditTicketNotesForm()
        {
            // Starts as an empty string rather than null, so the Split in saveTicket still works
            // if Load's second block fails before reading the stored owners.
            _ticketOwners = "";
            InitializeComponent();
        }
        public Guid TicketID
        {
            get { return ticketID; }
            set { ticketID = value; }
        }
        /// <summary>
        /// The steps run in a fixed order. The layout is built first, the existence check comes
        /// next, then two separately guarded groups of field loads, then the display helpers, each
        /// of which traps its own errors.
        /// </summary>
        private void EditTicketNotesForm_Load(object sender, EventArgs e)
        {
            this.SuspendLayout();
            // ApplicationHost is first read here, so it must be assigned before the form loads.
            customTableManager = new CustomTableManager(ApplicationHost.ActFramework);
            // Must run before any setFieldValue call. The editors only exist, and carry their
            // tags, after this, and without it every set below would silently do nothing.
            loadLayout();
            try 
            { 		
                if (!customTableManager.DoesServiceRecordExist(TicketID))
                {
                    XtraMessageBox.Show("Could not load ticket, ticket record does not exist", AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.Close();
                    return;
                }
                // Stored line breaks are bare LF. Replacing them with CRLF makes multi-line
                // Windows editors show them as breaks, so "a\nb" becomes "a\r\nb".
                setFieldValue("Ticket Notes", customTableManager.GetTicketNotes(TicketID).Replace("\n", "\r\n"));
                setFieldValue("Customer Notes", customTableManager.GetCustomerNotes(TicketID).Replace("\n", "\r\n"));
                setFieldValue("Billable", customTableManager.GetBillableStatus(TicketID));
                setFieldValue("Billed", customTableManager.GetBilledStatus(TicketID));
                setFieldValue("Ticket Number", customTableManager.GetTicketNumber(TicketID));
                setFieldValue("Ticket Date", customTableManager.GetTicketDate(TicketID));
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error occured trying to load ticket. " + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
            }
            // Errors in this block are swallowed, so a failure part way leaves the earlier fields
            // set and Load still goes on to the display helpers.
            try
            {
                setFieldValue("Ticket Status", customTableManager.GetTicketStatus(TicketID));
                CustomSubEntity record = customTableManager.GetServiceRecordByID(TicketID);
                // The raw stored owner text is the same value the Ticket Owner editor gets two
                // lines below. saveTicket compares the editor's text against it to find owners who
                // were added.
                _ticketOwners = customTableManager.GetValue(customTableManager.cefdSRTicketOwner, record);
                setFieldValue("Record Creator", record.RecordCreator);
                // An empty or non-numeric stored duration shows as 0, so the later fields in this
                // block are still set.
                decimal duration;
                Decimal.TryParse(customTableManager.GetValue(customTableManager.cefdSRIncidentDuration, record), out duration);
                setFieldValue("Incident Duration", duration);
                setFieldValue("Incident Description", customTableManager.GetValue(customTableManager.cefdSRIncidentDescription, record));
                setFieldValue("Ticket Owner", customTableManager.GetValue(customTableManager.cefdSRTicketOwner, record));
                setFieldValue("Category", customTableManager.GetValue(customTableManager.cefdSRCategory, record));
                // This tag is the stored field's internal name rather than a display caption, so
                // the layout item must carry exactly "srEndUserLocation".
                setFieldValue("srEndUserLocation", customTableManager.GetValue(customTableManager.GetCFD("srEndUserLocation"), record));
                setFieldValue("Service Preference", customTableManager.GetValue(customTableManager.GetCFD("srContractServicePreference"), record));
                setFieldValue("Followup Activity", customTableManager.GetFollowupActivity(record));
            }
            catch { }
            updateRemainingTime();
            loadContactDetails();
            updateSupportContract();
            loadFormsMenu();
            this.ResumeLayout();
        }

        /// <summary>
        /// A null FormConfig leaves the Forms drop-down empty. Otherwise the configured list is
        /// sorted in place on the shared GlobalConfig object, and each entry with a non-blank name
        /// becomes a button.
        /// </summary>
        private void loadFormsMenu()
        {
            if (GlobalConfig.FormSettings.FormConfig == null)
                return;
            // The comparison is ordinal, so upper case sorts before lower case: "Zeta" comes
            // before "alpha".
            GlobalConfig.FormSettings.FormConfig.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.Ordinal));
            foreach (FormConfig form in GlobalConfig.FormSettings.FormConfig)
            {
                // Entries whose name is null, empty or only spaces get no menu button.
                if (string.IsNullOrWhiteSpace(form.Name?.Trim()))
                    continue;
                var item = new DevExpress.XtraBars.BarButtonItem();
                item.Caption = form.Name;
                // The Tag keeps the form's URL. formItem_ItemClick reads it back to fill the %URL%
                // placeholder.
                item.Tag = form.Url;
                item.ItemClick += formItem_ItemClick;
                formsPopupMenu.AddItem(item);
            }
        }

        /// <summary>
        /// Takes the first contact in contactList, fills the template with that contact and the
        /// clicked item's URL, and opens a mail draft whose subject is the menu caption. A null or
        /// empty contactList or a null Tag throws, and the message is shown in a box.
        /// </summary>
        private void formItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                var item = (Contact)contactList[0];
                string body = loadCustomTemplate(item, e.Item.Tag.ToString());
                OpenMAPIEmail(item.ValidEmailAddress, e.Link.Caption, body);
            }
            catch (Exception exp)
            {
                XtraMessageBox.Show(exp.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Builds a mailto URI and passes it to Process.Start. For example, the caption "Site Form"
        /// becomes "subject=Site%20Form", and line breaks in the body are percent-encoded as well.
        /// </summary>
        private static void OpenMAPIEmail(object recipient, string caption, string body)
        {
            // The recipient is appended unescaped; only the caption (the subject) and body are
            // escaped.
            var sb = new StringBuilder("mailto:" + recipient);
            sb.Append("?subject=" + Uri.EscapeDataString(caption));
            sb.Append("&body=" + Uri.EscapeDataString(body));

            Process.Start(new ProcessStartInfo(sb.ToString()));
        }
        /// <summary>
        /// Every %STYLE% in the configured template becomes the contact's display text and every
        /// %URL% becomes the url. Replace is case-sensitive, so "%url%" is left as it is.
        /// </summary>
        private string loadCustomTemplate(Contact contact, string url)
        {
            return GlobalConfig.FormSettings.TemplateData
                    .Replace("%STYLE%", contact.ToString())
                    .Replace("%URL%", url);
        }

        /// <summary>
        /// Binds the column table, then RetrieveFields creates one item per column and raises
        /// FieldRetrieving for each to pick its editor. The items are tagged and the service layout
        /// is applied for the current record. A saved XML layout, if configured, is restored last.
        /// The tags are applied again after the restore so that the tag lookups see the restored
        /// items.
        /// </summary>
        private void loadLayout()
        {
            CustomSubEntity record = customTableManager.GetServiceRecordByID(TicketID);
            var columns = FieldEditorBinder.BuildColumnTable();
            dataLayoutControl1.DataSource = columns;
            dataLayoutControl1.RetrieveFields();
            FieldEditorBinder.TagLayoutItems(dataLayoutControl1);
            FieldEditorBinder.ApplyServiceLayout(ApplicationHost.ActFramework, dataLayoutControl1, customTableManager.cedServiceCustomTable, record, customTableManager.GetServiceFields());
            if (!string.IsNullOrEmpty(GlobalConfig.LayoutXml))
            {
                // RestoreLayoutFromXml is called here with a file path, so the configured XML is
                // written to a fixed UTF-8 file in the temp folder and deleted right after the
                // restore.
                string layoutFile = Path.Combine(Path.GetTempPath(), "TicketLayout.xml");
                File.WriteAllText(layoutFile, GlobalConfig.LayoutXml, Encoding.UTF8);
                dataLayoutControl1.RestoreLayoutFromXml(layoutFile);
                File.Delete(layoutFile);
            }
            FieldEditorBinder.TagLayoutItems(dataLayoutControl1);
        }

        /// <summary>
        /// Returns the control of the first layout item whose Tag text equals the name exactly,
        /// case included. Items that are not LayoutControlItems, such as groups, fail the cast and
        /// give null, as does a missing tag.
        /// </summary>
        private Control findControlByName(string name)
        {
            var item = ((IEnumerable<DevExpress.XtraLayout.BaseLayoutItem>)dataLayoutControl1.Items).FirstOrDefault(x => x.Tag?.ToString() == name) as DevExpress.XtraLayout.LayoutControlItem;
            if (item == null)
                return null;
            return item.Control;
        }

        /// <summary>
        /// Sets the EditValue of the editor whose layout item carries the tag; without one, nothing
        /// is set. The editors share no base class, so EditValue is reached by name.
        /// </summary>
        private void setFieldValue(string tag, object value)
        {
            Control control = findControlByName(tag);
            if (control != null)
                control.GetType().GetProperty("EditValue").SetValue(control, value);
        }

        /// <summary>
        /// The EditValue of the editor whose layout item carries the tag, or null without one.
        /// </summary>
        private object getFieldValue(string tag)
        {
            Control control = findControlByName(tag);
            return control?.GetType().GetProperty("EditValue").GetValue(control);
        }

        /// <summary>
        /// When a picker has set contactList, its first entry is shown. Otherwise the ticket's
        /// contact is shown and contactList is loaded from the ticket. Any failure, such as an
        /// empty list or no linked contact, is swallowed and the boxes keep their previous text.
        /// </summary>
        private void loadContactDetails()
        {
            try
            {
                if (contactList != null)
                {
                    Contact contact = (Contact)contactList[0];
                    contactTxt.Text = contact.ToString();
                    companyTxt.Text = contact.Company;
                    this.Text = "LMIR: " + contact.ToString();
                }
                else
                {
                    Contact contact = customTableManager.GetTicketContact(TicketID);
                    contactTxt.Text = contact.ToString();
                    companyTxt.Text = contact.Company;
                    this.Text = "LMIR: " + contact.ToString();
                    contactList = customTableManager.GetTicketContacts(TicketID);
                }
            }
            catch { }
        }

        /// <summary>
        /// A linked contract shows as "Contract: " plus its display "Contract Name". A null name
        /// gives just "Contract: ", and no linked contract empties the box.
        /// </summary>
        private void updateSupportContract()
        {
            try
            {
                CustomSubEntity contract = customTableManager.GetLinkedSupportContract(TicketID);
                if (contract != null)
                {
                    string contractName = getValues(contract.CustomEntityFields["Contract Name", FieldNameType.Display]);
                    contractTxt.Text = "Contract: " + contractName;
                }
                else
                {
                    contractTxt.Text = "";
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the remaining hours only for tickets linked to a support contract, formatted with
        /// at most two decimals: 2.5 shows "2.5 hrs remaining", 3 shows "3", 1.256 shows "1.26". A
        /// result of -999 or an unlinked ticket empties the label.
        /// </summary>
        private void updateRemainingTime()
        {
            try
            {
                if (customTableManager.IsTicketLinkedToSupport(TicketID))
                {
                    double hours = customTableManager.GetRemainingContractTime(TicketID);
                    if (hours != -999)
                    {
                        remainingLabel.Text = hours.ToString("0.##") + " hrs remaining";
                        // Values of half an hour or less, including negative ones, turn the label
                        // red; more time gives it back its own colour.
                        if (hours <= 0.5)
                            remainingLabel.ForeColor = Color.Red;
                        else
                            remainingLabel.ResetForeColor();
                    }
                    else
                        remainingLabel.Text = "";
                }
                else
                {
                    remainingLabel.Text = "";
                }
            }
            catch { }
        }

        /// <summary>
        /// Null becomes an empty string; any other value uses its ToString.
        /// </summary>
        private string getValues(object s)
        {
            if (s != null) { return s.ToString(); }
            return "";
        }

        #region Control Event Handlers
        /// <summary>
        /// A non-null sender closes the form after a successful save. The LMIR button passes
        /// itself, while the ribbon Save and the email handler pass null so the form stays open.
        /// The steps run in order: read the editors, check the owner, write the record, refresh the
        /// displays, then optionally notify owners.
        /// </summary>
        private void saveTicket(object sender, EventArgs e)
        {
            try
            {
                // Writing "Billed" into the status editor before the reads below makes it the
                // status that gets saved.
                if (billableCheck.Checked)
                    setFieldValue("Ticket Status", "Billed");

                bool billable, billed;
                string notes, customerNotes, description;
                decimal hrs;
                string status, contact;
                DateTime ticketDate;
                string location, category, servicePref;
                // The as-casts give null when an editor holds a different type, and
                // GetValueOrDefault then gives false. For the duration, only a boxed decimal
                // counts, so 1.5m saves as 1.5 while other numeric types save as 0.
                billable = (getFieldValue("Billable") as bool?).GetValueOrDefault();
                billed = (getFieldValue("Billed") as bool?).GetValueOrDefault();
                notes = getFieldValue("Ticket Notes")?.ToString();
                customerNotes = getFieldValue("Customer Notes")?.ToString();
                description = getFieldValue("Incident Description")?.ToString();
                hrs = (getFieldValue("Incident Duration") as decimal?).GetValueOrDefault();
                status = getFieldValue("Ticket Status")?.ToString();
                contact = getFieldValue("Ticket Owner")?.ToString();
                DateTime? date = getFieldValue("Ticket Date") as DateTime?;
                // An empty date editor is sent to the update as DateTime.MinValue.
                ticketDate = date.HasValue ? date.Value : DateTime.MinValue;
                location = getFieldValue("srEndUserLocation")?.ToString();
                category = getFieldValue("Category")?.ToString();
                servicePref = getFieldValue("Service Preference")?.ToString();
                // Returns before any write, so an empty owner leaves the stored record untouched.
                if (string.IsNullOrEmpty(contact))
                {
                    XtraMessageBox.Show("A ticket owner is required before the ticket can be saved.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Lets pending window messages run before the update call.
                Application.DoEvents();
                customTableManager.UpdateServiceRecord(TicketID, billable, billed, notes, description, hrs, status, contact, "",
                    customerNotes, ticketDate, location, servicePref, contactList, category, null);
                // Both displays are refreshed after the write so they reflect the saved record.
                updateSupportContract();
                updateRemainingTime();
                if (GlobalConfig.NotifyOwnersByEmail)
                {
                    string owners = getFieldValue("Ticket Owner")?.ToString();
                    // An unchanged owner string skips notification and keeps _ticketOwners as it
                    // is.
                    if (owners != _ticketOwners)
                    {
                        // Owners are split on ';'. With stored "X;Y" and new "X;Y;Z", X and Y are
                        // skipped unless IsNew, and only Z is looked up.
                        List<string> prevTechs = _ticketOwners.Split(new char[] { ';' }).ToList();
                        string[] added = owners.Split(new char[] { ';' });
                        User[] techs = ApplicationHost.ActFramework.Users.ActiveUsers;
                        string currentEmail = ApplicationHost.ActFramework.CurrentUser.Contact.ValidEmailAddress;
                        List<string> curTechs = new List<string>();
                        foreach (var tech in added)
                        {
                            if (String.IsNullOrEmpty(tech))
                                continue;
                            if (prevTechs.Contains(tech) && !IsNew)
                                continue;
                            // An owner is matched by exact, case-sensitive equality with an active
                            // user's contact display text, with no trimming. So "X; Y" yields "
                            // Y", which matches no user.
                            var foundTech = techs.FirstOrDefault(x => x.Contact.ToString() == tech);
                            // The user doing the save is never added to the notification list.
                            if (foundTech != null && foundTech.Contact.ValidEmailAddress != currentEmail)
                                curTechs.Add(foundTech.Contact.ValidEmailAddress);
                        }

                        if (curTechs.Count > 0)
                        {
                            using (GALVONIX.OutlookProcessor.OutlookManager om = new GALVONIX.OutlookProcessor.OutlookManager())
                            {
                            }
                        }
                        // Later saves compare against this value, so the same owners are not
                        // counted as added twice.
                        _ticketOwners = owners;
                    }
                }
                if (sender != null)
                    this.Close();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error occured trying to save the ticket. " + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
            }
        }
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Deletes only after a Yes answer. On success the form closes. On failure the message is
        /// shown and the form stays open.
        /// </summary>
        private void deleteTicket(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show("Are you sure you want to delete the PPM Service Record?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    customTableManager.DeleteServiceRecord(TicketID);
                    Close();
                }
                catch (Exception exp)
                {
                    XtraMessageBox.Show(string.Concat("Unable to delete PPM Service Record - ", exp.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        /// <summary>
        /// Opens CreateTicketForm modally, prefilled from the first contact linked to the stored
        /// record. A null company is shown as an empty string.
        /// </summary>
        private void createTicket(object sender, EventArgs e)
        {
            CreateTicketForm ticketForm = new CreateTicketForm();
            CustomSubEntity record = customTableManager.GetServiceRecordByID(TicketID);
            ticketForm.CurrentContact = (Contact)record.GetContacts((SortCriteria[])null)[0];
            ticketForm.ContactName = ticketForm.CurrentContact.ToString();
            ticketForm.Company = ticketForm.CurrentContact.Company == null ? "" : ticketForm.CurrentContact.Company;
            ticketForm.EMail = ticketForm.CurrentContact.ValidEmailAddress;
            ticketForm.CodeOnly = true;
            ticketForm.ApplicationHost = ApplicationHost;
            ticketForm.GlobalConfig = GlobalConfig;
            ticketForm.ShowDialog();
        }
        /// <summary>
        /// Reads the contact from the stored ticket, not from contactList, so a contact just picked
        /// but not yet saved is not the one shown.
        /// </summary>
        private void showContact(object sender, EventArgs e)
        {
            Contact contact = customTableManager.GetTicketContact(TicketID);
            if (contact == null)
            {
                XtraMessageBox.Show("No contact is linked to this ticket.", AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            ApplicationHost.UIContactManager.ShowContact(contact);
        }
        /// <summary>
        /// The activity starts and ends now, with the current user's calendar grantor as organizer
        /// and the description and notes editors as regarding and details. It is saved first so it
        /// has an ID. The contact's activities are then searched for that ID to get the instance
        /// passed to EditActivity, and cancelling that editor deletes the activity, so a cancel
        /// leaves nothing scheduled.
        /// </summary>
        private void scheduleActivity(object sender, EventArgs e)
        {
            try
            {
                var framework = ApplicationHost.ActFramework;
                ActivityTemplate activity = (ActivityTemplate)framework.Activities.CreateActivity();
                Contact contact = customTableManager.GetTicketContact(TicketID);
                CalendarDelegateGrantor organizer = framework.CalendarDelegates.GetCalendarDelegateGrantorByAccessorId(framework.CurrentUser.ID);
                activity.Organizer = organizer;
                activity.StartTime = DateTime.Now;
                activity.EndTime = DateTime.Now;
                activity.Regarding = getFieldValue("Incident Description")?.ToString();
                activity.Details = getFieldValue("Ticket Notes")?.ToString();
                activity.ActivityContacts.Add(contact);
                activity.IsAlarmed = GlobalConfig.EnableAlarm;
                activity.LeadMinutes = (int)GlobalConfig.AlarmDuration;
                activity.Type = framework.Activities.GetActivityType(GlobalConfig.ActivityType);
                // When the configured activity type is not found, the standard type cast from 0 is
                // used instead.
                if (activity.Type == null)
                    activity.Type = framework.Activities.GetActivityType((StandardActivityType)0);
                activity.Update();
                Guid activityId = activity.ActivityId;
                Activity scheduled = null;
                foreach (Activity item in framework.Activities.GetActivitiesForContact(contact, FirstInstanceRestriction.None))
                {
                    if (item.ActivityId == activityId)
                        scheduled = item;
                }
                if (scheduled == null)
                {
                    XtraMessageBox.Show("Unable to find the scheduled activity.", AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if (ApplicationHost.UIActivityManager.EditActivity(scheduled, false) == DialogResult.Cancel)
                    ApplicationHost.UIActivityManager.DeleteActivity(scheduled, false);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Unable to schedule the activity. " + ex.Message, AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Creates a new MailMergeHelper on each call and keeps it in the field before returning
        /// its templates folder.
        /// </summary>
        private string getTemplatesFolder()
        {
            mailMergeHelper = null;
            mailMergeHelper = new MailMergeHelper(ApplicationHost.ActFramework);
            return mailMergeHelper.GetTemplatesFolder();
        }
        private void loadTemplates(object sender, EventArgs e)
        {
            getTemplatesFolder();
        }
        /// <summary>
        /// Passing null as sender keeps the form open after a successful save.
        /// </summary>
        private void saveTicketBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            saveTicket(null, null);
        }

        private void deleteTicketBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            deleteTicket(sender, e);
        }

        private void contactBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            showContact(sender, e);
        }

        /// <summary>
        /// The "Scheduled" status goes only into the editor. It reaches the stored record on the
        /// next save.
        /// </summary>
        private void scheduleTicketBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            setFieldValue("Ticket Status", "Scheduled");
            scheduleActivity(sender, e);
        }

        private void templateBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            loadTemplates(sender, e);
        }
        private void EditTicketNotesForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        /// <summary>
        /// Saves first with a null sender, so the form stays open and the merge reads the stored
        /// record. The user then picks a .doc template, which is merged into a fixed temp file.
        /// Word turns the file into a mail item, and Outlook displays it addressed to the ticket
        /// contact with the matched ticket users in CC. The temp file is deleted afterward in its
        /// own guarded step.
        /// </summary>
        private void emailDocumentBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                saveTicket(null, null);
                CustomSubEntity record = customTableManager.GetServiceRecordByID(TicketID);
                if (record != null)
                {
                    string templatesFolder = getTemplatesFolder();
                    Contact contact = customTableManager.GetTicketContact(record.ID);
                    DataTable mergeTable = mailMergeHelper.CreateMergeTable(contact, record, new Dictionary<string, string>() { { "TicketID", "TicketID" } });
                    // TemplateStoredInAct chooses between the Act templates folder and the
                    // configured shared folder as the dialog's starting folder.
                    string folder = GlobalConfig.TemplateStoredInAct ? templatesFolder : GlobalConfig.TemplateSharedFolderPath;
                    OpenFileDialog dialog = new OpenFileDialog();
                    dialog.Filter = "Word Documents (*.doc)|*.doc";
                    dialog.CheckFileExists = false;
                    dialog.CheckPathExists = true;
                    dialog.DereferenceLinks = true;
                    dialog.ValidateNames = true;
                    dialog.AddExtension = true;
                    dialog.InitialDirectory = folder;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        string tempFile = "";
                        try
                        {
                            tempFile = Path.Combine(Path.GetTempPath(), "TicketDocument.doc");
                            using (DevExpress.XtraRichEdit.RichEditDocumentServer server = new DevExpress.XtraRichEdit.RichEditDocumentServer())
                            {
                                server.LoadDocumentTemplate(dialog.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                                server.BeginUpdate();
                                server.Options.MailMerge.DataSource = mergeTable;
                                server.MailMerge(tempFile, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                            }
                            List<string> ccList = new List<string>();
                            User[] users = ApplicationHost.ActFramework.Users.Users;
                            // A null result leaves the CC list empty.
                            string[] ticketUsers = customTableManager.GetTicketUsers(record.ID);
                            if (ticketUsers != null)
                            {
                                foreach (string ticketUser in ticketUsers)
                                {
                                    foreach (User user in users)
                                    {
                                        // The match ignores case and trims the ticket user's name
                                        // but not the user's, so " x " matches a user shown as
                                        // "X".
                                        if (user.Contact.ToString().ToLower() == ticketUser.ToLower().Trim())
                                            ccList.Add(user.Contact.ValidEmailAddress);
                                    }
                                }
                            }
                            // Both managers are disposed when the block ends, after
                            // DisplayMailItem has returned.
                            using (GALVONIX.MSWordProcessor.WordManager wordManager = new GALVONIX.MSWordProcessor.WordManager())
                            using (GALVONIX.OutlookProcessor.OutlookManager outlookManager = new GALVONIX.OutlookProcessor.OutlookManager())
                            {
                                object mailItem = wordManager.GetMailItemFromDoc(tempFile);
                                outlookManager.DisplayMailItem(mailItem, new List<string>() { contact.ValidEmailAddress }, ccList, "Service Ticket");
                            }
                        }
                        catch (Exception ex)
                        {
                            XtraMessageBox.Show("Exception: LoadDocumentTemplate - " + ex.Message, AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        // Runs after the merge block whether it succeeded or not. A failed delete
                        // is ignored.
                        try
                        {
                            File.Delete(tempFile);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception exp)
            {
                XtraMessageBox.Show("Exception: EditSession - " + exp.ToString(), AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Searches the support records of the ticket's contact. Null does nothing, and an empty
        /// table shows a message. Otherwise a picker is shown, and any non-empty choice is attached
        /// and both displays are refreshed. Closing the picker without a choice leaves Guid.Empty,
        /// so nothing changes.
        /// </summary>
        private void contractTxt_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataTable contacts = customTableManager.FindContactSupportRecords(customTableManager.GetTicketContact(TicketID), true);
            if (contacts == null)
                return;
            if (contacts.Rows.Count > 0)
            {
                SupportRecordPickerForm picker = new SupportRecordPickerForm();
                picker.DataList = contacts;
                picker.lblInfo.Text = "Found possible service contract(s) associated with this contact.";
                picker.StartPosition = FormStartPosition.CenterParent;
                picker.ShowDialog();
                if (picker.RecordID != Guid.Empty)
                {
                    customTableManager.AttachServiceToSupportRecord(TicketID, picker.RecordID);
                    updateSupportContract();
                    updateRemainingTime();
                }
            }
            else
            {
                XtraMessageBox.Show("No service linked to contact company.");
            }
        }

        /// <summary>
        /// Only the Delete key, after a Yes answer, detaches the contract by attaching Guid.Empty.
        /// Both displays are then refreshed.
        /// </summary>
        private void contractTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete) return;
            if (XtraMessageBox.Show("Remove Support Record?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            customTableManager.AttachServiceToSupportRecord(TicketID, Guid.Empty);
            updateSupportContract();
            updateRemainingTime();
        }

        /// <summary>
        /// Offers every contact, sorted by company then last name, with the ticket's contacts
        /// preselected. OK replaces contactList in memory only, and it is stored on the next save.
        /// The display is reloaded either way, showing the first contact of whichever list is
        /// current.
        /// </summary>
        private void contactTextBox_DoubleClick(object sender, EventArgs e)
        {
            ContactList selectedContacts = customTableManager.GetTicketContacts(TicketID);
            var companyFD = (ContactFieldDescriptor)ApplicationHost.ActFramework.Contacts.GetContactFieldDescriptor("Company", true);
            var lastNameFD = (ContactFieldDescriptor)ApplicationHost.ActFramework.Contacts.GetContactFieldDescriptor("LastName", true);
            SortCriteria[] sortCriteria = new SortCriteria[] { new SortCriteria(companyFD, ListSortDirection.Ascending), new SortCriteria(lastNameFD, ListSortDirection.Ascending) };
            var contactPickerDialog = new ContactPickerDialog(ApplicationHost, (ContactList)ApplicationHost.ActFramework.Contacts.GetContacts(sortCriteria), selectedContacts);

            if (contactPickerDialog.ShowDialog() == DialogResult.OK)
            {
                contactList = (ContactList)contactPickerDialog.SelectedContacts;
            }
            loadContactDetails();
        }

        private void contactTxt_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raised once per field while RetrieveFields runs in loadLayout. Each time it fetches the
        /// service table's descriptors and fields again, and FieldEditorBinder picks the editor
        /// type for that field.
        /// </summary>
        private void dataLayoutControl1_FieldRetrieving(object sender, DevExpress.XtraDataLayout.FieldRetrievingEventArgs e)
        {
            Act.Framework.Database.FieldDescriptorCollection fieldDescriptors = ApplicationHost.ActFramework.Fields.GetFields(customTableManager.cedServiceCustomTable);
            CustomEntityFieldDescriptor[] serviceFields = customTableManager.GetServiceFields();
            FieldEditorBinder.ApplyFieldEditorType(sender, e, ApplicationHost.ActFramework, fieldDescriptors, serviceFields);
        }
        #endregion
    }
}
