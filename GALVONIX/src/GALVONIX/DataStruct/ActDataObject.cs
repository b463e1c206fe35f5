/*
 * Defines the messages and result shapes exchanged by the program, plus SQL for its two tables.
 * ActDataObject carries a CommandType, the caller's user and domain, a field name and string
 * arguments. DataProcessor builds ActDataObjects for specific commands and converts them to and
 * from JSON with Newtonsoft.Json. ApiObject groups a passcode, an IsNew flag and one queue, status
 * and broadcast item. StatusAPIResult and QueueAPIResult pair a validity flag and details text
 * with lists of items.
 */
using System;
using System.Collections.Generic;

namespace GALVONIX.DataStruct
{
    /// <summary>
    /// A command message tagged with the identity of the Windows account that built it; its meaning
    /// depends on Command together with Args.
    /// </summary>
    public class ActDataObject
    {
        #region Properties
        CommandType command;

        public CommandType Command
        {
            get
            {
                return command;
            }
            set
            {
                command = value;
            }
        }

        string domain;

        public string Domain
        {
            get
            {
                return domain;
            }
            set
            {
                domain = value;
            }
        }

        string username;

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        string fieldName;

        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;
            }
        }

        /// <summary>
        /// Positional arguments whose meaning depends on Command; the DataProcessor factories store
        /// contact GUIDs here as strings, in input order.
        /// </summary>
        string[] args;

        public string[] Args
        {
            get
            {
                return args;
            }
            set
            {
                args = value;
            }
        }
        #endregion Properties

        /// <summary>
        /// Every new instance starts as CommandType.Null and is stamped with the current process's
        /// user and domain. During JSON deserialization Newtonsoft calls this constructor first, so
        /// fields missing from the JSON keep these local values rather than becoming null.
        /// </summary>
        public ActDataObject()
        {
            Command = CommandType.Null;
            Username = Environment.UserName;
            Domain = Environment.UserDomainName;
        }
    }
    /// <summary>
    /// Groups one queue, status and broadcast item with a passcode and an IsNew flag, so a single
    /// object can carry any of the three item kinds.
    /// </summary>
    public class ApiObject
    {
        #region Properties
        string passcode;

        public string Passcode
        {
            get
            {
                return passcode;
            }
            set
            {
                passcode = value;
            }
        }

        bool isNew;

        public bool IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                isNew = value;
            }
        }

        QueueItem queueItem;

        public QueueItem QueueItem
        {
            get
            {
                return queueItem;
            }
            set
            {
                queueItem = value;
            }
        }

        StatusItem statusItem;

        public StatusItem StatusItem
        {
            get
            {
                return statusItem;
            }
            set
            {
                statusItem = value;
            }
        }

        BroadcastItem broadcastItem;

        public BroadcastItem BroadcastItem
        {
            get
            {
                return broadcastItem;
            }
            set
            {
                broadcastItem = value;
            }
        }
        #endregion Properties

        /// <summary>
        /// All three items are created up front, so callers can set their fields directly without
        /// null checks.
        /// </summary>
        public ApiObject()
        {
            this.QueueItem = new QueueItem();
            this.StatusItem = new StatusItem();
            this.BroadcastItem = new BroadcastItem();
        }
    }
    public static class Constants
    {

        /// <summary>
        /// Two CREATE TABLE statements in one batch, separated only by whitespace. It has no
        /// existence check, so running it where the tables already exist fails. Both tables use an
        /// auto-incrementing integer Id, and only TBL_Queue requires ContactID and Date.
        /// </summary>
        public const string DB_SCHEMA = "Create Table TBL_Queue(\r\n                        Id int primary key identity(1,1),\r\n                        ContactID uniqueidentifier not null,             \r\n                        Date datetime not null,\r\n                        Category nvarchar(50),\r\n                        Priority nvarchar(100),\r\n                        Description nvarchar(256),\r\n                        CustomerNotes ntext,\r\n                        QueueItemNotes ntext,\r\n                        RecordCreator nvarchar(100),\r\n                        Status nvarchar(50),\r\n                        Deleted bit\r\n                    )\r\n                    Create Table TBL_Status(\r\n                        Id int primary key identity(1,1),\r\n                        Username nvarchar(100),\r\n                        Available bit,\r\n                        Message nvarchar(256),\r\n                        LastUpdated datetime\r\n                    )";
    }
    public static class DataProcessor
    {
        /// <summary>
        /// Produces a GoToContact command whose only argument is the contact GUID in its default
        /// hyphenated string form. The user and domain assignments repeat what the constructor
        /// already set.
        /// </summary>
        public static ActDataObject CreateGoToContactObject(Guid contactID)
        {
            ActDataObject actDataObject = new ActDataObject();
            actDataObject.Command = CommandType.GoToContact;
            actDataObject.Username = Environment.UserName;
            actDataObject.Domain = Environment.UserDomainName;
            actDataObject.Args = new string[]
            {
                contactID.ToString()
            };
            return actDataObject;
        }

        /// <summary>
        /// Adds one argument per GUID in array order, so an empty array yields an empty Args. A
        /// null array throws when the foreach starts.
        /// </summary>
        public static ActDataObject CreateLookupContactObject(Guid[] contactIDs)
        {
            ActDataObject actDataObject = new ActDataObject();
            actDataObject.Command = CommandType.LookupContacts;
            actDataObject.Username = Environment.UserName;
            actDataObject.Domain = Environment.UserDomainName;
            List<string> list = new List<string>();
            foreach (Guid guid in contactIDs)
            {
                list.Add(guid.ToString());
            }
            actDataObject.Args = list.ToArray();
            return actDataObject;
        }

        /// <summary>
        /// Same shape as the GoToContact factory: a single contact GUID argument, differing only in
        /// Command.
        /// </summary>
        public static ActDataObject CreateCreateTicketObject(Guid contactID)
        {
            ActDataObject actDataObject = new ActDataObject();
            actDataObject.Command = CommandType.CreateTicket;
            actDataObject.Username = Environment.UserName;
            actDataObject.Domain = Environment.UserDomainName;
            actDataObject.Args = new string[]
            {
                contactID.ToString()
            };
            return actDataObject;
        }

        /// <summary>
        /// For null or empty input, returns a default object (Command Null, current user and
        /// domain) instead of calling the parser. Otherwise the result comes from Json.NET, which
        /// throws on malformed JSON and returns null for the JSON literal null.
        /// </summary>
        public static ActDataObject DeserializeData(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return new ActDataObject();
            }
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ActDataObject>(data);
        }

        /// <summary>
        /// Counterpart of DeserializeData. With default settings, public properties are written and
        /// the Command enum is emitted as its numeric value, which DeserializeData reads back.
        /// </summary>
        public static string SerializeData(ActDataObject data)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(data);
        }
    }
    /// <summary>
    /// Response for status and broadcast calls. IsValid defaults to false until a producer sets it.
    /// </summary>
    [Serializable]
    public class StatusAPIResult
    {
        #region Properties
        bool isValid;

        public bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
            }
        }

        string details;

        public string Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
            }
        }

        List<StatusItem> statusItems;

        public List<StatusItem> StatusItems
        {
            get
            {
                return statusItems;
            }
            set
            {
                statusItems = value;
            }
        }

        List<BroadcastItem> broadcastItemList;

        public List<BroadcastItem> BroadcastItemList
        {
            get
            {
                return broadcastItemList;
            }
            set
            {
                broadcastItemList = value;
            }
        }

        BroadcastItem broadcastItemResult;

        public BroadcastItem BroadcastItemResult
        {
            get
            {
                return broadcastItemResult;
            }
            set
            {
                broadcastItemResult = value;
            }
        }
        #endregion Properties

        /// <summary>
        /// Details starts as an empty string and all collections start empty rather than null, so
        /// consumers can append or iterate immediately.
        /// </summary>
        public StatusAPIResult()
        {
            this.Details = "";
            this.StatusItems = new List<StatusItem>();
            this.BroadcastItemResult = new BroadcastItem();
            this.BroadcastItemList = new List<BroadcastItem>();
        }
    }
    /// <summary>
    /// Response for queue calls. Like StatusAPIResult, IsValid stays false unless it is set
    /// explicitly.
    /// </summary>
    [Serializable]
    public class QueueAPIResult
    {
        #region Properties
        bool isValid;

        public bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
            }
        }

        string details;

        public string Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
            }
        }

        List<QueueItem> queueItems;

        public List<QueueItem> QueueItems
        {
            get
            {
                return queueItems;
            }
            set
            {
                queueItems = value;
            }
        }
        #endregion Properties

        /// <summary>
        /// Starts with empty Details and an empty QueueItems list, so a result with nothing added
        /// serializes as an empty list rather than null.
        /// </summary>
        public QueueAPIResult()
        {
            this.Details = "";
            this.QueueItems = new List<QueueItem>();
        }
    }
}
