// Stand-in for the CRM host program's data API (Act.Framework entities, field descriptors,
// contacts, companies, custom tables, lookups): plain in-memory records loaded from the JSON
// database (see Framework.cs). Field descriptors read and write the values kept per record.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Entities
{
    public abstract class Entity
    {
        public Guid ID { get; internal set; }
        internal ActFramework Framework;
        internal Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }
}

namespace Act.Framework.Database
{
    public enum FieldDataType
    {
        YesNo = 0, Character = 1, Email = 2, Phone = 3, Url = 4, Memo = 5, Number = 7, Currency = 8,
        Decimal = 9, Date = 10, Time = 11, DateTime = 12, MonthDay = 13, Collection = 16
    }

    public enum FieldProperty { PickList = 7 }

    public class PickListAttribute
    {
        public Guid PickListID { get; internal set; }
        public bool IsMultiSelect { get; internal set; }
    }

    public class FieldAttributeCollection
    {
        internal Dictionary<FieldProperty, object> Items = new Dictionary<FieldProperty, object>();
        public bool Contains(FieldProperty property) { return Items.ContainsKey(property); }
        public object this[FieldProperty property] { get { return Items[property]; } }
    }

    /// <summary>A table's field as the database schema describes it; Name is the field's display name.</summary>
    public class FieldDescriptor
    {
        public string Name { get; internal set; }
        public FieldAttributeCollection Attributes { get; } = new FieldAttributeCollection();
    }

    public class FieldDescriptorCollection : ReadOnlyCollectionBase
    {
        internal FieldDescriptorCollection(IEnumerable<FieldDescriptor> fields) { InnerList.AddRange(fields.ToList()); }
    }

    public class FieldManager
    {
        public FieldDescriptorCollection GetFields(Act.Framework.CustomEntities.CustomEntityDescriptor table)
        {
            return new FieldDescriptorCollection(table.Table.Fields.Select(f => f.Schema));
        }
    }
}

namespace Act.Framework.ComponentModel
{
    /// <summary>A field of a table; as a PropertyDescriptor it binds record lists to grids.</summary>
    public abstract class DBFieldDescriptor : PropertyDescriptor
    {
        readonly string displayName;
        readonly bool readOnly;
        internal FieldDescriptor Schema;

        internal DBFieldDescriptor(string displayName, string column, string table, FieldDataType type, bool readOnly)
            : base(column, null)
        {
            this.displayName = displayName;
            ColumnName = column;
            TableName = table;
            ACTFieldType = type;
            this.readOnly = readOnly;
            Schema = new FieldDescriptor { Name = displayName };
        }

        public override string DisplayName { get { return displayName; } }
        public FieldDataType ACTFieldType { get; }
        public string TableName { get; }
        public string ColumnName { get; }
        public override bool IsReadOnly { get { return readOnly; } }
        public override Type ComponentType { get { return typeof(Entity); } }
        public override Type PropertyType { get { return ClrType(ACTFieldType); } }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
        public override object GetValue(object component) { return Read((Entity)component); }
        public override void SetValue(object component, object value) { Write((Entity)component, value); }
        public override string ToString() { return displayName; }

        internal object Read(Entity e)
        {
            object value;
            if (e.Values.TryGetValue(ColumnName, out value))
                return value;
            // A Yes/No field that was never set reads as No.
            return ACTFieldType == FieldDataType.YesNo ? (object)false : null;
        }

        internal void Write(Entity e, object value) { e.Values[ColumnName] = value; }

        internal static Type ClrType(FieldDataType type)
        {
            switch ((int)type)
            {
                case 0: return typeof(bool);
                case 7: return typeof(int);
                case 8: case 9: return typeof(decimal);
                case 10: case 11: case 12: case 13: return typeof(DateTime);
                default: return typeof(string);
            }
        }
    }
}

namespace Act.Framework.MutableEntities
{
    public enum FieldNameType { Column = 0, Table = 1, Display = 2 }

    public class MutableEntityFieldDescriptor : Act.Framework.ComponentModel.DBFieldDescriptor
    {
        internal MutableEntityFieldDescriptor(string displayName, string column, string table, FieldDataType type, bool readOnly)
            : base(displayName, column, table, type, readOnly) { }

        public object GetValue(Entity entity) { return Read(entity); }
        public void SetValue(Entity entity, object value) { Write(entity, value); }
    }

