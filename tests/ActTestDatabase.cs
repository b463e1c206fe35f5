/*
 * Builds the small CRM database the tests log on to. Write assembles users, field definitions,
 * companies, contacts, pick lists and two custom tables (Service tickets and Support contracts) as
 * one anonymous object. It serializes that object with Json.NET, saves it under a new temp file
 * name and returns the path, and LogOn hands that path to a new ActFramework signed in as ann. The
 * public Guid fields are the record IDs tests compare against. G builds them, so they are the same
 * in every run, while each Write still produces a file of its own.
 */
using System;
using System.IO;
using Act.Framework;
using Newtonsoft.Json;

namespace GALVONIX.Tests
{
    /// <summary>
    /// A small CRM database of the tests' own: the user Ann Owner (administrator); Carl and Cora
    /// Client of Acme; tickets 101 (Carl, Open, linked to contract Gold), 102 (Cora, Closed),
    /// 103 (Carl, In Progress) and one without a number; contracts Gold (Carl's), Silver
    /// (Acme's, Closed) and Bronze (Acme's, Active).
    /// </summary>
    static class ActTestDatabase
    {
        /// <summary>
        /// Each ID is G of a small distinct number, so tests can refer to a record by name; G(24),
        /// the ticket without a number, and G(41), the user, are used below without a named field.
        /// </summary>
        public static readonly Guid Ann = G(1), Carl = G(2), Cora = G(3), Acme = G(11), Help = G(12);
        public static readonly Guid T101 = G(21), T102 = G(22), T103 = G(23), Gold = G(31), Silver = G(32), Bronze = G(33);

        /// <summary>
        /// Puts n in the first four bytes and zero everywhere else, so G(2) is
        /// 00000002-0000-0000-0000-000000000000 in every run, and two different values of n never
        /// give the same Guid.
        /// </summary>
        static Guid G(int n) { return new Guid(n, 0, 0, new byte[8]); }

        /// <summary>
        /// Describes one field; the column falls back to the field name and the type to Character,
        /// so F("Incident Date", "DateTime") gives Name and Column both "Incident Date" with Type
        /// "DateTime".
        /// </summary>
        static object F(string name, string type = "Character", string column = null) { return new { Name = name, Type = type, Column = column ?? name }; }

        /// <summary>
        /// A contact carries its company twice, as CompanyID and as the Company text field, so both
        /// must be passed and must agree.
        /// </summary>
        static object Person(Guid id, Guid company, string name, string companyName, string email)
        {
            return new { ID = id, CompanyID = company, Fields = new { Contact = name, Company = companyName, Email = email } };
        }

        /// <summary>
        /// Every ticket is tied to Acme whatever its contact; Support holds the contract ID as
        /// text, or the empty string when Guid.Empty is passed, as for tickets 102, 103 and the
        /// unnumbered one.
        /// </summary>
        static object Ticket(Guid id, Guid contact, string number, string status, string owner, bool billed, bool billable, string category, string date, decimal duration, Guid support)
        {
            // Fields is a Record rather than an anonymous type because field names such as "Ticket
            // Number" and "Incident Duration (Min)" hold spaces and brackets, which C# member
            // names cannot.
            return new
            {
                ID = id, Contacts = new[] { contact }, Companies = new[] { Acme },
                Fields = new Record
                {
                    ["Ticket Number"] = number, ["Ticket Status"] = status, ["Ticket Owner"] = owner, ["Billed"] = billed, ["Billable"] = billable,
                    ["Ticket Category"] = category, ["Incident Date"] = date, ["Incident Duration (Min)"] = duration,
                    ["Support"] = support == Guid.Empty ? "" : support.ToString(),
                }
            };
        }

        /// <summary>
        /// Remaining Hours starts equal to Contract Hours, so Gold shows 10 of 10 hours left; the
        /// table's Hours Used and Incident Count fields are left unset in every record.
        /// </summary>
        static object Contract(Guid id, Guid[] contacts, Guid[] companies, string name, string status, decimal hours)
        {
            return new
            {
                ID = id, Contacts = contacts, Companies = companies,
                Fields = new Record { ["Support Name"] = name, ["Support Status"] = status, ["Contract Hours"] = hours, ["Remaining Hours"] = hours }
            };
        }

        /// <summary>
        /// A named dictionary type so the record initializers above can use string keys; it adds
        /// nothing to Dictionary.
        /// </summary>
        class Record : System.Collections.Generic.Dictionary<string, object> { }

