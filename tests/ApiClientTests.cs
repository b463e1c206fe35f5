/*
 * Drives the status and queue API clients against an ApiServer started inside the test process and
 * reached through server.Url, checking that what one call writes the next call reads back. xUnit
 * builds a new instance for every test and disposes it afterwards, so each test starts its own
 * server and stops it in Dispose, and no item carries over from one test to another. The helpers
 * create an item with IsNew and the passcode set, then fetch the server's copy, because ids are
 * assigned on the server and later updates and deletes need them.
 */
using System;
using System.Linq;
using ApiClients;
using GALVONIX.DataStruct;
using QueueApi;
using WebApi;
using Xunit;

namespace GALVONIX.Tests
{
    // The status and queue web API clients against the API's stand-in on 127.0.0.1 at a free port.
    public class ApiClientTests : IDisposable
    {
        const string Passcode = "pass";
        /// <summary>
        /// Port 0 lets the server take any free port; the clients learn that port only through
        /// server.Url, and this field initializer runs before the constructor body that builds
        /// them.
        /// </summary>
        readonly ApiServer server = new ApiServer(0, Passcode);
        readonly StatusApiClient status;
        readonly QueueApiClient queue;

        public ApiClientTests()
        {
            status = new StatusApiClient(Passcode, server.Url);
            queue = new QueueApiClient(Passcode, server.Url);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        StatusItem PutStatus(string username)
        {
            var item = new StatusItem { Username = username, Message = "back at 10:30", LastUpdated = new DateTime(2020, 10, 20, 10, 30, 0, DateTimeKind.Utc) };
            status.PutApiObject(new ApiObject { Passcode = Passcode, IsNew = true, StatusItem = item });
            // Single with the username filter throws if the put did not land or landed twice, so
            // callers always get exactly one stored item for that user.
            return status.GetStatusItems().Single(s => s.Username == username);
        }

        [Fact]
        public void StatusIsPutAndReadBackThenUpdated()
        {
            StatusItem mine = PutStatus("ann");
            Assert.Equal("back at 10:30", mine.Message);
            // The expected value has no Kind, but DateTime equality compares ticks only, so this
            // passes whatever Kind the server hands back, as long as the clock value is unchanged.
            Assert.Equal(new DateTime(2020, 10, 20, 10, 30, 0), mine.LastUpdated);

            // The update need not carry the passcode: the client puts its own on.
            mine.Available = false;
            // There is no IsNew here, and the Single below proves the put replaced the stored item
            // rather than adding a second one.
            status.PutApiObject(new ApiObject { StatusItem = mine });

            Assert.False(status.GetStatusItems().Single().Available);
        }

        [Fact]
        public void BroadcastIsOfferedUntilTaken()
        {
            status.SendApiObject(new ApiObject { IsNew = true, BroadcastItem = new BroadcastItem { FromUsername = "ann", Message = "call 0800 100" } });
            BroadcastItem offered = status.GetStatus().BroadcastItemList.Single();
            Assert.Equal("call 0800 100", offered.Message);

            offered.TakenByUsername = "bob";
            // Setting TakenByUsername and sending the item back, again without IsNew, marks it
            // taken: the open broadcast list then comes back empty, yet the item is still found by
            // its sender's username.
            status.SendApiObject(new ApiObject { BroadcastItem = offered });

            Assert.Empty(status.GetStatus().BroadcastItemList);
            Assert.Equal("bob", status.GetBroadcastItem("ann").TakenByUsername);
        }

        [Fact]
        public void SigningOutDeletesTheUsersStatus()
        {
            PutStatus("ann");
            PutStatus("bob");

            // This call removes a status keyed by username, whatever its name says; the other
            // user's status must survive.
            status.DeleteQueueItemByKey("ann");

            Assert.Equal("bob", status.GetStatusItems().Single().Username);
        }

        [Fact]
        public void StatusIsDeletedById()
        {
            StatusItem ann = PutStatus("ann");
            PutStatus("bob");

            status.DeleteQueueItemById(ann.Id);

            Assert.Equal("bob", status.GetStatusItems().Single().Username);
        }

        QueueItem PostQueueItem(string description)
        {
            // Each item gets a fresh ContactID, so two posts in one test are distinct items;
            // lookup is by description, which the tests keep unique.
            queue.PostApiObject(new ApiObject { Passcode = Passcode, IsNew = true, QueueItem = new QueueItem { Description = description, ContactID = Guid.NewGuid() } });
            return queue.FetchQueueItems().Single(q => q.Description == description);
        }

        [Fact]
        public void QueueItemIsPostedAndFetched()
        {
            var sent = new QueueItem { Description = "printer", ContactID = Guid.NewGuid(), Date = new DateTime(2020, 1, 10, 8, 0, 0, DateTimeKind.Utc) };
            queue.PostApiObject(new ApiObject { Passcode = Passcode, IsNew = true, QueueItem = sent });

            QueueItem read = queue.FetchQueueItems().Single();
            Assert.Equal(sent.ContactID, read.ContactID);
            Assert.Equal(sent.Date, read.Date);
            Assert.Equal("printer", read.Description);
        }

        [Fact]
        public void QueueItemIsDeleted()
        {
            QueueItem first = PostQueueItem("printer");
            PostQueueItem("mail");

            queue.DeleteQueueItem(first.Id);

            Assert.Equal("mail", queue.FetchQueueItems().Single().Description);
        }

        [Fact]
        public void WrongPasscodeIsRefused()
        {
            // Assert.Throws requires the exact type Exception, not a subclass, and the message
            // must match; both clients are checked because each sends its own passcode.
            Assert.Equal("Wrong passcode", Assert.Throws<Exception>(() => new StatusApiClient("nope", server.Url).GetStatusItems()).Message);
            Assert.Equal("Wrong passcode", Assert.Throws<Exception>(() => new QueueApiClient("nope", server.Url).FetchQueueItems()).Message);
        }
    }
}
