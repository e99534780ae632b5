/*
 * Owner-draws each row of a fixed-height list box. OnDrawItem picks the row colour, then draws the
 * item's left image, its right ManagerImage and the text between them. Items that are not
 * ListBoxExItem get the row colour and their text only.
 */
using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.ListBoxex;

namespace IMLibrary.Controls
{
    /// <summary>
    /// Owner-drawn list box of ListBoxExItems: rows alternate between BackColor and
    /// RowBackColor2, the selected row is filled with SelectedColor; each row shows the item's
    /// image, its text and its ManagerImage at the right.
    /// </summary>
    public class ListBoxEx : ListBox
    {
        public ListBoxEx()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            RowBackColor2 = Color.WhiteSmoke;
            SelectedColor = Color.LightSteelBlue;
        }

        public Color RowBackColor2 { get; set; }

        public Color SelectedColor { get; set; }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Reports ItemHeight for each row.
            e.ItemHeight = ItemHeight;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count) return;
            Rectangle r = e.Bounds;
            // Selection wins; otherwise odd rows use RowBackColor2 and even rows BackColor, so row
            // 0 has the plain back colour.
            Color back = (e.State & DrawItemState.Selected) != 0 ? SelectedColor : e.Index % 2 == 1 ? RowBackColor2 : BackColor;
            using (Brush b = new SolidBrush(back))
                e.Graphics.FillRectangle(b, r);
            ListBoxExItem item = Items[e.Index] as ListBoxExItem;
            Image image = item == null ? null : item.Image;
            Image marker = item == null ? null : item.ManagerImage;
            // Images are squares 4 pixels shorter than the row: a 24-pixel row gives 20-pixel
            // images and text starting 26 pixels in.
            int side = r.Height - 4;
            int x = r.X + 2;
            if (image != null) e.Graphics.DrawImage(image, x, r.Y + 2, side, side);
            x += side + 4;
            // The text stops 2 pixels from the right edge, or before the marker image when there
            // is one.
            int right = r.Right - (marker == null ? 2 : side + 4);
            if (marker != null) e.Graphics.DrawImage(marker, right + 2, r.Y + 2, side, side);
            TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), Font, new Rectangle(x, r.Y, right - x, r.Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
