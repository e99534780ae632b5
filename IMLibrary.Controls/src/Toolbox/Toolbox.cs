using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.Toolbox.Enum;

namespace IMLibrary.Controls.Toolbox
{
    /// <summary>
    /// Contact list: groups (Tab) that open and close with a click on their header, each with
    /// its items (Item) under it. A group's header shows its name and how many of its items are
    /// online; online items are added before the offline ones, which are drawn greyed. An item's
    /// Status other than Online is marked on its image. A click selects an item (drawn
    /// SelectItemHeight high with its SelectedImage), a double click raises DoubleClick. Items
    /// dragged onto another group that allows it move there unless DragItemBefore cancels.
    /// Once a group's FlickerIcons has been called, its items with HaveMessage blink.
    /// </summary>
    public class Toolbox : ScrollableControl
    {
        public delegate void DragItemBeforeEventHandler(object sender, ToolboxEventArgs e);

        public event DragItemBeforeEventHandler DragItemBefore;

        public class Item
        {
            private bool isOnline, haveMessage;
            private Status status;

            public Item(string text)
            {
                Text = text;
            }

            public Item(string text, Image image)
                : this(text)
            {
                Image = image;
            }

            internal string Text { get; private set; }

            public Image Image { get; set; }

            public Image NotSelectedImage { get; set; }

            public Image SelectedImage { get; set; }

            public string Signature { get; set; }

            public object Tag { get; set; }

            public Tab Owner { get; internal set; }

            public bool IsOnline
            {
                get { return isOnline; }
                set { isOnline = value; Changed(); }
            }

            public bool HaveMessage
            {
                get { return haveMessage; }
                set { haveMessage = value; Changed(); }
            }

            public Status Status
            {
                get { return status; }
                set { status = value; Changed(); }
            }

            private void Changed()
            {
                if (Owner != null) Owner.Changed();
            }
        }

        public class ItemCollection
        {
            private readonly Tab owner;
            internal readonly List<Item> List = new List<Item>();

            internal ItemCollection(Tab owner)
            {
                this.owner = owner;
            }

            public int Count
            {
                get { return List.Count; }
            }

            public int IndexOf(Item item)
            {
                return List.IndexOf(item);
            }

            /// <summary>Adds an online item before the first offline one, an offline one last.</summary>
            public void Add(Item item)
            {
                int index = item.IsOnline ? List.FindIndex(i => !i.IsOnline) : -1;
                Insert(index < 0 ? List.Count : index, item);
            }

            public void Insert(int index, Item item)
            {
                List.Insert(index, item);
                item.Owner = owner;
                owner.Changed();
            }

            public void Remove(Item item)
            {
                if (!List.Remove(item)) return;
                item.Owner = null;
                owner.Changed();
            }

            public void RemoveAt(int index)
            {
                Remove(List[index]);
            }
        }

        public class Tab
        {
            internal readonly Toolbox Toolbox;
            internal bool Opened;
            internal bool Flicker;

            internal Tab(Toolbox toolbox, string text)
            {
                Toolbox = toolbox;
                FactText = text;
                Opened = toolbox.opened;
                Items = new ItemCollection(this);
                AllowDelete = AllowDrag = AllowDropItem = true;
            }

            /// <summary>The group's name, without the counts its header shows.</summary>
            public string FactText { get; private set; }

            public ItemCollection Items { get; private set; }

            public object Tag { get; set; }

            public bool AllowDelete { get; set; }

            public bool AllowDrag { get; set; }

            /// <summary>Whether items may be dragged into this group.</summary>
            public bool AllowDropItem { get; set; }

            /// <summary>Makes the items of this group that have a message blink.</summary>
            public void FlickerIcons()
            {
                Flicker = true;
                Toolbox.timer.Start();
            }

            internal void Changed()
            {
                Toolbox.Relayout();
            }
        }

        public class TabCollection
        {
            internal readonly List<Tab> List = new List<Tab>();

            public int Count
            {
                get { return List.Count; }
            }

            public Tab this[int index]
            {
                get { return List[index]; }
            }
        }

        private struct Row
        {
            public Tab Tab;
            public Item Item;
            public Rectangle Bounds;
        }

        private const int HeaderHeight = 24;
        private readonly bool opened;
        private readonly TabCollection categories = new TabCollection();
        private readonly Timer timer = new Timer();
        private int itemHeight = 28, selectItemHeight = 48;
        private bool blink;
        private Item selected, pressed;
        private Point pressedAt;
        private bool dragging;

        /// <summary>opened: whether groups start open.</summary>
        public Toolbox(bool opened)
        {
            this.opened = opened;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            AutoScroll = true;
            timer.Interval = 400;
            timer.Tick += (s, e) =>
            {
                blink = !blink;
                Invalidate();
            };
        }

        public TabCollection Categories
        {
            get { return categories; }
        }

        public int ItemHeight
        {
            get { return itemHeight; }
            set { itemHeight = value; Relayout(); }
        }

        public int SelectItemHeight
        {
            get { return selectItemHeight; }
            set { selectItemHeight = value; Relayout(); }
        }

        public Item SelectedItem
        {
            get { return selected != null && selected.Owner != null && selected.Owner.Toolbox == this ? selected : null; }
        }

        public Tab AddGroup(string name)
        {
            return InsertGroup(name, categories.Count);
        }

