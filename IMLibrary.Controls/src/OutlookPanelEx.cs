using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace IMLibrary.Controls
{
    /// <summary>
    /// Panel with a header strip across the top (as high as Padding.Top, at least 20 pixels):
    /// a gradient from HeaderColor1 to HeaderColor2, the Icon (IconTransparentColor shows
    /// through) and HeaderText in TitleColor.
    /// </summary>
    public class OutlookPanelEx : Panel
    {
        private string headerText = "";
        private Image icon;

        public OutlookPanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            HeaderColor1 = Color.White;
            HeaderColor2 = Color.LightSteelBlue;
            TitleColor = Color.Black;
            IconTransparentColor = Color.White;
        }

        public Color HeaderColor1 { get; set; }

        public Color HeaderColor2 { get; set; }

        public Color TitleColor { get; set; }

        public Color IconTransparentColor { get; set; }

        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value ?? ""; Invalidate(); }
        }

        public Image Icon
        {
            get { return icon; }
            set { icon = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle header = new Rectangle(0, 0, Width, System.Math.Max(Padding.Top, 20));
            using (Brush b = new LinearGradientBrush(header, HeaderColor1, HeaderColor2, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(b, header);
            int x = 4;
            if (icon != null)
            {
                int side = header.Height - 6;
                using (ImageAttributes keyed = new ImageAttributes())
                {
                    keyed.SetColorKey(IconTransparentColor, IconTransparentColor);
                    e.Graphics.DrawImage(icon, new Rectangle(x, 3, side, side), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, keyed);
                }
                x += side + 4;
            }
            TextRenderer.DrawText(e.Graphics, headerText, Font, new Rectangle(x, 0, Width - x, header.Height), TitleColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Graphics.DrawRectangle(Pens.Silver, 0, 0, Width - 1, Height - 1);
        }
    }
}
