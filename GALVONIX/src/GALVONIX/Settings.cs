using System;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;

namespace GALVONIX
{
    /// <summary>
    /// The ticket list's user settings: its window's place and size and the last owner filter,
    /// kept as JSON in the user's application-data folder. Until saved, the window opens at the
    /// designed size.
    /// </summary>
    public class Settings
    {
        static Settings defaultInstance;

        public static Settings Default
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = Load();
                }
                return defaultInstance;
            }
        }

        public Point TicketListLocation { get; set; } = new Point(50, 50);
        public Size TicketListSize { get; set; } = new Size(1043, 616);
        public string LastUsedFilter { get; set; }

        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ticketlist.json"); }
        }

        static Settings Load()
        {
            if (File.Exists(FilePath))
            {
                return JsonConvert.DeserializeObject<Settings>(File.ReadAllText(FilePath)) ?? new Settings();
            }
            return new Settings();
        }

        public void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(this));
        }
    }
}
