// Stand-in for the CRM host program's user interface (Act.UI): the main window (ActApplication,
// a Form) with its command bars, registered commands, contact views and the events plug-ins
// hook, the contact and activity managers and the contact picker dialog. Plain WinForms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.UI.Core;

namespace Act.UI
{
    public interface IPlugin
    {
        void OnLoad(ActApplication application);
        void OnUnLoad();
    }

    public delegate void CommandHandler(string command);
    public enum RegisterType { Normal }

    public delegate void ViewEventHandler(object sender, ViewEventArgs e);

    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(string viewName) { ViewName = viewName; }
        public string ViewName { get; }
    }

    public class Explorer
    {
        public CommandBarCollection CommandBarCollection { get; } = new CommandBarCollection();
    }

    public class ApplicationState
    {
        internal ActApplication App;
        public Contact CurrentContact { get; set; }
        public ContactList CurrentContactList { get; private set; }

        public void SetCurrentContactList(ContactList contacts, Contact current)
        {
            CurrentContactList = contacts;
            CurrentContact = current ?? contacts.FirstOrDefault();
            App.ShowView();
        }
    }

    public class UIContactManager
    {
        internal ActApplication App;

        public void ShowContact(Contact contact)
        {
            App.ApplicationState.CurrentContact = contact;
            App.ShowView();
        }

        public void ShowDetailView() { App.LoadView(ActApplication.ContactDetailView); }
        public void ShowListView() { App.LoadView(ActApplication.ContactListView); }
    }

    public class UIActivityManager
    {
        internal ActApplication App;

        /// <summary>Shows the activity with OK and Cancel.</summary>
        public DialogResult EditActivity(Activity activity, bool modal)
        {
            using (Form dialog = new Form { Text = "Activity", Size = new Size(360, 180), StartPosition = FormStartPosition.CenterParent })
            {
                dialog.Controls.Add(new Label { Text = activity.Type + ": " + activity.StartTime + "\r\n" + activity.Regarding, Dock = DockStyle.Fill });
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
                dialog.Controls.Add(buttons);
                return dialog.ShowDialog(App);
            }
        }

        public void DeleteActivity(Activity activity, bool confirm) { App.ActFramework.Activities.Delete(activity); }
    }

    /// <summary>
    /// The host's main window. Logging on raises AfterLogon, loading a view raises ViewLoaded,
    /// closing logs off (BeforeLogoff). Command bars: the menu bar and two toolbars.
    /// </summary>
    public class ActApplication : Form
    {
        public const string MenuBar = "37518", ContactToolBar = "37752", ToolBar = "37552";
        public const string ContactDetailView = "37622", ContactListView = "ContactList";

        readonly Dictionary<string, CommandHandler> commands = new Dictionary<string, CommandHandler>(StringComparer.OrdinalIgnoreCase);
        readonly Label detail = new Label { Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericSansSerif, 11f), Padding = new Padding(12) };
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

        public static ActApplication Instance { get; private set; }

        public ActApplication()
        {
            Instance = this;
            Text = "CRM";
            Size = new Size(900, 600);
            ActFramework = new ActFramework();
            ApplicationState = new ApplicationState { App = this };
            UIContactManager = new UIContactManager { App = this };
            UIActivityManager = new UIActivityManager { App = this };
            Controls.Add(detail);
            Controls.Add(list);
            list.DoubleClick += (s, e) => { if (list.SelectedItem != null) { UIContactManager.ShowContact((Contact)list.SelectedItem); UIContactManager.ShowDetailView(); } };
            foreach (string name in new[] { ContactToolBar, ToolBar, MenuBar })
            {
                CommandBar bar = new CommandBar(name, name == MenuBar ? new MenuStrip() : new ToolStrip());
                Explorer.CommandBarCollection.Bars.Insert(0, bar);
                Controls.Add(bar.Strip);
            }
            CommandBarButton file = new CommandBarButton("File", "File", null, "File", null, null);
            file.AddSubItem(new CommandBarButton("Exit", "Exit", (s, e) => Close(), "Exit", null, null));
            Explorer.CommandBarCollection[MenuBar].ControlCollection.Add(file);
        }

        public ActFramework ActFramework { get; }
        public ApplicationState ApplicationState { get; }
        public UIContactManager UIContactManager { get; }
        public UIActivityManager UIActivityManager { get; }
        public Explorer Explorer { get; } = new Explorer();
        public string CurrentViewName { get; private set; } = "";

        public event EventHandler AfterLogon;
        public event EventHandler BeforeLogoff;
        public event ViewEventHandler ViewLoaded;

        public void RegisterCommand(string name, CommandHandler handler, RegisterType type = RegisterType.Normal) { commands[name] = handler; }
        public void RevokeCommand(string name) { commands.Remove(name); }

        /// <summary>Runs a registered command; the host's own commands do nothing here.</summary>
        public void ExecuteCommand(string name)
        {
            CommandHandler handler;
            if (commands.TryGetValue(name, out handler))
                handler(name);
        }

        /// <summary>Logs the user on to the database and shows all contacts.</summary>
        public void LogOn(string database, string userName, string password)
        {
            ActFramework.LogOn(database, userName, password);
            Text = "CRM - " + ActFramework.CurrentDatabase + " - " + ActFramework.CurrentUser.Contact;
            ApplicationState.SetCurrentContactList(ActFramework.Contacts.GetContacts(null), null);
            AfterLogon?.Invoke(this, EventArgs.Empty);
        }

        public void LogOff()
        {
            BeforeLogoff?.Invoke(this, EventArgs.Empty);
            ActFramework.LogOff();
        }

        public void LoadView(string viewName)
        {
            CurrentViewName = viewName;
            ShowView();
            ViewLoaded?.Invoke(this, new ViewEventArgs(viewName));
        }

        internal void ShowView()
        {
            Contact c = ApplicationState.CurrentContact;
            detail.Text = c == null ? "" : c + "\r\n" + c.Company + "\r\n" + c.ValidEmailAddress;
            list.DataSource = ApplicationState.CurrentContactList;
            detail.Visible = CurrentViewName != ContactListView;
            list.Visible = !detail.Visible;
        }

        internal void RenderCommandBars()
        {
            foreach (CommandBar bar in Explorer.CommandBarCollection.Bars)
            {
                bar.Strip.Items.Clear();
                Render(bar.Strip.Items, bar.ControlCollection);
            }
        }

        static void Render(ToolStripItemCollection items, Act.UI.Core.ControlCollection controls)
        {
            for (int i = 0; i < controls.Count; i++)
            {
                CommandBarControl c = controls[i];
                if (c.HasSeparator)
                    items.Add(new ToolStripSeparator());
                ToolStripMenuItem item = new ToolStripMenuItem(string.IsNullOrEmpty(c.DisplayName) ? c.Name : c.DisplayName, c.Icon == null ? null : c.Icon.ToBitmap(), (s, e) => c.PerformClick());
                item.Visible = c.IsVisible;
                Render(item.DropDownItems, c.SubItems);
                items.Add(item);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (ActFramework.IsLoggedOn)
                LogOff();
            base.OnFormClosing(e);
        }
    }
}

