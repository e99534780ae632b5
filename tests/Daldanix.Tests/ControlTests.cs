/*
 * Tests two custom controls without a real mouse: Toolbox's ordering of online items and its drag
 * of an item between groups, and EmotionContainer's mapping of a click to a face. Small subclasses
 * reach the protected mouse handlers and feed them made-up MouseEventArgs, so no window has to be
 * shown.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.EmotionPanel;
using IMLibrary.Controls.Toolbox;
using Xunit;

namespace Daldanix.Tests
{
    public class ControlTests
    {
        private class MouseToolbox : Toolbox
        {
            /// <summary>
            /// base(true) and 30-pixel item heights fix the row layout that the drag test's
            /// coordinates rely on.
            /// </summary>
            public MouseToolbox() : base(true)
            {
                Size = new Size(200, 300);
                ItemHeight = SelectItemHeight = 30;
            }

            public void Drag(int fromY, int toY)
            {
                // Down, one move and up, all at x = 50, make a single drag from fromY to toY.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 50, fromY, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 50, toY, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 50, toY, 0));
            }
        }

        private class MouseEmotions : EmotionContainer
        {
            public void ClickAt(int x, int y)
            {
                OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        [Fact]
        public void ToolboxAddsOnlineItemsBeforeOfflineOnes()
        {
            using (var box = new Toolbox(false))
            {
                var items = box.AddGroup("friends").Items;
                var off1 = new Toolbox.Item("off1");
                var off2 = new Toolbox.Item("off2");
                var on1 = new Toolbox.Item("on1") { IsOnline = true };
                var on2 = new Toolbox.Item("on2") { IsOnline = true };
                items.Add(off1);
                items.Add(on1);
                items.Add(off2);
                items.Add(on2);
                // Added off, on, off, on, the items should end with both online ones first, each
                // kind keeping the order it was added in.
                Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { items.IndexOf(on1), items.IndexOf(on2), items.IndexOf(off1), items.IndexOf(off2) });
            }
        }

        [Fact]
        public void ToolboxMovesADraggedItemUnlessDragItemBeforeCancels()
        {
            using (var box = new MouseToolbox())
            {
                // Rows: header "friends" 0-24, the item 24-54, header "blacklist" 54-78.
                var friends = box.AddGroup("friends");
                var blacklist = box.AddGroup("blacklist");
                var item = new Toolbox.Item("10001");
                friends.Items.Add(item);
                var seen = new List<string>();
                bool cancel = true;
                box.DragItemBefore += (s, e) =>
                {
                    seen.Add(e.Item.Owner.FactText + ">" + e.Tab.FactText);
                    e.Cancel = cancel;
                };

                // With cancel set, dropping at y 60, inside the blacklist header, asks
                // DragItemBefore and leaves the item in friends.
                box.Drag(30, 60);
                Assert.Same(friends, item.Owner);
                Assert.Equal(1, friends.Items.Count);

                // The same drag without cancelling moves the item. The handler sees
                // "friends>blacklist" both times because the first move was refused.
                cancel = false;
                box.Drag(30, 60);
                Assert.Same(blacklist, item.Owner);
                Assert.Equal(0, friends.Items.Count);
                Assert.Equal(new[] { "friends>blacklist", "friends>blacklist" }, seen);
                Assert.Same(item, box.SelectedItem);
            }
        }

        [Fact]
        public void EmotionContainerRaisesItemClickWithTheClickedFace()
        {
            // Two columns of 20-pixel cells: faces 0 and 1 fill row 0, and face 2 sits at row 1,
            // column 0.
            using (var faces = new MouseEmotions { Columns = 2, Row = 2, GridSize = 20 })
            {
                for (int i = 0; i < 3; i++) faces.Items.Add(new EmotionItem(i.ToString(), i.ToString(), new Bitmap(8, 8)));
                var clicked = new List<EmotionItem>();
                faces.ItemClick += (s, e) => clicked.Add(e.Item);
                // (5, 25) is row 1, column 0, which is face 2. (25, 25) is row 1, column 1, where
                // there is no face, so only one click should be reported.
                faces.ClickAt(5, 25);
                faces.ClickAt(25, 25);
                Assert.Equal(new[] { faces.Items[2] }, clicked);
            }
        }
    }
}
