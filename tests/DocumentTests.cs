/*
 * Exercises the mail-merge, Outlook and logging pieces that work on tickets. These are the
 * templates folder, a merge table built from a ticket, the modal MailMergeForm driven through its
 * buttons, the Outlook manager filling a mail item, and the word-processor logger's daily file.
 * Form tests run inside ShowDriven, which shows the form modally and drives it from its Shown
 * event, once controls exist and the form's message loop is running. Any file dialog a click opens
 * is modal too and blocks that click, so AnswerFileDialog must be armed before the click; its
 * timer then ticks inside the dialog's own loop and answers it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using DevExpress.XtraRichEdit;
using GALVONIX.OutlookProcessor;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using Xunit;
using static GALVONIX.Tests.ActTestDatabase;

namespace GALVONIX.Tests
{
    public class DocumentTests
    {
        /// <summary>
        /// Each merge field names an ENTITY:Field column that MergeTableOf produces, so merging
        /// against that table replaces all three. The tests also compare saved files with this raw
        /// text.
        /// </summary>
        const string Letter = "Dear {MERGEFIELD \"CONTACT:Contact\"}, ticket {MERGEFIELD \"SERVICE:Ticket Number\"} under {MERGEFIELD \"SUPPORT:Support Name\"}.";

        readonly ActFramework framework = ActTestDatabase.LogOn();

        // The templates folder (as the ticket list passes it) holding the letter.
        string TemplatesWithLetter()
        {
            string folder = new MailMergeHelper(framework).GetTemplatesFolder();
            // The file is rewritten on every call, so a test that overwrites it on disk cannot
            // affect the next one.
            File.WriteAllText(Path.Combine(folder, "letter.doc"), Letter);
            return folder;
        }

        // What CreateMergeTable builds behind its licence check from what it hands on to: a ticket,
        // its contact and the record its link field names, as the ticket list asks for them.
        DataTable MergeTableOf(Guid ticketId)
        {
            var mgr = new CustomTableManager(framework);
            CustomSubEntity ticket = mgr.GetServiceRecordByID(ticketId);
            Contact contact = mgr.GetTicketContact(ticketId);
            string link = Constants.CEFD_ServiceRecordsAssociatedWithContact_v2;
            // The link field's value must be a Guid string, or Guid.Parse throws, so this works
            // only for a ticket that has a linked record.
            string linkId = mgr.GetValue(mgr.GetCEFDForTemplate(link, ticket.EntityName), ticket);
            // The same constant, upper-cased, serves as the entity name of the linked table.
            CustomSubEntity linked = mgr.GetCustomEntityByID(Guid.Parse(linkId), link.ToUpper());
            var values = new Dictionary<string, object>();
            foreach (var d in mgr.GetContactFieldDescriptors())
                values["CONTACT:" + d.DisplayName] = mgr.GetContactFieldValue(d.DisplayName, contact);
            // Keys take the form ENTITY:Field with the entity name upper-cased, matching the merge
            // fields in Letter; a repeated key keeps the last value written.
            foreach (var entity in new[] { ticket, linked })
                foreach (var d in mgr.GetCustomFieldDescriptors(entity.EntityName.ToUpper()))
                    values[entity.EntityName.ToUpper() + ":" + d.DisplayName] = mgr.GetCustomFieldValue(d.DisplayName, entity.EntityName, entity);
            var table = new DataTable();
            foreach (string column in values.Keys)
                table.Columns.Add(column);
            DataRow row = table.NewRow();
            foreach (var value in values)
                row[value.Key] = value.Value;
            table.Rows.Add(row);
            return table;
        }

        [Fact]
        public void TemplatesFolderIsTheDatabaseTemplatesFolderWithTrailingBackslash()
        {
            string folder = new MailMergeHelper(framework).GetTemplatesFolder();

            // The trailing backslash lets callers append a file name directly.
            Assert.EndsWith("Templates\\", folder);
            Assert.True(Directory.Exists(folder));
        }

        [Fact]
        public void MergeTableOfContactAndTicketHoldsTheirFieldsAndTheLinkedContract()
        {
            DataRow row = MergeTableOf(T101).Rows.Cast<DataRow>().Single();

            Assert.Equal("Carl Client", row["CONTACT:Contact"]);
            Assert.Equal("101", row["SERVICE:Ticket Number"]);
            Assert.Equal("Gold", row["SUPPORT:Support Name"]);
        }

        // Shows the form modally as the ticket list does; drive runs once it is shown, then it
        // closes; what drive throws is thrown on.
        static void ShowDriven(Form form, Action drive)
        {
            Exception thrown = null;
            form.Shown += delegate
            {
                // An exception thrown inside the event would surface in the message loop rather
                // than in the test, so it is kept and thrown again once ShowDialog returns.
                try { drive(); }
                catch (Exception e) { thrown = e; }
                // Closing here ends ShowDialog, so the test goes on even when drive fails.
                form.Close();
            };
            form.ShowDialog();
            if (thrown != null)
                throw thrown;
        }

        // Answers the next file dialog with a file name, as a user types it and clicks its button.
        static void AnswerFileDialog(string fileName)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Runs every 100 ms on the UI thread, including inside a modal dialog's loop,
                // until a visible form whose type is named DialogForm appears.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                if (dialog == null)
                    return;
                // Disposing stops the timer, so each call answers exactly one dialog.
                timer.Dispose();
                // The exact-type test skips ComboBox subclasses, and the last plain ComboBox is
                // taken as the file-name box.
                dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = fileName;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void MailMergeFormMergesATemplateWithTheTicketAndOpensTheResult()
        {
            string folder = TemplatesWithLetter();
            string shown = null;
            var form = new MailMergeForm(folder) { Open = true, DataSource = MergeTableOf(T101), TablesAndFields = new Dictionary<string, List<string>> { { "Contact", new List<string> { "Contact" } } } };

            ShowDriven(form, () =>
            {
                ((ListBox)form.Controls["templatesListBox"]).SelectedItem = "letter.doc";
                ((Button)form.Controls["buttonsPanel"].Controls["mergeButton"]).PerformClick();
                // The text is read after PerformClick returns: the merge finishes within the click
                // and, with Open set, the result is loaded into the editor.
                shown = form.Controls["richEditControl"].Text;
            });

            const string merged = "Dear Carl Client, ticket 101 under Gold.";
            Assert.Equal(merged, shown);
            // The merge also leaves its result in MailMergeOutput.doc in the temp folder.
            Assert.Equal(merged, File.ReadAllText(Path.Combine(Path.GetTempPath(), "MailMergeOutput.doc")));
        }

        [Fact]
        public void RichEditCommandsOpenSaveAndSaveAsInTheFormsFolder()
        {
            string folder = TemplatesWithLetter();
            var form = new MailMergeForm(folder) { DataSource = MergeTableOf(T101) };
            string shown = null, currentFile = null;
            bool modified = true;

            ShowDriven(form, () =>
            {
                var editor = (RichEditControl)form.Controls["richEditControl"];
                Control buttons = form.Controls["buttonsPanel"];
                // Armed before the click, since the open dialog blocks PerformClick until it is
                // answered.
                AnswerFileDialog("letter.doc");
                ((Button)buttons.Controls["openButton"]).PerformClick();
                shown = editor.Text;
                currentFile = editor.Options.DocumentSaveOptions.CurrentFileName;
                // Overwriting the file on disk proves that Save writes: afterwards the file must
                // hold the template again, not this text.
                File.WriteAllText(Path.Combine(folder, "letter.doc"), "overwritten");
                ((Button)buttons.Controls["saveButton"]).PerformClick();
                modified = editor.Modified;
                AnswerFileDialog("copy.doc");
                ((Button)buttons.Controls["saveAsButton"]).PerformClick();
            });

            Assert.Equal("Dear Carl Client, ticket 101 under Gold.", shown);
            Assert.Equal(Path.GetFullPath(Path.Combine(folder, "letter.doc")), Path.GetFullPath(currentFile));
            Assert.False(modified);
            // Both saves write the template with its merge fields, not the merged text the editor
            // shows.
            Assert.Equal(Letter, File.ReadAllText(Path.Combine(folder, "letter.doc")));
            Assert.Equal(Letter, File.ReadAllText(Path.Combine(folder, "copy.doc")));
        }

        [Fact]
        public void OpenRefusesAFileNameThatDoesNotExist()
        {
            var form = new MailMergeForm(TemplatesWithLetter()) { DataSource = MergeTableOf(T101) };
            bool refused = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The dialog's message is closed, then the dialog is cancelled.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                if (box != null)
                {
                    refused = true;
                    box.Close();
                }
                else if (refused && dialog != null)
                {
                    timer.Dispose();
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                }
            };

            ShowDriven(form, () =>
            {
                // Started before the click for the same reason as AnswerFileDialog: the open
                // dialog blocks the click until it is cancelled.
                timer.Start();
                AnswerFileDialog("missing.doc");
                ((Button)form.Controls["buttonsPanel"].Controls["openButton"]).PerformClick();
            });

            Assert.True(refused);
        }

        [Fact]
        public void OutlookManagerShowsTheMailItemWithItsRecipientsAndSubject()
        {
            var item = new MailItem();

            using (var manager = new OutlookManager())
                manager.DisplayMailItem(item, new List<string> { "carl@acme.example" }, new List<string> { "ann@help.example", "bob@help.example" }, "Service Ticket");

            Assert.Equal("carl@acme.example", item.To);
            Assert.Equal("ann@help.example; bob@help.example", item.CC);
            Assert.Equal("Service Ticket", item.Subject);
            Assert.True(item.Displayed);
        }

        // The word processor part's logger names its folder and files from the hidden string table,
        // whose stand-in gives each id's digits: folder ApplicationData+452+410, file 130+410+308+
        // M+344+D+344+Y+350 appended to the folder's path.
        [Fact]
        public void WordLoggerWritesItsDailyFile()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Runs the logger's static initializer again, so the logger sets up its folder and
            // file afresh before the first Log in this test.
            typeof(Keystroke.Utilities.Word.Logger).TypeInitializer.Invoke(null, null);

            Keystroke.Utilities.Word.Logger.GetInstance.Log("document opened");

            DateTime now = DateTime.Now;
            // The expected path puts the month, day and year as plain integers, without zero
            // padding, between fixed pieces.
            string file = appData + "452410" + "130" + "410308" + now.Month + "344" + now.Day + "344" + now.Year + "350";
            // The logged line carries a fixed prefix ahead of the message text.
            Assert.Contains("INFO376document opened", File.ReadAllText(file));
        }
    }
}
