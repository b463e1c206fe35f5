/*
 * Drives the plug-in inside a host window over an edited test database. The constructor loads the
 * plug-in and logs on, and since logon stops at the licence check, AfterTheLicenceCheck replays by
 * reflection what logon runs after it: the menus, the tray icon, the status form and the command
 * server. Helpers reach private fields and methods by name, pump the message loop until a
 * condition holds, and answer modal dialogs from a timer, so the tests can click menus and bar
 * icons and read the forms that open. Dispose tears down the server, the tray icon, every extra
 * open form, the host and the API server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Act.UI;
using Act.UI.Core;
using ApiClients;
using Configuration;
using GALVONIX.DataStruct;
using GALVONIX.Forms;
using GALVONIX.GlobalConfig;
using GALVONIX.Server;
using Newtonsoft.Json.Linq;
using Resources;
using WebApi;
using Xunit;
using static GALVONIX.Tests.ActTestDatabase;
using Credentials = GALVONIX.ConfigurationItem;
using GlobalSettings = GALVONIX.GlobalConfig.ConfigurationItem;

namespace GALVONIX.Tests
{
    /// <summary>
    /// The plug-in as the host loads it: created, OnLoad, ann logged on (AfterLogon, where the
    /// licence check refuses). The settings stored for the database name the team Desk (ann in
    /// it) and the web API's stand-in. AfterTheLicenceCheck runs what logon runs after the check.
    /// </summary>
    public class PluginTests : IDisposable
    {
        const string Passcode = "pass";
        /// <summary>
        /// The team id is stored in the settings and created in the database with the logged-on
        /// user as a member, so the team check in AfterTheLicenceCheck passes.
        /// </summary>
        static readonly Guid Desk = new Guid("0000000d-0000-0000-0000-000000000000");
        /// <summary>
        /// The command server writes its port into this file; it is deleted before listening
        /// starts, so its appearance marks a live listener.
        /// </summary>
        static readonly string PortFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GALVONIX.ACTSupport.addInSettings.txt";
        /// <summary>
        /// Port 0 lets the API server take a free port, and its Url goes into the stored settings.
        /// </summary>
        readonly ApiServer api = new ApiServer(0, Passcode);
        readonly ActApplication app = new ActApplication();
        readonly AlteNiaPlugin plugin = new AlteNiaPlugin();
        readonly ConfigManager manager;
        /// <summary>
        /// Only AfterTheLicenceCheck sets this; the logoff test joins the thread to show the server
        /// stopped.
        /// </summary>
        Thread listener;

        public PluginTests()
        {
            // A higher minimum lets pooled work from the forms and the API clients get threads at
            // once, without waiting for the pool to grow.
            ThreadPool.SetMinThreads(64, 64);
            string path = ActTestDatabase.Write();
            // The database JSON is edited before logon: a team, an activity type, a history type
            // and three pick lists are added.
            JObject db = JObject.Parse(File.ReadAllText(path));
            db["Teams"] = JArray.FromObject(new[] { new { ID = Desk, Name = "Desk", Members = new[] { "ann" } } });
            db["ActivityTypes"] = JArray.FromObject(new[] { new { Name = "Call" } });
            db["HistoryTypes"] = JArray.FromObject(new[] { new { Name = "Note" } });
            ((JArray)db["PickLists"]).Add(JObject.FromObject(new { Name = "38534", Items = new[] { "Low", "High" } }));
            ((JArray)db["PickLists"]).Add(JObject.FromObject(new { Name = "38572", Items = new[] { "Hardware" } }));
            ((JArray)db["PickLists"]).Add(JObject.FromObject(new { Name = "Q-CATEGORY", Items = new[] { "Hardware" } }));
            File.WriteAllText(path, db.ToString());
            IntPtr handle = app.Handle; // the server's Invoke needs the window created
            plugin.OnLoad(app);
            // The host runs the plug-in's logon handling here, which stops at the licence check.
            app.LogOn(path, "ann", "pw");
            // The config folder comes from the plug-in's private GetConfigFolder, so the settings
            // land where the plug-in reads them.
            manager = new ConfigManager(Call<string>("GetConfigFolder"));
            // The settings are saved after logon, so AfterTheLicenceCheck is what reads them, not
            // logon itself.
            manager.SaveConfig(new GlobalSettings { TicketWebAPIURL = api.Url, TicketWebAPIPasscode = Passcode, TeamId = Desk });
        }

        public void Dispose()
        {
            // The server and the tray icon exist only after AfterTheLicenceCheck ran, hence the
            // null-conditional calls.
            Field<ServerProcessor>("_server")?.Dispose();
            Field<NotifyIcon>("_notifyIcon")?.Dispose();
            // ToList copies the open forms first because disposing a form changes
            // Application.OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != app).ToList())
                open.Dispose();
            app.Dispose();
            api.Dispose();
        }

        /// <summary>
        /// These helpers reach AlteNiaPlugin's non-public instance members by name; a name that
        /// does not match leaves GetField or GetMethod returning null, and the helper then throws.
        /// </summary>
        T Field<T>(string name) { return (T)typeof(AlteNiaPlugin).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin); }
        void SetField(string name, object value) { typeof(AlteNiaPlugin).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plugin, value); }
        T Call<T>(string name, params object[] args) { return (T)typeof(AlteNiaPlugin).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, args); }
        void Call(string name, params object[] args) { Call<object>(name, args); }
        /// <summary>
        /// Binds the plug-in's private handler method, by name, to a delegate of the given type,
        /// the same handler logon would subscribe.
        /// </summary>
        T Handler<T>(string name) where T : class { return (T)(object)Delegate.CreateDelegate(typeof(T), plugin, name); }

        static ControlCollection Bar(ActApplication app, string name) { return app.Explorer.CommandBarCollection[name].ControlCollection; }

        // A click on a command bar control, as the host's bar makes it.
        static void Click(CommandBarControl control) { typeof(CommandBarControl).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, null); }

        // OnAfterLogon from its licence check on (the check always refuses), in its order; the
        // expiry timer left out. Then ServerProcessor.StartServer from its own licence check on.
        void AfterTheLicenceCheck()
        {
            // The flag is cleared so the next detail view adds the icons again.
            plugin.bIconsLoaded = false;
            // Missing settings fall back to a default settings object.
            GlobalSettings settings = manager.LoadConfig() ?? new GlobalSettings();
            SetField("_globalConfig", settings);
            Call("RegisterMenuButton", "280", "", AppInfo.GetStringValue44(), null, null);
            // The setup entry is registered only when a ticket system is set and its lower-case
            // form differs from this id.
            if (!string.IsNullOrEmpty(settings.TicketSystem) && settings.TicketSystem.ToLower() != "14684")
                Call("RegisterMenu", AppInfo.GetStringValue45(), AppInfo.GetStringValue10(), null, false, Handler<CommandHandler>("OnSetupClicked"), true);
            Call("RegisterMenu", AppInfo.GetStringValue42() + "7238", "7238", null, true, Handler<CommandHandler>("OnAboutClicked"), true);
            // The template and administration entries are registered only for an administrator.
            if (plugin.IsAdministrator())
            {
                Call("RegisterMenu", AppInfo.GetStringValue43(), AppInfo.GetStringValue9(), null, false, Handler<CommandHandler>("OnTemplateClicked"), true);
                Call("RegisterMenu", AppInfo.GetStringValue42(), AppInfo.GetStringValue8(), null, false, Handler<CommandHandler>("OnAdministrationClicked"), true);
            }
            // CheckNewContact then runs on every view load; it is what adds the bar icons checked
            // in the detail view test.
            app.ViewLoaded += Handler<ViewEventHandler>("CheckNewContact");
            Act.Framework.Teams.Team team = app.ActFramework.Teams.GetTeam(settings.TeamId);
            // The tray icon and a visible status form are created only when the stored team exists
            // and contains the current user.
            if (team != null && team.ContainsUser(app.ActFramework.CurrentUser))
            {
                var icon = new NotifyIcon { Icon = AppInfo.GetIcon19(), Text = "37274", Visible = true };
                icon.DoubleClick += Handler<EventHandler>("_notifyIcon_DoubleClick");
                SetField("_notifyIcon", icon);
                var shown = new StatusForm { GlobalConfig = settings };
                SetField("_statusForm", shown);
                shown.Show();
            }
            // Without team membership a hidden status form is still made, so the next line always
            // has a form to give the settings to.
            if (Field<StatusForm>("_statusForm") == null)
                SetField("_statusForm", new StatusForm());
            Field<StatusForm>("_statusForm").GlobalConfig = settings;
            var server = new ServerProcessor(app);
            SetField("_server", server);
            // StartServer reaches its own licence check and stops there, so the steps below do the
            // rest by hand.
            server.StartServer(plugin.ShowTicketWindow);
            // The port file is deleted so the wait below sees the file this listener writes, not
            // an old one.
            File.Delete(PortFile);
            // This stores the callback StartServer would have set, so a create-ticket command
            // reaches the plug-in's ticket window.
            typeof(ServerProcessor).GetField("ticketWindowCallback", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(server, new Func<int>(plugin.ShowTicketWindow));
            // ListenRequest blocks, so it gets its own thread while the test thread keeps pumping
            // messages for the server's Invoke calls.
            listener = new Thread(() => typeof(ServerProcessor).GetMethod("ListenRequest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(server, null));
            listener.Start();
            // Once the port file exists the listener is bound and clients can connect.
            Assert.True(PumpUntil(() => File.Exists(PortFile)));
        }

        static bool PumpUntil(Func<bool> done, int seconds = 10)
        {
            // Checks every 20 ms for up to seconds * 50 rounds (10 seconds gives 500), pumping
            // messages in between so UI-thread work can run; done is read once more to give the
            // result.
            for (int i = 0; i < seconds * 50 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        // Runs show while a timer hands each visible modal form to act; after 20 s the modal
        // forms are closed. Gives the types of the forms handed over.
        static List<Type> Modal(Action show, Action<Form> act)
        {
            var seen = new List<Type>();
            int ticks = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Picks the last opened visible modal form whose type has not been handed over
                    // yet, so each dialog type is acted on only once.
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !seen.Contains(f.GetType()));
                    if (form != null)
                    {
                        seen.Add(form.GetType());
                        // BeginInvoke posts the action so it runs inside the dialog's own message
                        // loop, not inside the tick handler.
                        form.BeginInvoke((Action)(() => act(form)));
                    }
                    else if (++ticks > 200)
                        Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                };
                timer.Start();
                // While show runs, any modal dialog it opens keeps a message loop going, and the
                // timer ticks inside that loop until the dialog closes.
                show();
            }
            return seen;
        }

        /// <summary>
        /// Gives the last opened form of type T, or null when none is open.
        /// </summary>
        static T Open<T>() where T : Form { return Application.OpenForms.OfType<T>().LastOrDefault(); }

        // The plug-in's menu "280" as the host window draws it in its menu bar.
        ToolStripMenuItem PluginMenu() { return app.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "280"); }

        // A user's click on an entry of the plug-in's menu.
        void ClickMenuEntry(string text) { PluginMenu().DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == text).PerformClick(); }

        [Fact]
        public void LogonStopsAtTheLicenceCheckAndTheExpiryCheckDoesNothing()
        {
            // Host act finds this one plug-in in the assembly.
            Assert.Equal(new[] { typeof(AlteNiaPlugin) }, typeof(AlteNiaPlugin).Assembly.GetTypes().Where(t => typeof(IPlugin).IsAssignableFrom(t) && t.IsClass));

            // Had logon gone past the check, this view load would run CheckNewContact; part of the
            // expectation is that no modal box appears.
            List<Type> boxes = Modal(() => app.UIContactManager.ShowDetailView(), box => box.Close());

            Assert.Empty(boxes);
            // The bar holds a single control, named File, so no plug-in button was added to it.
            Assert.Equal(new[] { "File" }, Enumerable.Range(0, Bar(app, "37518").Count).Select(i => Bar(app, "37518")[i].Name));
            Assert.Equal(0, Bar(app, "37752").Count + Bar(app, "37552").Count);
            // Nothing built after the licence check exists: no server, status form, tray icon or
            // alert form, an empty licence key and a stopped notification timer.
            Assert.Null(Field<ServerProcessor>("_server"));
            Assert.Null(Field<StatusForm>("_statusForm"));
            Assert.Null(Field<NotifyIcon>("_notifyIcon"));
            Assert.Null(Field<object>("_alertForm"));
            Assert.Equal("", Field<string>("licenseKey"));
            Assert.False(Field<System.Windows.Forms.Timer>("_notificationTimer").Enabled);
        }

        [Fact]
        public void BehindTheCheckThePluginButtonTrayIconAndStatusFormAreSetUp()
        {
            AfterTheLicenceCheck();

            // The button is found by this key and carries the name given to RegisterMenuButton.
            CommandBarControl button = Bar(app, "37518").Find("42738");
            Assert.Equal("280", button.Name);
            // Being the last control shows the button was appended after the bar's existing
            // controls.
            Assert.Same(button, Bar(app, "37518")[Bar(app, "37518").Count - 1]);
            Assert.Equal(new[] { "41942", "41980", "7238", "42004" }, PluginMenu().DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text));
            NotifyIcon icon = Field<NotifyIcon>("_notifyIcon");
            Assert.True(icon.Visible);
            Assert.NotNull(icon.Icon);
            StatusForm status = Field<StatusForm>("_statusForm");
            Assert.True(status.Visible);
            Assert.Single(Application.OpenForms.OfType<StatusForm>());
            Assert.Equal(Desk, status.GlobalConfig.TeamId);
            // The status form registers the user with the API in the background, so the test polls
            // until the user's row appears.
            Assert.True(PumpUntil(() => new StatusApiClient(Passcode, api.Url).GetStatusItems().Any(s => s.Username == "ann")));
            // The form is hidden first so the double-click handler is seen to show it again.
            status.Hide();
            Call("_notifyIcon_DoubleClick", null, EventArgs.Empty);
            Assert.True(status.Visible);
        }

        [Fact]
        public void ContactDetailViewGetsTheFourIconsEachOpeningItsForm()
        {
            AfterTheLicenceCheck();
            app.UIContactManager.ShowListView();
            // The current contact is set before the detail view opens, so the forms opened from
            // the icons have a contact to read.
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { Carl })[0];
            app.UIContactManager.ShowDetailView();

            // CheckNewContact ran on the view load and set the flag.
            Assert.True(plugin.bIconsLoaded);
            // Each command is the AppInfo prefix plus a key; both bars must carry all four in this
            // order, each with an icon.
            string[] commands = { AppInfo.GetStringValue45() + "37732", AppInfo.GetStringValue45() + "37872", AppInfo.GetStringValue45() + "38042", AppInfo.GetStringValue45() + "38098" };
            foreach (string bar in new[] { "37752", "37552" })
            {
                Assert.Equal(commands, Enumerable.Range(0, Bar(app, bar).Count).Select(i => Bar(app, bar)[i].Command));
                Assert.All(Enumerable.Range(0, 4), i => Assert.NotNull(Bar(app, bar)[i].Icon));
            }
            var opened = new List<Form>();
            foreach (string command in commands)
            {
                // Each click opens its form without a modal loop; DoEvents lets the form show, and
                // the last visible form other than the status form is taken as the one it opened.
                Click(Bar(app, "37752").Find(command));
                Application.DoEvents();
                opened.Add(Application.OpenForms.Cast<Form>().Last(f => f.Visible && !(f is StatusForm)));
            }
            Assert.IsType<CreateTicketForm>(opened[0]);
            // The second and third icons both open the ticket list, one for the current contact
            // and one with no contact.
            Assert.Equal(Carl, Assert.IsType<TicketListForm>(opened[1]).CurrentContact.ID);
            Assert.Null(Assert.IsType<TicketListForm>(opened[2]).CurrentContact);
            // The dashboard is given the plug-in's own settings object, the same instance.
            Assert.Same(Field<GlobalSettings>("_globalConfig"), Assert.IsType<QueueDashboardForm>(opened[3]).GlobalConfig);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TicketWindowIsCreateTicketForTheCurrentContact(bool supportIcon)
        {
            // Only the settings field is set here, without AfterTheLicenceCheck, which is enough
            // for the ticket window.
            SetField("_globalConfig", manager.LoadConfig());
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { Cora })[0];

            if (supportIcon)
                Call("OnSupportClicked", null, EventArgs.Empty);
            else
                Assert.Equal(-1, plugin.ShowTicketWindow());

            CreateTicketForm form = Open<CreateTicketForm>();
            Assert.True(form.Visible);
            Assert.Equal(Cora, form.CurrentContact.ID);
            // The name, e-mail and company on the form come from the current contact's record.
            Assert.Equal(("Cora Client", "cora@acme.example", "Acme"), (form.ContactName, form.EMail, form.Company));
            Assert.Same(app, form.ApplicationHost);
            Assert.Same(Field<GlobalSettings>("_globalConfig"), form.GlobalConfig);
        }

        // The credentials gate applies when the ticket system is the one named by its hidden id.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TicketWindowForTheGatedSystemNeedsStoredCredentials(bool stored)
        {
            // The settings hold only the ticket system id, so the credential store alone decides
            // the outcome.
            SetField("_globalConfig", new GlobalSettings { TicketSystem = "768" });
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { Cora })[0];
            var store = new ConfigurationStore();
            // The credentials already in the store are kept so they can be restored afterwards.
            Credentials before = store.Load();
            // With stored true a username and an encrypted password are saved; otherwise an empty
            // entry is saved.
            store.Save(stored ? new Credentials { Username = "ann", Password = new Keystroke.Utilities.SimpleAES().EncryptToString("secret") } : new Credentials());

            // Any question box is answered No: with no stored credentials exactly one box is asked
            // and no ticket form opens.
            List<Type> asked = Modal(() => plugin.ShowTicketWindow(), box => box.DialogResult = DialogResult.No);
            // The store is restored before the asserts so a failing assert cannot leave the test's
            // credentials behind; if no entry existed before, the file is deleted.
            if (before == null)
                File.Delete(store.ConfigPath);
            else
                store.Save(before);

            Assert.Equal(stored ? 0 : 1, asked.Count);
            Assert.Equal(stored, Open<CreateTicketForm>() != null);
        }

        [Fact]
        public void ServerRunsTheTicketWindowForACreateTicketCommand()
        {
            AfterTheLicenceCheck();

            // Connects to the port the listener wrote and sends one serialized create-ticket
            // command as ASCII; disposing the client closes the connection.
            using (var client = new TcpClient("127.0.0.1", int.Parse(File.ReadAllText(PortFile))))
            {
                byte[] bytes = Encoding.ASCII.GetBytes(DataProcessor.SerializeData(DataProcessor.CreateCreateTicketObject(Cora)));
                client.GetStream().Write(bytes, 0, bytes.Length);
            }

            // The server hands the command to the UI thread, so the loop is pumped until the form
            // opens.
            Assert.True(PumpUntil(() => Open<CreateTicketForm>() != null));
            Assert.Equal("Cora Client", Open<CreateTicketForm>().ContactName);
        }

        [Fact]
        public void TemplateIsWrittenToTheTempFolderAndTheHostCommandRuns()
        {
            string ran = null;
            // Registers a host command under the key the template entry runs, recording its name
            // so the test can see it ran.
            app.RegisterCommand("37378", name => ran = name);
            AfterTheLicenceCheck();

            ClickMenuEntry("41980");

            // The template is written to the temp folder under the current database name plus a
            // fixed suffix.
            Assert.Equal("41766", File.ReadAllText(Path.Combine(Path.GetTempPath(), app.ActFramework.CurrentDatabase + "37336")));
            Assert.Equal("37378", ran);
        }

        [Fact]
        public void LogoffSignsOutRemovesTrayIconAndButtonAndStopsTheServer()
        {
            AfterTheLicenceCheck();
            var status = new StatusApiClient(Passcode, api.Url);
            // The test waits until the user's status exists, so its absence after logoff shows a
            // sign-out.
            Assert.True(PumpUntil(() => status.GetStatusItems().Any(s => s.Username == "ann")));
            StatusForm form = Field<StatusForm>("_statusForm");

            // Logging off runs the plug-in's logoff handling, which the asserts below check piece
            // by piece.
            app.LogOff();

            Assert.DoesNotContain(status.GetStatusItems(), s => s.Username == "ann");
            Assert.True(form.IsDisposed);
            Assert.Null(Field<StatusForm>("_statusForm"));
            Assert.Null(Field<NotifyIcon>("_notifyIcon"));
            Assert.Null(Bar(app, "37518").Find("42738"));
            // The listener thread must end within 5000 ms, showing the server stopped listening.
            Assert.True(listener.Join(5000));
        }

        [Theory]
        [InlineData("42004", typeof(MainForm))]
        [InlineData("7238", typeof(AboutForm))]
        public void SetupAndAboutOpenTheirDialogs(string entry, Type dialog)
        {
            AfterTheLicenceCheck();

            // Exactly one modal dialog, of the expected type, opened; Modal closes it.
            Assert.Equal(new[] { dialog }, Modal(() => ClickMenuEntry(entry), form => form.Close()));
        }

        [Fact]
        public void AdministrationEditsTheStoredSettingsAndSavesOnOk()
        {
            AfterTheLicenceCheck();

            Modal(() => ClickMenuEntry("41942"), form =>
            {
                // Find with true searches all nested controls, since the fields sit inside tab
                // pages.
                var limit = (NumericUpDown)form.Controls.Find("statusUpdatePromptDurationNumeric", true).Single();
                limit.Value = 45;
                Control save = form.Controls.Find("saveButton", true).Single();
                // Walks up from the save button and selects every tab page on the way, so the
                // button is on a visible tab when clicked.
                for (Control c = save; c != null; c = c.Parent)
                    if (c is TabPage page)
                        ((TabControl)page.Parent).SelectedTab = page;
                ((Button)save).PerformClick();
            });

            // The saved file and the plug-in's in-memory settings both hold the new value, and the
            // API URL saved in the constructor is kept.
            Assert.Equal(45m, manager.LoadConfig().StatusUpdatePromptDuration);
            Assert.Equal(45m, Field<GlobalSettings>("_globalConfig").StatusUpdatePromptDuration);
            Assert.Equal(api.Url, Field<GlobalSettings>("_globalConfig").TicketWebAPIURL);
        }
    }
}
