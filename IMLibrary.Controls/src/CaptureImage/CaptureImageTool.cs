/*
 * Takes one snapshot of the primary screen when it is built, then shows that still picture instead
 * of the live desktop. Mouse down, move and up share the start point, the dragging flag and the
 * region. OnPaint draws the snapshot dimmed and the current region bright. On release the region
 * is clipped to the snapshot and cut out of it. Setting DialogResult ends ShowDialog. The caller
 * owns the image left in Image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls.CaptureImage
{
    /// <summary>
    /// Screen capture dialog. It covers the screen with a still picture of it; dragging the
    /// mouse marks a region, and letting go closes the dialog with OK and the region in Image.
    /// Escape or the right button closes it with Cancel.
    /// </summary>
    public class CaptureImageTool : Form
    {
        /// <summary>
        /// Taken once in the constructor; every paint and the final Clone read from it, and Dispose
        /// frees it.
        /// </summary>
        private readonly Bitmap screen;
        private Point start;
        private Rectangle region;
        private bool dragging;

        public CaptureImageTool()
        {
            // Only the primary screen is captured and covered.
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            screen = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(screen))
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            // The borderless form is placed exactly on the captured bounds, so client coordinates
            // match the snapshot's pixel coordinates and region can index the bitmap directly.
            Bounds = bounds;
            ShowInTaskbar = false;
            TopMost = true;
            // The form gets key events before any focused child, so Escape always reaches
            // OnKeyDown.
            KeyPreview = true;
            Cursor = Cursors.Cross;
            DoubleBuffered = true;
        }

        /// <summary>The captured region, null until one is marked.</summary>
        public Image Image { get; private set; }

        /// <summary>
        /// Erasing is left out because OnPaint covers the whole client area with the snapshot;
        /// erasing first would only flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(screen, 0, 0, screen.Width, screen.Height);
            // Alpha 90 out of 255 darkens the snapshot while leaving it visible.
            using (Brush dim = new SolidBrush(Color.FromArgb(90, Color.Black)))
                e.Graphics.FillRectangle(dim, ClientRectangle);
            if (region.Width > 0 && region.Height > 0)
            {
                // The same rectangle is used as source and destination, so the marked part shows
                // undimmed in its place.
                e.Graphics.DrawImage(screen, region, region, GraphicsUnit.Pixel);
                e.Graphics.DrawRectangle(Pens.DeepSkyBlue, region);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape) DialogResult = DialogResult.Cancel;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right) DialogResult = DialogResult.Cancel;
            else if (e.Button == MouseButtons.Left)
            {
                dragging = true;
                start = e.Location;
                region = Rectangle.Empty;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging) return;
            // Min and Max order the corners, so a drag in any direction gives a positive size:
            // start (100,80) to (40,120) gives X 40, Y 80, width 60, height 40.
            region = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging) return;
            dragging = false;
            // While the button is held the pointer can leave the form and give coordinates outside
            // it; clipping keeps Clone inside the bitmap.
            region.Intersect(new Rectangle(Point.Empty, screen.Size));
            // A click or a region under 2 pixels wide or high leaves the dialog open with dragging
            // off, so the user can drag again.
            if (region.Width < 2 || region.Height < 2) return;
            Image = screen.Clone(region, screen.PixelFormat);
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // Image is not disposed here; it belongs to the caller.
            if (disposing) screen.Dispose();
            base.Dispose(disposing);
        }
    }
}
