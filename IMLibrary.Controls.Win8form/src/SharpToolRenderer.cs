/*
 * Paints SharpToolStrip. A top-level strip gets its background cleared to FormBackColor, no
 * border, larger text drawn as a path, and hover and pressed boxes in colours read from the owning
 * SharpToolStrip. Drop-downs opened from it use the system renderer for border, background, text
 * and item backgrounds. This class paints their image margin itself, with the divider always
 * drawn. Separators are painted here in both orientations.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace IMLibrary.Controls.Win8form
{
    public class SharpToolRenderer : ToolStripSystemRenderer
    {
        /// <summary>
        /// 窗口背景色
        /// </summary>
        public Color FormBackColor { set; get; }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            Rectangle bounds = e.AffectedBounds;

            int Height = e.ToolStrip.Height;
            int Width = e.ToolStrip.Width;

            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            Rectangle rect1 = new Rectangle(1, 1, Width - 2, Height - 2);

            Point p = new Point(bounds.Width, bounds.Height);
            Point r = new Point(bounds.Width, 0);

            SolidBrush RecWhiteBrush = new SolidBrush(Color.FromArgb(255,254,254,254));

            Pen RecLinePen = new Pen(Color.FromArgb(255, 77, 77, 77));

            e.Graphics.FillRectangle(RecWhiteBrush, rect1);
            e.Graphics.FillRectangle(RecWhiteBrush, bounds);
            e.Graphics.DrawRectangle(RecLinePen, rect);
            e.Graphics.DrawLine(RecLinePen, r, p);

            RecWhiteBrush.Dispose();
            RecLinePen.Dispose();
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Only drop-downs get a border; the top-level strip is drawn with none.
            if (e.ToolStrip.IsDropDown)
            {
                base.OnRenderToolStripBorder(e);
            }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip.IsDropDown)
            {
                base.OnRenderToolStripBackground(e);
            }
            else
            {
                // Clear fills the whole clip area, so the strip takes on the form's colour.
                e.Graphics.Clear(FormBackColor);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.ToolStrip.IsDropDown)
            {
                base.OnRenderItemText(e);
            }
            else
            {
                // Create Path Object
                using (GraphicsPath drawPath = new GraphicsPath())
                {
                    // Add A String To Our Path
                    drawPath.AddString(e.Text, e.TextFont.FontFamily,
                                       (int)e.TextFont.Style,
                                       e.TextFont.Size + 2, e.TextRectangle,
                                       StringFormat.GenericDefault);
                    // The text is drawn as a filled path at the font size plus 2, laid out in
                    // TextRectangle. SmoothingMode is changed on the shared Graphics and not
                    // restored, so later drawing in the same paint pass is also antialiased. The
                    // fill uses SystemBrushes.WindowText, not the item's ForeColor.
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                    e.Graphics.FillPath(SystemBrushes.WindowText, drawPath);
                }
            }
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            // Vertical separators are two one-pixel columns: grey at x 2 and translucent white at
            // x 3, inset 4 px top and bottom. A 25 px item gets 17 px lines spanning y 4 to 20.
            if (e.Vertical)
            {
                SolidBrush blackBrush = new SolidBrush(Color.FromArgb(255, 180, 180, 180));
                SolidBrush whiteBrush = new SolidBrush(Color.FromArgb(150, 254, 254, 254));
                Rectangle separatorBlackRec1 = new Rectangle(2, 4, 1, e.Item.Height - 8);
                Rectangle separatorWhiteRec1 = new Rectangle(3, 4, 1, e.Item.Height - 8);
                e.Graphics.FillRectangle(blackBrush, separatorBlackRec1);
                e.Graphics.FillRectangle(whiteBrush, separatorWhiteRec1);
                blackBrush.Dispose();
                whiteBrush.Dispose();
            }
            else
            {
                Rectangle separatorGrayRec1 = new Rectangle(24, 3, e.Item.Width, 1);//分隔符
                SolidBrush separatorGrayBrush = new SolidBrush(Color.FromArgb(255, 77, 77, 77));
                e.Graphics.FillRectangle(separatorGrayBrush, separatorGrayRec1);
                separatorGrayBrush.Dispose();
            }
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Sends buttons through the same selected and pressed drawing as other items.
            OnRenderItemBackground(e);
        }

        protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Top-level items cast e.ToolStrip to SharpToolStrip to read colours, so on any other
            // strip type a selected or pressed item throws InvalidCastException.
            if (!e.Item.IsOnDropDown)
            {
                if (e.Item.Selected)
                {
                    SolidBrush selectBackBrush
                        = new SolidBrush(((SharpToolStrip)e.ToolStrip).SelectedBackColor);
                    Pen selectBdPen
                        = new Pen(((SharpToolStrip)e.ToolStrip).SelectedBorderColor);
                    // Width−1 and Height−1 keep the drawn border inside the item.
                    Rectangle rect = new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height - 1);
                    e.Graphics.FillRectangle(selectBackBrush, rect);
                    e.Graphics.DrawRectangle(selectBdPen, rect);
                    selectBackBrush.Dispose();
                    selectBdPen.Dispose();
                }
                // Checked after Selected, so a pressed item's box is painted over its hover box
                // and the pressed colours win.
                if (e.Item.Pressed)
                {
                    SolidBrush clickedBackBrush
                        = new SolidBrush(((SharpToolStrip)e.ToolStrip).ClickedBackColor);
                    Pen clickedBdPen
                        = new Pen(((SharpToolStrip)e.ToolStrip).ClickedBorderColor);
                    Rectangle rect = new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height - 1);
                    e.Graphics.FillRectangle(clickedBackBrush, rect);
                    e.Graphics.DrawRectangle(clickedBdPen, rect);
                    clickedBackBrush.Dispose();
                    clickedBdPen.Dispose();
                }
            }
            else
            {
                base.OnRenderItemBackground(e);
            }
        }
    }
}
