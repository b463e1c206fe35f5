// Stand-in for the CRM host program's framework (Act.Framework): logs on to a database kept in a
// JSON file (ActSample.json beside this folder's output, or a path) and holds it in memory:
// users, roles, teams, contacts, companies, pick lists, activities, histories, custom tables and
// the supplemental file folders (under ApplicationData).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Framework.Security;
using Act.Framework.SupplementalFiles;
using Act.Framework.Teams;
using Act.Framework.Users;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Act.Framework
{
    public class LockedDatabaseException : Exception
    {
        public LockedDatabaseException(string message) : base(message) { }
    }

    public class ActFramework
    {
        public bool IsLoggedOn { get; private set; }
        public string CurrentDatabase { get; private set; }
        public User CurrentUser { get; private set; }
        public UserManager Users { get; private set; }
        public RoleManager Roles { get; private set; }
        public TeamManager Teams { get; private set; }
        public ContactManager Contacts { get; private set; }
        public CompanyManager Companies { get; private set; }
        public GroupManager Groups { get; private set; }
        public OpportunityManager Opportunities { get; private set; }
        public CustomEntitiesManager CustomEntities { get; private set; }
        public PickListManager PickLists { get; private set; }
        public ActivityManager Activities { get; private set; }
        public HistoryManager Histories { get; private set; }
        public CalendarDelegateManager CalendarDelegates { get; private set; }
        public SupplementalFileManager SupplementalFileManager { get; private set; }
        public LookupManager Lookups { get; private set; }
        public FieldManager Fields { get; private set; }

        /// <summary>
        /// Opens a database: a JSON file's path, or the name of one in the Act folder beside the
        /// stand-in. A locked database, an unknown user or a wrong password is refused.
        /// </summary>
        public void LogOn(string database, string userName, string password)
        {
            string path = File.Exists(database) ? database
                : Path.Combine(Path.GetDirectoryName(typeof(ActFramework).Assembly.Location), "Act", database + ".json");
            DbFile db = JsonConvert.DeserializeObject<DbFile>(File.ReadAllText(path));
            if (db.Locked)
                throw new LockedDatabaseException("The database " + database + " is locked.");
            DbUser logon = db.Users.FirstOrDefault(u => string.Equals(u.UserLogOn, userName, StringComparison.OrdinalIgnoreCase));
            if (logon == null || (logon.Password ?? "") != (password ?? ""))
                throw new UnauthorizedAccessException("The user name or password is not valid.");

            CurrentDatabase = db.Name ?? Path.GetFileNameWithoutExtension(path);
            PickLists = new PickListManager { Lists = db.PickLists.Select(p => new PickList
            {
                ID = p.ID == Guid.Empty ? Guid.NewGuid() : p.ID, Name = p.Name, IsMultiSelect = p.MultiSelect,
                Items = p.Items.Select(i => new PickListItem { Value = i }).ToArray()
            }).ToList() };
            Contacts = Load(new ContactManager(), db.ContactFields, "Contact", (n, c, t, r) => new ContactFieldDescriptor(n, c, "Contact", t, r));
            Contacts.Contacts = db.Contacts.Select(r => Fill(new Contact { CompanyID = r.CompanyID }, r, Contacts)).ToList();
            Companies = Load(new CompanyManager(), db.CompanyFields, "Company", (n, c, t, r) => new MutableEntityFieldDescriptor(n, c, "Company", t, r));
            Companies.Companies = db.Companies.Select(r => Fill(new Company(), r, Companies)).ToList();
            Groups = Load(new GroupManager(), db.GroupFields, "Group", (n, c, t, r) => new MutableEntityFieldDescriptor(n, c, "Group", t, r));
            Opportunities = Load(new OpportunityManager(), db.OpportunityFields, "Opportunity", (n, c, t, r) => new MutableEntityFieldDescriptor(n, c, "Opportunity", t, r));
            CustomEntities = new CustomEntitiesManager();
            foreach (DbTable t in db.CustomTables)
            {
                CustomTable table = new CustomTable { Name = t.Name, DisplayName = t.DisplayName ?? t.Name, Framework = this };
                Load(new CustomSubEntityManager<CustomSubEntity>(table), t.Fields, t.Name, (n, c, ft, r) => new CustomEntityFieldDescriptor(n, c, t.Name, ft, r));
                foreach (DbRecord r in t.Records)
                    table.Rows.Add(Fill(new CustomSubEntity { Table = table, RecordCreator = r.RecordCreator, ContactIds = r.Contacts, CompanyIds = r.Companies }, r, table.Fields));
                CustomEntities.Tables.Add(new CustomEntityDescriptor { Table = table });
            }

            Roles = new RoleManager();
            Users = new UserManager { Users = db.Users.Select(u => new User
            {
                ID = u.ID, UserLogOn = u.UserLogOn, IsActive = u.Active, Role = Roles.GetRole(u.Role),
                Contact = Contacts.Contacts.FirstOrDefault(c => c.ID == u.ContactID)
            }).ToArray() };
            CurrentUser = Users.Users.First(u => u.UserLogOn == logon.UserLogOn);
            Teams = new TeamManager { Teams = db.Teams.Select(t => new Team
            {
                ID = t.ID, Name = t.Name, Members = Users.Users.Where(u => t.Members.Contains(u.UserLogOn, StringComparer.OrdinalIgnoreCase)).ToList()
            }).ToList() };
            Activities = new ActivityManager { Framework = this, Types = db.ActivityTypes.Select(a => new ActivityType { Name = a.Name, IsActive = a.Active }).ToList() };
            Activities.List = db.Activities.Select(a => (Activity)new ActivityTemplate
            {
                ActivityId = a.ActivityId, Manager = Activities, Type = Activities.GetActivityType(a.Type), StartTime = a.StartTime, EndTime = a.StartTime,
                Regarding = a.Regarding, ActivityContacts = Contacts.GetContactsByID(null, a.Contacts.ToArray())
            }).ToList();
            Histories = new HistoryManager { Types = db.HistoryTypes.Select(h => new HistoryType { Name = h.Name, IsActive = h.Active }).ToArray() };
            CalendarDelegates = new CalendarDelegateManager { Framework = this };
            SupplementalFileManager = new SupplementalFileManager { Workgroup = new SupplementalFileSet { Database = CurrentDatabase } };
            Lookups = new LookupManager { Framework = this };
            Fields = new FieldManager();
            IsLoggedOn = true;
        }

        public void LogOff()
        {
            IsLoggedOn = false;
        }

        T Load<T>(T manager, List<DbField> fields, string table, Func<string, string, FieldDataType, bool, MutableEntityFieldDescriptor> create) where T : MutableEntityManager
        {
            manager.Framework = this;
            foreach (DbField f in fields)
            {
                MutableEntityFieldDescriptor field = create(f.Name, f.Column ?? f.Name, f.Type, f.ReadOnly);
                PickList list = f.PickList == null ? null : PickLists.GetPickListByName(f.PickList);
                if (list != null)
                    field.Schema.Attributes.Items[FieldProperty.PickList] = new PickListAttribute { PickListID = list.ID, IsMultiSelect = list.IsMultiSelect };
                manager.Fields.Add(field);
            }
            return manager;
        }

        T Fill<T>(T entity, DbRecord record, MutableEntityManager manager) where T : Entity { return Fill(entity, record, manager.Fields); }

        T Fill<T>(T entity, DbRecord record, List<MutableEntityFieldDescriptor> fields) where T : Entity
        {
            entity.ID = record.ID == Guid.Empty ? Guid.NewGuid() : record.ID;
            entity.Framework = this;
            foreach (KeyValuePair<string, JToken> value in record.Fields)
            {
                MutableEntityFieldDescriptor field = fields.FirstOrDefault(f => string.Equals(f.ColumnName, value.Key, StringComparison.OrdinalIgnoreCase));
                entity.Values[value.Key] = value.Value.Type == JTokenType.Null ? null : value.Value.ToObject(field == null ? typeof(string) : field.PropertyType);
            }
            return entity;
        }

        // The database file's shape.
        class DbFile
        {
            public string Name;
            public bool Locked;
            public List<DbUser> Users = new List<DbUser>();
            public List<DbTeam> Teams = new List<DbTeam>();
            public List<DbField> ContactFields = new List<DbField>(), CompanyFields = new List<DbField>(), GroupFields = new List<DbField>(), OpportunityFields = new List<DbField>();
            public List<DbRecord> Contacts = new List<DbRecord>(), Companies = new List<DbRecord>();
            public List<DbTable> CustomTables = new List<DbTable>();
            public List<DbPickList> PickLists = new List<DbPickList>();
            public List<DbType> ActivityTypes = new List<DbType>(), HistoryTypes = new List<DbType>();
            public List<DbActivity> Activities = new List<DbActivity>();
        }

        class DbUser { public Guid ID, ContactID; public string UserLogOn, Password, Role; public bool Active = true; }
        class DbTeam { public Guid ID; public string Name; public List<string> Members = new List<string>(); }
        class DbField { public string Name, Column, PickList; public FieldDataType Type = FieldDataType.Character; public bool ReadOnly; }
        class DbRecord
        {
            public Guid ID, CompanyID;
            public string RecordCreator;
            public List<Guid> Contacts = new List<Guid>(), Companies = new List<Guid>();
            public Dictionary<string, JToken> Fields = new Dictionary<string, JToken>();
        }
        class DbTable { public string Name, DisplayName; public List<DbField> Fields = new List<DbField>(); public List<DbRecord> Records = new List<DbRecord>(); }
        class DbPickList { public Guid ID; public string Name; public bool MultiSelect; public List<string> Items = new List<string>(); }
        class DbType { public string Name; public bool Active = true; }
        class DbActivity { public Guid ActivityId; public string Type, Regarding; public DateTime StartTime; public List<Guid> Contacts = new List<Guid>(); }
    }
}