    public abstract class MutableEntityManager
    {
        internal List<MutableEntityFieldDescriptor> Fields = new List<MutableEntityFieldDescriptor>();
        internal ActFramework Framework;

        public MutableEntityFieldDescriptor[] GetMutableEntityFieldDescriptors() { return Fields.ToArray(); }

        internal MutableEntityFieldDescriptor FindField(string name)
        {
            return Fields.FirstOrDefault(f => string.Equals(f.DisplayName, name, StringComparison.OrdinalIgnoreCase))
                ?? Fields.FirstOrDefault(f => string.Equals(f.ColumnName, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace Act.Framework
{
    public class GroupManager : MutableEntityManager
    {
        public MutableEntityFieldDescriptor[] GetGroupFieldDescriptors() { return GetMutableEntityFieldDescriptors(); }
    }

    public class OpportunityManager : MutableEntityManager { }
}

namespace Act.Framework.Companies
{
    public class Company : Entity
    {
        public override string ToString() { return Values.TryGetValue("Company", out object name) ? name as string : ""; }
    }

    public class CompanyList : List<Company> { }

    public class CompanyManager : MutableEntityManager
    {
        internal List<Company> Companies = new List<Company>();

        public MutableEntityFieldDescriptor[] GetCompanyFieldDescriptors() { return GetMutableEntityFieldDescriptors(); }

        public CompanyList GetCompaniesByID(SortCriteria[] sort, Guid[] ids)
        {
            CompanyList list = new CompanyList();
            list.AddRange(Query.Run(Companies.Where(c => ids.Contains(c.ID)), sort, null));
            return list;
        }
    }
}

namespace Act.Framework.Contacts
{
    public class ContactFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal ContactFieldDescriptor(string displayName, string column, string table, FieldDataType type, bool readOnly)
            : base(displayName, column, table, type, readOnly) { }
    }

    public class Contact : Entity, IDisposable
    {
        public Guid CompanyID { get; internal set; }
        public string Company { get { return Values.TryGetValue("Company", out object c) ? c as string : null; } }

        /// <summary>The value of the first e-mail field.</summary>
        public string ValidEmailAddress
        {
            get
            {
                var email = Framework.Contacts.Fields.FirstOrDefault(f => f.ACTFieldType == FieldDataType.Email);
                return email == null ? null : email.GetValue(this) as string;
            }
        }

        public FieldValues ContactFields { get { return new FieldValues(this); } }

        public class FieldValues
        {
            readonly Contact contact;
            internal FieldValues(Contact contact) { this.contact = contact; }
            public object this[string name, bool displayName] { get { return contact.Framework.Contacts.FindField(name).GetValue(contact); } }
        }

        public void Dispose() { }
        public override string ToString() { return Values.TryGetValue("Contact", out object name) ? name as string : ""; }
    }

    /// <summary>A list of contacts; FieldDescriptors are the columns a grid bound to it shows.</summary>
    public class ContactList : List<Contact>, ITypedList
    {
        public List<PropertyDescriptor> FieldDescriptors { get; } = new List<PropertyDescriptor>();
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return new PropertyDescriptorCollection(FieldDescriptors.ToArray()); }
        public string GetListName(PropertyDescriptor[] listAccessors) { return ""; }
    }

    public class ContactManager : MutableEntityManager
    {
        internal List<Contact> Contacts = new List<Contact>();

        public ContactFieldDescriptor[] GetContactFieldDescriptors() { return Fields.Cast<ContactFieldDescriptor>().ToArray(); }

        /// <summary>Finds a field by display name or by column name.</summary>
        public ContactFieldDescriptor GetContactFieldDescriptor(string name, bool ignoreCase) { return (ContactFieldDescriptor)FindField(name); }

        public ContactList GetContacts(SortCriteria[] sort) { return GetContacts(sort, null); }

        public ContactList GetContacts(SortCriteria[] sort, IFilterCriteria[] filters) { return ToList(Query.Run(Contacts, sort, filters)); }

        public ContactList GetContactAsContactList(Contact contact) { return ToList(new[] { contact }); }

        public ContactList GetContactsByID(SortCriteria[] sort, Guid[] ids)
        {
            IEnumerable<Contact> found = ids.Select(id => Contacts.FirstOrDefault(c => c.ID == id)).Where(c => c != null);
            return ToList(sort == null || sort.Length == 0 ? found : Query.Run(found, sort, null));
        }

        internal static ContactList ToList(IEnumerable<Contact> contacts)
        {
            ContactList list = new ContactList();
            list.AddRange(contacts);
            return list;
        }
    }
}

namespace Act.Framework.CustomEntities
{
    public class CustomEntityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal CustomEntityFieldDescriptor(string displayName, string column, string table, FieldDataType type, bool readOnly)
            : base(displayName, column, table, type, readOnly) { }
    }

    /// <summary>A custom table (sub-entity) with its fields and saved records.</summary>
    internal class CustomTable
    {
        internal string Name, DisplayName;
        internal ActFramework Framework;
        internal List<MutableEntityFieldDescriptor> Fields = new List<MutableEntityFieldDescriptor>();
        internal List<CustomSubEntity> Rows = new List<CustomSubEntity>();
    }

    public class CustomEntityDescriptor
    {
        internal CustomTable Table;
        public string Name { get { return Table.Name; } }
        public string DisplayName { get { return Table.DisplayName; } }
    }

    /// <summary>
    /// A record of a custom table. Records handed out are copies: changes are saved by Update.
    /// </summary>
    public class CustomSubEntity : Entity
    {
        internal CustomTable Table;
        internal List<Guid> ContactIds = new List<Guid>();
        internal List<Guid> CompanyIds = new List<Guid>();

        public string EntityName { get { return Table.Name; } }
        public string RecordCreator { get; internal set; }
        public FieldValues CustomEntityFields { get { return new FieldValues(this); } }

        public class FieldValues
        {
            readonly CustomSubEntity record;
            internal FieldValues(CustomSubEntity record) { this.record = record; }
            public object this[string name, FieldNameType nameType]
            {
                get { return record.Table.Fields.First(f => string.Equals(f.DisplayName, name, StringComparison.OrdinalIgnoreCase)).GetValue(record); }
            }
        }

        public void Update()
        {
            Table.Rows.RemoveAll(r => r.ID == ID);
            Table.Rows.Add(Copy());
        }

        public void SetContacts(ContactList contacts) { ContactIds = contacts.Select(c => c.ID).ToList(); }
        public void SetCompanies(CompanyList companies) { CompanyIds = companies.Select(c => c.ID).ToList(); }

        public ContactList GetContacts(SortCriteria[] sort) { return Framework.Contacts.GetContactsByID(sort, ContactIds.ToArray()); }

        internal CustomSubEntity Copy()
        {
            return new CustomSubEntity
            {
                ID = ID, Framework = Framework, Table = Table, RecordCreator = RecordCreator,
                Values = new Dictionary<string, object>(Values, StringComparer.OrdinalIgnoreCase),
                ContactIds = new List<Guid>(ContactIds), CompanyIds = new List<Guid>(CompanyIds)
            };
        }
    }

    /// <summary>Records of a custom table; FieldDescriptors are the columns a grid bound to it shows.</summary>
    public class CustomEntityList<T> : List<T>, ITypedList where T : CustomSubEntity
    {
        public List<PropertyDescriptor> FieldDescriptors { get; } = new List<PropertyDescriptor>();
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return new PropertyDescriptorCollection(FieldDescriptors.ToArray()); }
        public string GetListName(PropertyDescriptor[] listAccessors) { return ""; }
    }

