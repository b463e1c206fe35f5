using System.Drawing;

namespace GALVONIX.GlobalConfig
{
    //The colour a ticket list row takes for a priority
    public class ColorSettings
    {
        public string Priority { get; set; }
        public Color Color { get; set; }
    }
}
