/*
 * Adds an Outlook ribbon for reading mail that links the selected message to an Act database. The
 * constructor registers an assembly resolver and starts a background worker that loads the stored
 * configuration, creates the framework and initializes licensing. The button handlers read the
 * first selected mail item and log on to the framework when it is not yet logged on. During log-on
 * a loader form runs on its own thread, and the handlers then send a command through ActClient.
 * The handlers rely on the background work having already assigned the configuration and framework
 * fields, and they share the loader form and the event that signals when it has loaded.
 */
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using GALVONIX.Lic;
using GALVONIX.DataStruct;
using ValsaLin.OutlookAddin;
using Act.Framework;
using Keystroke.Utilities.Outlook;
using AlteNia.OutlookAddin.Classes;
using Logger = Keystroke.Utilities.Outlook.Logger;
using AlteNia.OutlookAddin;
using System.Threading;
using System.Reflection;
using AddInGlobals;
using Localization;
using Configuration;
using ConfigurationItem = GALVONIX.ConfigurationItem;
using LogLevel = Keystroke.Utilities.LogLevel;
using SimpleAES = Keystroke.Utilities.SimpleAES;

namespace ValsaLin.OutlookAddin
{
    /// <summary>
    /// COM visibility lets Office reach the IRibbonExtensibility implementation and call the public
    /// callbacks below by name.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon1 : IRibbonExtensibility
    {
        private IRibbonUI ribbon;
        Logger logger = Logger.GetInstance;
        /// <summary>
        /// This is the Windows directory read in the constructor, and CurrentDomain_AssemblyResolve
        /// uses it as the root of its search path.
        /// </summary>
        string sWindowsDir;
        string executionMessage = Resources.MessageBoxExecutionErrorMessage;
        string executionTitle = Resources.ExecutionMessageBoxTitle;
        bool doneInitializing { get; set; }
        /// <summary>
        /// The configuration fields are assigned on the background worker thread and read by the
        /// handlers. The stored password is kept encrypted.
        /// </summary>
        ConfigurationStore configurationStore;
        ConfigurationItem configuration;
        ActFramework framework;
        /// <summary>
        /// The loader form is shared between the UI thread and the loading thread. runLoadingThread
        /// replaces it on each show, and closeLoginForm closes it through Invoke.
        /// </summary>
        LoaderForm frm;
        /// <summary>
        /// The event starts unsignaled and is set once by the loader's Load handler. One WaitOne
        /// consumes it and resets it automatically for the next show.
        /// </summary>
        readonly AutoResetEvent loaderShown = new AutoResetEvent(false);

        public Ribbon1()
        {
            try
            {
                sWindowsDir = Environment.GetEnvironmentVariable("windir");
                //add the event handler for the AssemblyResolve event
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // The resolver is registered before InitializeAsync runs, so assembly loads
                // triggered by the background work already pass through the handler.
                currentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            }
            catch (Exception e)
            {
                // A failure here is logged and shown, but construction continues and
                // InitializeAsync still runs.
                logger.LogAndPrompt(Resources.MessageBoxInitializationErrorMessage + e.ToString(), LogLevel.ERROR);
            }
            InitializeAsync();
        }
        private void InitializeAsync()
        {
            try
            {
                doneInitializing = false;
                System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();

                // DoWork runs on a thread-pool thread, so the fields it assigns may still be unset
                // while Outlook calls the ribbon callbacks.
                backgroundWorker.DoWork += (object o, DoWorkEventArgs s) =>
                {
                    try
                    {
                        configurationStore = new ConfigurationStore();
                        // A missing stored configuration becomes an empty item, so later property
                        // reads do not hit a null configuration.
                        configuration = configurationStore.Load() ?? new ConfigurationItem();
                        frm = new LoaderForm();
                        framework = new ActFramework();
                        try
                        {
                            QLicenseManager.GetInstance.Initialize(null);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(Resources.MessageBoxInitializationErrorMessage + ex.Message, executionMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Resources.MessageBoxInitializationErrorMessage + ex.Message, executionMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    doneInitializing = true;
                };

                // RunWorkerAsync returns immediately, so the lines after it run concurrently with
                // DoWork.
                backgroundWorker.RunWorkerAsync();

                QLicenseManager.GetInstance.Initialize(null);
            }
            catch (Exception e)
            {
                logger.LogAndPrompt(e.Message, LogLevel.ERROR);
            }
            // This assignment runs right after the worker starts, without waiting for it to
            // finish.
            doneInitializing = true;
        }
        #region GetIcons
        /// <summary>
        /// Each image callback converts a localized Icon into a new Bitmap on every call.
        /// </summary>
        public Bitmap GetDBIcon(IRibbonControl control) { return LocalizedResources.GetIconOne().ToBitmap(); }
        public Bitmap GetGoToIcon(IRibbonControl control) { return LocalizedResources.GetIconThree().ToBitmap(); }
        public Bitmap GetTicketIcon(IRibbonControl control) { return LocalizedResources.GetIconFour().ToBitmap(); }
        #endregion

        #region Ribbon Handlers
        public void OnCreateTicket(IRibbonControl control)
        {
            try
            {
                Outlook.Selection selection = (Globals.ThisAddIn.Application as Outlook.Application).ActiveExplorer().Selection;
                List<string> emailList = new List<String>();
                using LookupContactsForm contacts = new LookupContactsForm();
                if (selection.Count <= 0)
                {
                    return;
                }
                // Outlook collections are 1-based, so this is the first selected item, and any
                // further selected items are ignored.
                object selectedItem = selection[1];
                if (selectedItem is Outlook.MailItem)
                {
                    Outlook.MailItem msg = selectedItem as Outlook.MailItem;
                    Outlook.Recipients recipients = msg.Recipients;
                    // The sender goes into the list first, followed by every recipient's SMTP
                    // address read through the PropertyAccessor.
                    emailList.Add(getSenderEmailAddress(msg));
                    foreach (Outlook.Recipient recipient in recipients)
                    {
                        Outlook.PropertyAccessor pa = recipient.PropertyAccessor;
                        string smtpAddress = pa.GetProperty(Resources.PR_SMTP_ADDRESS).ToString();
                        emailList.Add(smtpAddress);
                    }
                    try
                    {
                        if (framework.IsLoggedOn == false)
                        {
                            showLoadingScreen();
                            frm.SetText(Resources.LogginIn);
                            // The password is stored encrypted and decrypted only to pass it to
                            // LogOn.
                            framework.LogOn(configuration.DatabaseName, configuration.Username, new SimpleAES().DecryptString(configuration.Password));
                            frm.SetText(Resources.LoginSuccessfull);
                            closeLoginForm();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The loader is closed before the error is shown, and the method returns
                        // without opening the lookup form.
                        closeLoginForm();
                        MessageBox.Show(Resources.FailedToLogin + ex.ToString(), executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    contacts.Framework = framework;
                    contacts.EmailList = emailList;
                    // A CreateTicket command is sent only when the dialog returns OK; any other
                    // result leaves Act untouched.
                    if (contacts.ShowDialog() == DialogResult.OK)
                    {
                        Act.Framework.Contacts.Contact c = contacts.Contact;
                        // The command carries one argument, the ID of the contact chosen in the
                        // lookup form.
                        ActDataObject dataObject = new ActDataObject()
                        {
                            Command = GALVONIX.DataStruct.CommandType.CreateTicket,
                            Args = new string[] { c.ID.ToString() }
                        };
                        ActClient client = new ActClient(framework);
                        client.SendCommandToAct(dataObject);
                    }
                }
            }
            catch (Act.Framework.LockedDatabaseException) { closeLoginForm(); MessageBox.Show(Resources.LockedActDatabaseError, executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            catch (Exception err) { closeLoginForm(); MessageBox.Show(Resources.MessageBoxGeneralErrorMessage + err.ToString(), executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        /// <summary>
        /// Nothing happens unless the license is activated. The control Id then selects the action,
        /// and any exception is shown instead of propagating to Outlook.
        /// </summary>
        public void OnAction(IRibbonControl control)
        {
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
                return;
            try
            {
                switch (control.Id)
                {
                    case "DatabaseConfigure":
                        configureDatabase();
                        break;
                    case "GoToAct":
                        goToAct();
                        break;
                    default:
                        MessageBox.Show(Resources.UnNamedRibbonButton + control.Id);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The resource is used as a format string, with the newline as {0} and the
                // exception message as {1}.
                MessageBox.Show(String.Format(Resources.MessageBoxGeneralErrorMessage, Environment.NewLine, ex.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Logs on if needed, looks up a contact by the first selected mail's sender address, and
        /// asks Act to show that contact. If no contact matches, the user gets a warning and
        /// nothing is sent.
        /// </summary>
        private void goToAct()
        {
            try
            {
                try
                {
                    if (framework.IsLoggedOn == false)
                    {
                        showLoadingScreen();
                        frm.SetText(Resources.LogginIn);
                        framework.LogOn(configuration.DatabaseName, configuration.Username, new SimpleAES().DecryptString(configuration.Password));
                        frm.SetText(Resources.LoginSuccessfull);
                        closeLoginForm();
                    }
                }
                catch (Exception) { closeLoginForm(); MessageBox.Show(Resources.FailedToLogin, executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                Outlook.Selection selection = (Globals.ThisAddIn.Application as Outlook.Application).ActiveExplorer().Selection;
                LookupContactsForm contacts = new LookupContactsForm();
                ActClient client = new ActClient(framework);
                if (selection.Count <= 0)
                {
                    return;
                }
                object selectedItem = selection[1];
                if (selectedItem is Outlook.MailItem)
                {
                    Outlook.MailItem msg = selectedItem as Outlook.MailItem;
                    string toAddress = getSenderEmailAddress(msg);

                    contacts.Framework = framework;
                    Act.Framework.Contacts.Contact contact = client.LookupContactByEmail(toAddress);
                    if (contact == null)
                    {
                        MessageBox.Show(Resources.NoContactFound + toAddress, executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    ActDataObject dataObject = new ActDataObject()
                    {
                        Command = GALVONIX.DataStruct.CommandType.GoToContact,
                        Args = new string[] { contact.ID.ToString() }
                    };
                    client.SendCommandToAct(dataObject);
                }
            }
            catch (System.Net.Sockets.SocketException err)
            {
                closeLoginForm();
                logger.Log(Resources.AlbertReportsSocketException + err.ToString(), LogLevel.ERROR);
                MessageBox.Show(Resources.ActBehaving, executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Act.Framework.LockedDatabaseException) { closeLoginForm(); MessageBox.Show(Resources.LockedActDatabaseError, executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            catch (Exception err) { closeLoginForm(); MessageBox.Show(Resources.MessageBoxGeneralErrorMessage + err.ToString(), executionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Exchange senders ("EX") have an Exchange-style address in SenderEmailAddress, so the
        /// primary SMTP address is taken from the sender's own address entry when it is an Exchange
        /// user; other senders use the address as it stands.
        /// </summary>
        private string getSenderEmailAddress(Outlook.MailItem mail)
        {
            string toAddress = "";
            // The comparison is case-insensitive because the type is upper-cased first; for
            // example "ex" is treated as an Exchange sender.
            if (mail.SenderEmailType.ToUpper().Equals("EX"))
            {
                Outlook.ExchangeUser exchangeUser = mail.Sender?.GetExchangeUser();
                toAddress = exchangeUser != null ? exchangeUser.PrimarySmtpAddress : mail.SenderEmailAddress;
            }
            else
            {
                toAddress = mail.SenderEmailAddress;
            }
            return toAddress;
        }

        /// <summary>
        /// Shows the stored settings with the password decrypted. Only a Yes result writes the
        /// edited values back, re-encrypting the password and saving through the store; any other
        /// result leaves the configuration unchanged.
        /// </summary>
        private void configureDatabase()
        {
            try
            {
                ConfigureDatabaseForm frm = new ConfigureDatabaseForm();
                frm.tbDatabaseName.Text = configuration.DatabaseName;
                frm.tbUsername.Text = configuration.Username;
                frm.tbPassword.Text = new SimpleAES().DecryptString(configuration.Password);
                if (frm.ShowDialog().Equals(DialogResult.Yes))
                {
                    configuration.DatabaseName = frm.tbDatabaseName.Text;
                    configuration.Username = frm.tbUsername.Text;
                    configuration.Password = new SimpleAES().EncryptToString(frm.tbPassword.Text);
                    configurationStore.Save(configuration);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MessageBoxConfigurationErrorMessage + ex.ToString(), executionMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Outlook passes either a single MailItem or a Selection as the context, and only the
        /// first item of a Selection is checked. For example, a selection of a meeting item
        /// followed by a mail returns false. A context that is neither type makes the foreach
        /// throw, which is swallowed, so the method returns false.
        /// </summary>
        public bool OnSendEmailVisible(IRibbonControl control)
        {
            try
            {
                if (control.Context is Outlook.MailItem)
                    return true;
                foreach (Object item in control.Context as Outlook.Selection)
                {
                    if (!(item is Outlook.MailItem))
                        break;
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }
        #endregion

        #region IRibbonExtensibility Members
        /// <summary>
        /// Only the mail-read ribbon gets markup, the embedded XML resource; an empty string leaves
        /// other ribbon types unchanged. A missing resource yields null from GetResourceText.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string resourceName = "Ribbon1";
            if (ribbonID == "Microsoft.Outlook.Mail.Read")
            {
                return GetResourceText("AlteNia.OutlookAddin." + resourceName + ".xml");
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region Ribbon Callbacks
        //Create callback methods here. For more information about adding callback methods, visit https://go.microsoft.com/fwlink/?LinkID=271226

        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbon)
        {
            this.ribbon = ribbon;
        }

        private void closeLoginForm()
        {
            // Invoke runs the close on the thread that owns the loader. Exceptions are ignored,
            // for example when the form has no handle or is already disposed.
            try { if (frm != null) frm.Invoke(new MethodInvoker(closeLoginFormAMI)); } catch { }
        }

        private void showLoadingScreen()
        {
            // Any earlier loader is closed first, so one loader at most is shown at a time.
            closeLoginForm();
            try
            {
                // A dedicated thread owns the loader and its modal message loop, which keeps the
                // form responsive while LogOn blocks the calling thread.
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(runLoadingThread));
                thread.Start();
                // Waits until the new thread has assigned frm and loaded it, so the caller's SetText
                // acts on it.
                loaderShown.WaitOne();
            }
            catch { }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Scans the manifest resource names in order and reads the first one matching
        /// case-insensitively. It returns null if no name matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// This runs on the loader's own thread through Invoke. Close ends the ShowDialog in
        /// runLoadingThread, and Dispose releases the form.
        /// </summary>
        private void closeLoginFormAMI()
        {
            frm.Close();
            frm.Dispose();
        }
        private void runLoadingThread()
        {
            // Reassigning the field here makes later SetText and close calls target this new form.
            frm = new LoaderForm();
            frm.Load += delegate { loaderShown.Set(); };
            // ShowDialog blocks this thread until closeLoginFormAMI closes the form.
            frm.ShowDialog();
        }
        private static bool DirectoryHasFiles(string directory)
        {
            // Only files directly in the directory count; files in its subfolders do not.
            return Directory.GetFiles(directory).Any();
        }
        /// <summary>
        /// Handles only the three listed assembly names and returns null for all others, so those
        /// loads fail as usual. The file is searched under the Windows directory, in the first
        /// subfolder that holds files.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName assyName = new AssemblyName(args.Name);

            string filePath;
            //look for the assembly in a folder below the windows folder
            if (assyName.Name == "System.Runtime.InteropServices.RuntimeEnvironment" ||
                assyName.Name == "System.Runtime.InteropServices.TypeLibConverter" ||
                assyName.Name == "System.Runtime.InteropServices.AttributeHelperEngine")
            {
                // This base folder is built as the Windows directory plus a resource prefix, the
                // assembly name and a resource suffix.
                filePath = Path.Combine(sWindowsDir, string.Concat(Resources.ActLocalhgtwkz, assyName.Name, Resources.DllActActive6pe));
                //use the first sub folder that contains files
                foreach (var directory in Directory.GetDirectories(filePath))
                {
                    if (DirectoryHasFiles(directory))
                    {
                        // GetDirectories returns full paths, and Path.Combine keeps a rooted
                        // second argument, so this result is simply the chosen subfolder.
                        filePath = Path.Combine(filePath, directory);
                        break;
                    }
                }
                // If no subfolder held files, the file name is looked up directly in the base
                // folder.
                filePath = Path.Combine(filePath, assyName.Name + Resources.DllActActive6pe);
                return Assembly.LoadFrom(filePath);
            }
            return null;
        }
        #endregion
    }
}
