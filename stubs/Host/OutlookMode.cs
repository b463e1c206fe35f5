// Host outlook: the e-mail client's part. Creates the add-in (ThisAddIn) as the add-in runtime
// does, starts it, asks it for the read-mail window's ribbon and shows that ribbon's buttons over
// a mailbox of sample mails; selecting a mail selects it in the explorer, a click calls the
// callback the ribbon names. With no add-in settings stored yet, it stores the CRM sample
// database for the add-in (OutlookSample.json: the sample contacts under the field names the
// add-in's lookups use), as a setup would.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Host
{
    static class OutlookMode
    {
        class Services : IServiceProvider
        {
            internal Outlook.Application Outlook = new Outlook.Application();
            public object GetService(Type type) { return type.IsInstanceOfType(Outlook) ? Outlook : null; }
        }

        class RibbonUI : IRibbonUI { }

        class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
            public object Context { get; set; }
        }

        public static int Run()
        {
            Application.EnableVisualStyles();
            var store = new Configuration.ConfigurationStore();
            if (store.Load() == null)
                store.Save(new GALVONIX.ConfigurationItem { DatabaseName = "OutlookSample", Username = "mhale" });

            var services = new Services();
            Outlook.Application outlook = services.Outlook;
            var addIn = new ValsaLin.OutlookAddin.ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), services);
            addIn.Start();
            IRibbonExtensibility ribbon = addIn.RequestRibbon();
            // Mono's text drawing (libgdiplus) is not thread-safe and the ribbon builds its loading
            // form on a start-up worker, which sets the CRM framework after it: wait for that.
            FieldInfo framework = ribbon.GetType().GetField("framework", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 200 && framework.GetValue(ribbon) == null; i++)
                Thread.Sleep(50);
            XElement ui = XElement.Parse(ribbon.GetCustomUI("Microsoft.Outlook.Mail.Read"));
            Func<string, object, object> call = (name, arg) => name == null ? null : ribbon.GetType().GetMethod(name).Invoke(ribbon, new[] { arg });
            call((string)ui.Attribute("onLoad"), new RibbonUI());

            var form = new Form { Text = "Mail", Size = new Size(820, 460) };
            var mails = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            mails.Columns.Add("From", 200);
            mails.Columns.Add("Subject", 320);
            mails.Columns.Add("To", 260);
            foreach (Outlook.MailItem mail in SampleMails())
                mails.Items.Add(new ListViewItem(new[] { mail.SenderName, mail.Subject, mail.To }) { Tag = mail });
            var strip = new ToolStrip { ImageScalingSize = new Size(32, 32) };
            form.Controls.Add(mails);
            form.Controls.Add(strip);

            foreach (XElement button in ui.Descendants().Where(e => e.Name.LocalName == "button"))
            {
                var control = new RibbonControl { Id = (string)button.Attribute("id") };
                var item = new ToolStripButton((string)button.Attribute("label")) { Tag = button, TextImageRelation = TextImageRelation.ImageAboveText };
                item.Image = call((string)button.Attribute("getImage"), control) as Image;
                item.Click += delegate
                {
                    control.Context = mails.SelectedItems.Count > 0 ? mails.SelectedItems[0].Tag : null;
                    call((string)button.Attribute("onAction"), control);
                };
                strip.Items.Add(item);
            }
            // The explorer's selection follows the list; the buttons' getVisible callbacks are asked again.
            EventHandler selected = delegate
            {
                outlook.ActiveExplorer().Selection.Clear();
                foreach (ListViewItem item in mails.SelectedItems)
                    outlook.ActiveExplorer().Selection.Add(item.Tag);
                foreach (ToolStripItem item in strip.Items)
                {
                    string getVisible = (string)((XElement)item.Tag).Attribute("getVisible");
                    var control = new RibbonControl { Id = (string)((XElement)item.Tag).Attribute("id"), Context = mails.SelectedItems.Count > 0 ? mails.SelectedItems[0].Tag : null };
                    item.Visible = getVisible == null || (bool)call(getVisible, control);
                }
            };
            mails.SelectedIndexChanged += selected;
            selected(null, EventArgs.Empty);
            Application.Run(form);
            addIn.Stop();
            return 0;
        }

        static Outlook.MailItem[] SampleMails()
        {
            var fromCustomer = new Outlook.MailItem { SenderName = "Dana Reyes", SenderEmailAddress = "dana.reyes@northwind.example", Subject = "Printer on floor 2 jams again", To = "morgan.hale@example.com" };
            var fromColleague = new Outlook.MailItem { SenderName = "Robin Vance", SenderEmailType = "EX", SenderEmailAddress = "/o=Example/ou=Exchange/cn=Recipients/cn=rvance", Sender = new Outlook.AddressEntry(new Outlook.ExchangeUser { Name = "Robin Vance", PrimarySmtpAddress = "robin.vance@example.com" }), Subject = "Re: Printer on floor 2", To = "dana.reyes@northwind.example; morgan.hale@example.com" };
            var fromStranger = new Outlook.MailItem { SenderName = "Pat Quinn", SenderEmailAddress = "pat.quinn@contoso.example", Subject = "Quote request", To = "morgan.hale@example.com" };
            return new[] { fromCustomer, fromColleague, fromStranger };
        }
    }
}
