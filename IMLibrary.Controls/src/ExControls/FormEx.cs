using System;
using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls.ExControls
{
    /// <summary>
    /// Base of the client's windows. The band that Padding.Top keeps free at the top of the
    /// client area shows the window's title.
    /// </summary>
    public class FormEx : Form
    {
        public FormEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Padding.Top <= 0) return;
            Rectangle band = new Rectangle(Padding.Left + 4, 0, ClientSize.Width - Padding.Horizontal - 8, Padding.Top);
            TextRenderer.DrawText(e.Graphics, Text, Font, band, ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            using (Pen pen = new Pen(ControlPaint.Dark(BackColor)))
                e.Graphics.DrawLine(pen, 0, Padding.Top - 1, ClientSize.Width, Padding.Top - 1);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
