// Stand-in for the e-mail client's object model (Microsoft.Office.Interop.Outlook): plain classes
// with the members the e-mail add-in and the plug-in's mail code use. Mail items keep their
// recipients, subject and sender for real; Display() marks the item displayed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlMailRecipientType
    {
        olOriginator = 0,
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }

    public class Application
    {
        private readonly Explorer explorer = new Explorer();

        public string Version { get; set; } = "16.0.0.0";

        public Explorer ActiveExplorer() { return explorer; }

    }

    public class Explorer
    {
        public Selection Selection { get; } = new Selection();
    }

    public class Inspector
    {
    }

    // The items selected in the explorer; 1-based like the client's collections.
    public class Selection : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public int Count { get { return items.Count; } }

        public object this[object index] { get { return items[Convert.ToInt32(index) - 1]; } }

        public void Add(object item) { items.Add(item); }

        public void Clear() { items.Clear(); }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class AddressEntry
    {
        private readonly ExchangeUser exchangeUser;

        public AddressEntry(ExchangeUser exchangeUser) { this.exchangeUser = exchangeUser; }

        // Null when the entry is no exchange user.
        public ExchangeUser GetExchangeUser() { return exchangeUser; }
    }

    public class ExchangeUser
    {
        public string Name { get; set; }
        public string PrimarySmtpAddress { get; set; }
    }

    public class Recipient
    {
        public Recipient(string address)
        {
            Address = address;
            PropertyAccessor = new PropertyAccessor(this);
        }

        public string Address { get; set; }
        public int Type { get; set; } = (int)OlMailRecipientType.olTo;
        public PropertyAccessor PropertyAccessor { get; }
    }

    // A recipient's properties: those set, else its address (the only one the stand-in keeps).
    public class PropertyAccessor
    {
        private readonly Recipient owner;
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public PropertyAccessor(Recipient owner) { this.owner = owner; }

        public object GetProperty(string schemaName)
        {
            object value;
            return properties.TryGetValue(schemaName, out value) ? value : owner.Address;
        }

        public void SetProperty(string schemaName, object value) { properties[schemaName] = value; }
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> items = new List<Recipient>();

        public int Count { get { return items.Count; } }

        public Recipient Add(string name)
        {
            Recipient recipient = new Recipient(name);
            items.Add(recipient);
            return recipient;
        }

        internal string Join(OlMailRecipientType type)
        {
            return string.Join("; ", items.Where(r => r.Type == (int)type).Select(r => r.Address));
        }

        // Replaces the recipients of one type by the addresses of a "a; b" list.
        internal void Replace(OlMailRecipientType type, string list)
        {
            items.RemoveAll(r => r.Type == (int)type);
            foreach (string address in (list ?? "").Split(';').Select(a => a.Trim()).Where(a => a.Length > 0))
                Add(address).Type = (int)type;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class MailItem
    {
        public Recipients Recipients { get; } = new Recipients();
        public string Subject { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; } = "SMTP";
        public AddressEntry Sender { get; set; }
        public bool Displayed { get; private set; }

        // The To and CC lines are the recipients of that type, as in the client.
        public string To { get { return Recipients.Join(OlMailRecipientType.olTo); } set { Recipients.Replace(OlMailRecipientType.olTo, value); } }
        public string CC { get { return Recipients.Join(OlMailRecipientType.olCC); } set { Recipients.Replace(OlMailRecipientType.olCC, value); } }

        public void Display(object Modal = null) { Displayed = true; }

        public object Copy()
        {
            MailItem copy = new MailItem { Subject = Subject, SenderName = SenderName, SenderEmailAddress = SenderEmailAddress, SenderEmailType = SenderEmailType, Sender = Sender };
            foreach (Recipient r in Recipients)
                copy.Recipients.Add(r.Address).Type = r.Type;
            return copy;
        }
    }
}
