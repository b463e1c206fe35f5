// Stand-in for the UI control library's ribbon (DevExpress.XtraBars.Ribbon): the ribbon form,
// and a ribbon that shows its pages' groups as a tool strip whose buttons raise the items'
// ItemClick. Its look and option flags are plain properties.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlStyle { Default, Office2013, MacOffice }

    public enum ShowPageHeadersMode { Default, Show, Hide }

    public enum RibbonQuickAccessToolbarLocation { Default, Hidden }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    public class RibbonPageCategoryOptions
    {
        public bool ShowCaptions { get; set; }
    }

    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public DefaultBoolean AllowFormGlass { get; set; }
    }

    public class RibbonPageGroup : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (RibbonPageGroup group in groups)
                Add(group);
        }
    }

    public class RibbonPage : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        public void AddRange(RibbonPage[] pages)
        {
            foreach (RibbonPage page in pages)
                Add(page);
        }
    }

    /// <summary>The ribbon: its pages' groups are shown in one tool strip, group after group;
    /// a button raises its item's ItemClick, a drop-down button opens its popup menu, and a
    /// combo box edit item shows a combo box editor.</summary>
    public class RibbonControl : Control, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Controls.Add(strip);
        }

        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public BarEditItem SearchEditItem { get; } = new BarEditItem();
        public BarItems Items { get; } = new BarItems();
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public int MaxItemId { get; set; }
        /// <summary>
        /// The look and option flags from here down are only stored and never read in this stub,
        /// whereas the library's ribbon changes its style, page headers, quick access toolbar and
        /// buttons according to them.
        /// </summary>
        public RibbonControlStyle RibbonStyle { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public RibbonPageCategoryOptions OptionsPageCategories { get; } = new RibbonPageCategoryOptions();
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DefaultBoolean ShowFullScreenButton { get; set; }
        public bool ShowCategoryInCaption { get; set; }
        public bool ShowQatLocationSelector { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public bool AllowMinimizeRibbon { get; set; }

        public void BeginInit() { }

        public void EndInit() { BuildStrip(); }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BuildStrip();
        }

        /// <summary>
        /// Unlike the library's ribbon, which shows one page at a time under page-header tabs and
        /// gives each group a caption, this stub puts the groups of every page into one tool strip,
        /// separated only by separators, and shows no page or group text.
        /// </summary>
        void BuildStrip()
        {
            strip.Items.Clear();
            foreach (RibbonPage page in Pages)
            {
                foreach (RibbonPageGroup group in page.Groups)
                {
                    if (strip.Items.Count > 0)
                        strip.Items.Add(new ToolStripSeparator());
                    foreach (BarItemLink link in group.ItemLinks)
                        strip.Items.Add(CreateStripItem(link));
                }
            }
        }

        internal static ToolStripItem CreateStripItem(BarItemLink link)
        {
            BarItem item = link.Item;
            if (item is BarEditItem editItem && editItem.Edit is RepositoryItemComboBox comboBox)
            {
                ComboBoxEdit editor = new ComboBoxEdit(comboBox);
                editor.SelectedIndexChanged += (s, e) => editItem.EditValue = editor.EditValue;
                return new ToolStripControlHost(editor) { ToolTipText = item.Caption };
            }
            if (!(item is BarButtonItem button))
                return new ToolStripLabel(item.Caption);
            ToolStripItem stripItem;
            if (button.DropDownControl == null)
            {
                stripItem = new ToolStripButton();
                stripItem.Click += (s, e) => item.OnClick(link);
            }
            else if (button.ActAsDropDown)
            {
                ToolStripDropDownButton dropDown = new ToolStripDropDownButton();
                dropDown.DropDownOpening += (s, e) => { item.OnClick(link); FillDropDown(dropDown, button.DropDownControl); };
                FillDropDown(dropDown, button.DropDownControl);
                stripItem = dropDown;
            }
            else
            {
                ToolStripSplitButton split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => item.OnClick(link);
                split.DropDownOpening += (s, e) => FillDropDown(split, button.DropDownControl);
                FillDropDown(split, button.DropDownControl);
                stripItem = split;
            }
            stripItem.Text = item.Caption;
            stripItem.Image = item.ImageOptions.LargeImage ?? item.ImageOptions.Image;
            stripItem.TextImageRelation = TextImageRelation.ImageAboveText;
            return stripItem;
        }

        /// <summary>The menu's links are read when it opens, so items added later show too.</summary>
        static void FillDropDown(ToolStripDropDownItem owner, PopupMenu menu)
        {
            owner.DropDownItems.Clear();
            foreach (BarItemLink link in menu.ItemLinks)
            {
                if (link.BeginGroup && owner.DropDownItems.Count > 0)
                    owner.DropDownItems.Add(new ToolStripSeparator());
                owner.DropDownItems.Add(CreateStripItem(link));
            }
            if (owner.DropDownItems.Count == 0)
                owner.DropDownItems.Add(new ToolStripMenuItem("(none)") { Enabled = false });
        }
    }

    public class RibbonStatusBar : Control
    {
        /// <summary>
        /// This stub's status bar shows nothing, whereas the library's status bar holds and draws
        /// its own item links.
        /// </summary>
        public RibbonStatusBar() { Dock = DockStyle.Bottom; }
        public RibbonControl Ribbon { get; set; }
    }
}
