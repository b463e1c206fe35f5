/*
 * Two read-only property descriptors expose fields of queue items and status items by name, so the
 * items can be shown through System.ComponentModel binding. Each GetValue casts the component to
 * its item type and switches on the descriptor's Name to pick a value. An unknown name, a failed
 * cast or any exception yields null. For the contact-based columns, queue items look up a contact
 * by the item's ContactID and dispose it after reading. Setting and resetting values do nothing.
 */
using System;

namespace GALVONIX.Classes
{
    public class QueuePropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        /// <summary>
        /// The componentType and propertyType arguments are ignored, and the base gets null
        /// attributes, so only the name shapes this descriptor.
        /// </summary>
        public QueuePropertyDescriptor(string name, Type componentType, Type propertyType) : base(name, null)
        {
        }
        public override bool CanResetValue(object component)
        {
            return false;
        }
        public override Type ComponentType
        {
            // Fixed to QueueItem whatever type was passed to the constructor.
            get { return typeof(GALVONIX.DataStruct.QueueItem); }
        }
        public override object GetValue(object component)
        {
            // Declared outside the try so the finally block can reach and dispose whichever
            // contact a case loaded.
            Act.Framework.Contacts.Contact contact = null;
            try
            {
                GALVONIX.DataStruct.QueueItem queueItem = (GALVONIX.DataStruct.QueueItem)component;
                switch(Name)
                {
                    case "RecordCreator":
                        return queueItem.RecordCreator;
                    case "Date":
                        // ToLocalTime shifts the stored Date to the machine's zone; a value of
                        // unspecified kind is treated as UTC by DateTime.
                        return queueItem.Date.ToLocalTime();
                    case "Status":
                        return queueItem.Status;
                    case "Priority":
                        return queueItem.Priority;
                    case "Category":
                        return queueItem.Category;
                    case "Description":
                        return queueItem.Description;
                    case "Contact":
                        // The lookup passes no sort criteria and a single ID, then takes element
                        // zero; if no contact comes back, the exception is swallowed and null is
                        // returned.
                        contact = (Act.UI.ActApplication.Instance.ActFramework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], new Guid[] { queueItem.ContactID })[0]);
                        return contact.ToString();
                    case "CustomerEmail":
                        contact = (Act.UI.ActApplication.Instance.ActFramework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], new Guid[] { queueItem.ContactID })[0]);
                        return contact.ValidEmailAddress;
                    case "CustomerCompany":
                        contact = (Act.UI.ActApplication.Instance.ActFramework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], new Guid[] { queueItem.ContactID })[0]);
                        return contact.Company;
                    case "CustomerNotes":
                        return queueItem.CustomerNotes;
                    case "QueueItemNotes":
                        return queueItem.QueueItemNotes;
                    case "Custom1":  
                        contact = (Act.UI.ActApplication.Instance.ActFramework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], new Guid[] { queueItem.ContactID })[0]);
                        // Reads a custom contact field by name; this is the only case that returns
                        // a raw field value rather than a contact property.
                        return contact.ContactFields["Custom1", true];
                }
            }
            catch
            {
            }
            finally
            {
                // A finally block runs after the return expression is evaluated, so the value is
                // already taken from the contact before it is disposed.
                if (contact != null)
                {
                    contact.Dispose();
                }
            }
            // Reached when Name matches no case or when any step above threw.
            return null;
        }
        public override bool IsReadOnly
        {
            get { return true; }
        }
        public override Type PropertyType
        {
            get
            {
                // Reported as string for every name, whatever type the matching GetValue case
                // returns.
                return typeof(string);
            }
            
        }
        public override void ResetValue(object component)
        {
           
        }
        /// <summary>
        /// Empty, in line with IsReadOnly returning true.
        /// </summary>
        public override void SetValue(object component, object value)
        {
           
        }
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
    /// <summary>
    /// Same name-switch pattern as the queue descriptor, applied to status items, with no contact
    /// lookup and so nothing to dispose.
    /// </summary>
    public class StatusPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        public StatusPropertyDescriptor(string name, Type componentType, Type propertyType) : base(name, null)
        {
        }
        public override bool CanResetValue(object component)
        {
            return false;
        }
        public override Type ComponentType
        {
            get { return typeof(GALVONIX.DataStruct.StatusItem); }
        }
        public override object GetValue(object component)
        {
            try
            {
                GALVONIX.DataStruct.StatusItem statusItem = (GALVONIX.DataStruct.StatusItem)component;
                switch(Name)
                {
                    case "Username":
                        return statusItem.Username;
                    case "Available":
                        return statusItem.Available;
                    case "Message":
                        return (statusItem.Message);
                   case "LastUpdated":
                        // LastUpdated is shifted to local time in the same way as the queue item's
                        // Date.
                        return statusItem.LastUpdated.ToLocalTime();
                  
                }
            }
            catch
            {
            }
            // Null for unmatched names or a component that is not a StatusItem.
            return null;
        }
        public override bool IsReadOnly
        {
            get { return true; }
        }
        public override Type PropertyType
        {
            get
            {
                return typeof(string);
            }

        }
        public override void ResetValue(object component)
        {

        }
        public override void SetValue(object component, object value)
        {

        }
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
