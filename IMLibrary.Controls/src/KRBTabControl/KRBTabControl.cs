/*
 * Owner-draws the tab headers through OnDrawItem, which the OwnerDrawFixed mode set in the
 * constructor makes the tab control call for each tab. Each call fills and frames the tab, then
 * draws its ImageList image and text. Hatcher and Gradient hold the drawing colours and are
 * exposed as fixed instances, so callers change their members rather than replace them.
 * HeaderStyle is read only to pick the hatch for the selected tab. The other enums and settings
 * are stored without being read here.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IMLibrary.Controls.KRBTabControl
{
    /// <summary>
    /// Tab control that draws its own tabs: each tab is filled with the TabGradient colours
    /// (with the HeaderStyle Hatch, the selected one with the BackgroundHatcher's pattern),
    /// framed in TabBorderColor and shows its image and text, TabHOffset pixels in. Without
    /// IsDrawHeader the tabs keep only their image and text. The remaining settings are kept
    /// as the designer sets them.
    /// </summary>
    public class KRBTabControl : TabControl
    {
        /// <summary>
        /// Only the Hatch value of these enums is read by the drawing code; the others are stored
        /// values.
        /// </summary>
        public enum TabHeaderStyle { Hatch, Elephant, LINK }

        public enum UpDown32Style { OfficeBlue, OfficeOlive, DropDown, HandledMouse, gray }

        public enum TabAlignments { Top }

        public enum ControlBorderStyle { HandledMouse }

        /// <summary>A hatch pattern on a back colour; HatchStyle is the pattern's name.</summary>
        public class Hatcher
        {
            public Hatcher()
            {
                BackColor = Color.White;
                HatchType = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            }

            public Color BackColor { get; set; }

            public System.Drawing.Drawing2D.HatchStyle HatchType { get; set; }

            /// <summary>
            /// Text form of HatchType; setting it parses the name with Enum.Parse, which throws on
            /// a name that is not a HatchStyle member.
            /// </summary>
            public string HatchStyle
            {
                get { return HatchType.ToString(); }
                set { HatchType = (System.Drawing.Drawing2D.HatchStyle)System.Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), value); }
            }
        }

        /// <summary>The colours of the tabs: a gradient and the text colours.</summary>
        public class Gradient
        {
            public Gradient()
            {
                ColorStart = Color.White;
                ColorEnd = Color.Gainsboro;
                TabPageTextColor = Color.Black;
                TabPageSelectedTextColor = Color.Black;
            }

            public Color ColorStart { get; set; }

            public Color ColorEnd { get; set; }

            public Color TabPageTextColor { get; set; }

            public Color TabPageSelectedTextColor { get; set; }
        }

        /// <summary>
        /// Get-only properties return these instances, so the references never change.
        /// </summary>
        private readonly Hatcher hatcher = new Hatcher();
        private readonly Gradient gradient = new Gradient();

        public KRBTabControl()
        {
            // Makes the tab control call OnDrawItem for each tab.
            DrawMode = TabDrawMode.OwnerDrawFixed;
            TabBorderColor = Color.Silver;
            TabHOffset = 4;
            IsDrawHeader = true;
        }

        public Hatcher BackgroundHatcher
        {
            get { return hatcher; }
        }

        public Gradient TabGradient
        {
            get { return gradient; }
        }

        public TabHeaderStyle HeaderStyle { get; set; }

        public UpDown32Style UpDownStyle { get; set; }

        public TabAlignments Alignments { get; set; }

        public ControlBorderStyle BorderStyle { get; set; }

        public Color BorderColor { get; set; }

        public Color TabBorderColor { get; set; }

        public Color TabPageCloseIconColor { get; set; }

        public int TabHOffset { get; set; }

        public bool IsDrawHeader { get; set; }

        public bool IsCaptionVisible { get; set; }

        public bool IsShowCloseButton { get; set; }

        public bool IsShowScroller { get; set; }

        public bool IsUserInteraction { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Indexes outside the page list are ignored.
            if (e.Index < 0 || e.Index >= TabPages.Count) return;
            Rectangle r = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            // A LinearGradientBrush cannot be built on an empty rectangle, so empty tabs get no
            // fill or frame.
            if (IsDrawHeader && r.Width > 0 && r.Height > 0)
            {
                // Hatch is the enum's first value and so the default HeaderStyle; by default the
                // selected tab gets the hatch, lighter pattern on the back colour, and every other
                // tab the vertical gradient.
                Brush fill = selected && HeaderStyle == TabHeaderStyle.Hatch
                    ? (Brush)new HatchBrush(hatcher.HatchType, ControlPaint.Light(hatcher.BackColor), hatcher.BackColor)
                    : new LinearGradientBrush(r, gradient.ColorStart, gradient.ColorEnd, LinearGradientMode.Vertical);
                // Either brush is disposed after the fill.
                using (fill) e.Graphics.FillRectangle(fill, r);
                using (Pen pen = new Pen(TabBorderColor))
                    e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
            TabPage page = TabPages[e.Index];
            int x = r.X + TabHOffset;
            // An image is drawn only when ImageList is set and the page's ImageIndex falls within
            // it.
            Image image = ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < ImageList.Images.Count
                ? ImageList.Images[page.ImageIndex] : null;
            if (image != null)
            {
                // The image is drawn at its own size, centred vertically; the text starts 2 pixels
                // after it.
                e.Graphics.DrawImage(image, x, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                x += image.Width + 2;
            }
            // The text fills the rest of the tab and ends with an ellipsis when it does not fit.
            TextRenderer.DrawText(e.Graphics, page.Text, Font, new Rectangle(x, r.Y, r.Right - x, r.Height),
                selected ? gradient.TabPageSelectedTextColor : gradient.TabPageTextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
