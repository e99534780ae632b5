using System.Drawing;

namespace IMLibrary.Controls.ListBoxex
{
    /// <summary>
    /// One row of a ListBoxEx: its text, an image at the left and, for admins, a marker image
    /// at the right.
    /// </summary>
    public class ListBoxExItem
    {
        public ListBoxExItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public Image Image { get; set; }

        public Image ManagerImage { get; set; }

        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
