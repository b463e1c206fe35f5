/*
 * Serializable per-user availability record with a message and last-change time.
 */
using System;

namespace GALVONIX.DataStruct
{

    [Serializable]
    public class StatusItem
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public bool Available { get; set; }
        public string Message { get; set; }
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// A new item starts available, with empty strings and its UTC creation time.
        /// </summary>
        public StatusItem()
        {
            Username = "";
            Available = true;
            Message = "";
            LastUpdated = DateTime.UtcNow;
        }
    }
}