namespace Act.Framework.Security
{
    public class Role
    {
        public Guid RoleID { get; internal set; }
        public string Name { get; internal set; }
    }

    public class RoleManager
    {
        readonly Dictionary<string, Role> roles = new Dictionary<string, Role>(StringComparer.OrdinalIgnoreCase);
        public Role Role_Administrator { get { return GetRole("Administrator"); } }

        internal Role GetRole(string name)
        {
            name = name ?? "Standard";
            if (!roles.ContainsKey(name))
                roles[name] = new Role { RoleID = Guid.NewGuid(), Name = name };
            return roles[name];
        }
    }
}

namespace Act.Framework.Users
{
    public class User
    {
        public Guid ID { get; internal set; }
        public string UserLogOn { get; internal set; }
        public Contact Contact { get; internal set; }
        public Act.Framework.Security.Role Role { get; internal set; }
        public bool IsActive { get; internal set; }
        public override string ToString() { return UserLogOn; }
    }

    public class UserManager
    {
        public User[] Users { get; internal set; }
        public User[] ActiveUsers { get { return Users.Where(u => u.IsActive).ToArray(); } }
    }
}

namespace Act.Framework.Teams
{
    public class Team
    {
        internal List<User> Members;
        public Guid ID { get; internal set; }
        public string Name { get; internal set; }
        public bool ContainsUser(User user) { return Members.Any(u => u.ID == user.ID); }
        public override string ToString() { return Name; }
    }

