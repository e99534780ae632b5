/*
 * Lays out the Items in row-major order on a fixed grid and draws each one centred in its cell.
 * IndexAt maps a point to an item index and Cell maps an index back to its rectangle. The paint,
 * hover and click code all use these two. Changing Columns, Row or GridSize resizes the control
 * through Fit. The hot index is the framed cell. It changes only when the pointer crosses into
 * another cell, which also updates the tool tip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls.EmotionPanel
{
    /// <summary>
    /// A grid of Columns by Row cells, GridSize pixels each, that shows the Items' images in
    /// order; the cell under the mouse is framed and a click on a face raises ItemClick.
    /// </summary>
    public class EmotionContainer : Control
    {
        private readonly List<EmotionItem> items = new List<EmotionItem>();
        private readonly ToolTip tip = new ToolTip();
        /// <summary>
        /// Defaults give 10 by 5 cells of 28 pixels.
        /// </summary>
        private int columns = 10, row = 5, gridSize = 28;
        /// <summary>
        /// Index of the framed cell, or -1 when the pointer is over no face.
        /// </summary>
        private int hot = -1;

        public event EmotionItemMouseEventHandler ItemClick;

        public EmotionContainer()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            // Sizes the control for the default grid.
            Fit();
        }

        public List<EmotionItem> Items
        {
            get { return items; }
        }

        public int Columns
        {
            get { return columns; }
            set { columns = value; Fit(); }
        }

        public int Row
        {
            get { return row; }
            set { row = value; Fit(); }
        }

        public int GridSize
        {
            get { return gridSize; }
            set { gridSize = value; Fit(); }
        }

        private void Fit()
        {
            // The extra pixel makes room for the closing grid lines at columns * gridSize and row
            // * gridSize: 10 * 28 + 1 = 281 pixels wide.
            Size = new Size(columns * gridSize + 1, row * gridSize + 1);
            Invalidate();
        }

        private int IndexAt(Point p)
        {
            // Points on or past the last grid line, or outside the control, belong to no cell.
            if (p.X < 0 || p.Y < 0 || p.X >= columns * gridSize || p.Y >= row * gridSize) return -1;
            // Row times columns plus column: with a 28-pixel grid and 10 columns, point (60,30) is
            // row 1, column 2, so index 12.
            int i = p.Y / gridSize * columns + p.X / gridSize;
            // Cells past the last item are empty and give -1, so no hover frame or click is raised
            // for them.
            return i < items.Count ? i : -1;
        }

        private Rectangle Cell(int i)
        {
            // Inverse of IndexAt: index 12 with 10 columns and 28-pixel cells gives the cell at
            // (56,28).
            return new Rectangle(i % columns * gridSize, i / columns * gridSize, gridSize, gridSize);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Using <= draws both the first and the closing line on each axis.
            for (int c = 0; c <= columns; c++)
                e.Graphics.DrawLine(Pens.Gainsboro, c * gridSize, 0, c * gridSize, row * gridSize);
            for (int r = 0; r <= row; r++)
                e.Graphics.DrawLine(Pens.Gainsboro, 0, r * gridSize, columns * gridSize, r * gridSize);
            // Items beyond columns * row are never drawn and, since IndexAt also rejects points
            // past the grid, can never be clicked.
            for (int i = 0; i < items.Count && i < columns * row; i++)
            {
                Image image = items[i].Image;
                if (image == null) continue;
                Rectangle cell = Cell(i);
                // The image is drawn as a square no larger than the cell minus 4 and never larger
                // than its own longer side, so a non-square image is stretched. A 24 by 24 face in
                // a 28 grid is drawn at 24, offset 2.
                int side = Math.Min(gridSize - 4, Math.Max(image.Width, image.Height));
                e.Graphics.DrawImage(image, cell.X + (gridSize - side) / 2, cell.Y + (gridSize - side) / 2, side, side);
            }
            if (hot >= 0)
            {
                Rectangle cell = Cell(hot);
                e.Graphics.DrawRectangle(Pens.RoyalBlue, cell.X, cell.Y, cell.Width, cell.Height);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = IndexAt(e.Location);
            // Repainting and updating the tip only when the cell changes avoids redrawing on every
            // small pointer movement.
            if (i == hot) return;
            hot = i;
            // A null tip clears it over empty cells.
            tip.SetToolTip(this, i < 0 ? null : items[i].Text);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control removes the frame.
            hot = -1;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = IndexAt(e.Location);
            if (i >= 0 && ItemClick != null) ItemClick(this, new EmotionItemMouseClickEventArgs(items[i]));
        }
    }
}
