using System;
using System.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;

namespace GALVONIX
{
    /// <summary>
    /// A read-only ticket list column over a ticket (a record of the ticket table). A Contact
    /// column reads the field of the ticket's first contact, and is empty for a ticket without
    /// one; a CustomField column reads the ticket's own field.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        readonly MutableEntityFieldDescriptor field;
        readonly CRecordType recordType;
        readonly Type propertyType;
        readonly Type componentType;

        public CustomPropertyDescriptor(string name, MutableEntityFieldDescriptor field, CRecordType recordType, Type propertyType, Type componentType) : base(name, null)
        {
            this.field = field;
            this.recordType = recordType;
            this.propertyType = propertyType;
            this.componentType = componentType;
        }
        public override object GetValue(object component)
        {
            CustomSubEntity ticket = (CustomSubEntity)component;
            if (recordType == CRecordType.Contact)
            {
                ContactList contacts = ticket.GetContacts(null);
                return contacts.Count == 0 ? null : field.GetValue(contacts[0]);
            }
            return field.GetValue(ticket);
        }
        public override bool CanResetValue(object component)
        {
            return false;
        }
        public override Type ComponentType
        {
            get { return componentType; }
        }
        public override bool IsReadOnly
        {
            get { return true; }
        }
        public override Type PropertyType
        {
            get { return propertyType; }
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