        /// <summary>Logs Ann (password "pw") on to a fresh copy of the database.</summary>
        public static ActFramework LogOn()
        {
            var framework = new ActFramework();
            // Write runs on every call, so each framework opens its own file and one test's
            // changes never reach another's.
            framework.LogOn(Write(), "ann", "pw");
            return framework;
        }

        /// <summary>Writes the database into a fresh file and gives its path.</summary>
        public static string Write()
        {
            // The user's ContactID points at the Ann contact, and the e-mail contact field is
            // defined under the name "37502" with column Email, so lookups by field name must use
            // that string as it stands.
            var db = new
            {
                Users = new[] { new { ID = G(41), UserLogOn = "ann", Password = "pw", Role = "Administrator", ContactID = Ann } },
                ContactFields = new[] { F("Contact"), F("Company"), F("37502", "Email", "Email") },
                CompanyFields = new[] { F("Company"), F("City") },
                Companies = new[] { new { ID = Acme, Fields = new { Company = "Acme", City = "Riverton" } }, new { ID = Help, Fields = new { Company = "Help Desk", City = "" } } },
                Contacts = new[]
                {
                    Person(Ann, Help, "Ann Owner", "Help Desk", "ann@help.example"),
                    Person(Carl, Acme, "Carl Client", "Acme", "carl@acme.example"),
                    Person(Cora, Acme, "Cora Client", "Acme", "cora@acme.example"),
                },
                PickLists = new[]
                {
                    new { Name = "Q-PRIORITY", Items = new[] { "Low", "High" } },
                    new { Name = "Service-Record-Status", Items = new[] { "Open", "In Progress", "Closed" } },
                },
                CustomTables = new object[]
                {
                    new
                    {
                        // Ticket Status values come from the Service-Record-Status pick list, and
                        // Ticket Owner may list several names joined by ";", as ticket 102 does.
                        Name = "Service",
                        Fields = new[]
                        {
                            F("Ticket Number"), F("Incident Date", "DateTime"), F("Incident Description"), F("Support"), F("Incident Duration (Min)", "Decimal"),
                            F("Incident Memo", "Memo"), F("Resolved Y/N", "YesNo"), F("Completed", "YesNo"), F("Service Record ID", "Number"), F("Billed", "YesNo"),
                            F("Billable", "YesNo"), F("Ticket Status"), F("Ticket Owner"), F("Invoice Number"), F("Customer Notes", "Memo"), F("Ticket Category"),
                            F("Latest Follow Up Activity"), F("Company"), F("Priority"),
                        },
                        Records = new[]
                        {
                            Ticket(T101, Carl, "101", "Open", "Ann Owner", false, true, "Hardware", "2025-01-10T09:00:00", 1.5m, Gold),
                            Ticket(T102, Cora, "102", "Closed", "Bob Tech;Ann Owner", true, true, "Software", "2025-02-10T09:00:00", 0.5m, Guid.Empty),
                            Ticket(T103, Carl, "103", "In Progress", "Bob Tech", false, false, "Hardware", "2025-03-10T09:00:00", 0m, Guid.Empty),
                            Ticket(G(24), Carl, "", "Open", "Ann Owner", false, false, "Hardware", "2025-03-11T09:00:00", 0m, Guid.Empty),
                        },
                    },
                    new
                    {
                        Name = "Support",
                        Fields = new[]
                        {
                            F("Completed", "YesNo"), F("Support Status"), F("Support Name"), F("Contract Hours", "Decimal"), F("Remaining Hours", "Decimal"),
                            F("Hours Used", "Decimal"), F("Incident Count", "Number"), F("Support Type"), F("Renewal Date", "Date"),
                        },
                        Records = new[]
                        {
                            Contract(Gold, new[] { Carl }, new Guid[0], "Gold", "Active", 10m),
                            Contract(Silver, new Guid[0], new[] { Acme }, "Silver", "Closed", 5m),
                            Contract(Bronze, new Guid[0], new[] { Acme }, "Bronze", "Active", 3m),
                        },
                    },
                },
            };
            // A new Guid in the name keeps repeated or parallel calls from overwriting one
            // another's file; the files stay in the temp folder after the call.
            string path = Path.Combine(Path.GetTempPath(), "ActTestDatabase-" + Guid.NewGuid() + ".json");
            File.WriteAllText(path, JsonConvert.SerializeObject(db));
            return path;
        }
    }
}
