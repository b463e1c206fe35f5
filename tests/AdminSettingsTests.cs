/*
 * Drives the plug-in's settings dialogs on a real message loop and checks what they show and what
 * they store. Each test gets a fresh CRM copy, logged on in the constructor and disposed after; it
 * adds teams, activity and history types and two pick lists. Each test also gets a ConfigManager
 * over a temp folder of its own. Administer loads the stored settings and the host's lists into
 * the administration dialog and saves them on OK. Drive runs a dialog and plays a queue of steps,
 * each waiting for its matching form, including modal forms an earlier step opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework.Teams;
using Act.UI;
using Configuration;
using DevExpress.XtraDataLayout;
using DevExpress.XtraGrid;
using GALVONIX.GlobalConfig;
using Keystroke.Utilities;
using Newtonsoft.Json.Linq;
using QlmLicenseLib;
using Xunit;
using Credentials = GALVONIX.ConfigurationItem;
using GlobalSettings = GALVONIX.GlobalConfig.ConfigurationItem;

namespace GALVONIX.Tests
{
    /// <summary>
    /// Administration, Setup and About, opened as the plug-in's menus open them, on a database
    /// with two teams, activity and history types, and the priority (38534) and category (38572)
    /// pick lists.
    /// </summary>
    public class AdminSettingsTests : IDisposable
    {
        /// <summary>
        /// Two fixed team IDs, so the team combo can be set and checked by ID.
        /// </summary>
        static readonly Guid Alpha = new Guid("0000000a-0000-0000-0000-000000000000"), Beta = new Guid("0000000b-0000-0000-0000-000000000000");
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own application,
        /// logged on by the constructor and disposed by Dispose.
        /// </summary>
        readonly ActApplication app = new ActApplication();
        /// <summary>
        /// A new Guid per instance gives each test's stored settings a folder of their own, so one
        /// test's saves never show in another.
        /// </summary>
        readonly ConfigManager manager = new ConfigManager(Path.Combine(Path.GetTempPath(), "AdminSettingsTests-" + Guid.NewGuid()));

        public AdminSettingsTests()
        {
            string path = ActTestDatabase.Write();
            // The shared database is read back as JSON and extended, since Write adds no teams,
            // activity types or history types.
            JObject db = JObject.Parse(File.ReadAllText(path));
            db["Teams"] = JArray.FromObject(new[] { new { ID = Alpha, Name = "Alpha" }, new { ID = Beta, Name = "Beta" } });
            // Retired is inactive, so Administer's IsActive filter keeps it out of the activity
            // list.
            db["ActivityTypes"] = JArray.FromObject(new[] { new { Name = "Call", Active = true }, new { Name = "Meeting", Active = true }, new { Name = "Retired", Active = false } });
            db["HistoryTypes"] = JArray.FromObject(new[] { new { Name = "Note", Active = true }, new { Name = "Call Made", Active = true } });
            ((JArray)db["PickLists"]).Add(JObject.FromObject(new { Name = "38534", Items = new[] { "Low", "High" } }));
            ((JArray)db["PickLists"]).Add(JObject.FromObject(new { Name = "38572", Items = new[] { "Hardware", "Software" } }));
            // The priority and category lists go after Write's own pick lists, and the file is
            // rewritten before LogOn so the framework sees the additions.
            File.WriteAllText(path, db.ToString());
            app.LogOn(path, "ann", "pw");
        }

        public void Dispose() { app.Dispose(); }

        /// <summary>
        /// Searches all nested controls; Single throws when no control or more than one has the
        /// name, so a renamed or duplicated control fails the test at once.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        // A button clicks only when shown: its tab page is brought up first.
        static void Click(Form form, string name)
        {
            // Every tab page on the way up is selected in its own tab control, so a button on a
            // tab nested inside another tab is reached too.
            Button button = Find<Button>(form, name);
            for (Control c = button; c != null; c = c.Parent)
            {
                if (c is TabPage page)
                    ((TabControl)page.Parent).SelectedTab = page;
            }
            button.PerformClick();
        }

        /// <summary>
        /// Matches forms by type, for use as a step's match.
        /// </summary>
        static bool Is<T>(Form form) { return form is T; }

        /// <summary>
        /// Message boxes are matched by the name of their form type alone.
        /// </summary>
        static bool IsMessageBox(Form form) { return form.GetType().Name == "MessageBoxForm"; }

        static void CloseModalForms()
        {
            // Reversed so the last opened, topmost modal form closes first; ToList copies the
            // forms because closing one changes OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToList())
                open.Close();
        }

        // Runs show; each step acts once a visible form it matches is up (a step may open the next
        // modal form). A failing step, or modal forms still up after 20 s, close the modal forms
        // and fail the test.
        static void Drive(Action show, params (Func<Form, bool> match, Action<Form> act)[] steps)
        {
            // next indexes the step still waiting for its form; ticks counts 100 ms ticks toward
            // the limit of 200, about 20 s.
            int next = 0, ticks = 0;
            Exception failure = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Past 200 ticks the modal forms are closed on every tick, which ends show's
                    // modal loop; the step count check then fails if any steps were left.
                    if (++ticks > 200)
                        CloseModalForms();
                    // Only the current step is matched, and LastOrDefault takes the most recently
                    // opened visible form that matches it.
                    Form form = next < steps.Length ? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && steps[next].match(f)) : null;
                    if (form == null)
                        return;
                    // Run after this tick, so that the timer goes on ticking in a modal form the
                    // step opens.
                    var act = steps[next++].act;
                    // next is advanced before the step is queued, so later ticks look for the
                    // following step while this one is still running.
                    form.BeginInvoke((Action)delegate
                    {
                        try
                        {
                            act(form);
                        }
                        catch (Exception e)
                        {
                            // Only the first failure is kept; closing the modal forms lets show
                            // return so that the failure can be rethrown there.
                            failure = failure ?? e;
                            CloseModalForms();
                        }
                    });
                };
                timer.Start();
                show();
            }
            // Rethrown through ExceptionDispatchInfo so the step's own stack trace is kept.
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            // Every step must have found its form; a form that never showed leaves next short of
            // the step count.
            Assert.Equal(steps.Length, next);
        }

        // As AlteNiaPlugin.OnAdministrationClicked: the stored settings and the host's lists into
        // the dialog, the settings saved on OK.
        DialogResult Administer(params (Func<Form, bool> match, Action<Form> act)[] steps)
        {
            var framework = app.ActFramework;
            var result = DialogResult.None;
            // Priority and category lists come from the pick lists the constructor added, and only
            // active activity and history types are offered; with nothing stored, the dialog gets
            // new default settings.
            using (var dlg = new AdminSettingsForm
            {
                PriorityList = framework.PickLists.GetPickListByName("38534").Items.Select(i => i.Value.ToString()).ToList(),
                CategoryList = framework.PickLists.GetPickListByName("38572").Items.Select(i => i.Value.ToString()).ToList(),
                ActivityTypes = framework.Activities.GetActivityTypes().Where(t => t.IsActive).Select(t => t.Name).ToList(),
                HistoryTypes = framework.Histories.GetHistoryTypes(false, true).Where(t => t.IsActive).Select(t => t.Name).ToList(),
                Config = manager.LoadConfig() ?? new GlobalSettings(),
            })
            {
                Drive(() => result = dlg.ShowDialog(), steps);
                // Saved only on OK, so Cancel or a closed dialog leaves the store as it was.
                if (result == DialogResult.OK)
                    manager.SaveConfig(dlg.Config);
            }
            return result;
        }

        /// <summary>
        /// Reads the value a control shows, in the type of its setting: bool for check and radio
        /// boxes, decimal for numbers, the Team's ID for a team combo, text for anything else.
        /// </summary>
        static object Shown(Control c)
        {
            switch (c)
            {
                case CheckBox check: return check.Checked;
                case RadioButton radio: return radio.Checked;
                case NumericUpDown number: return number.Value;
                // A combo showing a Team answers with its ID; every other combo falls to the
                // default and answers with its text.
                case ComboBox combo when combo.SelectedItem is Team team: return team.ID;
                default: return c.Text;
            }
        }

        /// <summary>
        /// Mirrors Shown. The value must be of the type that control takes, so numbers are passed
        /// as decimal, and a Guid selects the team with that ID; a value of the wrong type throws
        /// on the cast.
        /// </summary>
        static void Change(Control c, object value)
        {
            switch (c)
            {
                case CheckBox check: check.Checked = (bool)value; break;
                case RadioButton radio: radio.Checked = (bool)value; break;
                case NumericUpDown number: number.Value = (decimal)value; break;
                // First throws if no team has the ID.
                case ComboBox combo when value is Guid id: combo.SelectedItem = combo.Items.Cast<Team>().First(t => t.ID == id); break;
                default: c.Text = (string)value; break;
            }
        }

        [Fact]
        public void ShowsEachStoredSettingAndSavesEachChange()
        {
            // Most settings are stored with values other than their defaults, so a control that
            // shows nothing will not match by chance.
            manager.SaveConfig(new GlobalSettings
            {
                TicketSystem = "Parachute", TicketWebAPIURL = "http://127.0.0.1:5000/", TicketWebAPIPasscode = "pass1", TicketMinimumDuration = 2.5m,
                TicketIgnoreValue = 1.5m, TemplateStoredInSharedFolder = true, TemplateSharedFolderPath = "/t1", ActivityType = "Meeting",
                EnableAlarm = true, AlarmDuration = 15, LMIRName = "n1", LMIREmail = "e1", LMIRCompany = "c1", LMIRDescription = "d1",
                LMIRNameRequired = true, LMIRCompanyRequired = true, PromptForInvoice = true, DefaultPriority = "High", RecordHistory = true,
                HistoryType = "Note", DefaultCategory = "Software", OpenQueueAutomatically = true, DisplayQueueAlert = true,
                StatusUpdatePromptDuration = 60, TeamId = Beta,
            });
            // Read back through the manager rather than taken from the literal above, so the
            // comparison uses what the store actually returns.
            GlobalSettings before = manager.LoadConfig();
            // Each row pairs a control name with its setting and a new value that differs from the
            // stored one, so a change that is never saved is caught.
            var controls = new (string name, Func<GlobalSettings, object> setting, object changed)[]
            {
                ("ticketSystemCombo", c => c.TicketSystem, "LMIR"), ("ticketWebAPIURLTextBox", c => c.TicketWebAPIURL, "http://127.0.0.1:5001/"),
                ("ticketWebAPIPasscodeTextBox", c => c.TicketWebAPIPasscode, "pass2"), ("ticketMinimumDurationNumeric", c => c.TicketMinimumDuration, 7.5m),
                ("ticketIgnoreValueNumeric", c => c.TicketIgnoreValue, 0.5m), ("customPathRadio", c => c.TemplateStoredInSharedFolder, false),
                ("defaultPathRadio", c => c.TemplateStoredInAct, true), ("pathTextBox", c => c.TemplateSharedFolderPath, "/t2"),
                ("activityTypeCombo", c => c.ActivityType, "Call"), ("enableAlarmCheck", c => c.EnableAlarm, false), ("alarmDurationNumeric", c => c.AlarmDuration, 30m),
                ("lmirNameTextBox", c => c.LMIRName, "n2"), ("lmirNameRequiredCheck", c => c.LMIRNameRequired, false),
                ("lmirEmailTextBox", c => c.LMIREmail, "e2"), ("lmirEmailRequiredCheck", c => c.LMIREmailRequired, true),
                ("lmirCompanyTextBox", c => c.LMIRCompany, "c2"), ("lmirCompanyRequiredCheck", c => c.LMIRCompanyRequired, false),
                ("lmirDescriptionTextBox", c => c.LMIRDescription, "d2"), ("lmirDescriptionRequiredCheck", c => c.LMIRDescriptionRequired, true),
                ("recordHistoryCheck", c => c.RecordHistory, false), ("historyEntryTypeCombo", c => c.HistoryType, "Call Made"),
                ("notifyOwnersByEmailCheck", c => c.NotifyOwnersByEmail, true), ("promptForInvoiceCheck", c => c.PromptForInvoice, false),
                ("defaultPriorityCombo", c => c.DefaultPriority, "Low"), ("categoryCombo", c => c.DefaultCategory, "Hardware"),
                ("openQueueAutomaticallyCheck", c => c.OpenQueueAutomatically, false), ("playAlertSoundCheck", c => c.PlayAlertSound, true),
                ("displayQueueAlertCheck", c => c.DisplayQueueAlert, false), ("statusUpdatePromptDurationNumeric", c => c.StatusUpdatePromptDuration, 90m),
                ("teamSelectCombo", c => c.TeamId, Alpha),
            };

            DialogResult result = Administer((Is<AdminSettingsForm>, form =>
            {
                // The dialog must show every stored setting before anything is changed.
                foreach (var control in controls)
                    Assert.Equal(control.setting(before), Shown(Find<Control>(form, control.name)));
                // Changes run in list order, so customPathRadio is cleared before defaultPathRadio
                // is set; the two radios together give the template location.
                foreach (var control in controls)
                    Change(Find<Control>(form, control.name), control.changed);
                // Save closes the dialog with OK, which makes Administer store the changed
                // settings.
                Click(form, "saveButton");
            }));

            Assert.Equal(DialogResult.OK, result);
            // Loaded afresh, so each assertion checks the stored value, not the dialog's object.
            GlobalSettings after = manager.LoadConfig();
            foreach (var control in controls)
                Assert.Equal(control.changed, control.setting(after));
        }

        [Fact]
        public void AboutTabShowsTheLicenceAsNotActivated()
        {
            Administer((Is<AdminSettingsForm>, form =>
            {
                // The licence box shows GALVONIX followed by the dialog assembly's version; with
                // no licence activated, the info box shows the lsNotActivated status name.
                Assert.Equal("GALVONIX " + typeof(AdminSettingsForm).Assembly.GetName().Version, Find<TextBox>(form, "licenseTextBox").Text);
                Assert.Equal(ELicenseStatus.lsNotActivated.ToString(), Find<TextBox>(form, "licenseInfoTextBox").Text);
                Click(form, "cancelButton");
            }));
        }

        [Theory]
        [InlineData("lmirNameRequiredCheck", "lmirNameTextBox")]
        [InlineData("lmirEmailRequiredCheck", "lmirEmailTextBox")]
        [InlineData("lmirCompanyRequiredCheck", "lmirCompanyTextBox")]
        [InlineData("lmirDescriptionRequiredCheck", "lmirDescriptionTextBox")]
        public void RequiredLayoutFieldWithoutTextIsRefusedOnTheLayoutTab(string check, string text)
        {
            // The ticket system is set to LMIR before the dialog opens; the fields this theory
            // checks are the LMIR ones.
            manager.SaveConfig(new GlobalSettings { TicketSystem = "LMIR" });
            string caption = null;

            DialogResult result = Administer((Is<AdminSettingsForm>, form =>
            {
                Find<CheckBox>(form, check).Checked = true;
                // A single space is refused just as an empty box would be.
                Find<TextBox>(form, text).Text = " ";
                // The message box this save raises is modal, so the second step runs inside this
                // Click: it records the caption and closes the box before Click returns.
                Click(form, "saveButton");
                Assert.Equal(Constants.SETTINGS_CAPTION, caption);
                // After the refusal the dialog switches to the layout tab and stays open.
                Assert.Equal("layoutTab", Find<TabControl>(form, "mainTabs").SelectedTab.Name);
                Assert.True(form.Visible);
                Find<TextBox>(form, text).Text = "Label";
                // With text filled in, the second save is accepted and ends the dialog with OK.
                Click(form, "saveButton");
            }), (IsMessageBox, box => { caption = box.Text; box.Close(); }));

            Assert.Equal(DialogResult.OK, result);
        }

        [Fact]
        public void CancelLeavesTheSettingsUnchanged()
        {
            manager.SaveConfig(new GlobalSettings { TicketWebAPIURL = "http://127.0.0.1:5000/", LMIRName = "n1" });
            // The stored settings are serialized to JSON text, so the whole object is compared in
            // one assertion.
            string stored = JObject.FromObject(manager.LoadConfig()).ToString();

            DialogResult result = Administer((Is<AdminSettingsForm>, form =>
            {
                Find<TextBox>(form, "ticketWebAPIURLTextBox").Text = "http://127.0.0.1:5001/";
                Find<TextBox>(form, "lmirNameTextBox").Text = "n2";
                Click(form, "cancelButton");
            }));

            Assert.Equal(DialogResult.Cancel, result);
            // After Cancel the stored settings must serialize to exactly the same text as before.
            Assert.Equal(stored, JObject.FromObject(manager.LoadConfig()).ToString());
        }

        [Fact]
        public void PriorityColoursEditedAndSaved()
        {
            // Only High has a colour stored; Low starts without one.
            manager.SaveConfig(new GlobalSettings { ColorSettings = { new ColorSettings { Priority = "High", Color = Color.Red } } });

            Administer((Is<AdminSettingsForm>, form =>
            {
                // The colour editor opens modally inside this Click and the second step drives it;
                // saveButton is clicked only after the editor has closed.
                Click(form, "priorityColorsButton");
                Click(form, "saveButton");
            }), (Is<PriorityColorEditor>, editor =>
            {
                var priorities = Find<ListBox>(editor, "priorityListBox");
                var colours = Find<ComboBox>(editor, "colorComboBox");
                // The editor lists the priority pick list items in their stored order.
                Assert.Equal(new[] { "Low", "High" }, priorities.Items.Cast<string>());
                priorities.SelectedItem = "High";
                Assert.Equal("Red", colours.SelectedItem);
                colours.SelectedItem = "Blue";
                priorities.SelectedItem = "Low";
                // Moving to a priority with no colour clears the colour selection rather than
                // keeping Blue.
                Assert.Null(colours.SelectedItem);
                colours.SelectedItem = "Green";
                Click(editor, "okButton");
            }));

            var saved = manager.LoadConfig().ColorSettings.ToDictionary(c => c.Priority, c => c.Color.Name);
            // Both colours are saved, keyed by priority and compared by colour name.
            Assert.Equal(new Dictionary<string, string> { ["High"] = "Blue", ["Low"] = "Green" }, saved);
        }

        [Fact]
        public void TicketEditorLayoutEditedAndSaved()
        {
            Administer((Is<AdminSettingsForm>, form =>
            {
                Click(form, "editLayoutButton");
                Click(form, "saveButton");
            }), (Is<EditLayoutForm>, editor =>
            {
                // With no layout stored, the editor's fields come as the ticket editor lays them out.
                var layout = Find<DataLayoutControl>(editor, "layoutControl");
                // Items are found by the ItemFor-prefixed name the layout gives each field.
                var item = layout.Root.Items.Single(i => i.Name == "ItemForTicket Number");
                item.Text = "No.";
                // Both the caption and the visibility change, so the restore below can show that
                // each one was kept.
                item.Visible = false;
                Click(editor, "okButton");
            }));

            // The ticket editor restores the stored layout over its fields.
            string file = Path.Combine(Path.GetTempPath(), "AdminSettingsTests-layout.xml");
            // RestoreLayoutFromXml reads from a file, so the stored XML is first written to a
            // fixed temp file.
            File.WriteAllText(file, manager.LoadConfig().LayoutXml);
            var fields = new System.Data.DataTable();
            fields.Columns.Add("Ticket Number");
            // A fresh layout control, bound to a table holding only the Ticket Number column, the
            // field the edit touched.
            var restored = new DataLayoutControl { DataSource = fields };
            // Fields are retrieved before the restore, so the item the XML refers to exists when
            // the layout is applied.
            restored.RetrieveFields();
            restored.RestoreLayoutFromXml(file);
            var number = restored.Root.Items.Single(i => i.Name == "ItemForTicket Number");
            Assert.Equal("No.", number.Text);
            Assert.False(number.Visible);
        }

        [Fact]
        public void TemplateEditedWithTheDefaultOfferedWhenNoneIsStored()
        {
            Administer((Is<AdminSettingsForm>, form =>
            {
                Click(form, "editTemplateButton");
                Click(form, "saveButton");
            }), (Is<GALVONIX.Forms.TemplateEditForm>, editor =>
            {
                // With no template stored, the editor offers the default text from the resources.
                Assert.Equal(global::Resources.AppInfo.GetStringValue41(), Find<Control>(editor, "47332").Text);
                Find<Control>(editor, "47332").Text = "Form %URL% for %STYLE%";
                // Clicking this control closes the editor with the edited text kept, and the
                // dialog's saveButton then stores it.
                Click(editor, "11824");
            }));

            // The %URL% and %STYLE% placeholders are stored as typed.
            Assert.Equal("Form %URL% for %STYLE%", manager.LoadConfig().FormSettings.TemplateData);
        }

        [Fact]
        public void FormsGridRowsAddedEditedAndDeletedAreSaved()
        {
            var settings = new GlobalSettings();
            // Two rows to start, so one can be edited and the other deleted.
            settings.FormSettings.FormConfig.Add(new FormConfig { Name = "A", Url = "http://a.example/" });
            settings.FormSettings.FormConfig.Add(new FormConfig { Name = "B", Url = "http://b.example/" });
            manager.SaveConfig(settings);

            Administer((Is<AdminSettingsForm>, form =>
            {
                var grid = Find<GridControl>(form, "formsGrid");
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView;
                // The cells are reached through the DataGridView inside the grid control; Single
                // throws unless there is exactly one.
                var cells = grid.Controls.OfType<DataGridView>().Single();
                Assert.Equal("http://b.example/", cells.Rows[1].Cells["valueColumn"].Value);
                cells.Rows[0].Cells["nameColumn"].Value = "A2";
                cells.Rows[0].Cells["valueColumn"].Value = "http://a2.example/";
                ((BindingList<FormConfig>)grid.DataSource).AddNew();
                // AddNew appended a third row at index 2, which is filled in here.
                cells.Rows[2].Cells["nameColumn"].Value = "C";
                cells.Rows[2].Cells["valueColumn"].Value = "http://c.example/";
                // Row 1, holding B, is focused, and Delete is sent to the grid through its
                // protected OnPreviewKeyDown, reached by reflection.
                view.FocusedRowHandle = 1;
                typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new PreviewKeyDownEventArgs(Keys.Delete) });
                Click(form, "saveButton");
            }));

            var saved = manager.LoadConfig().FormSettings.FormConfig.Select(f => f.Name + " " + f.Url);
            // B is gone, A carries its new name and URL, and C follows it, in grid order.
            Assert.Equal(new[] { "A2 http://a2.example/", "C http://c.example/" }, saved);
        }

        [Fact]
        public void SetupStoresTheCredentialsWhereTheLicenceCheckFindsThem()
        {
            // ConfigurationStore uses a fixed path the add-in reads too, so the file's contents
            // are kept and put back afterwards, or the file is deleted if there was none.
            var store = new ConfigurationStore();
            string kept = File.Exists(store.ConfigPath) ? File.ReadAllText(store.ConfigPath) : null;
            try
            {
                // A database name is stored first, so the test can show that Setup keeps it while
                // writing the user name and password.
                store.Save(new Credentials { DatabaseName = "crm" });

                Drive(() => { using (var setup = new MainForm()) setup.ShowDialog(); }, (Is<MainForm>, form =>
                {
                    Find<TextBox>(form, "usernameTextBox").Text = "ann";
                    Find<TextBox>(form, "passwordTextBox").Text = "secret";
                    Click(form, "okButton");
                }));

                // As AlteNiaPlugin.EnsureLicense reads them.
                Credentials stored = new ConfigurationStore().Load();
                Assert.Equal("ann", stored.Username);
                // The password is stored encrypted, not as typed, and SimpleAES decrypts it back.
                Assert.NotEqual("secret", stored.Password);
                Assert.Equal("secret", new SimpleAES().DecryptString(stored.Password));
                Assert.Equal("crm", stored.DatabaseName);
            }
            finally
            {
                if (kept == null)
                    File.Delete(store.ConfigPath);
                else
                    File.WriteAllText(store.ConfigPath, kept);
            }
        }

        [Fact]
        public void AboutShowsNameVersionAndTheLicenceNotActivated()
        {
            Drive(() => { using (var about = new AboutForm()) about.ShowDialog(); }, (Is<AboutForm>, form =>
            {
                // The About form shows the name, the assembly version after "Version ", and the
                // licence state as plain text.
                Assert.Equal("GALVONIX", Find<Label>(form, "nameLabel").Text);
                Assert.Equal("Version " + typeof(AboutForm).Assembly.GetName().Version, Find<Label>(form, "versionLabel").Text);
                Assert.Equal("Licence not activated", Find<Label>(form, "licenseLabel").Text);
                Click(form, "okButton");
            }));
        }
    }
}