        public Tab InsertGroup(string name, int index)
        {
            Tab tab = new Tab(this, name);
            categories.List.Insert(index, tab);
            Relayout();
            return tab;
        }

        /// <summary>Fills the parent and lays the list out.</summary>
        public void IniListBox()
        {
            Dock = DockStyle.Fill;
            Relayout();
        }

        private IEnumerable<Row> Rows()
        {
            int y = AutoScrollPosition.Y;
            foreach (Tab tab in categories.List)
            {
                yield return new Row { Tab = tab, Bounds = new Rectangle(0, y, ClientSize.Width, HeaderHeight) };
                y += HeaderHeight;
                if (!tab.Opened) continue;
                foreach (Item item in tab.Items.List)
                {
                    int h = item == selected ? selectItemHeight : itemHeight;
                    yield return new Row { Tab = tab, Item = item, Bounds = new Rectangle(0, y, ClientSize.Width, h) };
                    y += h;
                }
            }
        }

        private Row RowAt(Point p)
        {
            foreach (Row row in Rows())
                if (row.Bounds.Contains(p)) return row;
            return new Row();
        }

        private void Relayout()
        {
            int height = 0;
            foreach (Row row in Rows()) height = row.Bounds.Bottom - AutoScrollPosition.Y;
            AutoScrollMinSize = new Size(0, height);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            foreach (Row row in Rows())
            {
                Rectangle r = row.Bounds;
                if (!r.IntersectsWith(e.ClipRectangle)) continue;
                if (row.Item == null)
                {
                    int online = row.Tab.Items.List.FindAll(i => i.IsOnline).Count;
                    bool news = row.Tab.Flicker && !row.Tab.Opened && blink && row.Tab.Items.List.Exists(i => i.HaveMessage);
                    Point[] arrow = row.Tab.Opened
                        ? new[] { new Point(6, r.Y + 9), new Point(14, r.Y + 9), new Point(10, r.Y + 15) }
                        : new[] { new Point(8, r.Y + 7), new Point(14, r.Y + 12), new Point(8, r.Y + 17) };
                    g.FillPolygon(Brushes.Gray, arrow);
                    TextRenderer.DrawText(g, string.Format("{0} [{1}/{2}]", row.Tab.FactText, online, row.Tab.Items.Count), Font,
                        new Rectangle(18, r.Y, r.Width - 18, r.Height), news ? Color.OrangeRed : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    continue;
                }
                Item item = row.Item;
                if (item == selected) g.FillRectangle(Brushes.LightSteelBlue, r);
                int side = r.Height - 8;
                Rectangle pic = new Rectangle(8, r.Y + 4, side, side);
                Image image = (item == selected ? item.SelectedImage : item.NotSelectedImage) ?? item.Image;
                bool hidden = row.Tab.Flicker && item.HaveMessage && blink;
                if (image != null && !hidden)
                {
                    if (item.IsOnline) g.DrawImage(image, pic);
                    else
                        using (Bitmap small = new Bitmap(image, pic.Size))
                            ControlPaint.DrawImageDisabled(g, small, pic.X, pic.Y, BackColor);
                }
                if (item.IsOnline && item.Status != Status.Online)
                {
                    Brush mark = item.Status == Status.Away ? Brushes.Orange : item.Status == Status.Busy ? Brushes.Red : Brushes.Gray;
                    g.FillEllipse(mark, pic.Right - 7, pic.Bottom - 7, 8, 8);
                }
                Color color = item.IsOnline ? ForeColor : Color.Gray;
                int x = pic.Right + 6;
                bool two = !string.IsNullOrEmpty(item.Signature) && r.Height >= 36;
                TextRenderer.DrawText(g, item.Text, Font, new Rectangle(x, r.Y, r.Width - x, two ? r.Height / 2 : r.Height), color,
                    (two ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter) | TextFormatFlags.EndEllipsis);
                if (two)
                    TextRenderer.DrawText(g, item.Signature, Font, new Rectangle(x, r.Y + r.Height / 2, r.Width - x, r.Height / 2), Color.Gray,
                        TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left || e.Clicks > 1) return;
            Row row = RowAt(e.Location);
            if (row.Tab == null) return;
            if (row.Item == null)
            {
                row.Tab.Opened = !row.Tab.Opened;
                selected = null;
            }
            else
            {
                selected = pressed = row.Item;
                pressedAt = e.Location;
            }
            Relayout();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (pressed == null || e.Button != MouseButtons.Left) return;
            if (Math.Abs(e.X - pressedAt.X) + Math.Abs(e.Y - pressedAt.Y) > 4) dragging = true;
            Cursor = dragging ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragging) MoveItem(pressed, RowAt(e.Location).Tab);
            pressed = null;
            dragging = false;
            Cursor = Cursors.Default;
        }

        private void MoveItem(Item item, Tab target)
        {
            if (target == null || target == item.Owner || item.Owner == null || !target.AllowDropItem) return;
            ToolboxEventArgs args = new ToolboxEventArgs(target, item);
            if (DragItemBefore != null) DragItemBefore(this, args);
            if (args.Cancel) return;
            item.Owner.Items.Remove(item);
            target.Items.Add(item);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (SelectedItem != null) SelectedItem.HaveMessage = false;
            base.OnDoubleClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