    public class CustomEntityManager<T> : MutableEntityManager where T : CustomSubEntity
    {
        internal CustomTable Table;

        internal CustomEntityManager(CustomTable table)
        {
            Table = table;
            Framework = table.Framework;
            Fields = table.Fields;
        }

        public Act.Framework.ComponentModel.DBFieldDescriptor[] GetFieldDescriptors() { return Fields.ToArray(); }

        public CustomEntityFieldDescriptor[] GetCustomEntityFieldDescriptors() { return Fields.Cast<CustomEntityFieldDescriptor>().ToArray(); }

        public CustomEntityFieldDescriptor GetCustomEntityFieldDescriptor(string name, FieldNameType nameType) { return (CustomEntityFieldDescriptor)FindField(name); }

        public CustomEntityList<T> GetCustomEntitiesByID(SortCriteria[] sort, Guid[] ids) { return ToList(Table.Rows.Where(r => ids.Contains(r.ID)), sort, null); }

        public CustomEntityList<T> GetCustomEntities(SortCriteria[] sort, IFilterCriteria[] filters) { return ToList(Table.Rows, sort, filters); }

        public T CreateCustomEntity()
        {
            return (T)new CustomSubEntity { ID = Guid.NewGuid(), Framework = Framework, Table = Table, RecordCreator = Framework.CurrentUser.Contact.ToString() };
        }

