/*
 * Exercises the e-mail add-in end to end, through reflection and the WinForms message loop. A CRM
 * database is written once per run, and a single add-in is started lazily and shared by all tests.
 * The tests then drive the add-in's ribbon, contact picker, server listener, sender lookup,
 * assembly resolver and logger. DriveContactPicker handles modal dialogs: its timer fires inside
 * the dialog's own message loop. Waits for background work go through PumpUntil, which runs queued
 * messages between checks. Private members are reached by name, so renaming them in the add-in
 * breaks these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;
using AlteNia.OutlookAddin;
using AlteNia.OutlookAddin.Classes;
using GALVONIX.Lic;
using GALVONIX.Server;
using Microsoft.Office.Core;
using Newtonsoft.Json;
using ValsaLin.OutlookAddin;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace GALVONIX.Tests
{
    public class AddInTests
    {
        /// <summary>
        /// Static fields initialise in textual order, so these must stay above Database, whose
        /// initializer reads them; moved below it, the contacts would be written with Guid.Empty
        /// IDs.
        /// </summary>
        static readonly Guid Ann = G(1), Carl = G(2), Cora = G(3);

        static Guid G(int n) { return new Guid(n, 0, 0, new byte[8]); }

        // A CRM database under the contact field names the add-in's lookups use; user ann, password pw.
        static readonly string Database = WriteDatabase();

        /// <summary>
        /// Each contact's full name, first name, last name and address are stored once. The field
        /// list maps several field names onto the same columns, so whichever name the add-in asks
        /// for reaches the same data.
        /// </summary>
        static string WriteDatabase()
        {
            Func<Guid, string, string, string, object> person = (id, first, last, email) =>
                new { ID = id, Fields = new { Contact = first + " " + last, FirstName = first, LastName = last, Email = email } };
            var db = new
            {
                Users = new[] { new { UserLogOn = "ann", Password = "pw", ContactID = Ann } },
                ContactFields = new object[]
                {
                    new { Name = "Contact" }, new { Name = "param_firstName", Column = "FirstName" },
                    new { Name = "param_lastName", Column = "LastName" }, new { Name = "param_email", Column = "Email", Type = "Email" },
                    new { Name = "LOOKUP_NAME_FIELD_NAME", Column = "Contact" }, new { Name = "Email", Column = "Email", Type = "Email" },
                },
                Contacts = new[] { person(Ann, "Ann", "Owner", "ann@help.example"), person(Carl, "Carl", "Client", "carl@acme.example"), person(Cora, "Cora", "Client", "cora@acme.example") },
            };
            string path = Path.Combine(Path.GetTempPath(), "AddInTests-" + Guid.NewGuid() + ".json");
            File.WriteAllText(path, JsonConvert.SerializeObject(db));
            return path;
        }

        /// <summary>
        /// Answers only a request for Outlook.Application, with the shared Mail instance; any other
        /// service type gets null.
        /// </summary>
        class Services : IServiceProvider
        {
            public object GetService(Type type) { return type == typeof(Outlook.Application) ? Mail : null; }
        }

        /// <summary>
        /// A settable ribbon control: tests set Id to the button being pressed and Context to the
        /// mail item the action applies to.
        /// </summary>
        class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
            public object Context { get; set; }
        }

        static readonly Outlook.Application Mail = new Outlook.Application();
        /// <summary>
        /// Starts as a non-null marker, so the first test's null check passes only if the lazy
        /// start-up ran and recorded the prefix.
        /// </summary>
        static string licencePrefixAfterStart = "not started";

        // The add-in's globals are write-once, so one add-in serves every test: started as the host
        // does, with its settings naming the database above.
        static readonly Lazy<Ribbon1> ribbon = new Lazy<Ribbon1>(() =>
        {
            // The password is saved encrypted with SimpleAES, the same form the Setup dialog
            // stores it in, so start-up reads these credentials as it would a user's.
            new Configuration.ConfigurationStore().Save(new ConfigurationItem { DatabaseName = Database, Username = "ann", Password = new Keystroke.Utilities.SimpleAES().EncryptToString("pw") });
            // The prefix is set by reflection to a known non-null value, so reading null after
            // Start shows that start-up itself set it.
            typeof(QLicenseManager).GetProperty("LicensePrefix").SetValue(QLicenseManager.GetInstance, "stale");
            // The e-mail client starts add-ins on its UI thread, which holds WinForms' context.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var addIn = new ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), new Services());
            addIn.Start();
            // Kept as the concrete Ribbon1 so the tests can call its callbacks and read its
            // private fields directly.
            var started = (Ribbon1)addIn.RequestRibbon();
            // Read straight after Start, before any messages are pumped.
            licencePrefixAfterStart = QLicenseManager.GetInstance.LicensePrefix;
            // The start-up worker sets the framework last; nothing is drawn before it is done
            // (Mono's text drawing is not thread-safe).
            Assert.True(PumpUntil(() => Field(started, "framework") != null));
            return started;
        });

        /// <summary>
        /// Reads a private instance field by name; for a name that does not exist, GetField returns
        /// null and the call throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

        /// <summary>
        /// Checks done up to 500 times, sleeping 20 ms after each miss, about 10 s in all. Between
        /// checks it runs queued window messages, so work posted to this thread can finish. The
        /// final call's result is returned, so a condition met on the last round still counts.
        /// </summary>
        static bool PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        [Fact]
        public void StartBuildsTheRibbonOpensSettingsAndCrmAndAsksTheLicence()
        {
            Ribbon1 r = ribbon.Value;

            // Collects the values of every attribute whose name starts with on or get, such as
            // onAction or getImage, which are the callback names the ribbon declares.
            XElement ui = XElement.Parse(r.GetCustomUI("Microsoft.Outlook.Mail.Read"));
            string[] callbacks = ui.DescendantsAndSelf().Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get")).Select(a => a.Value).ToArray();
            Assert.Equal(new[] { "Ribbon_Load", "OnCreateTicket", "OnAction", "GetDBIcon", "GetGoToIcon", "GetTicketIcon", "OnSendEmailVisible" }.OrderBy(s => s), callbacks.Distinct().OrderBy(s => s));
            // GetMethod without binding flags finds public members only, so each declared callback
            // must be public on Ribbon1.
            Assert.All(callbacks, c => Assert.NotNull(typeof(Ribbon1).GetMethod(c)));
            // Button order is checked as well as membership, since the ribbon lists them in
            // document order.
            Assert.Equal(new[] { "CreateTicket", "GoToAct", "DatabaseConfigure" }, ui.Descendants().Where(e => e.Name.LocalName == "button").Select(e => (string)e.Attribute("id")));
            // Only the mail-read inspector gets a ribbon; any other ribbon ID yields the empty
            // string.
            Assert.Equal("", r.GetCustomUI("Microsoft.Outlook.Explorer"));
            Assert.NotNull(r.GetTicketIcon(new RibbonControl()));
            Assert.Equal(Database, ((ConfigurationItem)Field(r, "configuration")).DatabaseName);
            Assert.IsType<ActFramework>(Field(r, "framework"));
            // Null here means start-up replaced the "stale" prefix set before it ran.
            Assert.Null(licencePrefixAfterStart);
        }

        [Fact]
        public void CreateTicketSendsThePickedContactToThePluginServer()
        {
            Ribbon1 r = ribbon.Value;
            // The sender and the first recipient are both contacts and the second recipient
            // matches none, so the picker should list just the two Client contacts.
            var mail = new Outlook.MailItem { SenderName = "Carl Client", SenderEmailAddress = "carl@acme.example", To = "cora@acme.example; nobody@else.example" };
            // Mail is shared across tests, so the selection is cleared before this item is added.
            Mail.ActiveExplorer().Selection.Clear();
            Mail.ActiveExplorer().Selection.Add(mail);

            var app = new ActApplication();
            app.LogOn(Database, "ann", "pw");
            IntPtr handle = app.Handle; // the listener's Invoke needs the window created
            int ticketWindows = 0;
            var server = new ServerProcessor(app);
            // StartServer stops at the licence check; this is what it runs after the check.
            typeof(ServerProcessor).GetField("ticketWindowCallback", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(server, new Func<int>(() => ++ticketWindows));
            // ListenRequest blocks, so it runs on its own thread while this thread pumps messages.
            new Thread(() => typeof(ServerProcessor).GetMethod("ListenRequest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(server, null)).Start();
            // The listener writes its port to this file under AppData; the wait below holds until
            // the file exists and names the same port the server reports.
            string portFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GALVONIX.ACTSupport.addInSettings.txt";
            Assert.True(PumpUntil(() => server.Port != 0 && File.Exists(portFile) && File.ReadAllText(portFile) == server.Port.ToString()));

            string[] listed = null;
            try
            {
                DriveContactPicker(form =>
                {
                    var grid = (DataGridView)form.Controls["lookupCtls"];
                    // Rows are read through their bound Contact objects and sorted, so the check
                    // does not depend on grid order.
                    listed = grid.Rows.Cast<DataGridViewRow>().Select(row => ((Contact)row.DataBoundItem).ToString()).OrderBy(s => s).ToArray();
                    grid.ClearSelection();
                    // The selection is cleared first, so only Cora's row is selected when OK is
                    // pressed.
                    grid.Rows.Cast<DataGridViewRow>().First(row => ((Contact)row.DataBoundItem).ID == Cora).Selected = true;
                    ((Button)form.Controls["btnOK"]).PerformClick();
                }, () => r.OnCreateTicket(new RibbonControl { Id = "CreateTicket", Context = mail }));

                Assert.Equal(new[] { "Carl Client", "Cora Client" }, listed);
                // The request reaches the server on its listener thread, so the test pumps
                // messages until the callback has counted one ticket window.
                Assert.True(PumpUntil(() => ticketWindows == 1));
                // The server makes the picked contact current in the CRM application and switches
                // to its detail view.
                Assert.Equal(Cora, app.ApplicationState.CurrentContact.ID);
                Assert.Equal(ActApplication.ContactDetailView, app.CurrentViewName);
            }
            finally
            {
                // Both are disposed whether or not an assertion failed, so neither outlives the
                // test.
                server.Dispose();
                app.Dispose();
            }
        }

        [Fact]
        public void ContactPickerListsTheAddressesContactsSearchesAndPicks()
        {
            _ = ribbon.Value; // the add-in's start-up worker is done before forms are drawn
            var framework = new ActFramework();
            framework.LogOn(Database, "ann", "pw");
            // EmailList seeds the picker with the contacts at these two addresses, before any
            // search.
            var picker = new LookupContactsForm { Framework = framework, EmailList = new[] { "ann@help.example", "carl@acme.example" }.ToList() };
            string[] listed = null, found = null;

            DriveContactPicker(form =>
            {
                var grid = (DataGridView)form.Controls["lookupCtls"];
                Func<string[]> rows = () => grid.Rows.Cast<DataGridViewRow>().Select(row => ((Contact)row.DataBoundItem).ToString()).OrderBy(s => s).ToArray();
                listed = rows();
                // The search replaces the address list: "cli" yields the two Client contacts and
                // drops Ann Owner.
                form.Controls["txtLookup"].Text = "cli";
                ((Button)form.Controls["btnLookup"]).PerformClick();
                found = rows();
                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().First(row => ((Contact)row.DataBoundItem).ID == Cora).Selected = true;
                ((Button)form.Controls["btnOK"]).PerformClick();
            }, () => Assert.Equal(DialogResult.OK, picker.ShowDialog()));

            Assert.Equal(new[] { "Ann Owner", "Carl Client" }, listed);
            Assert.Equal(new[] { "Carl Client", "Cora Client" }, found);
            // Contact holds the row that was selected when OK was pressed.
            Assert.Equal(Cora, picker.Contact.ID);
        }

        [Fact]
        public void ClientLooksUpTheContactsOfTheAddresses()
        {
            var framework = new ActFramework();
            framework.LogOn(Database, "ann", "pw");

            // Each address that belongs to a contact yields that contact; names are sorted before
            // comparing, so the result's order does not matter.
            ContactList found = new ActClient(framework).LookupContactsByEmail(new[] { "carl@acme.example", "cora@acme.example" }.ToList());

            Assert.Equal(new[] { "Carl Client", "Cora Client" }, found.Select(c => c.ToString()).OrderBy(s => s));
        }

        [Fact]
        public void ExchangeSenderGivesTheirOwnAddress()
        {
            Ribbon1 r = ribbon.Value;
            // getSenderEmailAddress is private, so it is called by reflection on the shared
            // ribbon.
            Func<Outlook.MailItem, string> address = mail => (string)typeof(Ribbon1).GetMethod("getSenderEmailAddress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(r, new object[] { mail });
            var carl = new Outlook.ExchangeUser { Name = "Carl Client", PrimarySmtpAddress = "carl@acme.example" };

            // An Exchange sender (type EX) whose address entry resolves to an Exchange user yields
            // that user's SMTP address instead of the Exchange path.
            Assert.Equal("carl@acme.example", address(new Outlook.MailItem { SenderName = "Carl Client", SenderEmailType = "EX", SenderEmailAddress = "/o=Acme/cn=carl", Sender = new Outlook.AddressEntry(carl) }));
            // When the address entry holds no Exchange user, the Exchange path in
            // SenderEmailAddress comes back unchanged.
            Assert.Equal("/o=Acme/cn=sales", address(new Outlook.MailItem { SenderName = "Sales", SenderEmailType = "EX", SenderEmailAddress = "/o=Acme/cn=sales", Sender = new Outlook.AddressEntry(null) }));
        }

        [Fact]
        public void FrameworkAssemblyIsLoadedFromItsFolderUnderAppData()
        {
            _ = ribbon.Value; // the add-in's resolver is hooked when it builds its ribbon
            // The folder the add-in's resolver searches, created if absent.
            string folder = Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "EllaRenUtilAct.Framework", "20.0");
            Directory.CreateDirectory(folder);
            // An empty assembly named Act.Framework is emitted with Save access into that folder,
            // so a real file exists there to be loaded.
            AssemblyBuilder framework = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Act.Framework"), AssemblyBuilderAccess.Save, folder);
            framework.DefineDynamicModule("Act.Framework", "Act.Framework.dll");
            framework.Save("Act.Framework.dll");

            // A Location equal to the saved file shows that the load was answered from the folder
            // under APPDATA.
            Assert.Equal(Path.Combine(folder, "Act.Framework.dll"), Assembly.Load("Act.Framework").Location);
        }

        // Runs show (which shows the contact picker modally) and drives the picker once it is up;
        // a watchdog closes it after 20 s.
        static void DriveContactPicker(Action<Form> drive, Action show)
        {
            bool timedOut = false;
            int ticks = 0;
            // A WinForms Timer ticks on this thread and keeps ticking inside the modal loop that
            // show starts, so the picker can be driven while ShowDialog is still waiting.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Only a visible picker counts, so a picker not yet shown is picked up on a
                    // later tick.
                    Form picker = Application.OpenForms.OfType<LookupContactsForm>().FirstOrDefault(f => f.Visible);
                    if (picker != null)
                    {
                        // The timer is stopped before drive runs, so the picker is driven once
                        // even if drive takes longer than a tick.
                        timer.Stop();
                        drive(picker);
                    }
                    else if (++ticks > 200)
                    {
                        // After 200 ticks of 100 ms, about 20 s, the timer stops and the timeout
                        // is recorded for the assertion after show returns.
                        timer.Stop();
                        timedOut = true;
                    }
                };
                timer.Start();
                show();
            }
            // Reached only once show has returned.
            Assert.False(timedOut);
        }

        [Fact]
        public void LoggerWritesItsDailyFile()
        {
            // The log folder and file stem are fixed strings, used as they stand.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "valsalin", "logs", "outlook", "YYTWQ8MYB");
            // Runs the logger's static constructor again, so the logger sets itself up within this
            // test.
            typeof(Keystroke.Utilities.Outlook.Logger).TypeInitializer.Invoke(null, null);

            Keystroke.Utilities.Outlook.Logger.GetInstance.Log("mail read", Keystroke.Utilities.LogLevel.WARNING);

            DateTime now = DateTime.Now;
            // The daily file name ends in the month, day and year, unpadded and joined by hyphens,
            // inside square brackets.
            string text = File.ReadAllText(Path.Combine(folder, "YYTWQ8MYB.log [" + now.Month + "-" + now.Day + "-" + now.Year + "]"));
            // The logged line carries the level before the message, separated by a semicolon.
            Assert.Contains("Log Level: WARNING; mail read", text);
        }
    }
}
