// Stand-in for the UI control library's bars (DevExpress.XtraBars): bar items that raise
// ItemClick, their links in groups and popup menus, the alert window and the toast manager.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    /// <summary>One place where an item is shown (a ribbon group or a popup menu).</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
            item.Links.Add(this);
        }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public string Caption { get { return Item.Caption; } }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { return Add(item, false); }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = new BarItemLink(item, beginGroup);
            Add(link);
            return link;
        }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
    }

    /// <summary>A command of a ribbon or menu; a click (or PerformClick) raises ItemClick.</summary>
    public class BarItem : Component
    {
        internal readonly List<BarItemLink> Links = new List<BarItemLink>();
        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public event ItemClickEventHandler ItemClick;

        /// <summary>Clicks the item as its first link.</summary>
        public void PerformClick()
        {
            OnClick(Links.Count > 0 ? Links[0] : null);
        }

        internal void OnClick(BarItemLink link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }
    }

    public enum BarButtonStyle { Default, DropDown }

    /// <summary>A button; with a DropDownControl it opens that popup menu (ActAsDropDown: the
    /// whole button does, after raising ItemClick).</summary>
    public class BarButtonItem : BarItem
    {
        public bool ActAsDropDown { get; set; }
        public BarButtonStyle ButtonStyle { get; set; }
        public PopupMenu DropDownControl { get; set; }
    }

    /// <summary>An editor in a bar; its Edit settings pick the editor, EditValue its value.</summary>
    public class BarEditItem : BarItem
    {
        public RepositoryItem Edit { get; set; }
        public object EditValue { get; set; }
    }

    public class BarListItem : BarItem { }

    public class BarStaticItem : BarItem { }

    public class BarItems : Collection<BarItem>
    {
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }
    }

    /// <summary>A menu of bar items, shown as a drop-down of a bar button.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }
        public string Name { get; set; }
        public Ribbon.RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class FormAssistant : Component { }
}

namespace DevExpress.XtraBars.Commands
{
    public class CommandBarGalleryDropDown : PopupMenu { }
}

namespace DevExpress.XtraBars.ToastNotifications
{
    public class ToastNotificationsManager : Component, ISupportInitialize
    {
        public ToastNotificationsManager(IContainer container) { container?.Add(this); }
        public string ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public interface IAlertControl { }

    public class AlertInfo
    {
        public AlertInfo(string caption, string text)
        {
            Caption = caption;
            Text = text;
        }
        public string Caption { get; set; }
        public string Text { get; set; }
        public bool AutoCloseFormOnClick { get; set; }
    }

    /// <summary>A small window with a caption and a text that closes itself after
    /// AutoFormDelay milliseconds, and on a click when the info says so.</summary>
    public class AlertForm : Form
    {
        readonly Timer closeTimer = new Timer();

        public AlertForm(Point location, IAlertControl control, AlertInfo info)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            Location = location;
            Size = new Size(350, 100);
            Text = info.Caption;
            Label label = new Label { Dock = DockStyle.Fill, Text = info.Text, Padding = new Padding(8) };
            label.Click += (s, e) => OnClick(e);
            Controls.Add(label);
            if (info.AutoCloseFormOnClick)
                Click += (s, e) => Close();
            closeTimer.Interval = 5000;
            closeTimer.Tick += (s, e) => Close();
        }

        public int AutoFormDelay
        {
            get { return closeTimer.Interval; }
            set { closeTimer.Interval = value; }
        }

        public void ShowForm(IWin32Window owner, Point location)
        {
            Location = location;
            Show(owner);
            closeTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