    public class TeamManager
    {
        internal List<Team> Teams;
        public Team GetTeam(Guid id) { return Teams.FirstOrDefault(t => t.ID == id); }
        public Team[] GetTeams() { return Teams.ToArray(); }
    }
}

namespace Act.Framework.PickLists
{
    public class PickListItem
    {
        public object Value { get; internal set; }
        public override string ToString() { return Convert.ToString(Value); }
    }

    public class PickList
    {
        public Guid ID { get; internal set; }
        public string Name { get; internal set; }
        public bool IsMultiSelect { get; internal set; }
        public PickListItem[] Items { get; internal set; }
    }

    public class PickListManager
    {
        internal List<PickList> Lists;
        public PickList GetPickListByName(string name) { return Lists.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public PickList GetPickList(Guid id) { return Lists.FirstOrDefault(p => p.ID == id); }
    }
}

namespace Act.Framework.Histories
{
    public class HistoryType
    {
        public string Name { get; internal set; }
        public bool IsActive { get; internal set; }
        public override string ToString() { return Name; }
    }

    public class HistoryManager
    {
        internal HistoryType[] Types;
        public HistoryType[] GetHistoryTypes(bool includeSystem, bool includeUser) { return Types; }
    }
}

namespace Act.Framework.CalendarDelegates
{
    public class CalendarDelegateGrantor
    {
        public User User { get; internal set; }
        public override string ToString() { return User == null ? "" : User.Contact.ToString(); }
    }

