using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls
{
    /// <summary>
    /// Shows an image from an ImageList in one cell of a list view in Details view; image
    /// index -1 takes it away again. The first call turns the list view to owner drawing, where
    /// cells with an image draw it before their text and all other cells draw as usual.
    /// </summary>
    public class ListViewSubEx
    {
        public void ShowImage(ListView lv, int itemIndex, int subItemIndex, ImageList il, int imageIndex)
        {
            if (!lv.OwnerDraw)
            {
                lv.OwnerDraw = true;
                lv.DrawColumnHeader += (s, e) => e.DrawDefault = true;
                lv.DrawSubItem += DrawSubItem;
            }
            lv.Items[itemIndex].SubItems[subItemIndex].Tag = imageIndex < 0 ? null : il.Images[imageIndex];
            lv.Invalidate();
        }

        private static void DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            Image image = e.SubItem.Tag as Image;
            if (image == null)
            {
                e.DrawDefault = true;
                return;
            }
            Rectangle r = e.Bounds;
            if (e.Item.Selected) e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
            else e.DrawBackground();
            int side = System.Math.Min(image.Height, r.Height);
            e.Graphics.DrawImage(image, r.X + 2, r.Y + (r.Height - side) / 2, side, side);
            r.X += side + 4;
            r.Width -= side + 4;
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.Item.Font, r,
                e.Item.Selected ? SystemColors.HighlightText : e.SubItem.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
}
