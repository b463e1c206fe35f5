/*
 * Drives the ticket list form end to end against a test database that the constructor rewrites and
 * then logs on to. Each test opens the form with Open, reaches its private controls and handlers
 * by reflection through Get and Call, and reads the grid back through Listed, Select or single
 * cells. Dialogs that block the test thread, such as the column picker, file dialogs, the chart
 * and the mail merge form, are driven by WhenShown, whose timer keeps ticking inside their modal
 * loops. Column choices persist through ColumnConfigurationManager, so the constructor saves a
 * known three-column layout first, and Dispose closes every form except the application.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json.Linq;
using Xunit;
using static GALVONIX.Tests.ActTestDatabase;

namespace GALVONIX.Tests
{
    /// <summary>
    /// The ticket list over the tests' database, its tickets given a priority (101 and 103
    /// High, 102 Low) and a category pick list; the columns Ticket Number, Contact (the contact's
    /// field) and Priority (the ticket's).
    /// </summary>
    public class TicketListTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own host, log-on and
        /// config.
        /// </summary>
        readonly ActApplication app = new ActApplication();
        /// <summary>
        /// Handed to every form Open creates; the editor test asserts that this same instance
        /// reaches the editor.
        /// </summary>
        readonly GlobalConfig.ConfigurationItem config = new GlobalConfig.ConfigurationItem();
        /// <summary>
        /// Set by Open; Get, Call, Grid, Listed and Select all read from it, so they work only
        /// after Open.
        /// </summary>
        TicketListForm form;

        public TicketListTests()
        {
            string path = Write();
            JObject db = JObject.Parse(File.ReadAllText(path));
            // Adds the Q-CATEGORY pick list; the create and picker tests use its values Software
            // and Ticket Category as a column.
            db["PickLists"].Value<JArray>().Add(JObject.FromObject(new { Name = "Q-CATEGORY", Items = new[] { "Hardware", "Software" } }));
            // The first custom table holds the tickets. Ticket 102 gets Low and every other record
            // gets High, which the filter, colour and chart tests expect.
            JObject service = (JObject)db["CustomTables"][0];
            foreach (JToken record in service["Records"])
                record["Fields"]["Priority"] = (string)record["Fields"]["Ticket Number"] == "102" ? "Low" : "High";
            // The edits must be on disk before LogOn, because LogOn opens the file at this path.
            File.WriteAllText(path, db.ToString());
            app.LogOn(path, "ann", "pw");
            // Clears any remembered filter so the form starts from its default, which lists only
            // 101 in the first filter row.
            Settings.Default.LastUsedFilter = null;
            // Saves the Ticket Number, Contact and Priority layout that the filter, colour and
            // export tests assume.
            new ColumnConfigurationManager().SaveConfig(new ColumnConfigurationItem { TicketFieldNames = Maps("Ticket Number", CRecordType.CustomField, "Contact", CRecordType.Contact, "Priority", CRecordType.CustomField) });
        }

        public void Dispose()
        {
            // ToList copies the open forms first, because closing a form changes
            // Application.OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != app).ToList())
                open.Close();
            app.Dispose();
        }

        /// <summary>
        /// Takes the arguments as name and record-type pairs; six arguments give three maps, and
        /// any odd last argument is dropped by the integer division.
        /// </summary>
        static List<GridFieldMap> Maps(params object[] pairs)
        {
            return Enumerable.Range(0, pairs.Length / 2).Select(i => new GridFieldMap { FieldName = (string)pairs[2 * i], RecordType = (CRecordType)pairs[2 * i + 1] }).ToList();
        }

        /// <summary>
        /// Host and config are set before Show, so the form's load already sees them.
        /// </summary>
        TicketListForm Open(Guid? contact = null)
        {
            form = new TicketListForm { ApplicationHost = app, GlobalConfig = config };
            if (contact != null)
                form.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { contact.Value })[0];
            form.Show();
            // Runs the queued window messages, including the load, before the test touches the
            // form.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Reads a private instance field by name; a misspelt name makes GetField return null, and
        /// the call then throws NullReferenceException.
        /// </summary>
        T Get<T>(string field) { return (T)typeof(TicketListForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }

        /// <summary>
        /// Invokes a private instance method; an exception thrown inside it arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        object Call(string method, params object[] args) { return typeof(TicketListForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args); }

        /// <summary>
        /// Re-read on every use, so after the form is reopened it follows the new instance.
        /// </summary>
        GridView Grid { get { return Get<GridView>("gridView"); } }

        /// <summary>
        /// Joins the displayed ticket numbers in row order, for example "101,103"; an empty grid
        /// gives an empty string.
        /// </summary>
        string Listed() { return string.Join(",", Enumerable.Range(0, Grid.RowCount).Select(i => Grid.GetRowCellDisplayText(i, "Ticket Number"))); }

        void Select(string number)
        {
            // First throws if the number isn't listed, so a missing ticket fails here rather than
            // later.
            Grid.FocusedRowHandle = Enumerable.Range(0, Grid.RowCount).First(i => Grid.GetRowCellDisplayText(i, "Ticket Number") == number);
        }

        // Runs show, and drives the first form that match finds once it is up; after 20 s it
        // gives up and closes the modal windows.
        static void WhenShown(Func<Form, bool> match, Action<Form> drive, Action show)
        {
            // Counts 100 ms ticks; 200 ticks is the 20 s limit.
            int ticks = 0;
            bool timedOut = false;
            // A Forms timer ticks on the UI thread's message loop, so it still fires while show
            // blocks in a modal dialog.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                    if (shown != null)
                    {
                        // Stops before drive, so the same form isn't driven again while drive
                        // itself pumps messages.
                        timer.Stop();
                        drive(shown);
                    }
                    else if (++ticks > 200)
                    {
                        timer.Stop();
                        timedOut = true;
                        // Closing the modal forms ends the loop that show is waiting in, so the
                        // test returns and fails on the assert below.
                        foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                            modal.Close();
                    }
                };
                // Started before show, because show may not return until the dialog is closed.
                timer.Start();
                show();
            }
            Assert.False(timedOut);
        }

        /// <summary>
        /// Yields depth first, each control before its own children, so First and Last pick by that
        /// order.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
                foreach (Control control in new[] { child }.Concat(All(child)))
                    yield return control;
        }

        /// <summary>
        /// Only the non-null arguments are applied. Expected is the comma list of ticket numbers,
        /// and its count also gives the group box caption: "101,103" gives "2 Record(s)".
        /// </summary>
        [Theory]
        [InlineData(false, null, null, null, null, null, null, false, "101")]
        [InlineData(false, "All", null, null, null, null, null, false, "101,103")]
        [InlineData(false, null, null, null, null, "rdoDueDate", null, false, "102")]
        [InlineData(false, "All", "Yes", null, null, "radPriority", null, false, "102")]
        [InlineData(false, "All", null, "No", null, null, null, false, "103")]
        [InlineData(false, "All", null, null, "Software", "radPriority", null, false, "102")]
        [InlineData(false, "All", null, null, null, "rdoDateRange", "In Progress", false, "103")]
        [InlineData(false, "All", null, null, null, "radPriority", null, true, "102")]
        [InlineData(true, null, null, null, null, null, null, false, "101,103")]
        public void ListsTicketsWithEachFilter(bool ofCarl, string owner, string billed, string billable, string category, string status, string checkedStatus, bool february, string expected)
        {
            // With Carl's contact open and no other filter the list already holds 101 and 103.
            Open(ofCarl ? Carl : (Guid?)null);

            // Owner, billed, billable, category and the status buttons query at once.
            if (owner != null)
                Get<ComboBox>("cmbFilter").Text = owner;
            if (billed != null)
                Get<ComboBox>("cmbSortDirection").Text = billed;
            if (billable != null)
                Get<ComboBox>("cmbSortColumn").Text = billable;
            if (category != null)
                Get<ComboBox>("cmbPriority").Text = category;
            if (status != null)
                Get<RadioButton>(status).PerformClick();
            // Checked statuses and dates wait for the refresh button or F5.
            if (checkedStatus != null)
            {
                // Checks the item whose text equals checkedStatus; First throws if there is none.
                Get<PresentationControls.CheckBoxComboBox>("cmbTicketStatus").CheckBoxItems.First(i => i.ToString() == checkedStatus).Checked = true;
                Get<BarButtonItem>("BtnRefresh").PerformClick();
            }
            if (february)
            {
                // The dates are set with cbAlertActive checked; nothing is applied until the F5
                // below.
                Get<CheckBox>("cbAlertActive").Checked = true;
                Get<DateTimePicker>("dtDateRangeFrom").Value = new DateTime(2025, 2, 1);
                Get<DateTimePicker>("dtDateRangeTo").Value = new DateTime(2025, 2, 28);
                // An empty Message is enough: ProcessCmdKey is given Keys.F5 as keyData, just as a
                // real key press would arrive.
                Message key = new Message();
                Keys f5 = Keys.F5;
                typeof(TicketListForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { key, f5 });
            }

            Assert.Equal(expected, Listed());
            Assert.Equal(expected.Split(',').Length + " Record(s)", Get<GroupBox>("grpList").Text);
        }

        [Fact]
        public void ColumnsChosenInThePickerAreSavedAndShownNextTime()
        {
            Open();

            // The picker starts from Ticket Number, Contact, Priority. Removing index 1 leaves
            // Ticket Number, Priority. Company and then Ticket Category are appended. Moving index
            // 3 up gives Ticket Number, Priority, Ticket Category, Company.
            WhenShown(f => f is CustomizeColumnsForm, picker =>
            {
                ((ListBox)picker.Controls["lstFields"]).SelectedIndex = 1;
                ((Button)picker.Controls["btnRemove"]).PerformClick();
                ((ComboBox)picker.Controls["cbxStandardFields"]).Text = "Company";
                ((Button)picker.Controls["btnAdd"]).PerformClick();
                ((ComboBox)picker.Controls["cbxCustomFields"]).Text = "Ticket Category";
                ((Button)picker.Controls["btnCustomFields"]).PerformClick();
                ((ListBox)picker.Controls["lstFields"]).SelectedIndex = 3;
                ((Button)picker.Controls["btnMoveUp"]).PerformClick();
                ((Button)picker.Controls["btnOK"]).PerformClick();
            }, () => Get<BarButtonItem>("BtnConfigureColumns").PerformClick());

            // Company is a contact field; the other three belong to the ticket.
            var expected = Maps("Ticket Number", CRecordType.CustomField, "Priority", CRecordType.CustomField, "Ticket Category", CRecordType.CustomField, "Company", CRecordType.Contact);
            Assert.Equal(expected, new ColumnConfigurationManager().LoadConfig().TicketFieldNames);
            // Reopening makes the columns come from the saved configuration, not from the picker's
            // live state.
            form.Close();
            Open();
            Assert.Equal(new[] { "Ticket Number", "Priority", "Ticket Category", "Company" }, Grid.Columns.Select(c => c.FieldName));
            Select("101");
            Assert.Equal("Hardware", Grid.GetRowCellDisplayText(Grid.FocusedRowHandle, "Ticket Category"));
            Assert.Equal("Acme", Grid.GetRowCellDisplayText(Grid.FocusedRowHandle, "Company"));
        }

        [Fact]
        public void PriorityCellsTakeTheirColourFromTheSettings()
        {
            // The setting says "high" while the cells say High; rows 0 and 2 still turn red, so
            // the match ignores case.
            config.ColorSettings.Add(new GlobalConfig.ColorSettings { Priority = "high", Color = Color.Red });
            Open();
            Get<ComboBox>("cmbFilter").Text = "All";
            Get<RadioButton>("radPriority").PerformClick();

            var colours = Enumerable.Range(0, Grid.RowCount).Select(row => Grid.Columns.Select(column =>
            {
                // Builds the cell-style arguments by hand and calls the handler directly, so no
                // painting is needed.
                var style = new RowCellStyleEventArgs(row, column, new AppearanceObject());
                Call("DeterminePriorityRowColor", Grid, style);
                return style.Appearance.BackColor;
            }).ToList()).ToList();

            // Only the third column, Priority, gets a colour, and only on rows whose priority has
            // a setting.
            Assert.Equal(new[] { Color.Empty, Color.Empty, Color.Red }, colours[0]);
            Assert.Equal(new[] { Color.Empty, Color.Empty, Color.Empty }, colours[1]);
            Assert.Equal(new[] { Color.Empty, Color.Empty, Color.Red }, colours[2]);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OpensTheSelectedTicketInTheEditor(bool doubleClick)
        {
            Open();
            Get<ComboBox>("cmbFilter").Text = "All";
            Select("103");

            if (doubleClick)
            {
                // Single throws unless the grid control holds exactly one DataGridView.
                DataGridView rows = Get<GridControl>("grdRows").Controls.OfType<DataGridView>().Single();
                Rectangle cell = rows.GetCellDisplayRectangle(0, Grid.FocusedRowHandle, false);
                // Puts the cursor over the focused row's first cell, where a real double click
                // would have left it.
                Cursor.Position = rows.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
                // OnDoubleClick is protected on Control, so reflection raises the event.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows, new object[] { EventArgs.Empty });
            }
            else
                Get<ToolStripMenuItem>("OpenService").PerformClick();

            // Single also checks that exactly one editor was opened.
            EditTicketNotesForm editor = Application.OpenForms.OfType<EditTicketNotesForm>().Single();
            Assert.Equal(T103, editor.TicketID);
            Assert.Same(config, editor.GlobalConfig);
        }

        [Fact]
        public void OpensTheSelectedTicketsContactInTheHost()
        {
            Open();
            Get<ComboBox>("cmbFilter").Text = "All";
            Select("103");

            // Afterwards the host's current contact is Carl, who is ticket 103's contact.
            Get<ToolStripMenuItem>("OpenContact").PerformClick();

            Assert.Equal(Carl, app.ApplicationState.CurrentContact.ID);
        }

        // The merge table comes only with a licence, which the licence server never grants: the
        // mail merge form gets no data.
        [Theory]
        [InlineData("DesignatedFolder", true)]
        [InlineData("TicketDrivenFolders", false)]
        public void MergeFoldersOpenTheMailMergeFormOnTheTemplates(string item, bool storedInTheDatabase)
        {
            // The shared folder lives under the temp path; CreateDirectory leaves an existing
            // folder as it is.
            string shared = Path.Combine(Path.GetTempPath(), "TicketListTests", "Shared");
            // When templates are stored in the database, the file is written to the folder
            // MailMergeHelper reports; otherwise it goes to the shared folder.
            string folder = storedInTheDatabase ? new MailMergeHelper(app.ActFramework).GetTemplatesFolder() : shared;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "letter.doc"), "Dear {MERGEFIELD \"CONTACT:Contact\"}");
            config.TemplateStoredInAct = storedInTheDatabase;
            config.TemplateSharedFolderPath = shared;
            Open();
            Select("101");
            MailMergeForm merge = null;

            WhenShown(f => f is MailMergeForm, f =>
            {
                merge = (MailMergeForm)f;
                Assert.Contains("letter.doc", ((ListBox)merge.Controls["templatesListBox"]).Items.Cast<string>());
                merge.Close();
            }, () => Get<ToolStripMenuItem>(item).PerformClick());

            // Only the ticket-driven folder item leaves the merge form's Open flag true.
            Assert.Equal(item == "TicketDrivenFolders", merge.Open);
            Assert.Null(merge.DataSource);
            // Without the merge table the form still lists the Contact, Service and Support
            // tables, and Service includes Ticket Number.
            Assert.Equal(new[] { "Contact", "Service", "Support" }, merge.TablesAndFields.Keys);
            Assert.Contains("Ticket Number", merge.TablesAndFields["Service"]);
        }

        // Without a licence Word opens no merged document and gives no mail item, so e-mailing
        // stops with a message; neither leaves the merged document behind.
        [Theory]
        [InlineData("OpenTemplate", false)]
        [InlineData("sendMergeEmail", true)]
        public void MergingATemplateStopsAtTheLicence(string item, bool message)
        {
            // The template goes into the database's templates folder, which is where the open
            // dialog is expected to start.
            string folder = new MailMergeHelper(app.ActFramework).GetTemplatesFolder();
            File.WriteAllText(Path.Combine(folder, "letter.doc"), "Dear {MERGEFIELD \"CONTACT:Contact\"}");
            config.TemplateStoredInAct = true;
            Open();
            Select("101");
            string startedIn = null;
            bool stopped = false;

            // This timer runs beside WhenShown and closes every message box, recording that one
            // appeared.
            using (var closer = new Timer { Interval = 100 })
            {
                closer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        stopped = true;
                        box.Close();
                    }
                };
                closer.Start();
                // The file dialog is found by its type name and its accept button.
                WhenShown(f => f.AcceptButton != null && f.GetType().Name == "DialogForm", dialog =>
                {
                    // Records the folder the dialog opened in.
                    startedIn = All(dialog).First(c => c.GetType().Name == "DirComboBox").Text;
                    // The last plain ComboBox in the dialog is the file name box; typing a full
                    // path makes the folder irrelevant.
                    All(dialog).OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = Path.Combine(folder, "letter.doc");
                    ((Button)dialog.AcceptButton).PerformClick();
                }, () => Get<ToolStripMenuItem>(item).PerformClick());
                // Pumps messages for about half a second after the dialog, so the merge and any
                // message box happen while closer is still running.
                for (int i = 0; i < 10; i++)
                {
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }
            }

            Assert.Equal("Templates", startedIn);
            Assert.Equal(message, stopped);
            // Neither item may leave MailMergeOutput.doc in the temp folder.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "MailMergeOutput.doc")));
        }

        [Fact]
        public void CreatesTicketForTheHostsCurrentContact()
        {
            // Sets the host's current contact before Open, so the create form starts from it.
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { Cora })[0];
            Open();

            Get<BarButtonItem>("BtnCreateTicket").PerformClick();

            CreateTicketForm create = Application.OpenForms.OfType<CreateTicketForm>().Single();
            Assert.Equal("Cora Client", create.Controls.Find("contactTxt", true).Single().Text);
            create.Controls.Find("descriptionTxt", true).Single().Text = "Printer jams";
            create.Controls.Find("categoryCombo", true).Single().Text = "Software";
            create.Controls.Find("priorityCombo", true).Single().Text = "Low";
            ((Button)create.AcceptButton).PerformClick();
            var tables = new CustomTableManager(app.ActFramework);
            // The new record is looked up under the current contact by its description.
            Assert.Contains(tables.ServiceCustomTable.GetCustomSubEntities(app.ApplicationState.CurrentContact, null, null), r => tables.GetValue(tables.cefdSRIncidentDescription, r) == "Printer jams");

            // The new ticket takes the next number and shows in the list with its category and priority.
            Get<BarButtonItem>("BtnRefresh").PerformClick();
            // The refreshed default filter now shows 101 and the new ticket, which takes 104, the
            // number after 103.
            Assert.Equal("101,104", Listed());
            Select("104");
            Assert.Equal("Low", Grid.GetRowCellDisplayText(Grid.FocusedRowHandle, "Priority"));
            // The category is read from the focused row object itself, because the current columns
            // don't include it.
            Assert.Equal("Software", tables.GetValue(tables.cefdSRCategory, (Act.Framework.CustomEntities.CustomSubEntity)Grid.GetFocusedRow()));
        }

        [Fact]
        public void CancelClosesTheCreateTicketForm()
        {
            Open();
            Get<BarButtonItem>("BtnCreateTicket").PerformClick();
            CreateTicketForm create = Application.OpenForms.OfType<CreateTicketForm>().Single();

            ((Button)create.CancelButton).PerformClick();

            // Cancel must dispose the form, not just hide it.
            Assert.True(create.IsDisposed);
        }

        [Fact]
        public void MergeFormOpensWithNoTemplatesFolderSet()
        {
            Open();
            Select("101");
            // Starts at -1 so a merge form that never appeared can't pass as zero templates.
            int templates = -1;

            WhenShown(f => f is MailMergeForm, f =>
            {
                templates = ((ListBox)f.Controls["templatesListBox"]).Items.Count;
                f.Close();
            }, () => Get<ToolStripMenuItem>("DesignatedFolder").PerformClick());

            Assert.Equal(0, templates);
        }

        // A new user has no column configuration; an unreadable one gives the same columns.
        [Theory]
        [InlineData(null)]
        [InlineData("{\"TicketFieldNames\":[")]
        public void NewUsersListOnTheSampleDatabaseShowsTheDefaultColumns(string columnConfig)
        {
            // File.Delete doesn't throw when the file is missing, which covers the new-user case.
            File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\colconfig.json");
            if (columnConfig != null)
                File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\colconfig.json", columnConfig);
            // Logs on to the sample database instead of the rewritten test database.
            app.LogOn("ActSample", "mhale", "");

            Open();

            Assert.Equal(new[] { "Number", "DialNo", "TimeCharged", "TotalTarif", "PhBookWorkNo", "PhBookMobile", "PhBookHome", "PhBookOther", "CpnyDept", "CpnyName" },
                Grid.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.FieldName));
            Assert.Equal("1001", Grid.GetRowCellDisplayText(0, "Number"));
            Assert.Equal("Northwind Supplies", Grid.GetRowCellDisplayText(0, "CpnyName"));
        }

        [Fact]
        public void ExportsTheListedRowsToAWorkbook()
        {
            string file = Path.Combine(Path.GetTempPath(), "TicketListTests", "Tickets.xlsx");
            // The file dialog needs an existing folder to save into.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Open();
            Get<ComboBox>("cmbFilter").Text = "All";

            // Opening the workbook needs a program registered for it; without one a message says so.
            using (var closer = new Timer { Interval = 100 })
            {
                closer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        box.Close();
                };
                closer.Start();
                // The Save As dialog is matched by its title; its file name box starts as
                // Tickets.xlsx, and that text is how the box is found.
                WhenShown(f => f.AcceptButton != null && f.Text == "Save As", dialog =>
                {
                    All(dialog).OfType<ComboBox>().First(c => c.Text == "Tickets.xlsx").Text = file;
                    ((Button)dialog.AcceptButton).PerformClick();
                }, () => Get<BarButtonItem>("BtnExportToExcel").PerformClick());
            }

            using (var book = new ClosedXML.Excel.XLWorkbook(file))
            {
                // Joins the first three cells of each used row with "|", so the header row reads
                // "Ticket Number|Contact|Priority".
                var rows = book.Worksheet(1).RowsUsed().Select(r => string.Join("|", r.Cells(1, 3).Select(c => c.GetString()))).ToList();
                Assert.Equal(new[] { "Ticket Number|Contact|Priority", "101|Carl Client|High", "103|Carl Client|High" }, rows);
            }
        }

        [Fact]
        public void ChartShowsAPieOfTheChosenColumn()
        {
            // Puts Contact first and adds Incident Duration (Min) before opening, so the chart
            // starts from this layout.
            new ColumnConfigurationManager().SaveConfig(new ColumnConfigurationItem { TicketFieldNames = Maps("Contact", CRecordType.Contact, "Ticket Number", CRecordType.CustomField, "Incident Duration (Min)", CRecordType.CustomField) });
            Open();
            Get<ComboBox>("cmbFilter").Text = "All";
            Get<RadioButton>("radPriority").PerformClick();
            var first = new List<DevExpress.XtraCharts.SeriesPoint>();
            var chosen = new List<DevExpress.XtraCharts.SeriesPoint>();

            WhenShown(f => f is ChartForm, chart =>
            {
                var control = All(chart).OfType<DevExpress.XtraCharts.ChartControl>().Single();
                first.AddRange(control.Series.Single().Points);
                // Choosing Ticket Number must rebuild the series and its title while the chart
                // stays open.
                All(chart).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single().SelectedItem = "Ticket Number";
                chosen.AddRange(control.Series.Single().Points);
                Assert.Equal("Ticket Number", control.Titles.Single().Text);
                chart.Close();
            }, () => Get<BarButtonItem>("BtnChart").PerformClick());

            // The first pie has one point per listed row, labelled by contact, so Carl appears
            // twice.
            Assert.Equal(new object[] { "Carl Client", "Cora Client", "Carl Client" }, first.Select(p => p.Argument));
            Assert.Equal(new[] { 1.5, 0.5, 0 }, first.Select(p => p.Value));
            // After the choice, the point values are the ticket numbers themselves.
            Assert.Equal(new[] { 101.0, 102, 103 }, chosen.Select(p => p.Value));
        }
    }
}