        public void DeleteCustomEntity(T record)
        {
            Table.Rows.RemoveAll(r => r.ID == record.ID);
        }

        internal static CustomEntityList<T> ToList(IEnumerable<CustomSubEntity> rows, SortCriteria[] sort, IFilterCriteria[] filters)
        {
            CustomEntityList<T> list = new CustomEntityList<T>();
            list.AddRange(Query.Run(rows, sort, filters).Select(r => (T)r.Copy()));
            return list;
        }
    }

    public class CustomSubEntityManager<T> : CustomEntityManager<T> where T : CustomSubEntity
    {
        internal CustomSubEntityManager(CustomTable table) : base(table) { }

        /// <summary>The records linked to the given contact or company.</summary>
        public CustomEntityList<T> GetCustomSubEntities(Entity parent, SortCriteria[] sort, IFilterCriteria[] filters)
        {
            Guid id = parent.ID;
            return ToList(Table.Rows.Where(r => r.ContactIds.Contains(id) || r.CompanyIds.Contains(id)), sort, filters);
        }
    }

    public class CustomEntitiesManager
    {
        internal List<CustomEntityDescriptor> Tables = new List<CustomEntityDescriptor>();

        public CustomEntityDescriptor GetEntityDescriptor(string name)
        {
            return Tables.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public CustomSubEntityManager<T> GetSubEntityManager<T>(CustomEntityDescriptor table) where T : CustomSubEntity
        {
            return table == null ? null : new CustomSubEntityManager<T>(table.Table);
        }

        public CustomEntityDescriptor[] GetCustomSubEntities() { return Tables.ToArray(); }
    }
}

namespace Act.Framework.Lookups
{
    public enum LogicalOperator { None, NotSet, And, Or }
    public enum OperatorEnum { EqualTo, BeginsWith, IsClosestMatch }

    public class CriteriaColumn
    {
        internal ContactFieldDescriptor Field;
    }

    public class Criteria
    {
        internal CriteriaColumn Column;
        internal OperatorEnum Operator;
        internal string Value;

        public Criteria(LogicalOperator logicalOperator, int openParens, int closeParens, CriteriaColumn column, OperatorEnum op, string value)
        {
            LogicalOperator = logicalOperator;
            Column = column;
            Operator = op;
            Value = value;
        }

        /// <summary>How this criterion joins the next one.</summary>
        public LogicalOperator LogicalOperator { get; set; }

        internal bool IsMatch(Contact contact)
        {
            string text = Convert.ToString(Column.Field.GetValue(contact)) ?? "";
            return Operator == OperatorEnum.BeginsWith
                ? text.StartsWith(Value ?? "", StringComparison.OrdinalIgnoreCase)
                : string.Equals(text, Value, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class ContactLookup
    {
        internal ContactList Contacts;
        public ContactList GetContacts(SortCriteria[] sort) { return ContactManager.ToList(Query.Run(Contacts, sort, null)); }
    }

    public class LookupManager
    {
        internal ActFramework Framework;

        public CriteriaColumn GetCriteriaColumn(ContactFieldDescriptor field) { return new CriteriaColumn { Field = field }; }

        /// <summary>Contacts matching the criteria, read left to right with each one's operator joining the next.</summary>
        public ContactLookup LookupContactsReplace(Criteria[] criteria, bool replace, bool showResults)
        {
            return new ContactLookup
            {
                Contacts = ContactManager.ToList(Framework.Contacts.Contacts.Where(c =>
                {
                    bool match = criteria[0].IsMatch(c);
                    for (int i = 1; i < criteria.Length; i++)
                        match = criteria[i - 1].LogicalOperator == LogicalOperator.And ? match && criteria[i].IsMatch(c) : match || criteria[i].IsMatch(c);
                    return match;
                }))
            };
        }
    }
}
