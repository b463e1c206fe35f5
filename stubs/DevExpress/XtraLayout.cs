// Stand-in for the UI control library's layout controls (DevExpress.XtraLayout,
// DevExpress.XtraDataLayout): a layout control that stacks its items (a caption and an editor
// each), and a data layout control that makes an item and an editor for each field of its
// data source, letting FieldRetrieving pick the editor type. Layouts are saved to and restored
// from the stand-in's own XML (item name, caption, visibility and order).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; } = "";
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool TextVisible { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Size Size { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>An item showing a control with its caption.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
    }

    public class LayoutControlGroup : LayoutControlItem
    {
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
    }

    /// <summary>Shows the items of Root one under another: caption on the left, control on the
    /// right, scrolling when they don't fit.</summary>
    public class LayoutControl : ScrollableControl, ISupportInitialize
    {
        LayoutControlGroup root;

        public LayoutControl()
        {
            AutoScroll = true;
            Root = new LayoutControlGroup { Name = "Root" };
        }

        /// <summary>Every item: the root group and the items in it.</summary>
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();

        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                Items.Remove(root);
                root = value;
                Items.Insert(0, value);
            }
        }

        internal LayoutControlItem AddItem(string text, Control control)
        {
            LayoutControlItem item = new LayoutControlItem { Name = "item" + Items.Count, Text = text, Control = control };
            Root.Items.Add(item);
            Items.Add(item);
            Controls.Add(control);
            ArrangeItems();
            return item;
        }

        /// <summary>Writes each item's name, caption and visibility, in order.</summary>
        public void SaveLayoutToXml(string xmlFile)
        {
            new XElement("Layout", Root.Items.Select(i => new XElement("Item",
                new XAttribute("Name", i.Name), new XAttribute("Text", i.Text ?? ""), new XAttribute("Visible", i.Visible)))).Save(xmlFile);
        }

        /// <summary>Gives the items named in the file their caption, visibility and order.</summary>
        public void RestoreLayoutFromXml(string xmlFile)
        {
            List<BaseLayoutItem> ordered = new List<BaseLayoutItem>();
            foreach (XElement element in XElement.Load(xmlFile).Elements("Item"))
            {
                BaseLayoutItem item = Root.Items.FirstOrDefault(i => i.Name == (string)element.Attribute("Name"));
                if (item == null)
                    continue;
                item.Text = (string)element.Attribute("Text");
                item.Visible = (bool)element.Attribute("Visible");
                ordered.Add(item);
            }
            ordered.AddRange(Root.Items.Except(ordered).ToList());
            Root.Items.Clear();
            Root.Items.AddRange(ordered);
            ArrangeItems();
        }

        public void BeginInit() { }

        public void EndInit() { ArrangeItems(); }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ArrangeItems();
        }

        internal void ArrangeItems()
        {
            const int captionWidth = 130, gap = 4;
            int top = gap;
            foreach (LayoutControlItem item in Root.Items.OfType<LayoutControlItem>())
            {
                if (item.Control == null)
                    continue;
                item.Control.Visible = item.Visible;
                if (!item.Visible)
                    continue;
                item.Control.Location = new Point(captionWidth + gap + AutoScrollPosition.X, top + AutoScrollPosition.Y);
                item.Control.Width = Math.Max(50, ClientSize.Width - captionWidth - 3 * gap);
                top += item.Control.Height + gap;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (LayoutControlItem item in Root.Items.OfType<LayoutControlItem>())
            {
                if (item.Control != null && item.Visible && item.TextVisible)
                    TextRenderer.DrawText(e.Graphics, item.Text, Font, new Point(4, item.Control.Top + 3), ForeColor);
            }
        }
    }
}

namespace DevExpress.XtraDataLayout
{
    public class FieldRetrievingEventArgs : EventArgs
    {
        public string FieldName { get; internal set; }
        public Type EditorType { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>RetrieveFields makes, for each field of DataSource, an editor of the type that
    /// FieldRetrieving picks (a TextEdit when none does) and a layout item named "ItemFor" and
    /// the field name, captioned with the field's display name.</summary>
    public class DataLayoutControl : LayoutControl
    {
        public object DataSource { get; set; }

        public event EventHandler<FieldRetrievingEventArgs> FieldRetrieving;

        public void RetrieveFields()
        {
            SuspendLayout();
            foreach (PropertyDescriptor field in ListBindingHelper.GetListItemProperties(DataSource))
            {
                FieldRetrievingEventArgs e = new FieldRetrievingEventArgs { FieldName = field.Name, EditorType = typeof(TextEdit) };
                FieldRetrieving?.Invoke(this, e);
                Control editor = (Control)Activator.CreateInstance(e.EditorType);
                editor.Name = field.Name;
                LayoutControlItem item = AddItem(field.DisplayName, editor);
                item.Name = "ItemFor" + field.Name;
            }
            ResumeLayout();
        }
    }
}
