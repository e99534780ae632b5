/*
 * Paints SharpMenu's drop-down: a near-white body inside a dark grey one-pixel border, a vertical
 * divider at the image margin's right edge, a translucent blue box behind the selected enabled
 * item, and a grey horizontal separator. IsDrawLine turns the divider on or off, and IsDrawClose
 * adds a close image to the highlighted item.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace IMLibrary.Controls.Win8form
{
    public class SharpMenuRenderer : ToolStripRenderer
    {
        /// <summary>
        /// Defaults to true, so the divider is drawn unless turned off.
        /// </summary>
        private bool _IsDrawLine = true;
        public bool IsDrawLine
        {
            set
            {
                _IsDrawLine = value;
            }
            get
            {
                return _IsDrawLine;
            }
        }

        private bool _IsDrawClose = false;

        public bool IsDrawClose
        {
            set
            {
                _IsDrawClose = value;
            }
            get
            {
                return _IsDrawClose;
            }
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            Rectangle bounds = e.AffectedBounds;

            int Height = e.ToolStrip.Height;
            int Width = e.ToolStrip.Width;

            // The outline rectangle is one pixel smaller than the strip because DrawRectangle's
            // pen reaches past the right and bottom edges. A 200×100 strip gets an outline from
            // (0,0) to (199,99).
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            Rectangle rect1 = new Rectangle(1, 1, Width - 2, Height - 2);

            // r and p run the divider from the top to the bottom of the margin at x =
            // bounds.Width, taking the margin to start at x 0.
            Point p = new Point(bounds.Width, bounds.Height);
            Point r = new Point(bounds.Width, 0);

            SolidBrush RecWhiteBrush = new SolidBrush(Color.FromArgb(255,254,254,254));

            Pen RecLinePen = new Pen(Color.FromArgb(255, 77, 77, 77));

            e.Graphics.FillRectangle(RecWhiteBrush, rect1);
            e.Graphics.FillRectangle(RecWhiteBrush, bounds);
            e.Graphics.DrawRectangle(RecLinePen, rect);
            if (IsDrawLine) e.Graphics.DrawLine(RecLinePen, r, p);

            RecWhiteBrush.Dispose();
            RecLinePen.Dispose();
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Enabled)
            {
                if (e.Item.IsOnDropDown && e.Item.Selected)
                {
                    Rectangle rect = new Rectangle(0, 0, e.Item.Width, e.Item.Height);
                    SolidBrush blueBrush = new SolidBrush(Color.FromArgb(230, 66, 131, 222));
                    // The image is centred vertically and sits 10 px from the right edge. For a 24
                    // px item and a 16 px image, y is 4. It is drawn before the 230-alpha blue
                    // fill, which then covers it.
                    if (IsDrawClose)
                    {
                        Bitmap img = Resources.close1;
                        Point p = new Point(rect.Width - img.Width - 10, (rect.Height - img.Height) / 2);
                        e.Graphics.DrawImage(img,p);
                        img.Dispose();
                    }
                    e.Graphics.FillRectangle(blueBrush, rect);
                    blueBrush.Dispose();
                }
            }
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            if (!e.Vertical)
            {
                // Starts 24 px in, past the image margin, as a one-pixel line at y 3. Vertical
                // separators are not painted.
                Rectangle separatorGrayRec1 = new Rectangle(24, 3, e.Item.Width, 1);
                SolidBrush separatorGrayBrush = new SolidBrush(Color.FromArgb(255, 77, 77, 77));
                e.Graphics.FillRectangle(separatorGrayBrush, separatorGrayRec1);     
                separatorGrayBrush.Dispose();
            }
        }

        public SharpMenuRenderer()
        {
        }
    }
}