    public class CalendarDelegateManager
    {
        internal ActFramework Framework;
        public CalendarDelegateGrantor GetCalendarDelegateGrantorByAccessorId(Guid userId)
        {
            return new CalendarDelegateGrantor { User = Framework.Users.Users.FirstOrDefault(u => u.ID == userId) };
        }
    }
}

namespace Act.Framework.Activities
{
    public enum StandardActivityType { Call, Meeting, ToDo }
    public enum FirstInstanceRestriction { None }

    public class ActivityType
    {
        public string Name { get; internal set; }
        public bool IsActive { get; internal set; }
        public override string ToString() { return Name; }
    }

    public class Activity
    {
        public Guid ActivityId { get; internal set; }
        public ActivityType Type { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Regarding { get; set; }
        public string Details { get; set; }
        public bool IsAlarmed { get; set; }
        public int LeadMinutes { get; set; }
        public CalendarDelegateGrantor Organizer { get; set; }
        public ContactList ActivityContacts { get; internal set; } = new ContactList();
    }

    /// <summary>A new or changed activity: Update saves it.</summary>
    public class ActivityTemplate : Activity
    {
        internal ActivityManager Manager;
        public void Update()
        {
            if (!Manager.List.Contains(this))
                Manager.List.Add(this);
        }
    }

    public class ActivityManager
    {
        internal ActFramework Framework;
        internal List<ActivityType> Types;
        internal List<Activity> List;

        public ActivityType[] GetActivityTypes() { return Types.ToArray(); }
        public ActivityType GetActivityType(string name) { return Types.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public ActivityType GetActivityType(StandardActivityType type) { return GetActivityType(type.ToString()) ?? Types.FirstOrDefault(); }
        public ActivityTemplate CreateActivity() { return new ActivityTemplate { ActivityId = Guid.NewGuid(), Manager = this }; }
        public Activity[] GetActivitiesForContact(Contact contact, FirstInstanceRestriction restriction) { return List.Where(a => a.ActivityContacts.Any(c => c.ID == contact.ID)).ToArray(); }
        public Activity[] GetActivityInstancesByActivityId(Guid[] ids) { return List.Where(a => ids.Contains(a.ActivityId)).ToArray(); }
        internal void Delete(Activity activity) { List.RemoveAll(a => a.ActivityId == activity.ActivityId); }
    }
}

namespace Act.Framework.SupplementalFiles
{
    public enum SupplementalType { Documents, Templates, Reports, Layouts }

    /// <summary>A set of supplemental file folders: ApplicationData\ActSupplementalFiles\database\type.</summary>
    public class SupplementalFileSet
    {
        internal string Database;
        public string GetTypePath(SupplementalType type, bool create)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ActSupplementalFiles", Database, type.ToString());
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }
    }

    public class SupplementalFileManager
    {
        public SupplementalFileSet Workgroup { get; internal set; }
    }
}
