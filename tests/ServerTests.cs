/*
 * Checks that a command the e-mail add-in's client sends over TCP reaches the host. The server's
 * listening loop is started directly on its own thread, and the test waits for the port file. It
 * then sends one serialized command, whole or split into two writes with a pause, and pumps the
 * message loop until the host shows the expected view. Create-ticket commands are counted through
 * the callback field, so no real ticket window is opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Act.UI;
using GALVONIX.DataStruct;
using GALVONIX.Server;
using Xunit;
using static GALVONIX.Tests.ActTestDatabase;

namespace GALVONIX.Tests
{
    public class ServerTests
    {
        // Where the e-mail add-in's client reads the server's port.
        static readonly string PortFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GALVONIX.ACTSupport.addInSettings.txt";

        [Theory]
        [InlineData(CommandType.GoToContact, false)]
        [InlineData(CommandType.LookupContacts, false)]
        [InlineData(CommandType.CreateTicket, false)]
        [InlineData(CommandType.LookupContacts, true)]
        public void CommandFromTheAddInReachesTheHost(CommandType command, bool inTwoParts)
        {
            var app = new ActApplication();
            app.LogOn(ActTestDatabase.Write(), "ann", "pw");
            IntPtr handle = app.Handle; // Invoke from the listener needs the window created
            int ticketWindows = 0;
            var server = new ServerProcessor(app);
            // The port file is deleted so the wait below sees this listener's port, not an old
            // file.
            File.Delete(PortFile);
            // StartServer stops at the licence check; this is what it runs after the check.
            typeof(ServerProcessor).GetField("ticketWindowCallback", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(server, new Func<int>(() => ++ticketWindows));
            // ListenRequest blocks, so it gets its own thread; the test thread pumps messages so
            // the server's Invoke calls to the host can run.
            var listener = new Thread(() => typeof(ServerProcessor).GetMethod("ListenRequest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(server, null));
            listener.Start();
            try
            {
                Assert.True(PumpUntil(() => File.Exists(PortFile)));
                // A lookup sends two contact ids; go-to and create-ticket send one.
                var data = command == CommandType.LookupContacts ? DataProcessor.CreateLookupContactObject(new[] { Cora, Carl })
                    : command == CommandType.GoToContact ? DataProcessor.CreateGoToContactObject(Cora) : DataProcessor.CreateCreateTicketObject(Cora);
                using (var client = new TcpClient("127.0.0.1", int.Parse(File.ReadAllText(PortFile))))
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(DataProcessor.SerializeData(data));
                    // When split, the first write carries half the bytes, rounded down (101 bytes
                    // give 50 then 51), with 300 ms between the writes, so the server has to join
                    // partial reads into one command.
                    int first = inTwoParts ? bytes.Length / 2 : bytes.Length;
                    client.GetStream().Write(bytes, 0, first);
                    Thread.Sleep(inTwoParts ? 300 : 0);
                    client.GetStream().Write(bytes, first, bytes.Length - first);
                }

                if (command == CommandType.LookupContacts)
                {
                    // A lookup switches the host to the contact list view, with the contacts in
                    // the order they were sent.
                    Assert.True(PumpUntil(() => app.CurrentViewName == ActApplication.ContactListView));
                    Assert.Equal(new[] { Cora, Carl }, app.ApplicationState.CurrentContactList.Select(c => c.ID));
                }
                else
                {
                    // Go-to and create-ticket both end on the detail view; create-ticket also
                    // waits until the callback has counted one window.
                    Assert.True(PumpUntil(() => app.CurrentViewName == ActApplication.ContactDetailView && (command == CommandType.GoToContact || ticketWindows == 1)));
                    Assert.Equal(Cora, app.ApplicationState.CurrentContact.ID);
                    Assert.Equal(command == CommandType.CreateTicket ? 1 : 0, ticketWindows);
                }
            }
            finally
            {
                // The server and the host are disposed even when an assertion fails.
                server.Dispose();
                app.Dispose();
            }
        }

        static bool PumpUntil(Func<bool> done)
        {
            // Up to 500 rounds of 20 ms, about 10 s, pumping messages between checks.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }
    }
}
