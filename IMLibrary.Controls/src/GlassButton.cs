/*
 * Lets the base Button paint, then draws translucent overlays and two borders on top. The over
 * flag, set by mouse enter and leave, decides whether the glow covers the button. Each overlay
 * uses a third of its colour's alpha. The default white colours give alpha 85.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls
{
    /// <summary>
    /// Flat button with a glass look: a shine over its upper half, a glow while the mouse is
    /// over it, and an outer and an inner border.
    /// </summary>
    public class GlassButton : Button
    {
        /// <summary>
        /// True while the pointer is inside; read only in OnPaint.
        /// </summary>
        private bool over;

        public GlassButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            GlowColor = Color.White;
            ShineColor = Color.White;
            InnerBorderColor = Color.White;
            OuterBorderColor = Color.Gray;
        }

        public Color GlowColor { get; set; }

        public Color ShineColor { get; set; }

        public Color InnerBorderColor { get; set; }

        public Color OuterBorderColor { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            over = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            over = false;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            // Alpha is a third of the colour's own alpha, so a transparent ShineColor draws
            // nothing.
            using (Brush shine = new SolidBrush(Color.FromArgb(ShineColor.A / 3, ShineColor)))
                e.Graphics.FillRectangle(shine, 1, 1, r.Width - 1, r.Height / 2);
            if (over)
                using (Brush glow = new SolidBrush(Color.FromArgb(GlowColor.A / 3, GlowColor)))
                    e.Graphics.FillRectangle(glow, r);
            using (Pen outer = new Pen(OuterBorderColor))
                e.Graphics.DrawRectangle(outer, r);
            // The inner border is drawn one pixel inside the outer one.
            r.Inflate(-1, -1);
            using (Pen inner = new Pen(InnerBorderColor))
                e.Graphics.DrawRectangle(inner, r);
        }
    }
}
