/*
 * Connects a ticketing and support add-in to the host CRM application's logon and logoff cycle.
 * OnLoad only subscribes to the host's logon and logoff events. The logon handler checks the
 * license, loads the shared settings into _globalConfig and adds menu items. It also starts a
 * daily license-expiry timer, opens a tray icon and status form for members of the configured
 * team, and starts a ServerProcessor that can open the ticket form through ShowTicketWindow.
 * Toolbar buttons are added later, on the first view load that matches a set view name.
 * OnBeforeLogoff undoes these steps, and license deletion or expiry also runs it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars.Alerter;
using GALVONIX.Lic;
using Act.Framework.Contacts;
using Act.Framework.Teams;
using Act.UI;
using Act.UI.Core;
using GALVONIX.Forms;
using GALVONIX.GlobalConfig;
using GALVONIX.Server;
using Configuration;
using Resources;
using Resources2;

namespace GALVONIX
{
    public class AlteNiaPlugin : IPlugin
    {
        /// <summary>
        /// Host application passed to OnLoad; every later call into menus, views, users and the
        /// framework goes through it.
        /// </summary>
        private ActApplication _actApp;
        private ServerProcessor _server;
        private TicketListForm _listForm;
        /// <summary>
        /// Settings shared by every form the plugin opens; the constructor and logon both replace
        /// it with a default object when nothing is loaded, so it is not null after construction.
        /// </summary>
        private GlobalConfig.ConfigurationItem _globalConfig;
        /// <summary>
        /// Reset to false at each logon, so CheckNewContact adds the toolbar buttons again after
        /// the host rebuilds its views.
        /// </summary>
        private bool _bIconsLoaded = false;
        private NotifyIcon _notifyIcon;
        private System.Windows.Forms.Timer _notificationTimer;
        private AlertForm _alertForm;
        /// <summary>
        /// Copied from the license manager during each expiry check and later used by
        /// AlertFormClicked to build the renewal target.
        /// </summary>
        private string licenseKey = "";
        private string licensePrefix = "";
        private StatusForm _statusForm;
        private QueueDashboardForm _queueDashboardForm;

        public bool bIconsLoaded { get => _bIconsLoaded; set => _bIconsLoaded = value; }

        public void OnLoad(ActApplication actApp)
        {
            try
            {
                // Only event hooks are set here; license, settings and UI work wait until a user
                // has logged on.
                _actApp = actApp;

                // Attach an event handler for the logon of the user
                _actApp.AfterLogon += new EventHandler(OnAfterLogon);
                // Attach an event handler to release the resources before closing
                _actApp.BeforeLogoff += new EventHandler(OnBeforeLogoff);
            }
            catch (Exception ex)
            {
                // Any failure while hooking the events is shown with a prefix from the resource
                // table; the plugin then stays loaded without handlers.
                DevExpress.XtraEditors.XtraMessageBox.Show(ResourceStrings.dbTxt(36678) + ex.Message);
            }
        }

        private void AppViewLoaded(Object sender, ViewEventArgs e)
        {
            // Unsubscribes itself, so the immediate expiry check runs once per logon instead of on
            // every view change.
            _actApp.ViewLoaded -= new ViewEventHandler(AppViewLoaded);
            // To make sure Act Explorer is loaded
            NotificationTimer_Tick(sender, e);
        }

        /// <summary>
        /// Runs from the timer and once from AppViewLoaded; every exception is swallowed, so a
        /// failed check simply waits for the next tick.
        /// </summary>
        private void NotificationTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                //Recurring expiring check
                QLicenseManager.GetInstance.RefreshExpiryDate();
                // Nothing happens unless the license manager reports a valid expiration date.
                if (QLicenseManager.GetInstance.IsLicenseExpirationDateValid)
                {
                    this.licenseKey = QLicenseManager.GetInstance.LicenseKey;
                    this.licensePrefix = QLicenseManager.GetInstance.LicensePrefix;
                    // Despite its name, beginDate holds the license expiration date, and endDate
                    // holds today; both drop the time of day.
                    DateTime beginDate = QLicenseManager.GetInstance.LicenseExpirationDate.Date;
                    DateTime endDate = DateTime.Now.Date;
                    // Warns when expiry falls within 31 days of today. For example, expiry 20 days
                    // ahead gives 20 <= 31, so an alert with iDays = 20 is shown; 40 days ahead
                    // shows nothing. An expiry already past also passes, giving a negative iDays.
                    if (beginDate <= endDate.AddDays(31))
                    {
                        int iDays = (beginDate.Date - endDate.Date).Days;
                        // The alert is built inside a delegate so that it can be created and shown
                        // through the host window's Invoke.
                        MethodInvoker del = delegate
                        {
                            #region To create alert notification
                            AlertInfo info = new AlertInfo(ResourceStrings.dbTxt(49284), string.Format(ResourceStrings.dbTxt(49354), iDays));
                            // When set to true, auto-closes the alert window.
                            info.AutoCloseFormOnClick = true;
                            // The alert opens at the bottom-right corner of the working area of
                            // the screen that shows the host window, and it stays for 60000 ms.
                            _alertForm = new AlertForm(_actApp.Location, (IAlertControl)null, info);
                            // To retrieve the screen size
                            Rectangle rect = Screen.GetWorkingArea(_actApp);
                            // Clicking the alert opens the renewal target built from the current
                            // license prefix and key.
                            _alertForm.Click += new EventHandler(AlertFormClicked);
                            _alertForm.ShowForm(_actApp, new System.Drawing.Point(rect.Right - _alertForm.Width, rect.Bottom - _alertForm.Height));
                            _alertForm.AutoFormDelay = 60000; // 1 min
                            #endregion
                        };
                        // Invoke runs the delegate on the thread that owns the host window and
                        // waits for it to finish.
                        _actApp.Invoke(del);
                    }

                    // Expired strictly before today: for example, expiry yesterday gives iDays =
                    // -1. The user gets a warning, then the plugin runs the logoff cleanup, opens
                    // the renewal target, and stops the timer if the timer raised this call.
                    if (beginDate < endDate)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(ResourceStrings.dbTxt(36756) + this.licenseKey + ResourceStrings.dbTxt(36810), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        OnAfterLicenseDeleted(sender, e);
                        AlertFormClicked(sender, e);
                        // When the call comes from AppViewLoaded, the sender is not a Timer, so
                        // the cast yields null and the recurring timer keeps running.
                        System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
                        if (timer != null)
                        {
                            timer.Stop();
                        }
                    }
                }
            }
            catch
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Opens the renewal page of the license
        /// </summary>
        private void AlertFormClicked(object sender, EventArgs e)
        {
            // Process.Start receives the two resource fragments joined with the license prefix and
            // key, and the shell opens the result with its default handler.
            System.Diagnostics.Process.Start(ResourceStrings.dbTxt(37094) + this.licensePrefix + ResourceStrings.dbTxt(37216) + this.licenseKey);
        }

        private void OnAfterLogon(object sender, EventArgs e)
        {
            // Removing the handler before adding it leaves at most one subscription, even when the
            // user logs on more than once in a session.
            _actApp.ViewLoaded -= new ViewEventHandler(AppViewLoaded);
            _actApp.ViewLoaded += new ViewEventHandler(AppViewLoaded);

            try
            {
                // The license manager is initialized on every logon; without an activated license
                // the method returns before any menu, timer, tray icon or server is created.
                QLicenseManager.GetInstance.Initialize(null);
                if (QLicenseManager.GetInstance.IsLicenseActivated() == false)
                {
                    return;
                }
                bIconsLoaded = false;
                // Read the settings from the configuration folder
                ConfigManager manager = new ConfigManager(GetConfigFolder());
                // Settings are read from the workgroup documents folder; a missing file gives
                // null, which is replaced by defaults so later code can read properties without
                // null checks.
                _globalConfig = manager.LoadConfig();
                if (_globalConfig == null)
                {
                    _globalConfig = new GlobalConfig.ConfigurationItem();
                }

                #region User interface
                // Create the plugin menu
                RegisterMenuButton(ResourceStrings.dbTxt(280), "", AppInfo.GetStringValue44(), null, null);
                // The setup menu is added only when a ticket system is configured and its
                // lowercase name differs from resource string 14684.
                if (!String.IsNullOrEmpty(_globalConfig.TicketSystem) && _globalConfig.TicketSystem.ToLower() != ResourceStrings.dbTxt(14684))
                {
                    RegisterMenu(AppInfo.GetStringValue45(), AppInfo.GetStringValue10(), null, false, new CommandHandler(OnSetupClicked), true);
                }
                RegisterMenu(AppInfo.GetStringValue42() + ResourceStrings.dbTxt(7238), ResourceStrings.dbTxt(7238), null, true, new CommandHandler(OnAboutClicked), true);
                // Only users whose role ID equals the administrator role ID get the template and
                // administration menus.
                if (IsAdministrator())
                {
                    RegisterMenu(AppInfo.GetStringValue43(), AppInfo.GetStringValue9(), null, false, new CommandHandler(OnTemplateClicked), true);
                    RegisterMenu(AppInfo.GetStringValue42(), AppInfo.GetStringValue8(), null, false, new CommandHandler(OnAdministrationClicked), true);
                }
                // CheckNewContact adds the toolbar buttons on a later view load and then
                // unsubscribes itself.
                _actApp.ViewLoaded += new ViewEventHandler(CheckNewContact);
                #endregion

                #region Enable the checker res. check the expiry of the license keys
                // Any earlier timer, including the one made in the constructor, is stopped and
                // disposed so that only one expiry timer ticks.
                if (_notificationTimer != null)
                {
                    _notificationTimer.Stop();
                    _notificationTimer.Dispose();
                }
                _notificationTimer = new System.Windows.Forms.Timer();
                // 82980000 ms = 82980 s = 23 h 3 min, so the check runs about once a day and
                // starts at a slightly later time of day each day.
                _notificationTimer.Interval = 82980000; // Recurring check on the license validity 23h 3 min
                _notificationTimer.Enabled = true;
                _notificationTimer.Tick += new EventHandler(NotificationTimer_Tick);
                _notificationTimer.Start();
                Keystroke.Utilities.Logger.GetInstance.Log(ResourceStrings.dbTxt(37244));

                // Recurring checks
                QLicenseManager.GetInstance.LicenseDeleted -= new QLicenseManager.LicenseDeletedEventHandler(OnAfterLicenseDeleted);
                // The same remove-then-add pattern keeps a single LicenseDeleted subscription; a
                // deleted license triggers the full logoff cleanup.
                QLicenseManager.GetInstance.LicenseDeleted += new QLicenseManager.LicenseDeletedEventHandler(OnAfterLicenseDeleted);
                #endregion

                // The tray icon and the visible status form are created only when the team from
                // the settings exists and contains the current user.
                Team team = (Team)_actApp.ActFramework.Teams.GetTeam(_globalConfig.TeamId);
                if (team != null && team.ContainsUser(_actApp.ActFramework.CurrentUser))
                {
                    //Tray Icon
                    _notifyIcon = new NotifyIcon();
                    _notifyIcon.Icon = AppInfo.GetIcon19();
                    _notifyIcon.Text = ResourceStrings.dbTxt(37274);
                    _notifyIcon.Visible = true;
                    _notifyIcon.DoubleClick += new EventHandler(_notifyIcon_DoubleClick);

                    // Closes a status form left from an earlier logon before a new one replaces
                    // it.
                    if (_statusForm != null)
                    {
                        _statusForm.Close();
                    }
                    _statusForm = new StatusForm();
                    _statusForm.GlobalConfig = _globalConfig;
                    _statusForm.Show();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is shown, and the method returns, so neither the
                // status form fallback below nor the server is set up.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
                return;
            }

            try
            {
                // For members of the team _statusForm is the form shown above; for the others it is
                // a new form that has not been shown. The tray double-click shows it, and logoff
                // signs out through it.
                if (_statusForm == null)
                    _statusForm = new StatusForm();
                // For users outside the team this form exists but is hidden; OnBeforeLogoff still
                // signs the user out through it.
                _statusForm.GlobalConfig = _globalConfig;
            }
            catch
            {
                //Do Nothing
            }

            try
            {
                // A new server is created on each successful logon and given ShowTicketWindow as
                // the callback it can invoke; failures are ignored and leave the plugin without a
                // server.
                _server = new ServerProcessor(_actApp);
                _server.StartServer(new Func<int>(ShowTicketWindow));
            }
            catch 
            {
                //Do Nothing
            }
        }

        /// <summary>
        /// Raised when the license key is deleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnAfterLicenseDeleted(object sender, EventArgs e)
        {
            // Treats a deleted license like a logoff, so the status form, tray icon, menus and
            // server are all torn down.
            OnBeforeLogoff(sender, e);
        }

        /// <summary>
        /// To perform the click on Help/ About 
        /// </summary>
        private void OnAboutClicked(string commandName)
        {
            // The using block disposes the modal about form once it closes.
            using (AboutForm aboutDialog = new AboutForm())
                {
                    aboutDialog.ShowDialog();
                }
        }

        private void _notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Creates the status form on demand when logoff or license deletion has already
            // disposed it.
            if (_statusForm == null)
            {
                _statusForm = new StatusForm();
                _statusForm.GlobalConfig = _globalConfig;
            }
            _statusForm.Show();
        }

        /// <summary>
        /// Writes the template to the temporary folder and runs its command
        /// </summary>
        private void OnTemplateClicked(string commandName)
        {
            // The file name is the current database name plus a resource suffix, placed in the
            // user's temp folder; WriteAllText overwrites any earlier copy before the host runs
            // the command.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), _actApp.ActFramework.CurrentDatabase + ResourceStrings.dbTxt(37336)), AppInfo.GetStringValue2());
            _actApp.ExecuteCommand(ResourceStrings.dbTxt(37378));
        }

        private void OnBeforeLogoff(object sender, EventArgs e)
        {
            // Each cleanup step has its own try block, so a failure in one step, such as a null
            // field, does not skip the steps after it.
            try
            {
                if (_statusForm != null)
                {
                    // The user is signed out through the status form before it is disposed, and
                    // the field is cleared so a later tray double-click creates a new form.
                    _statusForm.SignOutUser(_actApp.ActFramework.CurrentUser.UserLogOn);
                    _statusForm.Dispose();
                    _statusForm = null;
                }
            }
            catch
            {
            }

            //Hide and remove the tray icon
            try
            {
                // For users outside the team no tray icon was created, so this throws at once; the
                // empty catch absorbs it.
                _notifyIcon.Visible = false;
                _notifyIcon.Icon = null;
                _notifyIcon.Dispose();
                _notifyIcon = null;
            }
            catch
            {
            }
            //To remove the plugin menu icons
            try
            {
                // Removes the toolbar button added by RegisterMenuButton and the setup menu item
                // added at logon.
                UnregisterMenu(AppInfo.GetStringValue44());
                RemoveMenu(AppInfo.GetStringValue45());
            }
            catch
            {
            }

            //To stop the server of the plugin
            try
            {
                // The server exists only if logon reached its last step; when it did not, the
                // NullReferenceException is absorbed.
                _server.StopServer();
                _server.Dispose();
            }
            catch
            {
            }
        }

        //Unload the script so that the script will close properly
        public void OnUnLoad()
        {
        }

        #region Util.
        /// <summary>
        /// To check the role assigned to the user
        /// </summary>
        /// <returns></returns>
        public bool IsAdministrator()
        {
            // Compares role IDs, so the result depends only on the role assigned to the current
            // user.
            if (_actApp.ActFramework.CurrentUser.Role.RoleID ==
                _actApp.ActFramework.Roles.Role_Administrator.RoleID)
                return true;
            return false;
        }

        /// <summary>
        /// Returns true when no stored credentials are needed or when they are present. Otherwise
        /// it offers the setup form and returns false, so the user has to repeat the action after
        /// setup.
        /// </summary>
        private bool EnsureLicense()
        {
            try
            {
                // Credentials are checked only when the lowercase ticket system name equals
                // resource string 768; a null TicketSystem throws here and ends in the error box
                // and a false result.
                if (_globalConfig.TicketSystem.ToLower() == ResourceStrings.dbTxt(768))
                {
                    ConfigurationItem configItem = (ConfigurationItem)new ConfigurationStore().Load();
                    if (configItem == null)
                    {
                        configItem = new ConfigurationItem();
                    }
                    // Both a user name and a password that decrypts to a non-empty string are
                    // required; a stored value that fails to decrypt is caught below.
                    if (!String.IsNullOrEmpty(configItem.Username) && !String.IsNullOrEmpty(new Keystroke.Utilities.SimpleAES().DecryptString(configItem.Password)))
                    {
                        return true;
                    }
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(ResourceStrings.dbTxt(38220), ResourceStrings.dbTxt(38464), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        MainForm setupForm = new MainForm();
                        setupForm.ShowDialog();
                        setupForm.Dispose();
                    }
                    // Returns false even when the user has just completed setup in the dialog.
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ResourceStrings.dbTxt(38514) + ex.Message, ResourceStrings.dbTxt(38464), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached only after an exception has been reported.
            return false;
        }

        private void OnSupportClicked(object sender, EventArgs e)
        {
            try
            {
                // No ticket form opens unless EnsureLicense passes.
                if (EnsureLicense() == false)
                    return;

                CreateTicketForm frm = new CreateTicketForm();
                frm.GlobalConfig = _globalConfig;

                // The form is filled from the contact currently selected in the host; with no
                // current contact, the calls below throw and the catch shows the message.
                Contact currentContact = (Contact)_actApp.ApplicationState.CurrentContact;

                frm.CurrentContact = currentContact;
                frm.ContactName = currentContact.ToString();
                // The e-mail field is found by its display name; when no field matches,
                // FindContactField returns null and the GetValue call throws into the catch.
                object contactEmailValue = FindContactField(ResourceStrings.dbTxt(37502)).GetValue(currentContact);
                frm.EMail = GetValue(contactEmailValue);
                frm.Company = currentContact.Company;

                frm.ApplicationHost = _actApp;

                frm.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns a field value into text, giving "" for null and also when ToString throws.
        /// </summary>
        private string GetValue(object value)
        {
            try
            {
                if (value == null)
                    return "";
                return value.ToString();
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// To add a button with its icon to the command bar
        /// </summary>
        private void RegisterMenuIcons(EventHandler Action, string itemName, string displayName, string statusBarText, string commandBarName, System.Drawing.Icon itemIcon)
        {
            // The button carries the icon passed in and no images, and its display style shows
            // both the image and the text.
            Act.UI.Core.CommandBarButton cmd = new Act.UI.Core.CommandBarButton(itemName, displayName, Action, statusBarText,
                (Image)null,
                (Image)null);

            cmd.Icon = itemIcon;

            cmd.DisplayStyle = Act.UI.Core.CommandBarControl.ItemDisplayStyle.ImageAndText;

            Act.UI.Core.CommandBar commandBar = null;
            try
            {
                for (int i = 0; i < _actApp.Explorer.CommandBarCollection.Count; i++)
                {
                    commandBar = (Act.UI.Core.CommandBar)_actApp.Explorer.CommandBarCollection[i];
                    // A bar matches when its name equals commandBarName or resource string 37552,
                    // ignoring case; the same button is added to every matching bar.
                    if (commandBar.Name.ToUpper().Equals(commandBarName.ToUpper()) ||
                        commandBar.Name.ToUpper().Equals(ResourceStrings.dbTxt(37552)))
                    {
                        for (int j = 0; j < commandBar.ControlCollection.Count; j++)
                        {
                            // Controls whose command equals statusBarText are removed before the
                            // new button is added, so repeated registration does not stack copies.
                            if (commandBar.ControlCollection[j].Command.Equals(statusBarText))
                            {
                                commandBar.ControlCollection.RemoveAt(j);
                            }
                        }
                        commandBar.ControlCollection.Add(cmd);

                        cmd.IsVisible = true;
                        // Lets pending window messages run before the loop goes on to the next
                        // bar.
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
        }

        private void OnStatusBoardClicked(object sender, EventArgs e)
        {   
            // Close the board if it is already open
            if (_queueDashboardForm != null)
            {
                _queueDashboardForm.Close();
            }
            _queueDashboardForm = new QueueDashboardForm();

            _queueDashboardForm.GlobalConfig = _globalConfig;
            _queueDashboardForm.Show();
            // Lets the new form finish showing before BringToFront raises it above the host
            // window.
            Application.DoEvents();
            _queueDashboardForm.BringToFront();
        }

        /// <summary>
        /// Searches the contact field descriptors in order and returns the first whose display name
        /// matches, ignoring case, or null when none does.
        /// </summary>
        private ContactFieldDescriptor FindContactField(string displayName)
        {
            ContactFieldDescriptor[] contactFields = (ContactFieldDescriptor[])_actApp.ActFramework.Contacts.GetContactFieldDescriptors();
            ContactFieldDescriptor contactField;

            for (int insIndex = 0; insIndex < contactFields.Length; insIndex++)
            {
                contactField = contactFields[insIndex];
                if (contactField.DisplayName.ToLower() == displayName.ToLower())
                {
                    return contactField;
                }
            }
            return null;
        }
        #endregion

        #region Menu and Tick processor
        private void UnregisterMenu(string itemName)
        {
            try
            {
                // Looks up the control by name in the bar named by resource string 37518 and
                // removes it; every failure, including a missing bar, is ignored.
                Act.UI.Core.CommandBarControl cmd =
                    (Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection.Find(itemName);
                _actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection.Remove(cmd);
            }
            catch
            {
            }
        }

        /// <summary>
        /// To open the setup form
        /// </summary>
        private void OnSetupClicked(string commandName)
        {
            // The setup form is modal and is disposed when it closes.
            using (MainForm setupForm = new MainForm())
            {
                setupForm.ShowDialog();
            }
        }

        /// <summary>
        /// To perform the click on /list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListClicked(object sender, EventArgs e)
        {
            try
            {
                // A CustomTableManager is built for the host framework before the list opens; the
                // instance is not kept.
                new CustomTableManager(_actApp.ActFramework);

                if (_listForm != null)
                {
                    // ForceCloseWindow is set before Close and the field is then cleared, so every
                    // click creates a new TicketListForm.
                    _listForm.ForceCloseWindow = true;
                    _listForm.Close();
                    _listForm = null;
                }
                if (_listForm == null)
                    _listForm = new TicketListForm();
                _listForm.ApplicationHost = _actApp;
                _listForm.GlobalConfig = _globalConfig;
                _listForm.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To perform the click on /list for the current contact
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnContactTicketsClicked(object sender, EventArgs e)
        {
            try
            {
                new CustomTableManager(_actApp.ActFramework);
                // Same replacement as OnListClicked, except the new form is also limited to the
                // host's current contact.
                if (_listForm != null)
                {
                    _listForm.ForceCloseWindow = true;
                    _listForm.Close();
                    _listForm = null;
                }
                if (_listForm == null)
                    _listForm = new TicketListForm();
                _listForm.ApplicationHost = _actApp;
                _listForm.CurrentContact = (Contact)_actApp.ApplicationState.CurrentContact;
                _listForm.GlobalConfig = _globalConfig;
                _listForm.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        // Show the ticket window
        public int ShowTicketWindow()
        {
            // Invoked by ServerProcessor through the Func<int> passed at logon. It repeats
            // OnSupportClicked and returns -1 on every path, whether the form opened, the license
            // check failed or an error was shown.
            try
            {
                if (!EnsureLicense())
                    return -1;

                CreateTicketForm frm = new CreateTicketForm();

                frm.GlobalConfig = _globalConfig;

                Contact currentContact = (Contact)_actApp.ApplicationState.CurrentContact;

                frm.CurrentContact = currentContact;
                frm.ContactName = currentContact.ToString();
                object contactEmailValue = FindContactField(ResourceStrings.dbTxt(37502)).GetValue(currentContact);
                frm.EMail = GetValue(contactEmailValue);
                frm.Company = currentContact.Company;

                frm.ApplicationHost = _actApp;

                frm.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return -1;
        }

        private void RegisterMenuButton(string itemName, string displayName, string statusBarText,
            Image currentIcon, Image currentDisableIcon)
        {
            // The button is parented to the controls of the bar named by resource string 37518,
            // but it is added only when that collection does not already contain statusBarText,
            // which avoids a duplicate on a second logon.
            Act.UI.Core.CommandBarButton displayCommand = new Act.UI.Core.CommandBarButton(itemName, displayName, new EventHandler(OnMenuButtonClicked), statusBarText,
                currentIcon,
                currentDisableIcon);
            displayCommand.Parent = _actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection;

            if (!_actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection.Contains(statusBarText))
            {
                _actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection.Add(displayCommand);
            }
        }

        private void OnMenuButtonClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// To register the menu for the plugin
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="displayName"></param>
        /// <param name="itemIcon"></param>
        /// <param name="hasSeparator"></param>
        /// <param name="callback"></param>
        /// <param name="insertAtTop"></param>
        private void RegisterMenu(string itemName, string displayName, Icon itemIcon, bool hasSeparator, CommandHandler callback, bool insertAtTop = true)
        {
            // Does nothing when itemName already exists in the bar, so a repeated logon does not
            // duplicate menu items; any failure is swallowed and leaves the item out.
            try
            {
                if (HasMenu(itemName))
                    return;

                // The parent menu is found from the part of itemName before its last separator,
                // using GetMenu.
                Act.UI.Core.CommandBarControl parentMenu = (Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection[GetMenu(itemName)];
                // The button has no click handler of its own; its command is itemName, which
                // RegisterCommand below binds to the callback.
                Act.UI.Core.CommandBarButton displayCommand = new Act.UI.Core.CommandBarButton(displayName, displayName, (EventHandler)null, itemName, (Image)null, (Image)null);
                displayCommand.DisplayStyle = Act.UI.Core.CommandBarControl.ItemDisplayStyle.ImageAndText;
                if (itemIcon != null)
                {
                    displayCommand.Icon = itemIcon;
                }
                displayCommand.HasSeparator = hasSeparator;

                _actApp.RegisterCommand(itemName, new CommandHandler(callback), default(RegisterType));
                // insertAtTop places the item at index 0 of the parent's sub-items; otherwise it
                // goes at the end.
                if (insertAtTop)
                    parentMenu.AddSubItem(displayCommand, 0);
                else
                    parentMenu.AddSubItem(displayCommand);
            }
            catch
            {
            }
        }

        /// <summary>
        /// To check whether the menu exists
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        private bool HasMenu(string itemName)
        {
            // True when the indexer finds a control named itemName in the bar named by resource
            // string 37518.
            return (_actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection[itemName] != null);
        }

        /// <summary>
        /// To get the parent menu of the item
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        private string GetMenu(string itemName)
        {
            // Returns everything before the last occurrence of the separator from resource string
            // 14206. When the separator is missing, LastIndexOf gives -1 and Substring throws
            // ArgumentOutOfRangeException.
            return itemName.Substring(0, itemName.LastIndexOf(ResourceStrings.dbTxt(14206)));
        }

        /// <summary>
        /// To remove the menu of the plugin
        /// </summary>
        /// <param name="itemName"></param>
        private void RemoveMenu(string itemName)
        {
            // The command is revoked first; then the item is removed from its parent menu, located
            // through GetMenu. Exceptions reach the caller, which wraps the call in try/catch.
            _actApp.RevokeCommand(itemName);

            Act.UI.Core.CommandBarControl cmd = (Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection[itemName];
            ((Act.UI.Core.CommandBarControl)_actApp.Explorer.CommandBarCollection[ResourceStrings.dbTxt(37518)].ControlCollection[GetMenu(itemName)]).RemoveSubItem(cmd);
        }
        #endregion
        #region menu/Icon Processing Codes
        private void CheckNewContact(object sender, ViewEventArgs e)
        {
            try
            {
                // Acts only when the loaded view's name, in upper case, equals resource string
                // 37622; other views leave the handler subscribed for later loads.
                if (_actApp.CurrentViewName.ToUpper().Equals(ResourceStrings.dbTxt(37622)))
                {
                    if (bIconsLoaded == false)
                    {
                        // Four buttons go onto the bar chosen by resource string 37752: support,
                        // contact tickets, ticket list and status board. Each status text is a
                        // fixed prefix plus its own resource string, which RegisterMenuIcons uses
                        // to remove older copies.
                        RegisterMenuIcons(new EventHandler(OnSupportClicked), ResourceStrings.dbTxt(14322), ResourceStrings.dbTxt(37676),
                            AppInfo.GetStringValue45() + ResourceStrings.dbTxt(37732), ResourceStrings.dbTxt(37752), AppInfo.GetIcon18());
                        RegisterMenuIcons(new EventHandler(OnContactTicketsClicked), ResourceStrings.dbTxt(37800), ResourceStrings.dbTxt(37826),
                            AppInfo.GetStringValue45() + ResourceStrings.dbTxt(37872), ResourceStrings.dbTxt(37752), AppInfo.GetIcon20());
                        RegisterMenuIcons(new EventHandler(OnListClicked), ResourceStrings.dbTxt(37894), ResourceStrings.dbTxt(37918),
                            AppInfo.GetStringValue45() + ResourceStrings.dbTxt(38042), ResourceStrings.dbTxt(37752), AppInfo.GetIcon21());
                        RegisterMenuIcons(new EventHandler(OnStatusBoardClicked), ResourceStrings.dbTxt(38064), "",
                            AppInfo.GetStringValue45() + ResourceStrings.dbTxt(38098), ResourceStrings.dbTxt(37752), AppInfo.GetIcon34());
                        // Setting the flag and unsubscribing together make the registration run
                        // once per logon.
                        bIconsLoaded = true;

                        _actApp.ViewLoaded -= new ViewEventHandler(CheckNewContact);
                        // After the buttons appear, the queue board opens on its own when the
                        // settings ask for it.
                        Application.DoEvents();

                        // Auto open support queue if set
                        if (_globalConfig.OpenQueueAutomatically)
                            OnStatusBoardClicked(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ResourceStrings.dbTxt(38120) + ex.Message);
            }
        }

        /// <summary>
        /// To open the configuration form
        /// </summary>
        private void OnAdministrationClicked(string commandName)
        {
            try
            {
                // Settings are read again from disk rather than taken from _globalConfig, so the
                // dialog starts from the last saved state.
                ConfigManager manager = new ConfigManager(GetConfigFolder());
                GlobalConfig.ConfigurationItem config = manager.LoadConfig();
                if (config == null)
                    config = new GlobalConfig.ConfigurationItem();
                System.Collections.Generic.List<string> types = GetActivityTypes();
                System.Collections.Generic.List<string> history = GetHistoryTypes();
                System.Collections.Generic.List<string> priority = GetPriorityList();
                AdminSettingsForm dlg = new AdminSettingsForm();
                dlg.PriorityList = priority;
                dlg.CategoryList = GetCategoryList();
                dlg.ActivityTypes = types;
                dlg.HistoryTypes = history;
                dlg.Config = config;

                // Only OK saves the settings and replaces _globalConfig; Cancel changes nothing,
                // and the dialog is disposed on both paths.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    manager.SaveConfig(dlg.Config);

                    _globalConfig = dlg.Config;
                }
                dlg.Dispose();
            }
            catch (Exception exe)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(exe.ToString());
            }
        }

        private List<string> GetHistoryTypes()
        {
            List<string> retValue = new List<string>();
            // Only active history types are offered to the dialog.
            foreach (Act.Framework.Histories.HistoryType res in _actApp.ActFramework.Histories.GetHistoryTypes(false, true))
            {
                if (res.IsActive)
                {
                    retValue.Add(res.Name);
                }
            }
            return retValue;
        }

        private List<string> GetPriorityList()
        {
            List<string> retValue = new List<string>();
            // The priority choices are the values of the pick list named by resource string 38534;
            // a missing list throws, and OnAdministrationClicked reports it.
            foreach (Act.Framework.PickLists.PickListItem item in _actApp.ActFramework.PickLists.GetPickListByName(ResourceStrings.dbTxt(38534)).Items)
            {
                retValue.Add(item.Value.ToString());
            }
            return retValue;
        }

        private List<string> GetCategoryList()
        {
            List<string> retValue = new List<string>();
            // The category choices come from the pick list named by resource string 38572, in the
            // same way.
            foreach (Act.Framework.PickLists.PickListItem item in _actApp.ActFramework.PickLists.GetPickListByName(ResourceStrings.dbTxt(38572)).Items)
            {
                retValue.Add(item.Value.ToString());
            }
            return retValue;
        }

        private List<string> GetActivityTypes()
        {
            List<string> retValue = new List<string>();
            // Only active activity types are offered to the dialog.
            foreach (Act.Framework.Activities.ActivityType res in _actApp.ActFramework.Activities.GetActivityTypes())
            {
                if (res.IsActive)
                {
                    retValue.Add(res.Name);
                }
            }
            return retValue;
        }

        private string GetConfigFolder()
        {
            // Uses the workgroup's documents path. When the path does not already end with
            // resource string 0, that string is appended so ConfigManager receives a path ending
            // with the separator. An empty path would make Substring throw.
            string retValue = _actApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Documents, true);
            if (!retValue.Substring(retValue.Length - 1, 1).Equals(ResourceStrings.dbTxt(0)))
            {
                retValue = retValue + ResourceStrings.dbTxt(0);
            }

            return retValue;
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Gives _globalConfig and _notificationTimer values before any logon; OnAfterLogon
        /// disposes this timer and replaces it with the one it starts.
        /// </summary>
        public AlteNiaPlugin()
        {
            this._globalConfig = new GlobalConfig.ConfigurationItem();
            _notificationTimer = new System.Windows.Forms.Timer();
            this.licenseKey = "";
            this.licensePrefix = "";
        }
        #endregion
    }
}
