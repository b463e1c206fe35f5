/*
 * Checks the service-ticket, support-contract and renewal queries of CustomTableManager against
 * the test database that ActTestDatabase logs on to. Each test gets a fresh logon through the
 * field initializer and builds its own manager over it. It then either creates records and reads
 * them back, or works on the fixture tickets and contracts named by the statically imported
 * members. Most assertions go through Numbers, which reduces a set of records to their ticket
 * numbers in the order the manager returns them, so the expected strings also pin that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using GALVONIX.DataStruct;
using Newtonsoft.Json.Linq;
using Xunit;
using static GALVONIX.Tests.ActTestDatabase;

namespace GALVONIX.Tests
{
    public class CustomTableManagerTests
    {
        readonly ActFramework framework = ActTestDatabase.LogOn();

        Contact ContactOf(Guid id) { return framework.Contacts.GetContactsByID(null, new[] { id })[0]; }

        static string Numbers(IEnumerable<CustomSubEntity> records, CustomTableManager m)
        {
            // Reads each record's ticket number through the manager's ticket-number descriptor and
            // joins the numbers with commas, keeping enumeration order.
            return string.Join(",", records.Select(r => m.GetValue(m.cefdSRTicketNumber, r)));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CreatesTicketForContactAndReadsItBack(bool fromQueue)
        {
            var m = new CustomTableManager(framework);
            // With a queue item, the item's status, notes, category and priority win over the
            // arguments, as the assertions below expect. Without one, the ticket starts as Open
            // with no notes and takes its category and priority from the arguments.
            var item = fromQueue ? new QueueItem { Description = "Printer jam", CustomerNotes = "Room 2", QueueItemNotes = "Called back", Status = "In Progress", Date = DateTime.UtcNow, Category = "Network", Priority = "Urgent" } : null;

            Guid id = m.CreateServiceRecord(ContactOf(Carl), "104", "Screen flickers", "High", "Hardware", item);

            Assert.True(m.DoesServiceRecordExist(id));
            Assert.Equal("104", m.GetTicketNumber(id));
            Assert.Equal(fromQueue ? "In Progress" : "Open", m.GetTicketStatus(id));
            Assert.Equal(fromQueue ? "Room 2" : "", m.GetCustomerNotes(id));
            Assert.Equal(fromQueue ? "Called back" : "", m.GetTicketNotes(id));
            Assert.Equal(new[] { "Ann Owner" }, m.GetTicketUsers(id));
            Assert.Equal(Carl, m.GetTicketContact(id).ID);
            Assert.Equal(DateTime.Now.Date, m.GetTicketDate(id).Date);
            Assert.False(m.GetBillableStatus(id));
            Assert.Equal(fromQueue ? "Network" : "Hardware", m.GetValue(m.cefdSRCategory, m.GetServiceRecordByID(id)));
            Assert.Equal(fromQueue ? "Urgent" : "High", m.GetValue(m.GetCFD("Priority"), m.GetServiceRecordByID(id)));
            // The new ticket must also show up among the service records of the company fetched
            // here, not only under the contact.
            Assert.Contains("104", Numbers(m.ServiceCustomTable.GetCustomSubEntities(framework.Companies.GetCompaniesByID(null, new[] { Acme })[0], null, null), m));
        }

        [Theory]
        [InlineData("Ticket Number", "startswith", "2", "204")]
        [InlineData("Ticket Number", "endswith", "15", "315")]
        [InlineData("Incident Description", "contains", "jam", "315")]
        [InlineData("Ticket Number", "valueishigherthan", "250", "315")]
        [InlineData("Customer Notes", "isnull/empty", "", "204")]
        public void FindsRenewalRecordsWithEachOperator(string field, string operation, string value, string expected)
        {
            var m = new CustomTableManager(framework);
            m.CreateServiceRecord(ContactOf(Carl), "204", "Screen flickers", "High", "Hardware", null);
            // This record's own description argument is blank, but its queue item's Description
            // fills in. That is why the contains-jam case finds 315 and not 204; the CustomerNotes
            // likewise leave only 204 for the null-or-empty case.
            m.CreateServiceRecord(ContactOf(Carl), "315", "", "Low", "Network", new QueueItem { Description = "Printer jam", CustomerNotes = "Room 2", Status = "Open", Date = DateTime.UtcNow, Category = "Network", Priority = "Low" });

            // Each case is set up so the operator alone separates the two new records: for
            // example, startswith 2 keeps 204, endswith 15 keeps 315, and 315 is the only number
            // above 250.
            var due = m.GetRenewalRecords(0, "Incident Date", new List<CustomFilterCriteria> { new CustomFilterCriteria { FieldName = field, ComparisonOperator = operation, Value = value } }, "Service");

            Assert.Equal(expected, Numbers(due, m));
        }

        [Fact]
        public void FindsContactsDueThatMeetTheCriteria()
        {
            string path = Write();
            JObject db = JObject.Parse(File.ReadAllText(path));
            ((JArray)db["ContactFields"]).Add(JObject.FromObject(new { Name = "Renewal", Type = "Date", Column = "Renewal" }));
            File.WriteAllText(path, db.ToString());
            var renewing = new ActFramework();
            renewing.LogOn(path, "ann", "pw");
            var m = new CustomTableManager(renewing);
            foreach (Contact c in renewing.Contacts.GetContacts(null))
                m.GetContactFieldDescriptors().First(f => f.DisplayName == "Renewal").SetValue(c, DateTime.Today.AddDays(5));

            // The company criterion then keeps only the two expected contacts, in the order
            // asserted.
            ContactList due = m.GetContacts(5, "Renewal", new List<CustomFilterCriteria> { new CustomFilterCriteria { FieldName = "Company", ComparisonOperator = "equalto", Value = "Acme" } });

            Assert.Equal(new[] { Carl, Cora }, due.Select(c => c.ID));
        }

        [Fact]
        public void UpdateOfSupportLinkedTicketRecountsTheContract()
        {
            var m = new CustomTableManager(framework);

            // The first string argument is what GetTicketNotes returns afterwards. Logging 2.5
            // hours on a ticket linked to a contract adds them to that contract's hours used and
            // counts one incident.
            m.UpdateServiceRecord(T101, true, true, "memo", "description", 2.5m, "Closed", "Ann Owner", "INV-1", "notes", new DateTime(2025, 1, 12),
                "", "Acme", framework.Contacts.GetContactsByID(null, new[] { Carl, Cora }), "Network", null);

            Assert.Equal("memo", m.GetTicketNotes(T101));
            Assert.Equal("Closed", m.GetTicketStatus(T101));
            Assert.True(m.GetBilledStatus(T101));
            Assert.Equal("Network", m.GetValue(m.cefdSRCategory, m.GetServiceRecordByID(T101)));
            Assert.Equal(2, m.GetTicketContacts(T101).Count);
            CustomSubEntity gold = m.GetLinkedSupportContract(T101);
            Assert.Equal("2.5", m.GetValue(m.cefdSPHoursUsed, gold));
            Assert.Equal("1", m.GetValue(m.cefdSPIncidentCount, gold));
            // Remaining contract time is read through the ticket's link, after the 2.5 hours are
            // booked.
            Assert.Equal(7.5, m.GetRemainingContractTime(T101));
        }

        [Fact]
        public void DeletesTicket()
        {
            var m = new CustomTableManager(framework);

            m.DeleteServiceRecord(T102);

            Assert.False(m.DoesServiceRecordExist(T102));
            // Deleting one ticket leaves the others in place; both checks are needed to rule out a
            // delete that removes too much.
            Assert.True(m.DoesServiceRecordExist(T101));
        }

        [Theory]
        [InlineData("all", "all", "all", "all", false, false, false, null, "101,102,103")]
        [InlineData("Ann Owner", "all", "all", "all", false, false, false, null, "101,102")]
        [InlineData("all", "Yes", "all", "all", false, false, false, null, "102")]
        [InlineData("all", "all", "False", "all", false, false, false, null, "103")]
        [InlineData("all", "all", "all", "Hardware", false, false, false, null, "101,103")]
        [InlineData("all", "all", "all", "all", true, false, false, null, "102")]
        [InlineData("all", "all", "all", "all", false, true, false, null, "101,103")]
        [InlineData("all", "all", "all", "all", false, false, true, null, "102")]
        [InlineData("all", "all", "all", "all", false, false, false, "Open|In Progress", "101,103")]
        public void ListsTicketsWithEachFilter(string owner, string billed, string billable, string category, bool february, bool allOpen, bool closedOnly, string statuses, string expected)
        {
            var m = new CustomTableManager(framework);
            // InlineData cannot carry a list, so statuses travel as one pipe-separated string.
            // Null means no status filter, and the flag passed as statuses != null is then false.
            List<string> chosen = statuses == null ? new List<string>() : statuses.Split('|').ToList();

            // Each case switches on one filter, and "all" leaves a string filter off. For example,
            // billed "Yes" leaves only 102, and the open-only flag gives the same 101,103 as
            // choosing Open and In Progress explicitly.
            var all = m.GetAllServiceRecords(owner, false, allOpen, closedOnly, billed, billable, february, new DateTime(2025, 2, 1), new DateTime(2025, 2, 28), statuses != null, chosen, category);
            var carls = m.GetContactServiceRecords(ContactOf(Carl), owner, false, allOpen, closedOnly, billed, billable, february, new DateTime(2025, 2, 1), new DateTime(2025, 2, 28), statuses != null, chosen, category);

            Assert.Equal(expected, Numbers(all, m));
            // For every filter, the contact's listing must equal the overall one minus 102, the
            // one fixture ticket that does not belong to this contact.
            Assert.Equal(string.Join(",", expected.Split(',').Where(n => n != "102")), Numbers(carls, m));
        }

        [Fact]
        public void OffersStatusAndPriorityOptions()
        {
            var m = new CustomTableManager(framework);

            Assert.Equal(new[] { "Open", "In Progress", "Closed" }, m.GetTicketStatusOptions());
            // The options must come back in exactly the order asserted, not sorted.
            Assert.Equal(new[] { "Low", "High" }, m.GetPriorities());
        }

        [Fact]
        public void LinksAndUnlinksSupportContract()
        {
            var m = new CustomTableManager(framework);

            // Linking another ticket to a contract makes the link, and the contract's remaining
            // time, readable through that ticket.
            m.AttachServiceToSupportRecord(T103, Bronze);
            Assert.True(m.IsTicketLinkedToSupport(T103));
            Assert.Equal(Bronze, m.GetLinkedSupportContract(T103).ID);
            Assert.Equal(3, m.GetRemainingContractTime(T103));

            m.AttachServiceToSupportRecord(T103, Guid.Empty);
            Assert.False(m.IsTicketLinkedToSupport(T103));
            Assert.Equal(-999, m.GetRemainingContractTime(T103));
        }

        [Theory]
        [InlineData(false, "Bronze,Gold,Silver")]
        [InlineData(true, "Bronze,Gold")]
        public void FindsContactsAndCompanysContracts(bool openOnly, string expected)
        {
            var m = new CustomTableManager(framework);

            DataTable contracts = m.FindContactSupportRecords(ContactOf(Carl), openOnly);

            // Rows are sorted by name before comparing because this check does not fix their
            // order; with openOnly set, the Silver contract drops out.
            Assert.Equal(expected, string.Join(",", contracts.Rows.Cast<DataRow>().Select(r => (string)r["Support Name"]).OrderBy(n => n)));
            // Column 0 holds the contract's id as text.
            Assert.Contains(Gold.ToString(), contracts.Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }
    }
}
