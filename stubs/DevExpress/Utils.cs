// Stand-in for the UI control library's shared types (DevExpress.Utils, DevExpress.Data):
// the enums, appearance and menu-manager members that this repo's forms use.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum Trimming { Default, None }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public Trimming Trimming { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
        public bool UseBackColor { get; set; }
    }

    /// <summary>Colours and text options of one element; a grid cell's style is one.</summary>
    public class AppearanceObject
    {
        Color backColor = Color.Empty;
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Options.UseBackColor = true; }
        }
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>What an editor container takes as its menu manager (the ribbon is one).</summary>
    public interface IDXMenuManager { }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, String }
}
