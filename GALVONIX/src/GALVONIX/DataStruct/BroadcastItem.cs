/*
 * Serializable record of a broadcast message with its sender, the user who took it, a cleared flag
 * and a last-change time.
 */
using System;

namespace GALVONIX.DataStruct
{

    [Serializable]
    public class BroadcastItem
    {
        public int Id { get; set; }
        public string FromUsername { get; set; }
        public string TakenByUsername { get; set; }
        public bool IsCleared { get; set; }
        public string Message { get; set; }
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Strings start empty rather than null, and LastUpdated is stamped in UTC at construction.
        /// </summary>
        public BroadcastItem()
        {
            FromUsername = "";
            TakenByUsername = "";
            IsCleared = false;
            Message = "";
            LastUpdated = DateTime.UtcNow;
        }
    }
}
