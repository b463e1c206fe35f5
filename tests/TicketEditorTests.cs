/*
 * Drives the ticket editor and its field controls through their real WinForms events against a
 * database file built per test. Each test instance logs an application on to the file from
 * Database() and keeps a CustomTableManager on the same framework to read back what the UI wrote.
 * Editors are found by their layout item's Tag and read or written through reflection on
 * EditValue. User actions are simulated by invoking Control's protected On* methods or
 * PerformClick. Modal dialogs are handled by Drive, whose timer fires inside the dialog's own
 * message loop. Dispose closes every form left open before disposing the application.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.UI;
using DevExpress.XtraBars;
using DevExpress.XtraDataLayout;
using DevExpress.XtraLayout;
using GALVONIX.Controls;
using Newtonsoft.Json.Linq;
using Xunit;
using static GALVONIX.Tests.ActTestDatabase;

namespace GALVONIX.Tests
{
    /// <summary>
    /// The ticket editor (EditTicketNotesForm) on the tests' database, its field editors, the
    /// support record picker and CreateTicketForm. Modal dialogs are driven by a timer.
    /// </summary>
    public class TicketEditorTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test logs on again with its
        /// own application object.
        /// </summary>
        readonly ActApplication app = new ActApplication();
        readonly CustomTableManager tables;

        public TicketEditorTests()
        {
            app.LogOn(Database(), "ann", "pw");
            // The manager shares the logged-on framework, so it sees the same records the forms
            // save.
            tables = new CustomTableManager(app.ActFramework);
        }

        public void Dispose()
        {
            // ToList copies the collection first, because closing a form removes it from
            // Application.OpenForms during the enumeration.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            app.Dispose();
        }

        // The tests' database with what the editor also reads: the location and service
        // preference fields, the contracts' names, the category pick list, an activity type and
        // the contacts' last names.
        static string Database()
        {
            // Write comes in through the static import of ActTestDatabase; its JSON is patched
            // here and written back to the same path.
            string path = Write();
            JObject db = JObject.Parse(File.ReadAllText(path));
            ((JArray)db["PickLists"]).Add(JObject.FromObject(new { Name = "Q-CATEGORY", Items = new[] { "Hardware", "Software" } }));
            db["ActivityTypes"] = JArray.FromObject(new[] { new { Name = "Call" } });
            ((JArray)db["ContactFields"]).Add(JObject.FromObject(new { Name = "LastName", Type = "Character", Column = "LastName" }));
            foreach (JToken contact in db["Contacts"])
                contact["Fields"]["LastName"] = ((string)contact["Fields"]["Contact"]).Split(' ')[1];
            foreach (string name in new[] { "srEndUserLocation", "srContractServicePreference" })
                ((JArray)db["CustomTables"][0]["Fields"]).Add(JObject.FromObject(new { Name = name, Type = "Character", Column = name }));
            ((JArray)db["CustomTables"][1]["Fields"]).Add(JObject.FromObject(new { Name = "Contract Name", Type = "Character", Column = "Contract Name" }));
            foreach (JToken record in db["CustomTables"][1]["Records"])
                record["Fields"]["Contract Name"] = record["Fields"]["Support Name"];
            File.WriteAllText(path, db.ToString());
            return path;
        }

        EditTicketNotesForm Open(Guid ticket, GlobalConfig.ConfigurationItem config = null)
        {
            // With no config given the editor gets an empty configuration item, never null.
            var form = new EditTicketNotesForm { GlobalConfig = config ?? new GlobalConfig.ConfigurationItem(), ApplicationHost = app, TicketID = ticket };
            form.Show();
            // DoEvents pumps the messages queued while showing, so loading and binding finish
            // before a test reads editor values.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Indexing [0] throws if no contact has the ID.
        /// </summary>
        Contact ContactOf(Guid id) { return app.ActFramework.Contacts.GetContactsByID(null, new[] { id })[0]; }

        /// <summary>
        /// The search recurses into child controls, and [0] throws if no control has the name.
        /// </summary>
        static Control Find(Control form, string name) { return form.Controls.Find(name, true)[0]; }

        static BarItem Item(EditTicketNotesForm form, string name) { return form.Ribbon.Items.First(i => i.Name == name); }

        // The editor of the layout item tagged so, and its EditValue.
        static Control Editor(Form form, string tag)
        {
            // Layout items are matched by Tag, not caption; the cast assumes the match is a
            // LayoutControlItem.
            return ((LayoutControlItem)((DataLayoutControl)Find(form, "dataLayoutControl1")).Items.First(i => i.Tag as string == tag)).Control;
        }

        /// <summary>
        /// EditValue is not a Control member, so it is reached by reflection, which works for
        /// whatever editor type the layout item holds.
        /// </summary>
        static object Value(Form form, string tag) { Control c = Editor(form, tag); return c.GetType().GetProperty("EditValue").GetValue(c); }

        static void SetValue(Form form, string tag, object value) { Control c = Editor(form, tag); c.GetType().GetProperty("EditValue").SetValue(c, value); }

        // Raises a control's event as the user's action would (OnDoubleClick, OnKeyDown, ...).
        static void Raise(Control control, string method, EventArgs e)
        {
            // The lookup is on typeof(Control), but invoking the virtual method still dispatches
            // to an override in the control's own class.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        static bool IsMessageBox(Form form) { return form.GetType().Name == "MessageBoxForm"; }

        // Runs show; once a visible form that match accepts is up, drive handles it. Tells whether
        // one came up; modal forms still up after 20 s are closed.
        static bool Drive(Func<Form, bool> match, Action<Form> drive, Action show)
        {
            // Ticks are counted at 100 ms each, so passing 200 means about 20 s without a matching
            // form.
            int ticks = 0;
            bool found = false;
            // A WinForms timer ticks on the UI thread, and a modal dialog's message loop keeps
            // dispatching those ticks, so the handler runs while show() is blocked in ShowDialog.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // LastOrDefault takes the most recently opened match, which is the dialog on
                    // top when several forms are open.
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                    // Short-circuit evaluation only increments ticks on a tick that found no form.
                    if (form != null || ++ticks > 200)
                    {
                        // Stopping first keeps the handler from running again while drive blocks
                        // or opens further dialogs.
                        timer.Stop();
                        found = form != null;
                        if (found)
                            drive(form);
                        else
                            Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                    }
                };
                timer.Start();
                // If show returns without entering a message loop, the using block disposes the
                // timer before its first tick and Drive returns false.
                show();
            }
            return found;
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it and returns that answer to the code that
        /// showed the box.
        /// </summary>
        static void Answer(DialogResult answer, Action show) { Assert.True(Drive(IsMessageBox, f => f.DialogResult = answer, show)); }

        [Fact]
        public void OpensTicketWithFieldsContactCompanyAndContract()
        {
            var form = Open(T101);

            // These values come from the seeded ticket and its linked contact, company and
            // contract, as read when the form opens.
            Assert.Equal("101", Value(form, "Ticket Number"));
            Assert.Equal("Open", Value(form, "Ticket Status"));
            Assert.Equal("Ann Owner", Value(form, "Ticket Owner"));
            Assert.Equal(true, Value(form, "Billable"));
            Assert.Equal(1.5m, Value(form, "Incident Duration (Min)"));
            Assert.Equal("Carl Client", Find(form, "contactTxt").Text);
            Assert.Equal("Acme", Find(form, "companyTxt").Text);
            Assert.Equal("10 hrs remaining", Find(form, "remainingLabel").Text);
            Assert.Equal("Contract: Gold", Find(form, "contractTxt").Text);
        }

        [Fact]
        public void SavedFieldsComeBackAfterReopening()
        {
            var form = Open(T103);
            SetValue(form, "Ticket Status", "Closed");
            SetValue(form, "Incident Description", "Screen flickers");
            SetValue(form, "Customer Notes", "Desk by the window");
            SetValue(form, "Billable", true);
            SetValue(form, "Billed", true);
            SetValue(form, "srEndUserLocation", "Second floor");

            // Saving, closing and reopening makes the second reads come from the database rather
            // than from the open editors.
            Item(form, "saveTicketBarButtonItem").PerformClick();
            form.Close();
            form = Open(T103);

            Assert.Equal("Closed", Value(form, "Ticket Status"));
            Assert.Equal("Screen flickers", Value(form, "Incident Description"));
            Assert.Equal("Desk by the window", Value(form, "Customer Notes"));
            Assert.Equal(true, Value(form, "Billable"));
            Assert.Equal(true, Value(form, "Billed"));
            Assert.Equal("Second floor", Value(form, "srEndUserLocation"));
            // The owner was never edited, so it must still be the seeded owner and not the
            // logged-on user.
            Assert.Equal("Bob Tech", Value(form, "Ticket Owner"));
        }

        [Fact]
        public void DeletesTicketAfterConfirmation()
        {
            var form = Open(T103);

            // A Yes to the confirmation deletes the record, and the form is then expected to
            // dispose itself.
            Answer(DialogResult.Yes, () => Item(form, "deleteTicketBarButtonItem").PerformClick());

            Assert.False(tables.DoesServiceRecordExist(T103));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void SchedulesFollowUpActivityInTheHostsEditor()
        {
            // This config chooses the activity type, and the expected LeadMinutes of 15 comes from
            // AlarmDuration.
            var form = Open(T101, new GlobalConfig.ConfigurationItem { ActivityType = "Call", EnableAlarm = true, AlarmDuration = 15 });
            SetValue(form, "Incident Description", "Check the printer");

            Assert.True(Drive(f => f.Text == "Activity", f => f.DialogResult = DialogResult.OK, () => Item(form, "scheduleTicketBarButtonItem").PerformClick()));

            // Single requires exactly one activity for the ticket's contact, so the test fails if
            // scheduling added none or several.
            Activity activity = app.ActFramework.Activities.GetActivitiesForContact(ContactOf(Carl), FirstInstanceRestriction.None).Single();
            Assert.Equal("Call", activity.Type.Name);
            Assert.Equal("Check the printer", activity.Regarding);
            Assert.True(activity.IsAlarmed);
            Assert.Equal(15, activity.LeadMinutes);
            Assert.Equal("Scheduled", Value(form, "Ticket Status"));
        }

        // The merge table and the merged document's mail item come only with a licence, which the
        // licence server never grants: e-mailing saves the ticket, takes the picked template and
        // then stops with a message, leaving no merged document behind.
        [Fact]
        public void EmailingTheDocumentSavesTheTicketThenStopsAtTheLicence()
        {
            // The template goes into the folder MailMergeHelper reports, where the picker dialog
            // can open it.
            string template = Path.Combine(new MailMergeHelper(app.ActFramework).GetTemplatesFolder(), "ticket.doc");
            File.WriteAllText(template, "Ticket {MERGEFIELD \"SERVICE:Ticket Number\"}");
            var form = Open(T103);
            SetValue(form, "Ticket Status", "Closed");
            bool stopped = false;

            Assert.True(Drive(f => f.GetType().Name == "DialogForm", dialog =>
            {
                // Matching the exact ComboBox type skips derived combo classes; the last plain one
                // receives the template path.
                dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = template;
                // Clicking Open below runs into a modal message box, so a second timer is needed
                // to notice and close it from within that box's loop.
                var watch = new Timer { Interval = 100 };
                watch.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && IsMessageBox(f));
                    if (box != null)
                    {
                        // Disposing inside its own tick stops the timer, so only the first message
                        // box is handled.
                        watch.Dispose();
                        stopped = true;
                        box.Close();
                    }
                };
                watch.Start();
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }, () => Item(form, "emailDocumentBarButtonItem").PerformClick()));

            Assert.True(stopped);
            // The status was saved before the merge stopped, so it is already in the table.
            Assert.Equal("Closed", tables.GetTicketStatus(T103));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "TicketDocument.doc")));
        }

        [Fact]
        public void FormsMenuOpensMailtoLinkForTheContact()
        {
            // Mono first runs a file of the link's name from the current folder, if there is one:
            // the file named after the expected link notes that it ran.
            string link = "mailto:carl@acme.example?subject=Survey&body=Dear%20Carl%20Client%3A%20http%3A%2F%2Fforms.example%2Fs";
            // The folder has a fixed name and is reused between runs; CreateDirectory does not
            // fail when it already exists.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "forms-menu")).FullName, opened = Path.Combine(folder, "opened");
            // The link holds slashes only as %2F, so the whole link is a valid single file name.
            File.WriteAllText(Path.Combine(folder, link), "#!/bin/sh\ntouch '" + opened + "'\n");
            // The script must be executable before the click, so the chmod process is awaited.
            System.Diagnostics.Process.Start("chmod", "+x '" + Path.Combine(folder, link) + "'").WaitForExit();
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            var config = new GlobalConfig.ConfigurationItem();
            // The expected link traces this template: %STYLE% becomes the contact's name and %URL%
            // the form's address, giving the body "Dear %20…%3A%20http%3A%2F%2Fforms.example%2Fs"
            // once percent-encoded.
            config.FormSettings.TemplateData = "Dear %STYLE%: %URL%";
            config.FormSettings.FormConfig.Add(new GlobalConfig.FormConfig { Name = "Survey", Url = "http://forms.example/s" });
            var form = Open(T101, config);

            // Drive is true only if a message box appeared, which the test treats as a failed
            // launch.
            bool failed = Drive(IsMessageBox, f => f.Close(), () => ((BarButtonItem)Item(form, "formsBarButtonItem")).DropDownControl.ItemLinks.Single().Item.PerformClick());
            // The working folder is restored straight after the click, before any assertion can
            // throw.
            Environment.CurrentDirectory = current;

            // The launched process runs asynchronously, so the marker file is polled for up to
            // about 5 s.
            for (int i = 0; i < 50 && !File.Exists(opened); i++)
                System.Threading.Thread.Sleep(100);
            Assert.False(failed);
            Assert.True(File.Exists(opened));
        }

        [Fact]
        public void ChangedContactsAreSavedWithTheTicket()
        {
            var form = Open(T103);

            Assert.True(Drive(f => f is Act.UI.Contacts.ContactPickerDialog, picker =>
            {
                var box = picker.Controls.OfType<CheckedListBox>().Single();
                // The picker's row is found by contact ID, and checking it is meant to add the
                // contact next to the one already linked.
                box.SetItemChecked(box.Items.Cast<Contact>().ToList().FindIndex(c => c.ID == Cora), true);
                picker.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            }, () => Raise(Find(form, "contactTxt"), "OnDoubleClick", EventArgs.Empty)));
            Item(form, "saveTicketBarButtonItem").PerformClick();

            // The IDs are sorted by GUID value, so the expected pair must be written in that order
            // for Equal to pass.
            Assert.Equal(new[] { Carl, Cora }, tables.GetTicketContacts(T103).Select(c => c.ID).OrderBy(g => g));
        }

        [Fact]
        public void LinksAndUnlinksSupportContract()
        {
            var form = Open(T103);
            Control contract = Find(form, "contractTxt");

            Assert.True(Drive(f => f is SupportRecordPickerForm, picker =>
            {
                var grid = picker.Controls.OfType<DataGridView>().Single();
                // ClearSelection comes first so that only the chosen row is selected when the
                // button is clicked.
                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Support Name"].Value == "Bronze").Selected = true;
                ((Button)picker.Controls["39264"]).PerformClick();
            }, () => Raise(contract, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0))));

            // Linking the new contract also refreshes the hours label from that contract's record.
            Assert.Equal("Contract: Bronze", contract.Text);
            Assert.Equal("3 hrs remaining", Find(form, "remainingLabel").Text);

            // Pressing Delete in the contract box asks for confirmation, and Yes removes the link.
            Answer(DialogResult.Yes, () => Raise(contract, "OnKeyDown", new KeyEventArgs(Keys.Delete)));

            Assert.Equal("", contract.Text);
            Assert.False(tables.IsTicketLinkedToSupport(T103));
        }

        [Fact]
        public void TicketFieldWithoutADescriptorKeepsTheDefaultEditor()
        {
            using (var layout = new DataLayoutControl { DataSource = new System.Data.DataTable { Columns = { "Incident Description" } } })
            {
                // The handler runs once per generated field during RetrieveFields, here only for
                // the table's single column.
                layout.FieldRetrieving += (s, e) => FieldLayout.FieldEditorBinder.ApplyFieldEditorType(s, e, app.ActFramework, app.ActFramework.Fields.GetFields(tables.cedSupportCustomTable), tables.GetServiceFields());
                layout.RetrieveFields();

                // The last layout item belongs to that column, and it must keep the default
                // TextEdit editor.
                Assert.IsType<DevExpress.XtraEditors.TextEdit>(((LayoutControlItem)layout.Items.Last()).Control);
            }
        }

        [Fact]
        public void StopwatchTimesIntoItsField()
        {
            // EditValue is in hours: 1.5 h shows as 01:30 below, and the range adds 1/3600 to
            // 3/3600 h, meaning 1 to 3 s, around the 2.5 s run.
            var stopwatch = new StopwatchControl { EditValue = 1.5m };
            using (var host = new Form())
            {
                host.Controls.Add(stopwatch);
                host.Show();
                ((Button)Find(stopwatch, "buttonStartStop")).PerformClick();
                DateTime end = DateTime.Now.AddSeconds(2.5);
                // The loop pumps messages instead of sleeping, so the control's UI-thread timer
                // keeps ticking.
                while (DateTime.Now < end)
                    Application.DoEvents();
                ((Button)Find(stopwatch, "buttonOK")).PerformClick();

                Assert.InRange((decimal)stopwatch.EditValue, 1.5m + 1m / 3600, 1.5m + 3m / 3600);
                Assert.StartsWith("01:30:0", Find(stopwatch, "timeSpanEditTimer").Text);
            }
        }

        [Fact]
        public void CustomerNotesAreStampedAndCopied()
        {
            var notes = new CustomerNotesControl { EditValue = "Printer jams" };
            using (var host = new Form())
            {
                host.Controls.Add(notes);
                host.Show();

                ((Button)Find(notes, "copyButton")).PerformClick();
                // The copy button is expected to prepend a stamp, holding a name and today's short
                // date, to the old text with three newlines between them.
                string stamped = (string)notes.EditValue;
                // Double-clicking the label shows a message box, answered with OK here.
                Answer(DialogResult.OK, () => Raise(Find(notes, "notesAreaLabel"), "OnDoubleClick", EventArgs.Empty));

                Assert.StartsWith("43398Ann Owner43410" + DateTime.Now.ToShortDateString() + "43424", stamped);
                Assert.EndsWith(Environment.NewLine + Environment.NewLine + Environment.NewLine + "Printer jams", stamped);
                // The clipboard gets a fixed prefix, the stamped notes and one trailing newline.
                Assert.Equal("13418" + stamped + Environment.NewLine, Clipboard.GetText());
            }
        }

        [Fact]
        public void ActivityFieldShowsAndOpensItsActivity()
        {
            ActivityTemplate activity = app.ActFramework.Activities.CreateActivity();
            activity.Type = app.ActFramework.Activities.GetActivityType(StandardActivityType.Call);
            activity.StartTime = new DateTime(2025, 4, 1, 10, 0, 0);
            // Update saves the activity before the control is given it.
            activity.Update();
            var field = new ActivityControl { EditValue = activity };

            // The label is the type name, a colon, and StartTime formatted with DateTime.ToString
            // in the current culture.
            Assert.Equal("Call: " + activity.StartTime, Find(field, "txtActivityInfo").Text);
            Assert.True(Drive(f => f.Text == "Activity", f => f.DialogResult = DialogResult.OK, () => Raise(Find(field, "txtActivityInfo"), "OnDoubleClick", EventArgs.Empty)));
        }

        [Fact]
        public void CreatesTicketForContact()
        {
            // The contact details are set directly, and the default category is one of the pick
            // list items added in Database().
            var form = new CreateTicketForm { ApplicationHost = app, GlobalConfig = new GlobalConfig.ConfigurationItem { DefaultCategory = "Software" }, CurrentContact = ContactOf(Cora), ContactName = "Cora Client", EMail = "cora@acme.example", Company = "Acme" };
            form.Show();
            Find(form, "descriptionTxt").Text = "Printer jams";
            ((Button)form.AcceptButton).PerformClick();

            // The new ticket is found among the contact's tickets by its description, and Single
            // fails if that description occurs more than once.
            var ticket = tables.ServiceCustomTable.GetCustomSubEntities(ContactOf(Cora), null, null).Single(r => tables.GetValue(tables.cefdSRIncidentDescription, r) == "Printer jams");
            Assert.Equal("Open", tables.GetTicketStatus(ticket.ID));
            Assert.Equal("Ann Owner", tables.GetTicketOwner(ticket.ID));
        }

        [Fact]
        public void CreatesTicketForTheTicketsContactFromTheEditor()
        {
            var form = Open(T101);
            string shown = null;

            Assert.True(Drive(f => f is CreateTicketForm, create =>
            {
                // The contact text is read before accepting, to show the editor handed its
                // ticket's contact to the new form.
                shown = Find(create, "contactTxt").Text;
                Find(create, "descriptionTxt").Text = "Follow-up visit";
                ((Button)create.AcceptButton).PerformClick();
            }, () => Item(form, "newTicketBarButtonItem").PerformClick()));

            Assert.Equal("Carl Client", shown);
            // Contains is used instead of Single because this contact already owns the seeded
            // ticket.
            Assert.Contains(tables.ServiceCustomTable.GetCustomSubEntities(ContactOf(Carl), null, null), r => tables.GetValue(tables.cefdSRIncidentDescription, r) == "Follow-up visit");
        }
    }
}
