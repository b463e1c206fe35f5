/*
 * Runs a loopback TCP server on a background thread so that an outside client can drive the host
 * application's contact views. StartServer checks the license, stores the ticket callback and
 * starts the thread. The thread binds to the first free port from 47000 upward, records that port
 * in a per-user settings file, and then accepts one connection at a time, reading the whole
 * message, deserializing it and dispatching it. Requests from another domain or user are dropped,
 * and accepted commands run on the application through Invoke. StopServer clears the running flag
 * and tears down the listener and the thread, and Dispose calls it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GALVONIX.DataStruct;
using Act.Framework.Contacts;
using GALVONIX.Lic;
using Act.Shared.Collections;
using Act.UI;

namespace GALVONIX.Server
{
    public sealed class ServerProcessor : IDisposable
    {
        private ActApplication application;
        private int port;
        private string ip;
        private bool started;
        private Thread listenerThread;
        /// <summary>
        /// Both constructors set this to true, and only StopServer clears it; the accept loop
        /// checks it before waiting for each new connection.
        /// </summary>
        private bool isRunning;
        private TcpListener listener;
        /// <summary>
        /// Set by StartServer before the thread starts, and called only for CreateTicket after the
        /// contact is shown; its return value is ignored.
        /// </summary>
        private Func<int> ticketWindowCallback;
        private bool disposed;

        public int Port
        {
            get { return port; }
            private set { port = value; }
        }

        public string IP
        {
            get { return ip; }
            private set { ip = value; }
        }

        /// <summary>
        /// Commands call members of application, which this constructor leaves null, so dispatching
        /// needs the other constructor.
        /// </summary>
        public ServerProcessor()
        {
            application = null;
            IP = "127.0.0.1";
            isRunning = true;
        }

        public ServerProcessor(ActApplication applicationController)
        {
            application = applicationController;
            IP = "127.0.0.1";
            isRunning = true;
        }

        /// <summary>
        /// Returns without starting the thread when the license is not activated, and any startup
        /// exception is swallowed, so the caller gets no signal either way.
        /// </summary>
        public void StartServer(Func<int> showTicketWindow)
        {
            try
            {
                if (!QLicenseManager.GetInstance.IsLicenseActivated())
                    return;

                ticketWindowCallback = showTicketWindow;
                listenerThread = new Thread(ListenRequest);
                listenerThread.Start();
            }
            catch (Exception)
            {
            }
        }

        private void ListenRequest()
        {
            byte[] bytes;
            int numBytes;
            ActDataObject dataObj;

            try
            {
                var localAddr = IPAddress.Parse(IP);
                // Keeps the first port that binds; for example, if 47000 and 47001 are taken,
                // their Start calls throw and Port becomes 47002.
                for (int candidatePort = 47000; candidatePort < 65536; candidatePort++)
                {
                    try
                    {
                        listener = null;
                        listener = new TcpListener(localAddr, candidatePort);
                        listener.Start();
                        Port = candidatePort;
                        break;
                    }
                    catch
                    {
                    }
                }

                // Written only after the loop, so the file holds the port that was actually bound.
                WriteSessionFile();
                while (isRunning)
                {
                    TcpClient client = null;
                    try
                    {
                        // Blocks until a client connects; once StopServer stops the listener this
                        // throws, the inner catch absorbs it, and the loop then finds isRunning
                        // false and exits.
                        client = listener.AcceptTcpClient();

                        // The add-in closes its end once the message is written, so the message
                        // is read to the end of the stream.
                        var message = new StringBuilder();
                        while (true)
                        {
                            var stream = client.GetStream();
                            // Each chunk is decoded as ASCII and appended as it arrives, until
                            // Read returns 0 at the end of the stream.
                            bytes = new byte[client.ReceiveBufferSize];
                            numBytes = stream.Read(bytes, 0, client.ReceiveBufferSize);
                            if (numBytes == 0)
                                break;
                            message.Append(Encoding.ASCII.GetString(bytes, 0, numBytes));
                        }
                        dataObj = DataProcessor.DeserializeData(message.ToString());

                        // The connection is closed before dispatch, so the client is released
                        // before any UI work runs.
                        client.Close();
                        ProcessRequest(dataObj);
                    }
                    catch
                    {
                        client?.Close();
                    }
                }
            }
            catch
            {
            }
        }

        private void ProcessRequest(ActDataObject data)
        {
            try
            {
                if (data != null)
                {
                    // Domain and user name are both compared case-insensitively with the current
                    // Windows session, and a mismatch is ignored without reply.
                    if (data.Domain.ToLower() != Environment.UserDomainName.ToLower())
                        return;

                    if (data.Username.ToLower() != Environment.UserName.ToLower())
                        return;

                    switch (data.Command)
                    {
                        // Quit does nothing here; it does not stop the server.
                        case CommandType.Quit:
                            return;
                        case CommandType.GoToContact:
                            // Only the first argument is used; Invoke runs ShowContact through the
                            // application instead of on this listener thread.
                            application.Invoke(new MethodInvoker(() => ShowContact(data.Args[0])));
                            break;
                        case CommandType.LookupContacts:
                            application.Invoke(new MethodInvoker(() => ShowContactList(data.Args)));
                            break;
                        case CommandType.CreateTicket:
                            application.Invoke(new MethodInvoker(() => OpenContact(data.Args)));
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the contact named by args[0] first, so the callback runs after that contact is on
        /// screen.
        /// </summary>
        private void OpenContact(string[] args)
        {
            ShowContact(args[0]);
            ticketWindowCallback();
        }

        private void ShowContactList(string[] args)
        {
            // A single malformed id makes Guid.Parse throw, which aborts the whole list request.
            var guids = args.Select(x => Guid.Parse(x)).ToArray();
            var contactList = application.ActFramework.Contacts.GetContactsByID(new SortCriteria[0], guids);
            application.ApplicationState.SetCurrentContactList(contactList, null);
            application.UIContactManager.ShowListView();
            application.Show();
        }

        private void ShowContact(string contactId)
        {
            var id = Guid.Parse(contactId);
            // Takes the first result, so an id that matches no contact makes the indexing throw
            // and nothing is shown.
            var contact = application.ActFramework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { id })[0];

            application.UIContactManager.ShowContact(contact);
            application.UIContactManager.ShowDetailView();
            application.Show();
        }

        private void WriteSessionFile()
        {
            // The e-mail add-in's client reads the port from this file.
            var userPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            File.WriteAllText(userPath + @"\GALVONIX.ACTSupport.addInSettings.txt", Port.ToString());
        }

        public void StopServer()
        {
            // Cleared before the listener is stopped, so the loop exits instead of waiting again
            // when AcceptTcpClient fails.
            isRunning = false;
            try
            {
                if (listener != null)
                    listener.Stop();
            }
            catch (Exception)
            {
            }

            try
            {
                // Each teardown step has its own try so that a failure in one still lets the later
                // steps run.
                if (listener?.Server != null)
                {
                    listener.Server.Shutdown(SocketShutdown.Both);
                    listener.Server.Close();
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (listenerThread != null)
                    listenerThread.Abort();
                listenerThread = null;
            }
            catch (Exception)
            {
            }

            try
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception)
            {
            }
        }

        private void Dispose(bool disposing)
        {
            // Makes every call after the first a no-op.
            if (disposed)
                return;

            if (disposing)
            {
                try
                {
                    StopServer();
                    listener = null;
                }
                catch
                {
                }
            }

            disposed = true;
        }

        /// <summary>
        /// On the first call StopServer runs here and again inside Dispose(true); later calls still
        /// run it here, because only Dispose(bool) checks the flag.
        /// </summary>
        public void Dispose()
        {
            try
            {
                StopServer();
                listener = null;
            }
            catch
            {
            }
            Dispose(true);
        }
    }
}