namespace Act.UI.Core
{
    public class CommandBarCollection
    {
        internal List<CommandBar> Bars = new List<CommandBar>();
        public int Count { get { return Bars.Count; } }
        public CommandBar this[int index] { get { return Bars[index]; } }
        public CommandBar this[string name] { get { return Bars.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)); } }
    }

    public class CommandBar
    {
        internal ToolStrip Strip;

        internal CommandBar(string name, ToolStrip strip)
        {
            Name = name;
            Strip = strip;
        }

        public string Name { get; }
        public ControlCollection ControlCollection { get; } = new ControlCollection();
    }

    /// <summary>The controls of a bar or menu; a name finds a control by name or command, at any depth.</summary>
    public class ControlCollection
    {
        readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        public int Count { get { return controls.Count; } }
        public CommandBarControl this[int index] { get { return controls[index]; } }
        public object this[string name] { get { return Find(name); } }
        public bool Contains(string name) { return Find(name) != null; }

        public CommandBarControl Find(string name)
        {
            foreach (CommandBarControl c in controls)
            {
                if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(c.Command, name, StringComparison.OrdinalIgnoreCase))
                    return c;
                CommandBarControl found = c.SubItems.Find(name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void Add(CommandBarControl control) { Insert(controls.Count, control); }

        internal void Insert(int index, CommandBarControl control)
        {
            controls.Insert(index, control);
            control.Parent = this;
            Changed();
        }

        public void Remove(CommandBarControl control)
        {
            controls.Remove(control);
            Changed();
        }

        public void RemoveAt(int index)
        {
            controls.RemoveAt(index);
            Changed();
        }

        static void Changed() { Act.UI.ActApplication.Instance?.RenderCommandBars(); }
    }

    public class CommandBarControl
    {
        public enum ItemDisplayStyle { Text, Image, ImageAndText }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Command { get; set; }
        public Icon Icon { get; set; }
        public ItemDisplayStyle DisplayStyle { get; set; }
        public bool HasSeparator { get; set; }
        public bool IsVisible { get; set; } = true;
        public ControlCollection Parent { get; set; }
        internal ControlCollection SubItems = new ControlCollection();

        public void AddSubItem(CommandBarControl control) { SubItems.Add(control); }
        public void AddSubItem(CommandBarControl control, int index) { SubItems.Insert(index, control); }
        public void RemoveSubItem(CommandBarControl control) { SubItems.Remove(control); }

        /// <summary>A click runs the control's registered command.</summary>
        internal virtual void PerformClick() { Act.UI.ActApplication.Instance.ExecuteCommand(Command); }
    }

    public class CommandBarButton : CommandBarControl
    {
        readonly EventHandler click;

        public CommandBarButton(string name, string displayName, EventHandler click, string command, Image image, Image disabledImage)
        {
            Name = name;
            DisplayName = displayName;
            Command = command;
            this.click = click;
        }

        internal override void PerformClick()
        {
            if (click != null)
                click(this, EventArgs.Empty);
            else
                base.PerformClick();
        }
    }
}

namespace Act.UI.Contacts
{
    /// <summary>Lists the contacts with check boxes, the given ones checked; OK hands back the checked ones.</summary>
    public class ContactPickerDialog : Form
    {
        readonly CheckedListBox box = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public ContactPickerDialog(ActApplication application, ContactList contacts, ContactList selected)
        {
            Text = "Select Contacts";
            Size = new Size(400, 420);
            StartPosition = FormStartPosition.CenterParent;
            foreach (Contact c in contacts)
                box.Items.Add(c, selected != null && selected.Any(s => s.ID == c.ID));
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) => SelectedContacts = ContactManager.ToList(box.CheckedItems.Cast<Contact>());
            Controls.Add(box);
            Controls.Add(ok);
            Controls.Add(new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel });
        }

        public ContactList SelectedContacts { get; private set; }
    }
}
