/*
 * Serializable record of a queued work item tied to a contact by Guid, holding category, priority
 * and status as free text, two sets of notes, an edit-lock flag with its holder's name, and a
 * deleted flag.
 */
using System;

namespace GALVONIX.DataStruct
{

    [Serializable]
    public class QueueItem
    {
        public int Id { get; set; }
        public Guid ContactID { get; set; }
        public DateTime Date { get; set; }
        public string Category { get; set; }
        public string Priority { get; set; }
        public string Description { get; set; }
        public string CustomerNotes { get; set; }
        public string QueueItemNotes { get; set; }
        public string RecordCreator { get; set; }
        public bool BeingEdited { get; set; }
        public string BeingEditedBy { get; set; }
        public string Status { get; set; }
        public bool Deleted { get; set; }

        /// <summary>
        /// Every string starts empty, never null, and Date takes the UTC creation time; ContactID
        /// stays Guid.Empty and both flags stay false.
        /// </summary>
        public QueueItem()
        {
            Category = "";
            Priority = "";
            Description = "";
            CustomerNotes = "";
            QueueItemNotes = "";
            RecordCreator = "";
            BeingEditedBy = "";
            Status = "";
            Date = DateTime.UtcNow;
        }
    }
}
