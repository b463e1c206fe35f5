/*
 * Runs the status board and the queue dashboard against an in-process API server on a free port,
 * with the host logged on as a test user. A separate status client and queue client play the
 * colleagues or the service: they post entries for the forms to show and read back what the forms
 * sent. Helpers reach private fields and handlers by reflection, pump the message loop until a
 * condition holds, and answer message boxes by caption from a timer. The form under test is kept
 * in one field, so Dispose releases it before the host and the server.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Act.UI;
using ApiClients;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraGrid.Views.Grid;
using GALVONIX.DataStruct;
using GALVONIX.Forms;
using QueueApi;
using WebApi;
using Xunit;
using static GALVONIX.Tests.ActTestDatabase;

namespace GALVONIX.Tests
{
    // The status board and the queue dashboard as the plug-in opens them after its licence check:
    // the host logged on as ann, the settings pointing at the web API's stand-in on 127.0.0.1.
    public class StatusFormTests : IDisposable
    {
        const string Passcode = "pass";
        /// <summary>
        /// Port 0 gives the server a free port, and its Url feeds both the settings and the two
        /// clients.
        /// </summary>
        readonly ApiServer server = new ApiServer(0, Passcode);
        readonly ActApplication app = new ActApplication();
        readonly StatusApiClient colleague;
        readonly QueueApiClient queue;
        /// <summary>
        /// Holds the last form shown, so Dispose can release it whichever test ran.
        /// </summary>
        Form form;

        public StatusFormTests()
        {
            // Every status form leaves its poll and prompt loops asleep on pool threads, and the
            // clients wait on pool threads for their replies: keep enough threads at hand.
            ThreadPool.SetMinThreads(64, 64);
            // Logon comes before any form is made, so every form sees a current user.
            app.LogOn(ActTestDatabase.Write(), "ann", "pw");
            colleague = new StatusApiClient(Passcode, server.Url);
            queue = new QueueApiClient(Passcode, server.Url);
        }

        public void Dispose()
        {
            form?.Dispose();
            app.Dispose();
            server.Dispose();
        }

        GlobalConfig.ConfigurationItem Settings()
        {
            return new GlobalConfig.ConfigurationItem { TicketWebAPIURL = server.Url, TicketWebAPIPasscode = Passcode };
        }

        StatusForm ShowStatusForm(decimal promptSeconds = 0)
        {
            var statusForm = new StatusForm();
            GlobalConfig.ConfigurationItem settings = Settings();
            // A duration of 0 is the default; the prompt test passes 1.
            settings.StatusUpdatePromptDuration = promptSeconds;
            statusForm.GlobalConfig = settings;
            form = statusForm;
            statusForm.Show();
            return statusForm;
        }

        QueueDashboardForm ShowQueueDashboard(bool alert = false)
        {
            var dashboard = new QueueDashboardForm();
            GlobalConfig.ConfigurationItem settings = Settings();
            // DisplayQueueAlert decides whether new queue items raise an alert.
            settings.DisplayQueueAlert = alert;
            dashboard.GlobalConfig = settings;
            form = dashboard;
            dashboard.Show();
            return dashboard;
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static void Call(object owner, string name)
        {
            // Calls an event handler by name with a null sender and empty args, the way a timer
            // tick or a click would.
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        void PutColleague(string username, string message, bool available)
        {
            // IsNew marks the entry as one to add rather than to update.
            colleague.PutApiObject(new ApiObject { Passcode = Passcode, IsNew = true, StatusItem = new StatusItem { Username = username, Message = message, Available = available } });
        }

        StatusItem Mine()
        {
            // Single fails if the user's row is missing or appears twice.
            return colleague.GetStatusItems().Single(s => s.Username == "ann");
        }

        QueueItem PostQueueItem(string description)
        {
            queue.PostApiObject(new ApiObject { Passcode = Passcode, IsNew = true, QueueItem = new QueueItem { Description = description, ContactID = Carl, Priority = "High", Category = "Hardware" } });
            // The newest item is the last one fetched, carrying the id the service gave it.
            return queue.FetchQueueItems().Last();
        }

        static bool PumpUntil(Func<bool> done, int seconds = 10)
        {
            for (int i = 0; i < seconds * 50 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        // Answers the message box with the given caption whenever one is up, until done.
        static void AnswerMessageBoxes(string caption, DialogResult answer, Func<bool> done)
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Setting DialogResult on a modal box closes it with that answer.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == caption);
                    if (box != null)
                        box.DialogResult = answer;
                };
                timer.Start();
                // The timer ticks inside PumpUntil's DoEvents calls, and inside the loop of any
                // modal box that is open.
                Assert.True(PumpUntil(done));
            }
        }

        [Fact]
        public void StatusListIsLoadedOnShowWithTheUsersOwnRowAndReloadedByTheTimer()
        {
            // One colleague exists before the form loads.
            PutColleague("bob", "at lunch", false);

            StatusForm statusForm = ShowStatusForm();

            var view = Field<GridView>(statusForm, "gridView1");
            // The grid's columns are named by hidden ids and the descriptor reads plain names, so
            // only the rows are compared: the colleague's and the user's own, added by the form.
            Assert.Equal(2, view.RowCount);
            // Showing the form registered the user as available.
            Assert.True(Mine().Available);

            PutColleague("carl", "", true);
            var timer = Field<System.Windows.Forms.Timer>(statusForm, "webAPIStatusCheckTimer");
            // The timer reloads every 300000 ms, five minutes, so its tick handler is called
            // directly instead of waited for.
            Assert.Equal(300000, timer.Interval);
            Call(statusForm, "WebAPIStatusCheckTimer_Tick");
            Assert.Equal(3, view.RowCount);
        }

        [Fact]
        public void AvailableButtonTurnsTheUsersStatusOffAndOn()
        {
            StatusForm statusForm = ShowStatusForm();
            var button = Field<ToolStripButton>(statusForm, "btnAvailable");

            // The first click makes the user unavailable and changes the button caption; the
            // second makes the user available again.
            button.PerformClick();
            Assert.False(Mine().Available);
            Assert.Equal("46390", button.Text);

            button.PerformClick();
            Assert.True(Mine().Available);
        }

        [Fact]
        public void SetMessageSendsTheUsersMessage()
        {
            StatusForm statusForm = ShowStatusForm();

            Field<ToolStripTextBox>(statusForm, "txtMessage").Text = "back at 3";
            Field<ToolStripButton>(statusForm, "btnSetMessage").PerformClick();

            // The message typed into the box is what the service holds for the user.
            Assert.Equal("back at 3", Mine().Message);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BroadcastIsSentAndWaitsForAColleagueOrIsClearedWhenClosed(bool taken)
        {
            // The broadcast dialogs are modal, so this timer drives them in stages: it fills in
            // and confirms the question form; at the waiting form it either reports a taker
            // through the service or closes; and once the waiting text changes it closes the form.
            StatusForm statusForm = ShowStatusForm();
            string waited = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    var ask = Application.OpenForms.OfType<BroadcastMessageForm>().FirstOrDefault(f => f.Visible);
                    var wait = Application.OpenForms.OfType<WaitingForm>().FirstOrDefault(f => f.Visible);
                    if (ask != null)
                    {
                        ask.Controls["txtMessage"].Text = "call 0800 100";
                        ((Button)ask.Controls["btnOK"]).PerformClick();
                    }
                    else if (wait != null && waited == null)
                    {
                        waited = wait.Controls["lblWaiting"].Text;
                        // Exactly one broadcast is open on the service while the waiting form
                        // shows.
                        BroadcastItem offered = colleague.GetStatus().BroadcastItemList.Single();
                        Assert.Equal("call 0800 100", offered.Message);
                        offered.TakenByUsername = "bob";
                        if (taken)
                            colleague.SendApiObject(new ApiObject { BroadcastItem = offered });
                        else
                            ((Button)wait.Controls["btnClose"]).PerformClick();
                    }
                    else if (wait != null && wait.Controls["lblWaiting"].Text != waited)
                    {
                        // The waiting text changed after the taker was reported; it is kept for
                        // the assertion and the form is closed.
                        waited = wait.Controls["lblWaiting"].Text;
                        ((Button)wait.Controls["btnClose"]).PerformClick();
                    }
                };
                timer.Start();
                // PerformClick returns only after the modal dialogs close, so the timer has to
                // answer them in the meantime.
                Field<ToolStripMenuItem>(statusForm, "mnuBroadcast").PerformClick();
            }

            BroadcastItem sent = colleague.GetBroadcastItem("ann");
            // A taken broadcast keeps its taker and stays uncleared, while closing the waiting
            // form clears it with no taker; in both cases none stays open.
            Assert.Equal(taken ? "bob" : "", sent.TakenByUsername);
            Assert.Equal(!taken, sent.IsCleared);
            Assert.Equal(taken, waited.Contains("bob"));
            Assert.Empty(colleague.GetStatus().BroadcastItemList);
        }

        [Fact]
        public void ColleaguesBroadcastsAreOfferedOneAfterTheOtherAndYesTakesThemButNotTheUsersOwn()
        {
            // Three broadcasts, one of them from the user; only the two colleagues' ones should be
            // offered.
            foreach (string from in new[] { "ann", "bob", "carl" })
                colleague.SendApiObject(new ApiObject { IsNew = true, BroadcastItem = new BroadcastItem { FromUsername = from, Message = "call 0800 100" } });

            ShowStatusForm();

            // Every offer is answered Yes until the last colleague's broadcast is taken, which
            // shows the offers come one after another.
            AnswerMessageBoxes("Broadcast message", DialogResult.Yes, () => colleague.GetBroadcastItem("carl").TakenByUsername != "");
            Assert.Equal("ann", colleague.GetBroadcastItem("bob").TakenByUsername);
            // The user's own broadcast is never offered, so no one takes it.
            Assert.Equal("", colleague.GetBroadcastItem("ann").TakenByUsername);
        }

        [Fact]
        public void FailedBroadcastPollIsNotRethrownOnTheUiThreadAndPollingGoesOn()
        {
            StatusForm statusForm = ShowStatusForm();

            // A completed poll carrying a web error is handed straight to the handler; because the
            // invoke returns, the error was not rethrown.
            statusForm.GetType().GetMethod("broadcastPollComplete", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(statusForm, new object[] { null, new RunWorkerCompletedEventArgs(null, new WebException(), false) });

            // The service goes away and the poll starts again: it fails, and waits for the next.
            server.Dispose();
            // The worker is restarted against the stopped server; staying busy for 2 seconds shows
            // it waits after the failure instead of ending.
            statusForm.GetType().GetMethod("InitializeBackgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(statusForm, null);
            // The poll worker is a static field, so all status forms share it.
            var poll = (BackgroundWorker)typeof(StatusForm).GetField("bgBroadcastPoll", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.False(PumpUntil(() => !poll.IsBusy, 2));
        }

        [Fact]
        public void UsersNewEntryIsRegisteredOnceWhenTheServiceDoesNotListIt()
        {
            // A service that lists no entries and takes the first update without keeping it; any
            // further update fails.
            int puts = 0;
            // A TcpListener on port 0 finds a free port, which is released before HttpListener
            // takes it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var service = new HttpListener();
            service.Prefixes.Add(url);
            service.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = service.GetContext();
                        // GET requests always succeed; the first other request succeeds and later
                        // ones get 500, though the same empty-list body is always written.
                        if (context.Request.HttpMethod != "GET" && Interlocked.Increment(ref puts) > 1)
                            context.Response.StatusCode = 500;
                        byte[] body = Encoding.UTF8.GetBytes("{\"IsValid\":true,\"Details\":\"\",\"StatusItems\":[],\"BroadcastItemList\":[]}");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            try
            {
                var statusForm = new StatusForm { GlobalConfig = new GlobalConfig.ConfigurationItem { TicketWebAPIURL = url, TicketWebAPIPasscode = Passcode } };
                form = statusForm;
                statusForm.Show();

                // Exactly one write reached the service even though the listing never shows the
                // user, so the form did not register the user again.
                Assert.Equal(1, puts);
                Assert.Equal("ann", Field<StatusItem>(statusForm, "currentStatus").Username);
            }
            finally
            {
                service.Close();
            }
        }

        [Fact]
        public void UnavailableUserIsPromptedAndYesMakesThemAvailable()
        {
            // A prompt duration of 1 makes the prompt for an unavailable user come quickly.
            StatusForm statusForm = ShowStatusForm(1);
            // After the shown form the plug-in makes a second, hidden one with its own workers.
            using (new StatusForm { GlobalConfig = statusForm.GlobalConfig })
            {
                // Going unavailable starts the prompt, and answering Yes in the box with this
                // caption makes the user available again.
                Field<ToolStripButton>(statusForm, "btnAvailable").PerformClick();
                Assert.False(Mine().Available);

                AnswerMessageBoxes("Broadcast message", DialogResult.Yes, () => Mine().Available);
            }
        }

        [Fact]
        public void SignOutRemovesTheUsersStatus()
        {
            PutColleague("bob", "", true);
            StatusForm statusForm = ShowStatusForm();

            // Only the user's row is removed; the colleague's remains.
            statusForm.SignOutUser("ann");

            Assert.Equal("bob", colleague.GetStatusItems().Single().Username);
        }

        [Fact]
        public void QueueDashboardListsTheQueueWithTheContacts()
        {
            PostQueueItem("printer jam");
            PostQueueItem("no mail");

            // Showing the dashboard loads the queue into its grid.
            var view = Field<GridView>(ShowQueueDashboard(), "gridView1");

            Assert.Equal(2, view.RowCount);
            // Row 1 is the second item posted; its contact name and company come from the
            // contact's record.
            Assert.Equal("no mail", view.GetRowCellDisplayText(1, "Description"));
            Assert.Equal("Carl Client", view.GetRowCellDisplayText(1, "Contact"));
            Assert.Equal("Acme", view.GetRowCellDisplayText(1, "CustomerCompany"));
        }

        [Fact]
        public void QueueItemBecomesATicketForItsContactAndLeavesTheQueue()
        {
            QueueItem item = PostQueueItem("printer jam");
            QueueDashboardForm dashboard = ShowQueueDashboard();

            // With the first row selected, the button turns that item into a ticket and removes it
            // from the queue.
            Field<ToolStripButton>(dashboard, "btnCreateTicket").PerformClick();

            Assert.Empty(queue.FetchQueueItems());
            var m = new CustomTableManager(app.ActFramework);
            // The ticket is found among the user's tickets by its ticket number, which must equal
            // the queue item's id.
            Act.Framework.CustomEntities.CustomSubEntity ticket = m.GetTicketsForUser("Ann Owner").Cast<Act.Framework.CustomEntities.CustomSubEntity>()
                .Single(r => m.GetValue(m.cefdSRTicketNumber, r) == item.Id.ToString());
            Assert.Equal(Carl, m.GetTicketContact(ticket.ID).ID);
            Assert.Equal("printer jam", m.GetValue(m.cefdSRIncidentDescription, ticket));
        }

        [Fact]
        public void QueueItemIsDeleted()
        {
            PostQueueItem("printer jam");
            PostQueueItem("no mail");
            QueueDashboardForm dashboard = ShowQueueDashboard();

            // Deletes the selected first row, and the grid is left with one row.
            Field<ToolStripButton>(dashboard, "btnDelete").PerformClick();

            Assert.Equal("no mail", queue.FetchQueueItems().Single().Description);
            Assert.Equal(1, Field<GridView>(dashboard, "gridView1").RowCount);
        }

        [Fact]
        public void NewQueueItemsRaiseAnAlert()
        {
            PostQueueItem("printer jam");
            QueueDashboardForm dashboard = ShowQueueDashboard(alert: true);
            // The item already present when the dashboard opens raises no alert.
            Assert.Empty(Application.OpenForms.OfType<AlertForm>());

            PostQueueItem("no mail");
            // The tick handler is called directly; the item added since the last load raises one
            // alert carrying its description.
            Call(dashboard, "QueueCheckTimer_Tick");

            AlertForm alert = Application.OpenForms.OfType<AlertForm>().Single();
            Assert.Equal("no mail", alert.Controls[0].Text);
            // The alert is disposed here because the class's Dispose releases only the dashboard.
            alert.Dispose();
        }
    }
}
