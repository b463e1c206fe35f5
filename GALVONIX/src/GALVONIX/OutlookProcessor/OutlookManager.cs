namespace GALVONIX.OutlookProcessor
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Shows e-mail client mail items, such as the one WordManager takes from a merged document's
    /// mail envelope, addressed and titled for the ticket.
    /// </summary>
    public class OutlookManager : IDisposable
    {
        public void DisplayMailItem(object mailItem, List<string> to, List<string> cc, string subject)
        {
            MailItem item = (MailItem)mailItem;
            foreach (string address in to)
            {
                item.Recipients.Add(address).Type = (int)OlMailRecipientType.olTo;
            }
            foreach (string address in cc)
            {
                item.Recipients.Add(address).Type = (int)OlMailRecipientType.olCC;
            }
            item.Subject = subject;
            item.Display(false);
        }

        public void Dispose()
        {
        }
    }
}
